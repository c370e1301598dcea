namespace Utility
{
    /// <summary>
    /// Fixed names of the RemoteSoftwareUpdate feature group; each value key reads as its own member name.
    /// </summary>
    public class RemoteSoftwareUpdateFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "RemoteSoftwareUpdate"; }
        }

        public string LongName
        {
            get { return "RemoteSoftwareUpdate"; }
        }

        public string ShortName
        {
            get { return "RemoteSoftwareUpdate"; }
        }

        public string StatusRegister
        {
            get { return "StatusRegister"; }
        }

        public string UpdateStatus
        {
            get { return "UpdateStatus"; }
        }

        public string UpdateParameters
        {
            get { return "UpdateParameters"; }
        }

        public string SwitchToNewImage
        {
            get { return "SwitchToNewImage"; }
        }

        public string TransferPacket
        {
            get { return "TransferPacket"; }
        }

        public string TransferFile
        {
            get { return "TransferFile"; }
        }

        public string Status
        {
            get { return "Status"; }
        }

        public string VerifySwImageCommand
        {
            get { return "VerifySwImageCommand"; }
        }

        public string FileId
        {
            get { return "FileId"; }
        }

        public string LastPerformedCommand
        {
            get { return "LastPerformedCommand"; }
        }

        public string WaitTimeBetweenPackets
        {
            get { return "WaitTimeBetweenPackets"; }
        }

        public string WaitTimeAfterSwitch
        {
            get { return "WaitTimeAfterSwitch"; }
        }

        public string PacketStatusBytes
        {
            get { return "PacketStatusBytes"; }
        }

        public string PacketSize
        {
            get { return "PacketSize"; }
        }

        public string NumberOfPackets
        {
            get { return "NumberOfPackets"; }
        }

        public string UuType
        {
            get { return "UuType"; }
        }

        public string SwVersion
        {
            get { return "SwVersion"; }
        }

        public string ProductId
        {
            get { return "ProductId"; }
        }

        public string PacketId
        {
            get { return "PacketId"; }
        }

        public string HwVersion
        {
            get { return "HwVersion"; }
        }

        public string FileTransferComplete
        {
            get { return "FileTransferComplete"; }
        }

        public string Data
        {
            get { return "Data"; }
        }

        public string Crc
        {
            get { return "Crc"; }
        }
    }
}
