namespace NfcCommunication
{
    /// <summary>
    /// The outcome of a memory bank operation and the bytes it read or wrote, if any.
    /// </summary>
    public class CommunicationResult
    {
        public CommunicationResult(ResultValue result, byte[] data)
        {
            Result = result;
            Data = data;
        }

        public ResultValue Result { get; private set; }

        public byte[] Data { get; private set; }

        internal static CommunicationResult Success()
        {
            return new CommunicationResult(ResultValue.Success, null);
        }

        internal static CommunicationResult CommunicationFailed()
        {
            return new CommunicationResult(ResultValue.CommunicationError, null);
        }
    }
}
