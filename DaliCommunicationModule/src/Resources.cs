/// <summary>Texts of the DALI comm layer.</summary>
internal static class Resources
{
    internal const string _noMessageQueued = "No message queued.";
    internal const string CommunicationInterface = "Communication interface";
    internal const string HardwareInterface = "Hardware interface";
}

/// <summary>Texts of the DALI communication service's argument checks.</summary>
internal static class DaliResources
{
    internal const string LocalizedStringThree = "The group number must be 0 to 15.";
    internal const string LocalizedStringFour = "The short address must be 0 to 63.";
}

/// <summary>The value of a settings item that needs no choice.</summary>
internal static class Decoder
{
    internal const string Ok = "Ok";
}

namespace DaliCommunicationModule.Localization
{
    /// <summary>Names of the DALI settings shown to the user.</summary>
    internal static class Settings
    {
        internal const string DALIMasters = "DALI masters";
        internal const string DALIPorts = "DALI ports";
    }
}
