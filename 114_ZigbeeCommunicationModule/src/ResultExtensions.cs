using ZigbeeCommunicationModule;

internal static class ResultExtensions
{
    /// <summary>
    /// Only OK maps to OK; None, Failed and any other value all become NotAvailable.
    /// </summary>
    public static CommunicationResult ToCommunicationResult(this Result result)
    {
        switch (result)
        {
            case ZigbeeCommunicationModule.Result.None:
            case ZigbeeCommunicationModule.Result.Failed:
                return CommunicationResult.NotAvailable;
            case ZigbeeCommunicationModule.Result.OK:
                return CommunicationResult.OK;
            default:
                return CommunicationResult.NotAvailable;
        }
    }
}
