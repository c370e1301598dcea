using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using FeatureGenerics;
using CommLayer;

/// <summary>
/// Holds the fade on, switch off delay and fade off times for a line switch; subclasses can change
/// how a write is transmitted by overriding WriteFadeCommand.
/// </summary>
internal class FadeFeature : LineSwitchFeature
{
    /// <summary>
    /// The three fields below gather the separate memory bank read-backs until the fade off time
    /// arrives and completes a row.
    /// </summary>
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;

    public FadeFeature(ICommunicationManager commManager) : base(commManager)
    {
        // create new data storage tables
        var lineSwitchTypeTable = new DataTable(FeatureSet.LineSwitch.FadeValues);
        lineSwitchTypeTable.Columns.Add("Fade on time", typeof(int));
        lineSwitchTypeTable.Columns.Add("Switch off delay time", typeof(int));
        lineSwitchTypeTable.Columns.Add("Fade off time", typeof(int));
        // The table is registered under the same key that ReloadFadeValues clears and AddFadeRow
        // fills, so the key must stay the same in all three places.
        base.FeatureData.Add(FeatureSet.LineSwitch.FadeValues, lineSwitchTypeTable);
    }

    /// <summary>
    /// Indicates which memory banks are needed while running this feature.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Names only the memory bank that this feature and SwitchConfigWriter read and write.
        return new List<ushort>() { (ushort)ConstantResolver.oi(9) };
    }
    
    /// <summary>
    /// Retrieves the current fade on time, switch off delay time and fade off time from the Line Switch.
    /// </summary>
    /// <param name="node">the node for which the action should be executed</param>
    internal void ReloadFadeValues(NetworkNode node)
    {
        // clear the data storage table
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();

        // add to process queue
        QueueAction(() => ReadFadeValues(node), FeatureSet.LineSwitch.FadeValues, (ReadWriteStatus)ConstantResolver.oi(3), node);
    }

    /// <summary>
    /// Checks the passed fade on time, switch off delay time and fade off time and queues their transmission to the Line Switch.
    /// </summary>
    /// <param name="fadeOnTime">the fade on time</param>
    /// <param name="switchOffDelayTime">the switch off delay time</param>
    /// <param name="fadeOffTime">the fade off time</param>
    /// <param name="node">the node for which the action should be executed</param>
    internal void QueueFadeWrite(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // plausibility check fade on time
        if (fadeOnTime < 0 || fadeOnTime > ConstantResolver.oi(19))
        {
            // The fade on and fade off times share the same upper limit and differ only in the
            // parameter name passed to the message.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.of(18575), cb.of(18618)));
        }

        // plausibility check switch off delay time
        if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantResolver.oi(20))
        {
            // The switch off delay takes its own limit because it is sent as two bytes, while both
            // fade times are sent as one byte each.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.of(18611), cb.of(18597)));
        }

        // plausibility check fade off time
        if (fadeOffTime < 0 || fadeOffTime > ConstantResolver.oi(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.of(18652), cb.of(18618)));
        }

        // add to process queue
        QueueAction(() => WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, (ReadWriteStatus)ConstantResolver.oi(1), node);
    }

    /// <summary>
    /// Transmits the fade on time, switch off delay time and fade off time for the Line Switch as a command entry.
    /// </summary>
    /// <param name="fadeOnTime">the fade on time</param>
    /// <param name="switchOffDelayTime">the switch off delay time</param>
    /// <param name="fadeOffTime">the fade off time</param>
    /// <param name="node">the node for which the action should be executed</param>
    protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Bytes 0 to 3 are filled explicitly, and the index taken from ConstantResolver is then
        // set to 1, so the array length must cover every index used.
        var data = new byte[ConstantResolver.oi(12)];
        // A fade time above 255 would lose its high bits in this cast, so the range check in
        // QueueFadeWrite must stay within one byte.
        data[0] = (byte)fadeOffTime;
        // The delay is packed high byte first; for example 300 becomes 0x01 then 0x2C.
        data[1] = (byte)((switchOffDelayTime >> 8) & 0xFF);
        data[2] = (byte)(switchOffDelayTime & 0xFF);
        data[3] = (byte)fadeOnTime;
        data[ConstantResolver.oi(1)] = 1;
        WriteCommandEntry((ushort)ConstantResolver.oi(14), (byte)ConstantResolver.oi(21), data, node, true);
    }

    #region Private methods

    /// <summary>
    /// Reads the fade on time, switch off delay time and fade off time from the Line Switch.
    /// </summary>
    /// <param name="node">the node for which the action should be executed</param>
    private void ReadFadeValues(NetworkNode node)
    {
        // fade on time
        this.ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(22),
            1, HandleFadeMessage, node);

        // switch off delay time
        this.ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(23),
            2, HandleFadeMessage, node);

        // fade off time
        this.ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(24),
            1, HandleFadeMessage, node);
    }

    /// <summary> Handles the fade value read-back. </summary>
    /// <param name="message">the received message with the read information</param>
    private void HandleFadeMessage(CommunicationMessage message)
    {
        // fade on time
        if (message.Addr == ConstantResolver.oi(22))
        {
            // A fade time is one byte, so the value stored here always lies between 0 and 255.
            _fadeOnTime = message.Data[0];
        }
        // switch off delay time
        if (message.Addr == ConstantResolver.oi(23))
        {
            // The delay is rebuilt high byte first, the reverse of the write order; for example
            // 0x01, 0x2C gives 300.
            _switchOffDelayTime = (message.Data[0] << 8)
                                   + message.Data[1];
        }
        // fade off time
        if (message.Addr == ConstantResolver.oi(24))
        {
            // The fade off time is read last in ReadFadeValues, so only its reply adds a row; if
            // that reply arrives before the others, the row holds older field values.
            _fadeOffTime = message.Data[0];

            // gather data and write to data storage
            this.AddFadeRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    /// <summary>
    /// Stores the passed read back information in the right order in the
    /// specified data storage table which can be queried by the user.
    /// </summary>
    /// <param name="fadeOnTime">the current fade on time</param>
    /// <param name="switchOffDelayTime">the current switch off delay time</param>
    /// <param name="fadeOffTime">the current fade off time</param>
    private void AddFadeRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        // store information
        var rows = this.FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        // The argument order must match the column order set in the constructor.
        rows.Add(fadeOnTime, switchOffDelayTime, fadeOffTime);
    }
    
    #endregion
}
