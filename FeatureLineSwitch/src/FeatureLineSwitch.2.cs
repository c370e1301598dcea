#pragma warning disable 1591
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;

using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

using Utility;

  #endregion

  #region Fade Light Feature Class

  /// <summary>
  /// Holds the three fade timings in a FadeValues table with one int column each, reading them from
  /// the device and writing them back after range checks.
  /// </summary>
  internal class FadeLightFeature : LineSwitchFeature
  {
    #region Fields

    /// <summary>
    /// These hold partial read results between replies until the fade off time completes a row.
    /// </summary>
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;

    #endregion

    #region Constructors

    public FadeLightFeature(CommLayer.ICommunicationManager commManager)
      : base(commManager)
    {
      #region Create the FadeValues table

      //
      // Create each expected column and add it to the DataTable
      //
      DataTable fadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
      
      // The column order here is fade on, delay, fade off, and rows added later must use the same
      // order.
      DataColumn column;

      column = new DataColumn(FeatureSet.LineSwitch.FadeOnTime, typeof(int));
      fadeValues.Columns.Add(column);

      column = new DataColumn(FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
      fadeValues.Columns.Add(column);

      column = new DataColumn(FeatureSet.LineSwitch.FadeOffTime, typeof(int));
      fadeValues.Columns.Add(column);

      //
      // Add the DataTable
      //
      FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeValues);

      #endregion

    }
    #endregion

    #region BaseFeatureReader Methods

    /// <summary>
    /// Get a list of the memory banks used for this feature.
    /// </summary>
    /// <returns>A list of the memory banks used for this feature.</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
      List<UInt16> banks = new List<UInt16>();

      // Only the direct-command bank is reported, since every read and write in this class goes
      // through it.
      banks.Add(DeviceMemoryBank.DIRECT_BASED_COMMAND);

      return banks;
    }
    #endregion


    #region Get/Set Prototype Methods

    /// <summary>
    /// Clears existing data, then queues the read of the fade values from the instrument.
    /// </summary>
    /// <param name="node">the node to address</param>
    internal void ReloadFadeValues(NetworkNode node)
    {
      //Clear the feature data
      FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();

      //Trigger the reading of the instrument.
      QueueAction(() => ReadFadeValues(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.READ, node);
    }

    /// <summary>
    ///Sets all of the line switch configuration data.
    /// </summary>
    /// <param name="fadeOnTime">the line switch fade on time in cycles</param>
    /// <param name="switchOffDelayTime">the line switch off delay time in cycles</param>
    /// <param name="fadeOffTime">the line switch fade off time in cycles</param>    
    /// <param name="node">Network node for the instrument.</param>
    internal void ApplyFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {

      //       
      // Validate all of the parameters are in valid range
      //      
      if ((fadeOnTime > LineSwitch.Maximum.FadeOnTimeCycles) || (fadeOnTime < LineSwitch.Minimum.FadeOnTimeCycles))
      {            
        // Each value is checked against its own minimum and maximum before anything is queued, so
        // an out-of-range value throws and nothing is written.
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
          LineSwitch.Parameterization.FadeOnTimeCycles, LineSwitch.Parameterization.Cycles));
      }
      if ((switchOffDelayTime < LineSwitch.Minimum.SwitchOffDelayTimeCycles) || (switchOffDelayTime > LineSwitch.Maximum.SwitchOffDelayTimeCycles))
      {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
          LineSwitch.Parameterization.SwitchOffDelayTimeCycles, LineSwitch.Parameterization.Cycles));
      }
      if ((fadeOffTime < LineSwitch.Minimum.FadeOffTimeCycles) || (fadeOffTime > LineSwitch.Maximum.FadeOffTimeCycles))
      {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
          LineSwitch.Parameterization.FadeOffTimeCycles, LineSwitch.Parameterization.Cycles));
      }

      //
      //Trigger the action of writing the values.
      //
      QueueAction(() => SendFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node),
        FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.WRITE, node);
    }
    #endregion
  

    #region Methods

    /// <summary>
    /// Writes the entire contents of the add command buffer.
    /// </summary>
    /// <param name="fadeOnTime">the line switch fade on time in cycles</param>
    /// <param name="switchOffDelayTime">the line switch off delay time in cycles</param>
    /// <param name="fadeOffTime">the line switch fade off time in cycles</param> 
    /// <param name="node">Network node for the instrument.</param>
    protected virtual void SendFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
      //Create a byte buffer to hold the 5-byte command
      byte[] commandbuffer = new byte[5]; //create the five command-buffer bytes.

      //
      // Add the instance variables to the buffer.
      //  
      //the fade Off Time is the first byte of the command buffer.
      commandbuffer[0] = (byte)(fadeOffTime);

      //the switch off delay time is split over the next two bytes, high byte first.
      commandbuffer[1] = (byte)((switchOffDelayTime >> 8) & LineSwitch.LoadBitMask);
      // The delay is sent as high byte then low byte; for example 300 cycles becomes 0x01 and
      // 0x2C.
      commandbuffer[2] = (byte)(switchOffDelayTime & LineSwitch.LoadBitMask);

      //the fade ON Time is the fourth byte of the command buffer.
      commandbuffer[3] = (byte)(fadeOnTime);

      //the last byte is not used.
      commandbuffer[4] = (byte)0;

      // The whole five-byte buffer goes out as one command entry, so all three fade values are
      // written together.
      base.WriteCommandEntry(LineSwitch.AddCommandBuffer, LineSwitch.SetFadeFeatures, commandbuffer, node, true);
    }

    /// <summary>
    /// Reads the fade values from the instrument.
    /// </summary>
    /// <param name="node">Network node for the instrument.</param>
    private void ReadFadeValues(NetworkNode node)
    {
      ReadMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.FadeOnTimeBank, Global_Reg.OneByteBank, OnFadeValueReceived, node);
      // The switch off delay spans two bytes, unlike the single-byte fade times on either side of
      // it.
      ReadMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.SwitchOffDelayTimeBank, 2, OnFadeValueReceived, node);
      ReadMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.FadeOffTimeBank, Global_Reg.OneByteBank, OnFadeValueReceived, node);
    }

    /// <summary>
    /// Stores a received fade value; once the fade off time arrives the values are added to the table.
    /// </summary>
    /// <param name="message">the received message</param>
    private void OnFadeValueReceived(CommunicationMessage message)
    {
      // Each reply is matched by its bank address, so the three reads may arrive in any order
      // except that the fade off time must come last for the row to hold all three values.
      if (message.Addr == LineSwitch.FadeOnTimeBank)
      {
        _fadeOnTime = message.Data[0];
        return;
      }
      if (message.Addr == LineSwitch.SwitchOffDelayTimeBank)
      {
        // The delay is read as two bytes, high byte first, matching the big-endian write; for
        // example bytes 0x01 and 0x2C give 300 cycles.
        _switchOffDelayTime = (message.Data[0] << 8) + message.Data[1];
        return;
      }
      // The fade off time is read last, so its arrival is what completes a row; the fade on and
      // delay values stored earlier are reused, so a missed reply leaves the previous value in the
      // row.
      if (message.Addr == LineSwitch.FadeOffTimeBank)
      {
        _fadeOffTime = message.Data[0];
        AddFadeRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
      }
    }

    /// <summary>
    /// Adds a row with the fade values to the FadeValues table.
    /// </summary>
    /// <param name="fadeOnTime">the line switch fade on time in cycles</param>
    /// <param name="switchOffDelayTime">the line switch off delay time in cycles</param>
    /// <param name="fadeOffTime">the line switch fade off time in cycles</param>
    private void AddFadeRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
      FeatureData[FeatureSet.LineSwitch.FadeValues].Rows.Add(new object[] { fadeOnTime, switchOffDelayTime, fadeOffTime });
    }
    #endregion
  }
  #endregion

  #region Extended Fade Feature Class

  /// <summary>
  /// Writes fade values, levels, polarity and the enable flag straight into device memory banks
  /// instead of through the command buffer.
  /// </summary>
  internal class ExtendedFadeFeature : FadeLightFeature
  {
    #region Constructors

    internal ExtendedFadeFeature(CommLayer.ICommunicationManager commManager)
      : base(commManager)
    {

    }
    #endregion

    #region Set Prototype Methods

    /// <summary>
    /// Writes all levels to the instrument.
    /// </summary>
    /// <param name="activeLevel">the active level in millivolts</param>
    /// <param name="inactiveLevel">the inactive level in millivolts</param>
    /// <param name="polarity">the line switch polarity</param>
    /// <param name="node">Network node for the instrument.</param>
    protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
      //Write the  respective trip levels.  
      UnlockMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, node);
      // Levels are cast to an unsigned 16-bit value and written big-endian, so values above 65535
      // or below zero wrap instead of failing.
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.PickupVoltageBank, Conversion.ToBigEndianByteArray((UInt16)activeLevel), node);
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.DropoutVoltageBank, Conversion.ToBigEndianByteArray((UInt16)inactiveLevel), node);
      // Polarity is truncated to its low byte.
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.OutputPolarityBank, new byte[1] { (byte)polarity}, node);
      LockMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, node);
    }

    /// <summary>
    /// Write all of the fade values to the instrument.
    /// </summary>
    /// <param name="fadeOnTime">the line switch fade on time in cycles</param>
    /// <param name="switchOffDelayTime">the line switch off delay time in cycles</param>
    /// <param name="fadeOffTime">the line switch fade off time in cycles</param>    
    /// <param name="node">Network node for the instrument.</param>
    protected override void SendFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
      // The bank is unlocked before the three writes and locked again only after all of them, so
      // every write falls inside one unlocked window.
      UnlockMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, node);
      //write fade ON Time
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.FadeOnTimeBank, new byte[1]{(byte)fadeOnTime}, node);
      //write switch off delay time
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.SwitchOffDelayTimeBank, Conversion.ToBigEndianByteArray((UInt16)switchOffDelayTime), node);
      //write fade off time
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.FadeOffTimeBank, new byte[1] { (byte)fadeOffTime }, node);
      

      // Locking after the last write keeps the bank protected between commands; moving this above
      // a write would leave that write outside the unlocked window.
      LockMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, node);
    }

    protected override void WriteEnabledCommand(Boolean enabled, NetworkNode node)
    {
      //Write line switch on/off to instrument...
      UnlockMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, node);
      WriteMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.MvrLineSwitchEnabledDisabledBank, new byte[1] { Utility.Conversion.ToByte(enabled) }, node);
      LockMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, node);      
    }
    #endregion

    #region Methods

    /// <summary>
    /// Reads the enabled status of the line switch.
    /// </summary>
    /// <param name="node">Network node for the instrument.</param>
    protected override void ReadEnabledStatus(NetworkNode node)
    {
      // The enabled state is a single byte, read back the same way it is written.
      ReadMemoryBank(DeviceMemoryBank.DIRECT_BASED_COMMAND, LineSwitch.MvrLineSwitchEnabledDisabledBank, Global_Reg.OneByteBank, OnStatusReceived, node);

    }

    protected override void ReadLevelSettings(NetworkNode node)
    {
      // The settings bank read here is different from the direct-command bank used for writes, and
      // only its first byte is used, as the polarity.
      ReadMemoryBank(Line_Reg.LineSwitchSettingsBank, Line_Reg.LineSwitchSettingsAddress, Global_Reg.OneByteBank, OnLevelSettingsReceived, node);
    }

    protected override void OnStatusReceived(CommunicationMessage message)
    {
      // Any nonzero byte counts as enabled.
      AddFeatureRow(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// Sets the polarity from the received message.
    /// </summary>
    /// <param name="message">the received message</param>
    protected void OnLevelSettingsReceived(CommunicationMessage message)
    {
      SetPolarity((int)message.Data[0]);
    }
    #endregion
  }
  #endregion
