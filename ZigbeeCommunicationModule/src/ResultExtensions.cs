using ZigbeeCommunicationModule;

internal static class ResultExtensions
{
    /// <summary>
    /// Only OK maps to Success; None, Failed and any other value all become Fail.
    /// </summary>
    public static CommunicationResult ToCommunicationResult(this Result result)
    {
        switch (result)
        {
            case ZigbeeCommunicationModule.Result.None:
            case ZigbeeCommunicationModule.Result.Failed:
                return CommunicationResult.Fail;
            case ZigbeeCommunicationModule.Result.OK:
                return CommunicationResult.Success;
            default:
                return CommunicationResult.Fail;
        }
    }
}
