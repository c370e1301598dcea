using System.IO;
using Utility;

namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Firmware images of the ZigBee dongle: the preferred image ships beside the program, a
    /// fallback image is looked for in the application data folder.
    /// </summary>
    internal class ZigBeeDongleFirmwareResource : IFirmwareResource
    {
        private const string FirmwareFileExtension = ".ebl";

        public string GetPreferredFirmwareFile()
        {
            return "ZigBeeDongle" + FirmwareFileExtension;
        }

        public string GetFallbackLocation()
        {
            return Path.Combine(AssemblyInfo.GetApplicationDataPath(), "ZigBeeFallback");
        }

        public string GetFirmwareFileExtension()
        {
            return FirmwareFileExtension;
        }
    }
}
