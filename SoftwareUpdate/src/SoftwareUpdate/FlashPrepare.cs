/*
 * Settings for a step before flashing: an action name that defaults to empty, a command byte,
 * millisecond waits and a CRC.
 */
namespace SoftwareUpdate
{
    public class FlashPrepare
    {
        public string FlashAction { get; set; } = string.Empty;

        public ushort WaitBeforeFlashActionInMSec { get; set; }

        public byte FlashActionCommand { get; set; }

        public ushort WaitTimeRestartInMSec { get; set; }

        public ushort CRC { get; set; }
    }
}
