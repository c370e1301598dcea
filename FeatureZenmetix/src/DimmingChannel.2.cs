/*
 * Reads and writes a dimming channel's settings in the memory bank ConstantProvider.GetInt(11) of
 * a network node, through the communication manager given to the base class. Each read method asks
 * ReadMemoryBank for a fixed offset and length in that bank and names a callback. Each callback
 * takes the bytes from the returned message, stores them in a base-class field and raises the
 * matching ReadNotify method. Each write method checks the value's range, packs it into a byte
 * buffer, then unlocks the bank, writes at the same offset and locks it again. Two-byte values are
 * split into a low and a high part on write and joined back from the same indexes on read.
 */
using System;
using System.Collections.Generic;

using CommLayerInterface;
using NetworkLayout;

using FeatureGenerics;
using CommLayer;

/// <summary>
/// Maps each dimming setting to an offset inside one memory bank; the offsets and lengths used by a
/// read and by its matching write must stay equal, or values written will be read back from the
/// wrong place.
/// </summary>
internal class DimmingChannel : DimmingChannelBase
{
    public DimmingChannel(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Reports the only bank this class touches; it must stay equal to the bank id passed to every
    /// Read, Write, Unlock and Lock call below, so change them together.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.GetInt(11) };
    }

    #region FeatureEnabledState

    /// <summary>
    /// The value is not returned here; it comes back through OnEnabledStateReceived, which stores
    /// it and notifies.
    /// </summary>
    protected override void ReadEnabledState(NetworkNode node)
    {
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(5), (byte)ConstantProvider.GetInt(0), new Action<CommunicationMessage>(OnEnabledStateReceived), node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
      // Enabled is stored as ConstantProvider.GetInt(0) and disabled as
      // ConstantProvider.GetInt(1).
      var on = enabled;
      //Write the new status to the attribute
      var mode = (on == true) ? (byte)ConstantProvider.GetInt(0) : (byte)ConstantProvider.GetInt(1);

      // One-value buffer whose length is ConstantProvider.GetInt(0); the mode byte goes at index
      // ConstantProvider.GetInt(1).
      var data = new byte[ConstantProvider.GetInt(0)];
      data[ConstantProvider.GetInt(1)] = mode;

      // The bank is unlocked only for this write and locked straight after, so every write leaves
      // it locked; all write methods below keep this unlock, write, lock order.
      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(5), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnEnabledStateReceived(CommunicationMessage message)
    {
      // The flag is true only when the received byte is greater than ConstantProvider.GetInt(1); a
      // byte equal to it reads as false.
      _enabled = message.Data[ConstantProvider.GetInt(1)] > ConstantProvider.GetInt(1);
      EnabledStateReadNotify(_enabled);
    }
    #endregion
    #region FeatureOperatingMode

    protected override void ReadOperatingMode(NetworkNode node)
    {
        // Reads the operating mode at offset ConstantProvider.GetInt(6); the result arrives in
        // OnOperatingModeReceived.
        ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(6), (byte)ConstantProvider.GetInt(0), new Action<CommunicationMessage>(OnOperatingModeReceived), node);
    }

    protected override void WriteOperatingMode(int mode, NetworkNode node)
    {
      var on = mode;
      // Upper limit for the mode; values above it throw before anything is sent to the node.
      var off = ConstantProvider.GetInt(12);

      //Guard Clauses
      if (on > off)
      {
        // The message fills the generic out-of-range text with the setting's name and its allowed
        // range, both looked up from StringProvider.
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34052), StringProvider.GetString(34111))));
      }

      // The checked mode is sent as a single byte.
      var validOperatingMode = (byte)mode;

      var data = new byte[ConstantProvider.GetInt(0)];
      data[ConstantProvider.GetInt(1)] = validOperatingMode;

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(6), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnOperatingModeReceived(CommunicationMessage message)
    {
      // Stores the raw byte as the mode, with no range check on the way in.
      _mode = message.Data[ConstantProvider.GetInt(1)];
      OperatingModeReadNotify(_mode);
    }
    #endregion
    #region FeatureActiveDimLevel

    protected override void ReadPolarity(NetworkNode node)
    {
      // Reads ConstantProvider.GetInt(2) bytes at offset ConstantProvider.GetInt(7), where
      // WriteActiveDimLevel writes, and passes them to OnActiveDimLevelReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(7), (byte)ConstantProvider.GetInt(2), new Action<CommunicationMessage>(OnActiveDimLevelReceived), node);
    }

    protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node)
    {
      var on = activeDimLevel;
      // Accepted range runs from ConstantProvider.GetDouble(1) up to ConstantProvider.GetInt(13),
      // both inclusive; the lower test compares the int against a double.
      var off = ConstantProvider.GetInt(13);

      //Guard Clauses
      if ((on > off) || (activeDimLevel < ConstantProvider.GetDouble(1)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34103), string.Format(StringProvider.GetString(34080), ConstantProvider.GetInt(13)))));
      }

      var data = new byte[ConstantProvider.GetInt(2)];
      // Low part: the value masked with ConstantProvider.GetInt(12), placed at index
      // ConstantProvider.GetInt(0).
      data[ConstantProvider.GetInt(0)] = (byte)(activeDimLevel & ConstantProvider.GetInt(12));
      // High part: the value shifted right by ConstantProvider.GetInt(9), masked the same way,
      // placed at index ConstantProvider.GetInt(1).
      data[ConstantProvider.GetInt(1)] = (byte)((activeDimLevel >> ConstantProvider.GetInt(9)) & ConstantProvider.GetInt(12));

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(7), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnActiveDimLevelReceived(CommunicationMessage message)
    {
      // Reverses the write split: a value v written as lo = v & mask and hi = (v >> s) & mask
      // comes back as (hi << s) + lo, which equals v when v has no bits above the two parts.
      _activeDimLevel = (message.Data[ConstantProvider.GetInt(1)] << ConstantProvider.GetInt(9)) + message.Data[ConstantProvider.GetInt(0)];
      ActiveDimLevelReadNotify(_activeDimLevel);
    }
    #endregion
    #region FeatureInactiveDimLevel

    protected override void ReadFadeOnTime(NetworkNode node)
    {
      // Reads two bytes at offset ConstantProvider.GetInt(9), where WriteInactiveDimLevel writes,
      // and passes them to OnInactiveDimLevelReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(9), (byte)ConstantProvider.GetInt(2), new Action<CommunicationMessage>(OnInactiveDimLevelReceived), node);
    }

    protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
    {
      var on = inactiveDimLevel;
      // Same bounds as the active dim level: from ConstantProvider.GetDouble(1) to
      // ConstantProvider.GetInt(13) inclusive.
      var off = ConstantProvider.GetInt(13);

      //Guard Clauses
      if ((on > off) || (inactiveDimLevel < ConstantProvider.GetDouble(1)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34264), string.Format(StringProvider.GetString(34255), ConstantProvider.GetInt(13)))));
      }

      var data = new byte[ConstantProvider.GetInt(2)];
      data[ConstantProvider.GetInt(0)] = (byte)(inactiveDimLevel & ConstantProvider.GetInt(12));
      // Without parentheses this still shifts before masking, because >> binds tighter than &, so
      // the bytes match those in WriteActiveDimLevel.
      data[ConstantProvider.GetInt(1)] = (byte)(inactiveDimLevel >> ConstantProvider.GetInt(9) & ConstantProvider.GetInt(12));

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(9), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnInactiveDimLevelReceived(CommunicationMessage message)
    {
      // Joins the high byte at index ConstantProvider.GetInt(1) with the low byte at index
      // ConstantProvider.GetInt(0), in the same layout the write uses.
      _inactiveDimLevel = (message.Data[ConstantProvider.GetInt(1)] << ConstantProvider.GetInt(9)) + message.Data[ConstantProvider.GetInt(0)];
      InactiveDimLevelReadNotify(_inactiveDimLevel);
    }
    #endregion
    #region FeaturePolarity

    protected override void ReadHoldOffDelay(NetworkNode node)
    {
      // Reads one value at offset ConstantProvider.GetInt(3), where WritePolarity writes, and
      // passes it to OnPolarityReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(3), (byte)ConstantProvider.GetInt(0), new Action<CommunicationMessage>(OnPolarityReceived), node);
    }

    protected override void WritePolarity(int polarity, NetworkNode node)
    {
      // Only two polarity values pass the guard below: 0 and ConstantProvider.GetInt(0).
      var on = polarity;

      //Guard Clauses
      if ((on != 0) && (polarity != ConstantProvider.GetInt(0)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34247), StringProvider.GetString(34302))));
      }

      var validPolarity = (byte)polarity;

      var data = new byte[ConstantProvider.GetInt(0)];
      // The polarity is stored as one byte at index ConstantProvider.GetInt(1) of the buffer.
      data[ConstantProvider.GetInt(1)] = validPolarity;

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(3), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnPolarityReceived(CommunicationMessage message)
    {
      _polarity = message.Data[ConstantProvider.GetInt(1)];
      PolarityReadNotify(_polarity);
    }
  #endregion
    #region FeatureHoldOffDelay

    protected override void ReadSwitchOffDelay(NetworkNode node)
    {
      // Reads two bytes at offset ConstantProvider.GetInt(16), where WriteHoldOffDelay writes, and
      // passes them to OnHoldOffDelayReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(16), (byte)ConstantProvider.GetInt(2), new Action<CommunicationMessage>(OnHoldOffDelayReceived), node);
    }

    protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node)
    {
      var on = holdOffDelay;
      // Accepted range is ConstantProvider.GetInt(1) to ConstantProvider.GetInt(17), both
      // inclusive.
      var off = ConstantProvider.GetInt(17);

      //Guard Clauses
      if ((on > off) || (holdOffDelay < ConstantProvider.GetInt(1)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34277), string.Format(StringProvider.GetString(34192), ConstantProvider.GetInt(17)))));
      }

      var data = new byte[ConstantProvider.GetInt(2)];
      // Split into low and high parts exactly as for the dim levels, so OnHoldOffDelayReceived can
      // join them with the same shift.
      data[ConstantProvider.GetInt(0)] = (byte)(holdOffDelay & ConstantProvider.GetInt(12));
      data[ConstantProvider.GetInt(1)] = (byte)(holdOffDelay >> ConstantProvider.GetInt(9) & ConstantProvider.GetInt(12));

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(16), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnHoldOffDelayReceived(CommunicationMessage message)
    {
      // Rebuilds the delay as high part shifted left by ConstantProvider.GetInt(9) plus the low
      // part.
      _holdOffDelay = (message.Data[ConstantProvider.GetInt(1)] << ConstantProvider.GetInt(9)) + message.Data[ConstantProvider.GetInt(0)];
      HoldOffDelayReadNotify(_holdOffDelay);
    }
  #endregion
    #region FeatureFadeOnTime

    protected override void ReadFadeOffTime2(NetworkNode node)
    {
      // Reads one value at offset ConstantProvider.GetInt(14), where WriteFadeOnTime writes, and
      // passes it to OnFadeOnTimeReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(14), (byte)ConstantProvider.GetInt(0), new Action<CommunicationMessage>(OnFadeOnTimeReceived), node);
    }

    protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node)
    {
      var on = fadeOnTime;
      // Accepted range is ConstantProvider.GetInt(1) to ConstantProvider.GetInt(15), both
      // inclusive.
      var off = ConstantProvider.GetInt(15);

      //Guard Clauses
      if ((on > off) || (fadeOnTime < ConstantProvider.GetInt(1)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34288), string.Format(StringProvider.GetString(34285), ConstantProvider.GetInt(15)))));
      }

      var data = new byte[ConstantProvider.GetInt(0)];
      // Stored as a single byte; the cast keeps only the low eight bits of the value.
      data[ConstantProvider.GetInt(1)] = (byte)fadeOnTime;

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(14), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnFadeOnTimeReceived(CommunicationMessage message)
    {
      _fadeOnTime = message.Data[ConstantProvider.GetInt(1)];
      FadeOnTimeReadNotify(_fadeOnTime);
    }

  #endregion
  #region FeatureFadeOffTime

    protected override void ReadFadeOffTime(NetworkNode node)
    {
      // Reads one value at offset ConstantProvider.GetInt(18), the offset WriteFadeOffTime writes.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(18), (byte)ConstantProvider.GetInt(0), new Action<CommunicationMessage>(OnFadeOffTimeReceived), node);
    }

    protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node)
    {
      var on = fadeOffTime;
      // Shares the fade-on upper limit ConstantProvider.GetInt(15); the lower limit is
      // ConstantProvider.GetInt(1).
      var off = ConstantProvider.GetInt(15);

      //Guard Clauses
      if ((on > off) || (fadeOffTime < ConstantProvider.GetInt(1)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34184), string.Format(StringProvider.GetString(34180), ConstantProvider.GetInt(15)))));
      }

      var data = new byte[ConstantProvider.GetInt(0)];
      // Stored as a single byte, like the fade-on time.
      data[ConstantProvider.GetInt(1)] = (byte)fadeOffTime;

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(18), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnFadeOffTimeReceived(CommunicationMessage message)
    {
      _fadeOffTime = message.Data[ConstantProvider.GetInt(1)];
      FadeOffTimeReadNotify(_fadeOffTime);
    }
  #endregion
    #region FeatureSwitchOffDelay

    protected override void ReadSwitchOnDelay(NetworkNode node)
    {
      // Reads two bytes at offset ConstantProvider.GetInt(19), where WriteSwitchOffDelay writes,
      // and passes them to OnSwitchOffDelayReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(19), (byte)ConstantProvider.GetInt(2), new Action<CommunicationMessage>(OnSwitchOffDelayReceived), node);
    }

    protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node)
    {
      var on = switchOffDelay;
      // Shares the hold-off delay range: ConstantProvider.GetInt(1) to
      // ConstantProvider.GetInt(17).
      var off = ConstantProvider.GetInt(17);

      //Guard Clauses
      if ((on > off) || (switchOffDelay < ConstantProvider.GetInt(1)))
      {
        throw new System.ArgumentException((string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.GetString(34236), string.Format(StringProvider.GetString(34221), ConstantProvider.GetInt(17)))));
      }

      var data = new byte[ConstantProvider.GetInt(2)];
      data[ConstantProvider.GetInt(0)] = (byte)(switchOffDelay & ConstantProvider.GetInt(12));
      // High part: shift, then mask, matching the join in OnSwitchOffDelayReceived.
      data[ConstantProvider.GetInt(1)] = (byte)(switchOffDelay >> ConstantProvider.GetInt(9) & ConstantProvider.GetInt(12));

      UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
      WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(19), data, node);
      LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnSwitchOffDelayReceived(CommunicationMessage message)
    {
      _switchOffDelay = (message.Data[ConstantProvider.GetInt(1)] << ConstantProvider.GetInt(9)) + message.Data[ConstantProvider.GetInt(0)];
      SwitchOffDelayReadNotify(_switchOffDelay);
    }
  #endregion
    #region FeatureEnableOutputOff

    protected override void ReadEnableOutputOff(NetworkNode node)
    {
      // Reads one value at offset ConstantProvider.GetInt(20); the result arrives in
      // OnEnableOutputOffReceived.
      ReadMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(20), (byte)ConstantProvider.GetInt(0), new Action<CommunicationMessage>(OnEnableOutputOffReceived), node);
    }

    protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
    {
      var on = enableOutputOff;
      // Uses the same byte mapping as the enabled state: true becomes ConstantProvider.GetInt(0),
      // false becomes ConstantProvider.GetInt(1).
      var sel = (on == true) ? (byte)ConstantProvider.GetInt(0) : (byte)ConstantProvider.GetInt(1);

        var data = new byte[ConstantProvider.GetInt(0)];
        data[ConstantProvider.GetInt(1)] = sel;

        UnlockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
        WriteMemoryBank((ushort)ConstantProvider.GetInt(11), (byte)ConstantProvider.GetInt(20), data, node);
        LockMemoryBank((ushort)ConstantProvider.GetInt(11), node);
    }

    protected override void OnEnableOutputOffReceived(CommunicationMessage message)
    {
      // True only when the received byte is greater than ConstantProvider.GetInt(1), as in
      // OnEnabledStateReceived.
      _enableOutputOff = message.Data[ConstantProvider.GetInt(1)] > ConstantProvider.GetInt(1);
      EnableOutputOffReadNotify(_enableOutputOff);
    }
  #endregion
}
