namespace DaliCommunicationModule
{
    /// <summary>
    /// How a DALI command or memory bank access ended. The upper-case names are the ones the
    /// device readers use for the same outcomes.
    /// </summary>
    public enum CommunicationResult
    {
        Success,
        NoDataAvail,
        Collision,
        Fail,
        Unimplemented,
        OK = Success,
        ANSWER_RECEIVED = Success,
        NO_ANSWER_RECEIVED = NoDataAvail,
        FRAMING_ERROR = Collision
    }

    /// <summary>
    /// The outcome of one DALI exchange and the bytes read, or the bytes sent.
    /// </summary>
    public class CommunicationData
    {
        public CommunicationData(CommunicationResult result, byte[] data)
        {
            Result = result;
            Data = data;
        }

        public CommunicationResult Result { get; }

        public byte[] Data { get; }
    }
}
