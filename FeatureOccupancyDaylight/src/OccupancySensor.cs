/*
 * Reads and writes an occupancy and daylight sensor's settings, which are held in two device
 * memory banks, nq(13) and nq(14). OnReadFeatureData resets the shared OccupancyDaylightData and
 * requests both banks, with HandleMessage as the callback for each. HandleMessage tells the
 * replies apart by DC, fills either the level values or the on/off options, and passes the
 * combined values to AddSettingsRow once both flags are set. ApplySettings goes the other way: it
 * packs the values into two byte arrays and writes each bank between an unlock and a lock.
 */
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using System;
using Utility;
using System.Collections.Generic;

#pragma warning disable CS1591, CS1572, CS1573

internal class OccupancySensor : OccupancyDaylightFeature
{
    /// <summary>
    /// Holds the readback as it is being assembled; OnReadFeatureData replaces it so received flags
    /// from an earlier read do not carry over.
    /// </summary>
    private OccupancyDaylightData _occupancyDaylightData;

    internal OccupancySensor(ICommunicationManager commManager) : base(commManager)
    {
	}

	public override List<UInt16> UsedMemoryBanks()
	{
		// These two bank identifiers must match the ones used by the read, write and
		// message-handling code below.
		return new List<UInt16>() { (UInt16)ConstantTable.nq(13), (UInt16)ConstantTable.nq(14) };
	}

    protected override void OnReadFeatureData(NetworkNode node)
    {
		// initialise data
		this._occupancyDaylightData = new OccupancyDaylightData();

        // Both requests share HandleMessage, and replies are matched by their DC rather than by
        // arrival order.
        base.ReadMemoryBank((UInt16)ConstantTable.nq(13), (Byte)ConstantTable.nq(7), (Byte)ConstantTable.nq(7), HandleMessage, node);
        base.ReadMemoryBank((UInt16)ConstantTable.nq(14), (Byte)ConstantTable.nq(7), (Byte)ConstantTable.nq(6), HandleMessage, node);
    }

    protected override void ApplySettings(Int32 holdTime, Int32 prolongTime, Int32 graceFading, Int32 backgroundLightLevel, Boolean ledIndicator, Boolean occupancy, Boolean daylightBasedControl, NetworkNode node)
	{
		// Each value is cast to a byte, so an Int32 outside 0 to 255 wraps; for example, a
		// holdTime of 300 is stored as 44.
		Byte[] configurationBytes = new Byte[ConstantTable.nq(7)];

		// Each index here matches the one HandleMessage reads back for the same value, so changing
		// a position means changing both places.
		configurationBytes[ConstantTable.nq(2)] = (Byte)holdTime;

		configurationBytes[ConstantTable.nq(0)] = (Byte)prolongTime;

		configurationBytes[ConstantTable.nq(6)] = (Byte)backgroundLightLevel;

		configurationBytes[ConstantTable.nq(1)] = (Byte)graceFading;

		// Each write is wrapped by an unlock and a lock of the same bank, in that order.
		this.UnlockMemoryBank((UInt16)ConstantTable.nq(13), node);
		this.WriteMemoryBank((UInt16)ConstantTable.nq(13), (Byte)ConstantTable.nq(7), configurationBytes, node);
		this.LockMemoryBank((UInt16)ConstantTable.nq(13), node);

		// The flags are encoded as nq(0) for true and nq(2) for false.
		configurationBytes = new Byte[ConstantTable.nq(6)];

		configurationBytes[ConstantTable.nq(2)] = (Byte)(ledIndicator ? ConstantTable.nq(0) : ConstantTable.nq(2));
		configurationBytes[ConstantTable.nq(0)] = (Byte)(occupancy ? ConstantTable.nq(0) : ConstantTable.nq(2));
		configurationBytes[ConstantTable.nq(1)] = (Byte)(daylightBasedControl ? ConstantTable.nq(0) : ConstantTable.nq(2));

		this.UnlockMemoryBank((UInt16)ConstantTable.nq(14), node);
		this.WriteMemoryBank((UInt16)ConstantTable.nq(14), (Byte)ConstantTable.nq(7), configurationBytes, node);
		this.LockMemoryBank((UInt16)ConstantTable.nq(14), node);
	}

    protected override void HandleMessage(CommunicationMessage message)
    {
		// DC identifies which memory bank the reply belongs to.
		UInt16 dc = message.DC;

		if (dc == ConstantTable.nq(13))
		{
			this._occupancyDaylightData.SetLevels(message.Data[ConstantTable.nq(2)],
												  message.Data[ConstantTable.nq(0)],
												  message.Data[ConstantTable.nq(1)],
												  message.Data[ConstantTable.nq(6)]);
		}

		if (dc == ConstantTable.nq(14))
		{
			// Only a byte equal to nq(0) decodes as true; nq(2) or any other byte reads as false.
			this._occupancyDaylightData.SetOptions(message.Data[ConstantTable.nq(2)] == ConstantTable.nq(0),
												   message.Data[ConstantTable.nq(0)] == ConstantTable.nq(0),
												   message.Data[ConstantTable.nq(1)] == ConstantTable.nq(0));
		}

		// Are both parts received - add the settings row. NOTE: this could conceivably happen more than once.
		if (this._occupancyDaylightData.IsFirstPartReceived == true && this._occupancyDaylightData.IsSecondPartReceived == true)
        {
                this.AddSettingsRow(this._occupancyDaylightData.HoldTime, 
									this._occupancyDaylightData.ProlongTime,
								    this._occupancyDaylightData.GraceFading,
								    this._occupancyDaylightData.BackgroundLightLevel,
									this._occupancyDaylightData.LedIndicator,
									this._occupancyDaylightData.Occupancy,
									this._occupancyDaylightData.DaylightBasedControl);
        }
    }

    /// <summary>
    /// Collects the two halves of one read; each setter raises its own received flag, and neither
    /// flag is ever cleared.
    /// </summary>
    internal class OccupancyDaylightData
    {
        public Int32 HoldTime { get; private set; }

        public Int32 ProlongTime { get; private set; }

        public Int32 GraceFading { get; private set; }

        public Int32 BackgroundLightLevel { get; private set; }

		public Boolean LedIndicator { get; private set; }

		public Boolean Occupancy { get; private set; }

		public Boolean DaylightBasedControl { get; private set; }

		public Boolean IsFirstPartReceived { get; private set; }

        public Boolean IsSecondPartReceived { get; private set; }

        public void SetLevels(Int32 holdTime, Int32 prolongTime, Int32 graceFading, Int32 backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            // Marks the levels bank as received, which is one of the two conditions HandleMessage
            // checks before adding a row.
            IsFirstPartReceived = true;
        }

        public void SetOptions(Boolean ledIndicator, Boolean occupancy, Boolean daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            // Marks the options bank as received; with IsFirstPartReceived, this lets the settings
            // row be built.
            IsSecondPartReceived = true;
        }
    }
}
