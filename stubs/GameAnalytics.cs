// Stand-in for the GameAnalytics SDK, which can't be had here: it prints each event it would send.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("analytics: " + eventName);
        }
    }
}
