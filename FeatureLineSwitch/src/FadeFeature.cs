using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using FeatureGenerics;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using static Utility.FeatureSet;

/// <summary>
/// SCR Feature for the line switch fade values
/// </summary>
internal class FadeFeature : LineSwitchFeature
{
    #region Construction
    public FadeFeature(ICommunicationManager commManager) :
        base(commManager)
    {
        // The three int columns, in order, are fade-on, switch-off delay and fade-off.
        // SaveFadeValues adds rows positionally in that same order.
        var fadesTable = new DataTable(FeatureSet.LineSwitch.FadeValues);
        unchecked
        {
            fadesTable.Columns.Add(FeatureGenericStrings.FadeOnTimeColumn, typeof(int));
            fadesTable.Columns.Add(FeatureGenericStrings.SwitchOffDelayTimeColumn, typeof(int));
            fadesTable.Columns.Add(FeatureGenericStrings.FadeOffTimeColumn, typeof(int));
        }
        //Add the fade tables
        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadesTable);
    }
    #endregion

    public override List<ushort> UsedMemoryBanks()
    {
        unchecked
        {
            // Bank 9 holds the fade values at 0x16 to 0x18.
            return new List<ushort>() { 9 };
        }
    }

    #region Command Execution
    /// <summary>
    /// Read all line switch information for a node
    /// </summary>
    /// <param name="node">Node to read from</param>
    internal void RefreshFadeValues(NetworkNode node)
    {
        // The read is wrapped in an action so it runs in queue order, after any read or write
        // already queued for this node.
        Action fadeA = () =>
        {
            //Inside an action so it happens after the other read is complete
            ReadFadeValues(node);
        };
        // The table is cleared before the read is queued, so each refresh ends with only the newly
        // read row. If the read never completes, the table stays empty.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(fadeA, FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Generic function to set the  fade on value, switch off delay value and the fade off value for a specific fadevalue associated to the node
    ///  </summary>
    /// <param name="fadeOnTime">100ms time period for fade on duration</param>
    /// <param name="switchOffDelayTime">100ms time period for switch off delay</param>
    /// <param name="fadeOffTime">100ms time period for fade off duration</param>
    /// <param name="node">NetworkNode on which the feature will be executed</param>
    internal void QueueFadeWrite(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        //Check for invalid values
        unchecked
        {
            // Range checks run before anything is queued, so an out-of-range value throws to the
            // caller and never reaches the node. Fade times are limited to 0 to 9.
            if (fadeOnTime < 0 || fadeOnTime > 9)
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, CommonStrings.FadeOnTimeStringX, LsoS.am));
            }
            if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantLookup.oi(20))
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, CommonStrings.SwitchOffDelayTimeStringX, LsoS.be));
            }
            if (fadeOffTime < 0 || fadeOffTime > 9)
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, CommonStrings.FadeOffTimeStringX, LsoS.am));
            }
        }
        //Queue the action
        Action a = () =>
        {
            // The values are captured by the lambda and written only when the queue runs the
            // action. The virtual call lets ExtendedFadeFeature write them another way.
            WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node);
        };
        QueueAction(a, FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Write the fade values to the node
    /// </summary>
    /// <param name="fadeOnTime">100ms time period for fade on duration</param>
    /// <param name="switchOffDelayTime">100ms time period for switch off delay</param>
    /// <param name="fadeOffTime">100ms time period for fade off duration</param>
    /// <param name="node">NetworkNode to execute on</param>
    protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        byte[] data = new byte[12];

        unchecked
        {
            // The byte order in this command is fade-off, delay high, delay low, fade-on. It is
            // not the same order as the memory-bank addresses.
            data[0] = (byte)fadeOffTime;
            // Switch-off delay goes out big-endian: high byte first, then low byte. For example,
            // 300 gives 0x01 then 0x2C.
            data[1] = (byte)((switchOffDelayTime >> 0x8) & 0xFF);
            data[2] = (byte)(switchOffDelayTime & 0xFF);
            data[3] = (byte)fadeOnTime;
            data[ConstantLookup.oi(1)] = 0x01;
            // The 12-byte buffer stays zero past the bytes set above.
            WriteCommandEntry(14, 0x15, data, node, true);
        }
    }

    #region Read Fade Values

    /// <summary>
    /// Read the node's fade values
    /// </summary>
    /// <param name="node">Network node to read from</param>
    private void ReadFadeValues(NetworkNode node)
    {
        // The 0x18 read is queued last because its reply is what triggers the save. The 0x17 read
        // takes two bytes because the delay is a 16-bit value.
        ReadMemoryBank(9, 0x16, 0x01, FadeValueMessageReceived, node);
        ReadMemoryBank(9, 0x17, 0x02, FadeValueMessageReceived, node);
        ReadMemoryBank(9, 0x18, 0x01, FadeValueMessageReceived, node);
    }

    /// <summary>
    /// Method to handle fade value bank responses
    /// </summary>
    /// <param name="message">Message from the node</param>
    private void FadeValueMessageReceived(CommunicationMessage message)
    {
        // The row is saved only when the 0x18 reply arrives. The values from 0x16 and 0x17 are
        // held in fields until then. If 0x18 answers before the others, the row gets whatever the
        // fields held from an earlier read.
        bool alllDetailsKnown = false;
        switch (message.Addr)
        {
            case 0x16:
                _fadeOnTime = message.Data[0];
                break;
            case 0x17:
                // This rebuilds the big-endian delay from two bytes. For example, 0x01 and 0x2C
                // give 300. It must match how WriteFadeCommand encodes the value.
                _switchOffDelayTime = (message.Data[0] << 0x8) + message.Data[1];
                break;
            case 0x18:
                _fadeOffTime = message.Data[0];
                alllDetailsKnown = true;
                break;
        }

        //All details now known so save them
        if (alllDetailsKnown)
        {
            // Each complete set of three replies adds one row to the table. Consumers read the
            // values from that row.
            SaveFadeValues(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    /// <summary>
    /// Save the fade values
    /// </summary>
    /// <param name="fadeOnTime">100ms time period for fade on duration</param>
    /// <param name="switchOffDelayTime">100ms time period for switch off delay</param>
    /// <param name="fadeOffTime">100ms time period for fade off duration</param>
    private void SaveFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        //Save the values
        var fadeValueRow = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        fadeValueRow.Add(new object[] { fadeOnTime, switchOffDelayTime, fadeOffTime });
    }
    #endregion
    #endregion

    #region Fields
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;
    #endregion
}
#region Secondary Node Commands
/// <summary>
/// SCR Feature for the line switch fade values of a secondary node
/// </summary>
internal class ExtendedFadeFeature : FadeFeature
{
    #region Construction
    internal ExtendedFadeFeature(ICommunicationManager commManager) :
        base(commManager)
    {
    }
    #endregion

    #region Command Execution

    /// <summary>
    /// Set the light level context and necessary properties
    /// </summary>
    /// <param name="activeLevel">Light level when inside active time</param>
    /// <param name="inactiveLevel">Light level when inside inactive time</param>
    /// <param name="polarity">Polarity of sensor</param>
    /// <param name="node">NetworkNode to execute on</param>
    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        unchecked
        {
            // The bank is unlocked before the writes and locked after them. Any new write to bank
            // 9 needs the same unlock/lock pair around it.
            UnlockMemoryBank(9, node);
            // Each level is cast to ushort and written big-endian as two bytes. Values outside 0
            // to 65535 wrap when cast.
            WriteMemoryBank(9, (byte)ConstantLookup.oi(1), Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
            WriteMemoryBank(9, (byte)ConstantLookup.oi(8), Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
            WriteMemoryBank(9, 0x08, new byte[1] { (byte)polarity }, node);
            LockMemoryBank(9, node);
        }
    }

    /// <summary>
    /// Write the fade values to the node's memory bank
    /// </summary>
    /// <param name="fadeOnTime">100ms time period for fade on duration</param>
    /// <param name="switchOffDelayTime">100ms time period for switch off delay</param>
    /// <param name="fadeOffTime">100ms time period for fade off duration</param>
    /// <param name="node">NetworkNode to execute on</param>
    protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        unchecked
        {
            UnlockMemoryBank(9, node);
            // These are the same bank 9 addresses that ReadFadeValues reads (0x16, 0x17, 0x18).
            // That lets a refresh read back what was written. The delay keeps the two-byte
            // big-endian layout.
            WriteMemoryBank(9, 0x16, new byte[1] { (byte)fadeOnTime }, node);
            WriteMemoryBank(9, 0x17, Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
            WriteMemoryBank(9, 0x18, new byte[1] { (byte)fadeOffTime }, node);
            LockMemoryBank(9, node);
        }
    }

    /// <summary>
    /// Enable or disable the line switch
    /// </summary>
    /// <param name="enabled">true = enable, false = disable</param>
    /// <param name="node">Node to execute on</param>
    protected override void SendEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(9, node);
        // The enabled flag is stored as one byte at 0x19, and GetLineSwitchState reads the
        // same address.
        WriteMemoryBank(9, 0x19, new byte[1] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank(9, node);
    }

    /// <summary>
    /// Read the line switch enabled status
    /// </summary>
    /// <param name="node">Network node to read from</param>
    protected override void GetLineSwitchState(NetworkNode node)
    {
        ReadMemoryBank(9, 0x19, 0x01, OnStatusReceived, node);
    }

    /// <summary>
    /// Read the dim level value
    /// </summary>
    /// <param name="node">Network node to read from</param>
    protected override void ReadLevelCommand(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oi(26), (byte)ConstantLookup.oi(1), 0x01, HandleLevelMessage, node);
    }
    #endregion

    #region Read handlers for the bank data

    /// <summary>
    /// Method to handle enabled status bank responses
    /// </summary>
    /// <param name="message">Message from the node</param>
    protected override void OnStatusReceived(CommunicationMessage message)
    {
        // Any nonzero byte is treated as enabled.
        StoreEnabled(System.Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// Method to handle dim level bank responses
    /// </summary>
    /// <param name="message">Message from the node</param>
    protected void HandleLevelMessage(CommunicationMessage message)
    {
        // Each dim-level reply adds one row, using only the first data byte.
        AddDimLevelRow(message.Data[0]);
    }
    #endregion
}

#endregion
