using System;

namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Updates the firmware of one interface: PrepareFirmwareUpdate tells whether an update is
    /// needed, UpdateFirmware runs it and reports through the events.
    /// </summary>
    internal interface IFirmwareUpdateStrategy
    {
        event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateFinished;
        event EventHandler<FirmwareUpdateStateAndProgressEventArgs> FirmwareUpdateProgress;

        void PrepareFirmwareUpdate(out bool updateRequired);
        void UpdateFirmware();
    }
}
