/*
 * Maps placement keys to display labels; only "rewarded_video" is registered, and any other key
 * gets "unknown".
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace Common {
	public class AdPlacementEnum {

		Dictionary<string, string> ads = new Dictionary<string, string>();

		public AdPlacementEnum ()
		{
			ads.Add ("rewarded_video", "REWARDED VIDEO");
		}

		public string GetPlacment (string _key)
		{
			// A null key makes ContainsKey throw instead of returning "unknown".
			if (ads.ContainsKey (_key)) {

				return ads [_key];
			}
			return "unknown";
		}
	}
}
