namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Messages of the exceptions the feature throws; each text is the one its name gives.
    /// </summary>
    internal static class ErrorCodes
    {
        internal static string ReceivedNullReference => "Received null reference";
    }
}
