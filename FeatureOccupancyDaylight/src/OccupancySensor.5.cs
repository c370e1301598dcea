/*
 * Reads and writes an occupancy and daylight sensor's settings, which live in two device memory
 * banks: one holding timings and a background light level, one holding three on/off flags. A read
 * cycle starts in ProcessGetMemoryBanks, which makes a fresh OccupancyDaylightData and asks for
 * both banks with OnMessageReceived as the reply handler. Each reply is decoded by its bank id
 * into that shared holder. FeatureReadCompleted is called once both banks have been decoded.
 * WriteConfigBanks goes the other way: it packs the same seven values into two byte buffers and
 * writes each bank between an unlock and a lock.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface.Devices.SensorDevices;
using NetworkLayout;
using Utility;

internal class OccupancySensor : MemoryBankDevice
{
    /// <summary>
    /// Holds the values of the current read cycle. OnMessageReceived uses it without a null check,
    /// so it must be set by ProcessGetMemoryBanks before any reply is handled.
    /// </summary>
    private OccupancyDaylightData _occupancyDaylightData;

    /// <summary>
    /// Collects the two halves of a read. IsPending only means the timing bank has arrived, and
    /// IsComplete only means the flags bank has arrived. Neither depends on the order the replies
    /// come in.
    /// </summary>
    internal class OccupancyDaylightData
    {
        public int HoldTime { get; private set; }
        public int ProlongTime { get; private set; }
        public int GraceFading { get; private set; }
        public int BackgroundLightLevel { get; private set; }
        public bool LedIndicator { get; private set; }
        public bool Occupancy { get; private set; }
        public bool DaylightBasedControl { get; private set; }

        public bool IsPending { get; private set; }
        public bool IsComplete { get; private set; }

        /// <summary>
        /// Stores the four timing and level bytes. Setting IsPending marks the timing bank as
        /// received.
        /// </summary>
        public void ApplyTimingSettings(int holdTime,
                                        int prolongTime,
                                        int graceFading,
                                        int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            IsPending = true;
        }
        /// <summary>
        /// Stores the three decoded flags. Setting IsComplete marks the flags bank as received.
        /// </summary>
        public void ApplyOccupancyFlags(bool ledIndicator,
                                        bool occupancy,
                                        bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            IsComplete = true;
        }
    }


    internal OccupancySensor(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the two bank ids that this device reads and writes, which are the same ids that
    /// OnMessageReceived switches on.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)OccupancyAndDaylightBasedControl.MemoryBank.HoldTimeProlongTimeGraceFadingBackgroundLightLevel,
            (ushort)OccupancyAndDaylightBasedControl.MemoryBank.LedIndicatorOccupancyAndDaylightBasedControl,
        };
    }
    
    protected override void ProcessGetMemoryBanks(NetworkNode node)
    {
        // A new holder clears both received markers, so values left over from an earlier cycle
        // cannot complete this one.
        _occupancyDaylightData = new OccupancyDaylightData();
        // Both reads are issued back to back and share one handler. Their replies are told apart
        // by the bank id in message.DC, not by their order.
        ReadMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.HoldTimeProlongTimeGraceFadingBackgroundLightLevel,
                       (byte)MemoryBanksData.HoldTimeProlongTimeGraceFadingBackgroundLightLevelMemoryBankLength,
                       (byte)MemoryBanksData.HoldTimeProlongTimeGraceFadingBackgroundLightLevelMemoryBankPagesLength,
                       OnMessageReceived, node);

        ReadMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.LedIndicatorOccupancyAndDaylightBasedControl,
                       (byte)MemoryBanksData.LEDIndicatorOccupancyAndDaylightBasedControlMemoryBankLength,
                       (byte)MemoryBanksData.LEDIndicatorOccupancyAndDaylightBasedControlMemoryBankPagesLength,
                       OnMessageReceived, node);

    }

    /// <summary>
    /// Each int is cast to byte, so only its low 8 bits reach the device. For example, a holdTime
    /// of 300 is written as 44.
    /// </summary>
    protected override void WriteConfigBanks(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel,
                                             bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        var data = new byte[(int)MemoryBanksData.HoldTimeProlongTimeGraceFadingBackgroundLightLevelMemoryBankLength];

        data[(int)OccupancyAndDaylightBasedControl.DeviceHoldTime.ByteNumber] = (byte)holdTime;
        data[(int)OccupancyAndDaylightBasedControl.DeviceProlongTime.ByteNumber] = (byte)prolongTime;
        data[(int)OccupancyAndDaylightBasedControl.GracefadingTimeBothPhasesOccupancyDeviceOnly.ByteNumber] = (byte)graceFading;
        data[(int)OccupancyAndDaylightBasedControl.MinimalLightlevelOccupancyDeviceParameterIgnored.ByteNumber] = (byte)backgroundLightLevel;

        // The bank is unlocked before the write and locked again right after. The second bank
        // below follows the same unlock, write, lock order.
        UnlockMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.HoldTimeProlongTimeGraceFadingBackgroundLightLevel, node);
        WriteMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.HoldTimeProlongTimeGraceFadingBackgroundLightLevel,
                        (byte)MemoryBanksData.HoldTimeProlongTimeGraceFadingBackgroundLightLevelMemoryBankLength,
                        data, node);
        LockMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.HoldTimeProlongTimeGraceFadingBackgroundLightLevel, node);

        // A fresh buffer is used for the flags bank, so no timing bytes carry over into it. Its
        // size comes from the bank's pages length scaled by ByteRelated.SingleByte.
        data = new byte[(int)MemoryBanksData.LEDIndicatorOccupancyAndDaylightBasedControlMemoryBankPagesLength * 
            (int)ByteRelated.SingleByte];

        // Each flag is written as the Enabled or Disabled value of
        // EnableOccupancyAndDaylightFunction, multiplied by ByteRelated.SingleByte, at that flag's
        // byte position.
        data[(int)OccupancyAndDaylightBasedControl.LEDIndicator.ByteNumber] = (byte)((ledIndicator
                                                                                      ? (int)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Enabled
                                                                                      : (int)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Disabled) *
                                                                                     (int)ByteRelated.SingleByte);
        data[(int)OccupancyAndDaylightBasedControl.Occupancy.ByteNumber] = (byte)((occupancy
                                                                                      ? (int)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Enabled
                                                                                      : (int)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Disabled) *
                                                                                   (int)ByteRelated.SingleByte);
        data[(int)OccupancyAndDaylightBasedControl.DaylightBasedControl.ByteNumber] = (byte)((daylightBasedControl
                                                                                      ? (int)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Enabled
                                                                                      : (int)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Disabled) *
                                                                                   (int)ByteRelated.SingleByte);

        UnlockMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.LedIndicatorOccupancyAndDaylightBasedControl, node);
        WriteMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.LedIndicatorOccupancyAndDaylightBasedControl,
                        (byte)MemoryBanksData.LEDIndicatorOccupancyAndDaylightBasedControlMemoryBankLength,
                        data, node);
        LockMemoryBank((ushort)OccupancyAndDaylightBasedControl.MemoryBank.LedIndicatorOccupancyAndDaylightBasedControl, node);
    }

    /// <summary>
    /// Decodes one bank reply into the shared holder, choosing the bank by message.DC. A reply with
    /// any other DC changes nothing, but it still reaches the completion check below.
    /// </summary>
    protected override void OnMessageReceived(CommunicationMessage message)
    {
        switch (message.DC)
        {
            case (ushort)OccupancyAndDaylightBasedControl.MemoryBank.HoldTimeProlongTimeGraceFadingBackgroundLightLevel:
            {
                // Each raw byte is widened to int, so the stored values range from 0 to 255.
                var holdTime = message.Data[(int)OccupancyAndDaylightBasedControl.DeviceHoldTime.ByteNumber];
                var prolongTime = message.Data[(int)OccupancyAndDaylightBasedControl.DeviceProlongTime.ByteNumber];
                var graceFading = message.Data[(int)OccupancyAndDaylightBasedControl.GracefadingTimeBothPhasesOccupancyDeviceOnly.ByteNumber];
                var backgroundLightLevel = message.Data[(int)OccupancyAndDaylightBasedControl.MinimalLightlevelOccupancyDeviceParameterIgnored.ByteNumber];
                _occupancyDaylightData.ApplyTimingSettings(holdTime, prolongTime, graceFading, backgroundLightLevel);
            }
                break;
            case (ushort)OccupancyAndDaylightBasedControl.MemoryBank.LedIndicatorOccupancyAndDaylightBasedControl:
                // A flag reads as true only when its byte equals Enabled exactly. Disabled and any
                // other byte value all read as false.
                bool ledIndicator = (message.Data[(int)OccupancyAndDaylightBasedControl.LEDIndicator.ByteNumber] == (ushort)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Enabled);
                bool occupancy = (message.Data[(int)OccupancyAndDaylightBasedControl.Occupancy.ByteNumber] == (ushort)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Enabled);
                bool daylightBasedControl = (message.Data[(int)OccupancyAndDaylightBasedControl.DaylightBasedControl.ByteNumber] == (ushort)OccupancyAndDaylightBasedControl.EnableOccupancyAndDaylightFunction.Enabled);
                _occupancyDaylightData.ApplyOccupancyFlags(ledIndicator, occupancy, daylightBasedControl);
                break;
        }
        // Both markers must be set, whichever bank came first. The report is raised by the reply
        // that completes the pair, and again on any later reply handled before the next cycle
        // starts.
        if (_occupancyDaylightData.IsPending &&
            (_occupancyDaylightData.IsComplete))
            FeatureReadCompleted(_occupancyDaylightData.HoldTime,
                                 _occupancyDaylightData.ProlongTime,
                                 _occupancyDaylightData.GraceFading,
                                 _occupancyDaylightData.BackgroundLightLevel,
                                 _occupancyDaylightData.LedIndicator,
                                 _occupancyDaylightData.Occupancy,
                                 _occupancyDaylightData.DaylightBasedControl);
    }
}
