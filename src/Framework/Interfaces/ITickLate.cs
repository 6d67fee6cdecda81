namespace Framework.Interfaces
{
    /// <summary>Called by UpdateManager once a frame, in LateUpdate, after every Tick.</summary>
    public interface ITickLate
    {
        void TickLate();
    }
}
