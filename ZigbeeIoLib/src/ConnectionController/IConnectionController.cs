namespace ZigbeeIoLib.ConnectionController
{
    internal interface IConnectionController
    {
        ConnectionHandle GetConnectionHandleNetwork(ulong extendedPanId);
        void Release(ConnectionHandle handle);
        IStopwatch CreateStopwatch();
    }

    internal interface IStopwatch
    {
        long GetElapsedMilliseconds();
        void Restart();
    }
}
