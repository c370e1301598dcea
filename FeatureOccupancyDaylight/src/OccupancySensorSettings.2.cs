/*
 * Reads and writes an occupancy and daylight sensor's settings, which are kept in two device
 * memory banks: one for four timing and level values, one for three on/off flags. ReadMemoryBanks
 * replaces the cached SensorState and requests both banks, passing UpdateParams as the handler for
 * each reply. HandleResponse uses a reply's DC value to tell which bank it came from, and decodes
 * it into that shared state. It reports all seven values only once both banks have been decoded
 * since the last reset. WriteConfiguration encodes the same seven values into two byte buffers and
 * writes each bank between an unlock and a lock.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

internal class OccupancySensorSettings : MemoryBankDevice
{
    /// <summary>
    /// Filled in piecewise by HandleResponse. It starts null, so ReadMemoryBanks must run before
    /// any response is handled.
    /// </summary>
    private SensorState _occupancyDaylightData;

    internal OccupancySensorSettings(ICommunicationManager  commManager)
        :
            base(commManager)
    {
    }

    /// <summary>
    /// Names the two banks this device reads and writes, the configuration bank and the flag bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            Constants.ConfigurationMemoryBank,
            Constants.OccupancyDaylightDataBank1
        };
    }

    protected override void ReadMemoryBanks(NetworkNode node)
    {
        // A fresh state clears both "set" flags, so values left over from an earlier read cannot
        // trigger a notification before both new banks arrive.
        _occupancyDaylightData = new SensorState();

        // Both banks are read from the same start address but with different lengths. Either reply
        // may arrive first.
        ReadMemoryBank(Constants.ConfigurationMemoryBank, Constants.SupportedCapabilitiesMemoryAddress, Constants.DataMemoryLength, UpdateParams, node);
        ReadMemoryBank(Constants.OccupancyDaylightDataBank1, Constants.SupportedCapabilitiesMemoryAddress, Constants.OccupancyDaylightDataBank1Length, UpdateParams, node);
    }
    protected override void WriteConfiguration(Int32 holdTime,
                                                Int32 prolongTime,
                                                Int32 graceFading,
                                                Int32 backgroundLightLevel,
                                                Boolean ledIndicator,
                                                Boolean occupancy,
                                                Boolean daylightBasedControl,
                                                NetworkNode node)
    {
        // Only the first four bytes are set and the rest stay zero. Each cast keeps the low 8
        // bits, so a holdTime of 300 is stored as 44.
        Byte[] data = new Byte[Constants.DataMemoryLength];

        data[0] = (Byte)holdTime;
        data[1] = (Byte)prolongTime;
        data[2] = (Byte)graceFading;
        data[3] = (Byte)backgroundLightLevel;

        // Each bank write is wrapped by an unlock before it and a lock after it.
        UnlockMemoryBank(Constants.ConfigurationMemoryBank, node);
        WriteMemoryBank(Constants.ConfigurationMemoryBank, Constants.SupportedCapabilitiesMemoryAddress, data, node);
        LockMemoryBank(Constants.ConfigurationMemoryBank, node);

        data = new Byte[Constants.OccupancyDaylightDataBank1Length];

        // Flags are stored as the Constants.True or Constants.False byte values.
        data[0] = (Byte)(ledIndicator ? Constants.True : Constants.False);
        data[1] = (Byte)(occupancy ? Constants.True : Constants.False);
        data[2] = (Byte)(daylightBasedControl ? Constants.True : Constants.False);

        UnlockMemoryBank(Constants.OccupancyDaylightDataBank1, node);
        WriteMemoryBank(Constants.OccupancyDaylightDataBank1, Constants.SupportedCapabilitiesMemoryAddress, data, node);
        LockMemoryBank(Constants.OccupancyDaylightDataBank1, node);
    }

    protected override void HandleResponse(CommunicationMessage message)
    {
        // DC carries the bank number and selects which decoder runs. A reply for any other bank
        // updates nothing but still reaches the notify check below.
        UInt16 config = message.DC;
        if (config == Constants.ConfigurationMemoryBank)
        {
            Int32 holdTime = message.Data[0];
            Int32 prolongTime = message.Data[1];
            Int32 graceFading = message.Data[2];
            Int32 backgroundLightLevel = message.Data[3];

            _occupancyDaylightData.UpdateTimings(holdTime,
                                                    prolongTime,
                                                    graceFading,
                                                    backgroundLightLevel);
        }
        if (message.DC == Constants.OccupancyDaylightDataBank1)
        {
            // Any byte other than Constants.True decodes as false.
            Boolean ledIndicator = message.Data[0] == Constants.True;
            Boolean occupancy = message.Data[1] == Constants.True;
            Boolean daylightBasedControl = message.Data[2] == Constants.True;

            _occupancyDaylightData.UpdateFlags(ledIndicator,
                                                    occupancy,
                                                    daylightBasedControl);
        }

        // Notifies only after both halves have been seen. From then on, every further response
        // notifies again with the cached values.
        if (_occupancyDaylightData.IsHoldTimeSet
            &&
            _occupancyDaylightData.IsDaylightFlagSet)
        {
            NotifyParametersList(_occupancyDaylightData.HoldTime,
                                    _occupancyDaylightData.ProlongTime,
                                    _occupancyDaylightData.GraceFading,
                                    _occupancyDaylightData.BackgroundLightLevel,
                                    _occupancyDaylightData.LedIndicator,
                                    _occupancyDaylightData.Occupancy,
                                    _occupancyDaylightData.DaylightBasedControl);
        }
    }

    /// <summary>
    /// Holds the last decoded values from both banks, plus one marker per bank recording that the
    /// bank has been decoded.
    /// </summary>
    internal class SensorState
    {
        public Int32 HoldTime
        {
            get;
            private set;
        }
        public Int32 ProlongTime
        {
            get;
            private set;
        }
        public Int32 GraceFading
        {
            get;
            private set;
        }

        public Int32 BackgroundLightLevel
        {
            get;
            private set;
        }

        public Boolean LedIndicator
        {
            get;
            private set;
        }
        public Boolean Occupancy
        {
            get;
            private set;
        }
        public Boolean DaylightBasedControl
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by UpdateTimings and never cleared. Only a new SensorState resets it.
        /// </summary>
        public Boolean IsHoldTimeSet
        {
            get;
            private set;
        }
        public Boolean IsDaylightFlagSet
        {
            get;
            private set;
        }

        public void UpdateTimings(Int32 holdTime,
                                Int32 prolongTime,
                                Int32 graceFading,
                                Int32 backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;

            // Marks the timing half as complete for the notify check in HandleResponse.
            IsHoldTimeSet = true;
        }

        public void UpdateFlags(Boolean ledIndicator,
                                Boolean occupancy,
                                Boolean daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;

            // Marks the flag half as complete. Together with IsHoldTimeSet, this allows
            // notification.
            IsDaylightFlagSet = true;
        }
    }
}
