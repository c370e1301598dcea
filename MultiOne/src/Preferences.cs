/*
 * Holds the user settings that are serialized to and from XML. Property initializers give the
 * defaults, so an element missing from a file keeps its default value. The communication mode is
 * the only setting that raises a change event, and the protocol type the communication layer uses
 * is derived from it rather than stored. ProxyChanged and SelectedProtocol are XmlIgnore and live
 * only in memory.
 */
using System;
using System.Xml.Serialization;
using CommLayerInterface;

namespace MultiOne
{
    [Serializable()]
    public class Preferences
    {
        public Preferences()
        {
        }

        private CommunicationMode _communicationMode;

        /// <summary>
        /// Starts at the current format number, 3. Reading a file that has a Version attribute
        /// overwrites it with the stored number.
        /// </summary>
        private int _version = _preferenceVersion;

        /// <summary>
        /// Raised only when CommunicationMode actually changes. It also fires while the XML reader
        /// sets the property, at a point when the new object can have no subscribers yet.
        /// </summary>
        internal event EventHandler CommunicationModeChanged;

        [XmlAttribute(AttributeName = "Version")]
        public int Version
        {
            get => _version;
            set => _version = value;
        }

        [XmlIgnore]
        private static int _preferenceVersion = 3;

        [XmlIgnore]
        public bool ProxyChanged { get; set; } = false;

        public bool ShowActiLumeConfigWarning { get; set; } = true;

        public bool ShowLampSelectionWarning { get; set; } = true;

        public bool ShowModeSelectorWindow { get; set; } = true;

        public ShowConnectionSettings ShowConnectionSettingsWindow { get; set; }

        public bool ShowFirmwareUpdateCloseInformation { get; set; } = true;

        public bool ShowDiagnosticsExportCloseInformation { get; set; } = true;

        public bool WriteAndVerify { get; set; } = true;

        public MainForm.ApplicationMode ApplicationMode { get; set; }

        public bool UseCustomMbFile { get; set; }

        public string LastCustomMbFile { get; set; }

        public bool AutomaticScan { get; set; }

        public bool PlaySoundAfterFeatureWrite { get; set; }

        public bool PlaySoundAfterFeatureRead { get; set; }

        public bool PreventSleepMode { get; set; }

        public ScanMethod ScanMethod { get; set; }

        public ushort? ProxyPort { get; set; }

        public string ProxyAddress { get; set; }

        public bool ProxyEnabled { get; set; }

        public bool SaveDaliConfiguration { get; set; }

        public bool StartMaximized { get; set; }

        public wyDay.Controls.UpdateType UpdateType { get; set; } = wyDay.Controls.UpdateType.OnlyCheck;

        public string EcoUserName { get; set; }

        public string EcoPassword { get; set; }

        public string EcoToken { get; set; }

        public CommunicationMode CommunicationMode
        {
            get
            {
                return _communicationMode;
            }
            set
            {
                // Assigning the current value is ignored, so no event fires.
                if (_communicationMode != value)
                {
                    _communicationMode = value;
                    InvokeCommunicationModeChanged();
                }
            }
        }

        [XmlIgnore]
        public CommType SelectedProtocol => ConvertToCommType(CommunicationMode);

        /// <summary>
        /// Any value not listed falls back to DALI, so both conversions are total. For the four
        /// listed modes they are inverses, e.g. NFC to Nfc and back to NFC.
        /// </summary>
        internal CommType ConvertToCommType(CommunicationMode mode)
        {
            switch (mode)
            {
                case CommunicationMode.DALI:
                    return CommType.Dali;

                case CommunicationMode.ZigBee:
                    return CommType.Zigbee;

                case CommunicationMode.ArtNet:
                    return CommType.ArtNet;

                case CommunicationMode.NFC:
                    return CommType.Nfc;

                default:
                    return CommType.Dali;
            }
        }

        internal CommunicationMode ConvertToCommunicationMode(CommType commType)
        {
            switch (commType)
            {
                case CommType.Dali:
                    return CommunicationMode.DALI;

                case CommType.Zigbee:
                    return CommunicationMode.ZigBee;

                case CommType.ArtNet:
                    return CommunicationMode.ArtNet;

                case CommType.Nfc:
                    return CommunicationMode.NFC;

                default:
                    return CommunicationMode.DALI;
            }
        }

        private void InvokeCommunicationModeChanged()
        {
            CommunicationModeChanged?.Invoke(this, new EventArgs());
        }
    }
}
