namespace DaliCommunicationModuleTypes
{
    /// <summary>
    /// Names and texts the node loaders give DALI devices of the interface family, by the family and
    /// subtype bytes of bank 0.
    /// </summary>
    internal static class Constants
    {
        /// <summary>The result value of a read that succeeded.</summary>
        internal const byte CHANNEL_SUCCESS_READ = (byte)DaliCommunicationModule.CommunicationResult.Success;

        internal const string DOT = ".";
        internal const string VERSION_PREFIX = "V";
        internal const string COMMUNICATION_ERROR = "Communication error";
        internal const string UNKNOWN_DEVICE = "Unknown device";

        internal const string DALI_SPLITTER = "DALI splitter";
        internal const string IBI4DG = "IBI4DG";
        internal const string SD_USB = "SD USB";
        internal const string AI_MODULE = "AI module";
        internal const string IMX28_DALI_HAT = "IMX28 DALI HAT";
        internal const string USB_ETH_DALI_HAT = "USB ETH DALI HAT";
        internal const string I4JNIOT = "I4JNIOT";
        internal const string FAMILY1_SUBTYPE2_DEVICE = "Family 1 subtype 2 device";
        internal const string D4I_USB = "D4i USB";
        internal const string D4I = "D4i";
    }
}
