using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using Utility;

/// <summary>
/// Keeps the three fade settings of a line switch in a table with one row per completed read.
/// </summary>
internal class FadeValueLineSwitch : LineSwitchCommand
{
    /// <summary>
    /// Read responses arrive one at a time, so the values are held here until the last one
    /// completes a row.
    /// </summary>
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;

    /// <summary>
    /// Constructs a new instance of the <see cref="FadeValueLineSwitch"/> class
    /// using the specified <see cref="ICommunicationManager"/>
    /// </summary>
    /// <param name="commManager">The <see cref="ICommunicationManager"/> that will be used to interact with the
    /// physical device</param>
    public FadeValueLineSwitch(ICommunicationManager commManager) : base(commManager)
    {
        // The table and its key share the same name, so callers find the table under the feature
        // name.
        DataTable fadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
        _ = fadeValues.Columns.Add(FeatureLineSwitchStrings.FadeOnFieldName, typeof(int));
        _ = fadeValues.Columns.Add(FeatureLineSwitchStrings.SwitchOffDelayFieldName, typeof(int));
        _ = fadeValues.Columns.Add(FeatureLineSwitchStrings.FadeOffFieldName, typeof(int));

        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeValues);
    }

    /// <inheritdoc/>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() =>
        new System.Collections.Generic.List<ushort>() { (ushort)ConstantTable.Get(9) };

    /// <summary>
    /// Clears the stored fade values and queues a read of them from the device
    /// </summary>
    internal void RefreshFadeValues(NetworkLayout.NetworkNode node)
    {
        // Cleared before queuing the read so that the table holds only the row the new read
        // produces.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();

        QueueAction(() => ReadFadeValuesInternal(node),
                    FeatureSet.LineSwitch.FadeValues,
                    ReadWriteStatus.Read,
                    node);
    }

    /// <summary>
    /// Checks the fade values and queues writing them to the device
    /// </summary>
    internal void SaveFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        // Fade-on and fade-off share one upper bound, while the switch-off delay has its own
        // bound.
        if (fadeOnTime < 0 || fadeOnTime > ConstantTable.Get(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureLineSwitchStrings.FadeOnFieldName,
                string.Format("0-{0}", ConstantTable.Get(19))));
        }

        // The message text gives the range as 0-255 rather than the bound actually checked.
        if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantTable.Get(20))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureLineSwitchStrings.SwitchOffDelayFieldName,
                "0-255"));
        }

        if (fadeOffTime < 0 || fadeOffTime > ConstantTable.Get(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureLineSwitchStrings.FadeOffFieldName,
                string.Format("0-{0}", ConstantTable.Get(19))));
        }

        // The values are captured by the closure, so the write uses the values checked here even
        // if it runs later.
        QueueAction(() => WriteFadeValuesCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node),
                    FeatureSet.LineSwitch.FadeValues,
                    ReadWriteStatus.Write,
                    node);
    }

    /// <summary>
    /// Sends the fade values to the device as a single command entry
    /// </summary>
    protected virtual void WriteFadeValuesCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.Get(12)];
        // The command order is fade-off, then the delay's high and low bytes, then fade-on, which
        // is the reverse of the memory layout read below.
        data[0] = (byte)fadeOffTime;
        // Splits the delay into two bytes, high byte first, matching how the read rebuilds it.
        data[1] = (byte)(switchOffDelayTime >> ConstantTable.Get(7) & ConstantTable.Get(13));
        data[2] = (byte)(switchOffDelayTime & ConstantTable.Get(13));
        data[3] = (byte)fadeOnTime;
        data[ConstantTable.Get(1)] = 1;

        WriteCommandEntry((ushort)ConstantTable.Get(14),
                          (byte)ConstantTable.Get(21),
                          data,
                          node,
                          true);
    }

    /// <summary>
    /// Reads the fade values from the LineSwitch
    /// </summary>
    private void ReadFadeValuesInternal(NetworkLayout.NetworkNode node)
    {
        // Three separate reads feed one handler, and the handler picks a field by the response
        // address.
        _ = ReadMemoryBank((ushort)ConstantTable.Get(9),
                           (byte)ConstantTable.Get(22),
                           1,
                           ReadTagMemoryBank3FadeValues,
                           node);

        _ = ReadMemoryBank((ushort)ConstantTable.Get(9),
                           (byte)ConstantTable.Get(23),
                           2,
                           ReadTagMemoryBank3FadeValues,
                           node);

        _ = ReadMemoryBank((ushort)ConstantTable.Get(9),
                           (byte)ConstantTable.Get(24),
                           1,
                           ReadTagMemoryBank3FadeValues,
                           node);
    }

    /// <summary>
    /// Stores the fade value held in a read response; once the last one arrives the values are added as a row
    /// </summary>
    private void ReadTagMemoryBank3FadeValues(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.Get(22))
        {
            _fadeOnTime = message.Data[0];
        }
        else if (message.Addr == ConstantTable.Get(23))
        {
            // Rebuilds the delay from two bytes, high byte first; for example, bytes 1 and 44 give
            // 300 if the shift is eight bits.
            _switchOffDelayTime = (message.Data[0] << ConstantTable.Get(7)) + message.Data[1];
        }
        else if (message.Addr == ConstantTable.Get(24))
        {
            // The fade-off response is taken as the last one. A row is added only when it arrives,
            // using whatever the other two fields currently hold.
            _fadeOffTime = message.Data[0];

            AddFadeValuesRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    /// <summary>
    /// Adds the given fade values as a new row of the fade values table
    /// </summary>
    private void AddFadeValuesRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        _ = rows.Add(new object[] { fadeOnTime, switchOffDelayTime, fadeOffTime });
    }
}
