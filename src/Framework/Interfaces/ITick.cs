namespace Framework.Interfaces
{
    /// <summary>Called by UpdateManager once a frame, in Update.</summary>
    public interface ITick
    {
        void Tick();
    }
}
