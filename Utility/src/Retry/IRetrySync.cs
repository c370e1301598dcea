namespace Utility.Retry
{
    /// <summary>
    /// Completion signal of one queued operation: the operation calls Set, the handler waits and
    /// asks whether to run it again.
    /// </summary>
    public interface IRetrySync
    {
        void Reset();

        void Set(bool success);

        bool Wait(int milliseconds = 0);

        bool Retry();
    }
}
