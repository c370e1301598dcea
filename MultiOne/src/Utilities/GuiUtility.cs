/*
 * Turns internal values into the text and icons the UI shows: DALI command names, protocol names
 * and the application icon for a profile.
 */
using MultiOne.Forms;
using MultiOne.Properties;
using System.Drawing;
using Utility;

namespace MultiOne.Utilities
{
    internal static class GuiUtility
    {
        internal static string GetDisplayableNameDaliCommand(string daliCommand, int daliEd)
        {
            // Only edition 2 commands get a trailing asterisk, so ("Off", 2) gives "Off*" while
            // edition 1 leaves the name as it is.
            return daliEd == 2 ? daliCommand + "*" : daliCommand;
        }

        internal static string GetDisplayableProtocolString(CommunicationMode protocol)
        {
            switch (protocol)
            {
                case CommunicationMode.ArtNet:
                    return SettingsFormStrings.ArtNet;
                case CommunicationMode.NFC:
                    return SettingsFormStrings.Nfc;
                default:
                    // Modes without a localized string show their enum name.
                    return protocol.ToString();
            }
        }

        internal static Icon GetApplicationIcon(ApplicationProfile applicationProfile)
        {
            switch (applicationProfile)
            {
                case ApplicationProfile.Engineering:
                    return Resources.engineer;
                case ApplicationProfile.Expert:
                    return Resources.expert;
                default:
                    // Any other profile falls back to the engineer icon, the same one Engineering
                    // uses.
                    return Resources.engineer;
            }
        }
    }
}
