using DaliCommunicationModule;
using IOLab.Dali;
using NetworkLayout;

/// <summary>
/// Turns results and versions read from the bus into the module's terms.
/// </summary>
internal static class ResultConverter
{
    internal static CommunicationResult ToCommunicationResult(DaliResults result)
    {
        switch (result)
        {
            case DaliResults.OK:
                return CommunicationResult.Success;
            case DaliResults.NoDataAvail:
                return CommunicationResult.NoDataAvail;
            case DaliResults.Collision:
                return CommunicationResult.Collision;
            default:
                return CommunicationResult.Fail;
        }
    }

    /// <summary>
    /// DALI 2 devices (major version 2 and up) address their banks the DALI 2 way; older ones are
    /// taken as byte based until their identification bank tells otherwise.
    /// </summary>
    internal static MemorybankType ToMemorybankType(int? supportedDaliVersionMajor)
    {
        return supportedDaliVersionMajor >= 2 ? MemorybankType.Type2_Bit : MemorybankType.BYTEBASED;
    }
}
