using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics;


/// <summary>
/// Dimming device whose settings all live in memory bank 11. Each setting has its own row, and each
/// write is framed by an unlock and a lock of that bank.
/// </summary>
internal class DimmerDevice : MemoryBankDevice
{
    public DimmerDevice(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    
    /// <summary>
    /// This method will retrieve a list of memory banks that are used by this feature. This 
    /// list of bank numbers will be used to determine which memory banks will be written/locked
    /// </summary>
    /// <returns></returns>
    public override List<UInt16> UsedMemoryBanks()
    {
       // Bank 11 is the only bank this feature reads or writes. Every row number used below
       // belongs to it, so it is the only bank the framework needs to write or lock.
       List<UInt16> used_memorybanks = new List<UInt16>() { 11 };
       return used_memorybanks;
    }

    /// <summary>
    /// this method will do the following to read the enabled state.
    /// Enabled read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadEnabledState(NetworkNode node)
    {
       // Reads one byte from row 5 of bank 11. The reply goes to a generated handler rather than
       // straight to OnEnabledStateReceived.
       ReadMemoryBank(11, 5, 1, processResponse_GetMemBank_0_5_0_1, node);
    }

    /// <summary>
    /// this method will do the following to write the enabled state.
    /// Enabled write
    /// </summary>
    /// <param name="enabled">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
       Byte[] dataStorage;
	   bool tempValue = enabled;
       UInt16 BankLoc = 11;
       byte RowLoc = 5;
       byte dataLoc = 0;

       // Write Enabled
       dataStorage = new Byte[1];
       // The flag is stored as a single byte: 1 for true, 0 for false.
       int temp = 0;
       if (tempValue)
       {
           temp = 1;
           dataStorage[dataLoc] = (byte)(temp);

       }
       else
       {
           dataStorage[dataLoc] = (byte)(temp);

       }

        // The bank is unlocked only for this one write and locked again straight after. Keep all
        // three calls together and in this order so the bank never stays open longer than the
        // write. If WriteMemoryBank throws, the lock call is not reached.
        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// Enabled Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnEnabledStateReceived(CommunicationMessage message)
    {
       // Any nonzero byte reads back as enabled, so a stored value other than 1 still counts as
       // true.
       _enabled = message.Data[0] > 0;
       Notify_Enabled(_enabled);
    }

    /// <summary>
    /// this method will do the following to read mode
    /// Mode read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadOperatingMode(NetworkNode node)
    {
       // The mode lives in one byte at row 6.
       ReadMemoryBank(11, 6, 1, processResponse_GetMemBank_0_6_0_1, node);
    }

    /// <summary>
    /// this method will do the following to write mode.
    /// Mode write
    /// </summary>
    /// <param name="mode">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteMode(Int32 mode, NetworkNode node)
    {
       Int32 intVal = mode;
       Int32 tempMax = 1;
       Byte[] dataStorage;
	   // Only the upper bound is checked here. A value above 1 is rejected before the bank is
	   // touched.
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of Mode", "(Value Must Be Less Than or Equal to 1)"));
       }
       // The cast keeps the low 8 bits of mode, and that byte is what gets written to row 6.
       byte tempValue = (byte)mode;
       UInt16 BankLoc = 11;
       byte RowLoc = 6;
       byte dataLoc = 0;

       // Write Mode
       dataStorage = new Byte[1];
       dataStorage[dataLoc] = (byte)tempValue;

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// Mode Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnModeReceived(CommunicationMessage message)
    {
       // The raw byte is stored and passed on as-is, without range checking, so a device value
       // outside 0..1 reaches listeners unchanged.
       _mode = (byte)message.Data[0];
       Notify_Mode((Int32)_mode);
    }

    /// <summary>
    /// this method will do the following to read activeDimLevel
    /// ActiveDimLevel read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadMode(NetworkNode node)
    {
       // This override reads the active dim level: two bytes starting at row 7. Row 7 holds the
       // high part and row 8 the low part.
       ReadMemoryBank(11, 7, 2, processResponse_GetMemBank_0_7_2_2, node);
    }

    /// <summary>
    /// this method will do the following to write activeDimLevel.
    /// ActiveDimLevel write
    /// </summary>
    /// <param name="activeDimLevel">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteActiveDimLevel(Int32 activeDimLevel, NetworkNode node)
    {
       Int32 intVal = activeDimLevel;
       Int32 tempMax = 4095;
       Byte[] dataStorage;
	   // The upper bound 4095 is the largest value this two-byte field is meant to hold.
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of ActiveDimLevel", "(Value Must Be Less Than or Equal to " + 4095 +")"));
       }
	   // The lower bound is -4096 * 0.01, which is -40.96. Any integer from -40 upward passes this
	   // test. The error text for this case repeats the upper-bound message.
	   if  ((double)activeDimLevel < - 4096 * 0.01)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of ActiveDimLevel", "(Value Must Be Less Than or Equal to " + 4095 +")"));
       }
       UInt16 BankLoc = 11;
       byte RowLoc = 7;
       byte dataLoc1 = 1;
       byte dataLoc2 = 0;
       // These are the mask and shift pair used to split the value across the two bytes. Keep them
       // matched with the shift of 8 in OnActiveDimLevelReceived, which rebuilds the value.
       UInt16 dataMask_UserActualActiveDimLevelValueAsSignedInt = 4095;
       Byte shiftAmount_UserActualActiveDimLevelValueAsSignedInt = 8;

       // Write ActiveDimLevel
       dataStorage = new Byte[2];
       // Byte 1 receives the masked value cast to a byte, so only its low 8 bits are stored. For
       // example, 200 gives 200 here.
       dataStorage[dataLoc1] = (Byte)( activeDimLevel & dataMask_UserActualActiveDimLevelValueAsSignedInt);
       // Byte 0 receives the value shifted right by 8. For example, 200 gives 0 here, so 200 is
       // written as [0, 200].
       dataStorage[dataLoc2] = (Byte)((activeDimLevel >> shiftAmount_UserActualActiveDimLevelValueAsSignedInt) & dataMask_UserActualActiveDimLevelValueAsSignedInt);

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// ActiveDimLevel Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnActiveDimLevelReceived(CommunicationMessage message)
    {
       // Rebuilds the level as Data[0] * 256 + Data[1]. For example, [0, 200] gives 0 * 256 + 200
       // = 200.
       _activeDimLevel = ((int)(message.Data[0]) << 8) + (int)(message.Data[1]);
       Notify_ActiveDimLevel((Int32)_activeDimLevel);
    }

    /// <summary>
    /// this method will do the following to read inactiveDimLevel
    /// InactiveDimLevel read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadInactiveDimLevel(NetworkNode node)
    {
       // The inactive dim level uses the same two-byte layout at rows 9 and 10. Rows 7 and 8
       // belong to the active level, so these two must not overlap.
       ReadMemoryBank(11, 9, 2, processResponse_GetMemBank_0_9_2_2, node);
    }

    /// <summary>
    /// this method will do the following to write inactiveDimLevel.
    /// InactiveDimLevel write
    /// </summary>
    /// <param name="inactiveDimLevel">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteInactiveDimLevel(Int32 inactiveDimLevel, NetworkNode node)
    {
       Int32 intVal = inactiveDimLevel;
       Int32 tempMax = 4095;
       Byte[] dataStorage;
	   // The range rules match the active dim level: at most 4095, and not below -40.96.
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of InactiveDimLevel", "(Value Must Be Less Than or Equal to " + 4095 +")"));
       }
	   if  ((double)inactiveDimLevel < - 4096 * 0.01)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of InactiveDimLevel", "(Value Must Be Less Than or Equal to " + 4095 +")"));
       }
       UInt16 BankLoc = 11;
       byte RowLoc = 9;
       byte dataLoc1 = 1;
       byte dataLoc2 = 0;
       UInt16 dataMask_UserActualInactiveDimLevelValueAsSignedInt = 4095;
       Byte shiftAmount_UserActualInactiveDimLevelValueAsSignedInt = 8;

       // Write InactiveDimLevel
       dataStorage = new Byte[2];
       // Packing follows the same rule as the active level. Byte 1 holds the low 8 bits, and byte
       // 0 holds the value shifted right by 8.
       dataStorage[dataLoc1] = (Byte)( inactiveDimLevel & dataMask_UserActualInactiveDimLevelValueAsSignedInt);
       dataStorage[dataLoc2] = (Byte)((inactiveDimLevel >> shiftAmount_UserActualInactiveDimLevelValueAsSignedInt) & dataMask_UserActualInactiveDimLevelValueAsSignedInt);

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// InactiveDimLevel Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnInactiveDimLevelReceived(CommunicationMessage message)
    {
       // This is the inverse of the packing in WriteInactiveDimLevel: Data[0] * 256 + Data[1].
       _inactiveDimLevel = ((int)(message.Data[0]) << 8) + (int)(message.Data[1]);
       Notify_InactiveDimLevel((Int32)_inactiveDimLevel);
    }

    /// <summary>
    /// this method will do the following to read polarity
    /// Polarity read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadPolarity(NetworkNode node)
    {
       // Polarity is a single byte at row 3, outside the run of rows 5 to 20 used by the other
       // settings.
       ReadMemoryBank(11, 3, 1, processResponse_GetMemBank_0_3_0_1, node);
    }

    /// <summary>
    /// this method will do the following to write polarity.
    /// Polarity write
    /// </summary>
    /// <param name="polarity">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WritePolarity(Int32 polarity, NetworkNode node)
    {
       Int32 intVal = polarity;
       Int32 tempMin = 0;
       Int32 tempMax = 1;
       Byte[] dataStorage;
	   // Polarity is the only byte-sized setting checked at both ends, so only 0 and 1 are ever
	   // written.
	   if (intVal < tempMin)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of Polarity", "(Value Must Be 0 or 1)"));
       }
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of Polarity", "(Value Must Be 0 or 1)"));
       }
       byte tempValue = (byte)polarity;
       UInt16 BankLoc = 11;
       byte RowLoc = 3;
       byte dataLoc = 0;

       // Write Polarity
       dataStorage = new Byte[1];
       dataStorage[dataLoc] = (byte)tempValue;

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// Polarity Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnPolarityReceived(CommunicationMessage message)
    {
       _polarity = (byte)message.Data[0];
       Notify_Polarity((Int32)_polarity);
    }

    /// <summary>
    /// this method will do the following to read fadeOnTime
    /// FadeOnTime read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadFadeOnTime(NetworkNode node)
    {
       ReadMemoryBank(11, 14, 1, processResponse_GetMemBank_0_14_0_1, node);
    }

    /// <summary>
    /// this method will do the following to write fadeOnTime.
    /// FadeOnTime write
    /// </summary>
    /// <param name="fadeOnTime">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteFadeOnTime(Int32 fadeOnTime, NetworkNode node)
    {
       // The fade-on time is a single byte, so the checks hold it to 0..255. That makes the byte
       // cast below lossless.
       Int32 intVal = fadeOnTime;
       Int32 tempMax = 255;
       Byte[] dataStorage;
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of FadeOnTime", "(Value Must Be Less Than or Equal to " + 255 +")"));
       }
	   if  (fadeOnTime < 0)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of FadeOnTime", "(Value Must Be Less Than or Equal to " + 255 +")"));
       }
       byte tempValue = (byte)fadeOnTime;
       UInt16 BankLoc = 11;
       byte RowLoc = 14;
       byte dataLoc = 0;

       // Write FadeOnTime
       dataStorage = new Byte[1];
       dataStorage[dataLoc] = (byte)tempValue;

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// FadeOnTime Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnFadeOnTimeReceived(CommunicationMessage message)
    {
       // Read back as an unsigned byte, so the reported value is always in 0..255.
       _fadeOnTime = (byte)message.Data[0];
       Notify_FadeOnTime((Int32)_fadeOnTime);
    }

    /// <summary>
    /// this method will do the following to read holdOffDelay
    /// HoldOffDelay read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadHoldOffDelay(NetworkNode node)
    {
       // The hold-off delay takes two bytes at rows 16 and 17.
       ReadMemoryBank(11, 16, 2, processResponse_GetMemBank_0_16_2_2, node);
    }

    /// <summary>
    /// this method will do the following to write holdOffDelay.
    /// HoldOffDelay write
    /// </summary>
    /// <param name="holdOffDelay">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteHoldOffDelay(Int32 holdOffDelay, NetworkNode node)
    {
       Int32 intVal = holdOffDelay;
       Int32 tempMax = 8191;
       Byte[] dataStorage;
	   // Both bounds are checked, so 0..8191 is the accepted range. 8191 is the largest 13-bit
	   // value.
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of HoldOffDelay", "(Value Must Be Less Than or Equal to " + 8191 +")"));
       }
	   if  (holdOffDelay < 0)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of HoldOffDelay", "(Value Must Be Less Than or Equal to " + 8191 +")"));
       }
       UInt16 BankLoc = 11;
       byte RowLoc = 16;
       byte dataLoc1 = 1;
       byte dataLoc2 = 0;
       // The mask and shift must stay matched with the shift of 8 in OnHoldOffDelayReceived.
       UInt16 dataMask_UserActualHoldOffDelayValueAsUnsignedInt = 8191;
       Byte shiftAmount_UserActualHoldOffDelayValueAsUnsignedInt = 8;

       // Write HoldOffDelay
       dataStorage = new Byte[2];
       // Byte 1 holds the low 8 bits. For example, 300 gives 300 & 8191 = 300, and the byte cast
       // keeps 44.
       dataStorage[dataLoc1] = (Byte)( holdOffDelay & dataMask_UserActualHoldOffDelayValueAsUnsignedInt);
       // Byte 0 holds the value shifted right by 8. For example, 300 >> 8 = 1, so 300 is written
       // as [1, 44].
       dataStorage[dataLoc2] = (Byte)((holdOffDelay >> shiftAmount_UserActualHoldOffDelayValueAsUnsignedInt) & dataMask_UserActualHoldOffDelayValueAsUnsignedInt);

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. This must be called in the processResponse_GetMemBank_#_#_# function.
    /// HoldOffDelay Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnHoldOffDelayReceived(CommunicationMessage message)
    {
       // Combines Data[0] * 256 + Data[1], using the same shift of 8 as the write.
       _holdOffDelay = ((int)(message.Data[0]) << 8) + (int)(message.Data[1]);
       Notify_HoldOffDelay((Int32)_holdOffDelay);
    }

    /// <summary>
    /// this method will do the following to read fadeOffTime
    /// FadeOffTime read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadFadeOffTime(NetworkNode node)
    {
       // Unlike the earlier reads, this passes OnFadeOffTimeReceived directly as the callback, so
       // no generated handler sits in between.
       ReadMemoryBank(11, 18, 1, OnFadeOffTimeReceived, node);
    }

    /// <summary>
    /// this method will do the following to write fadeOffTime.
    /// FadeOffTime write
    /// </summary>
    /// <param name="fadeOffTime">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteFadeOffTime(Int32 fadeOffTime, NetworkNode node)
    {
       Int32 intVal = fadeOffTime;
       Int32 tempMax = 255;
       Byte[] dataStorage;
	   // Same 0..255 byte range as the fade-on time.
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of FadeOffTime", "(Value Must Be Less Than or Equal to " + 255 +")"));
       }
	   if  (fadeOffTime < 0)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of FadeOffTime", "(Value Must Be Less Than or Equal to " + 255 +")"));
       }
       byte tempValue = (byte)fadeOffTime;
       UInt16 BankLoc = 11;
       byte RowLoc = 18;
       byte dataLoc = 0;

       // Write FadeOffTime
       dataStorage = new Byte[1];
       dataStorage[dataLoc] = (byte)tempValue;

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. It is passed directly as the read callback.
    /// FadeOffTime Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnFadeOffTimeReceived(CommunicationMessage message)
    {
       // The single byte at row 18 is reported as an int in 0..255.
       _fadeOffTime = (byte)message.Data[0];
       Notify_FadeOffTime((Int32)_fadeOffTime);
    }

    /// <summary>
    /// this method will do the following to read switchOffDelay
    /// SwitchOffDelay read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadSwitchOffDelay(NetworkNode node)
    {
       // Two bytes at rows 19 and 20, passed directly to OnSwitchOffDelayReceived. Row 20 is also
       // the row that WriteEnableOutputOff writes.
       ReadMemoryBank(11, 19, 2, OnSwitchOffDelayReceived, node);
    }

    /// <summary>
    /// this method will do the following to write switchOffDelay.
    /// SwitchOffDelay write
    /// </summary>
    /// <param name="switchOffDelay">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteSwitchOffDelay(Int32 switchOffDelay, NetworkNode node)
    {
       Int32 intVal = switchOffDelay;
       Int32 tempMax = 8191;
       Byte[] dataStorage;
	   // Same 0..8191 range and packing as the hold-off delay.
	   if (intVal > tempMax)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of SwitchOffDelay", "(Value Must Be Less Than or Equal to " + 8191 +")"));
       }
	   if  (switchOffDelay < 0)
       {
           throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Value of SwitchOffDelay", "(Value Must Be Less Than or Equal to " + 8191 +")"));
       }
       UInt16 BankLoc = 11;
       byte RowLoc = 19;
       byte dataLoc1 = 1;
       byte dataLoc2 = 0;
       UInt16 dataMask_UserActualSwitchOffDelayValueAsUnsignedInt = 8191;
       Byte shiftAmount_UserActualSwitchOffDelayValueAsUnsignedInt = 8;

       // Write SwitchOffDelay
       dataStorage = new Byte[2];
       // Byte 1 holds the low 8 bits of the masked value.
       dataStorage[dataLoc1] = (Byte)( switchOffDelay & dataMask_UserActualSwitchOffDelayValueAsUnsignedInt);
       // Byte 0 holds the value shifted right by 8, which is the counterpart of the << 8 in
       // OnSwitchOffDelayReceived.
       dataStorage[dataLoc2] = (Byte)((switchOffDelay >> shiftAmount_UserActualSwitchOffDelayValueAsUnsignedInt) & dataMask_UserActualSwitchOffDelayValueAsUnsignedInt);

        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. It is passed directly as the read callback.
    /// SwitchOffDelay Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnSwitchOffDelayReceived(CommunicationMessage message)
    {
       // The value is rebuilt as Data[0] * 256 + Data[1].
       _switchOffDelay = ((int)(message.Data[0]) << 8) + (int)(message.Data[1]);
       Notify_SwitchOffDelay((Int32)_switchOffDelay);
    }

    /// <summary>
    /// this method will do the following to read enableOutputOff
    /// EnableOutputOff read
    /// </summary>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void ReadEnableOutputOff(NetworkNode node)
    {
       // One byte at row 20, handed directly to OnEnableOutputOffReceived.
       ReadMemoryBank(11, 20, 1, OnEnableOutputOffReceived, node);
    }

    /// <summary>
    /// this method will do the following to write enableOutputOff.
    /// EnableOutputOff write
    /// </summary>
    /// <param name="enableOutputOff">
    /// The status value which was entered by user
    /// </param>
    /// <param name="node">
    /// The node containing the various memory banks for use with the read and write methods
    /// </param>
    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
       Byte[] dataStorage;
	   bool tempValue = enableOutputOff;
       UInt16 BankLoc = 11;
       byte RowLoc = 20;
       byte dataLoc = 0;

       // Write EnableOutputOff
       dataStorage = new Byte[1];
       // Stored as 1 for true and 0 for false, the same as the enabled flag.
       int temp = 0;
       if (tempValue)
       {
           temp = 1;
           dataStorage[dataLoc] = (byte)(temp);

       }
       else
       {
           dataStorage[dataLoc] = (byte)(temp);

       }

        // The same unlock, write, lock sequence as every other setting. The lock is skipped if the
        // write throws.
        UnlockMemoryBank(BankLoc, node);
        WriteMemoryBank(BankLoc, RowLoc, dataStorage, node);
        LockMemoryBank(BankLoc, node);
    }

    /// <summary>
    /// This method is required to insert a value to the appropriate variable in the auto generated
    /// body. It is passed directly as the read callback.
    /// EnableOutputOff Handler
    /// </summary>
    /// <param name="message">
    /// The communication message which was envoked by the read request
    /// </param>
    protected override void OnEnableOutputOffReceived(CommunicationMessage message)
    {
       // Any nonzero byte counts as true.
       _enableOutputOff = message.Data[0] > 0;
       Notify_EnableOutputOff(_enableOutputOff);
    }
}
