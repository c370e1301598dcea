/*
 * Keeps a line switch's fade timing. The constructor registers a three-column integer table, and a
 * read fills one row of it from three separate memory-bank replies. A write checks its values
 * before queueing a command. Both directions go through QueueAction, so the device work is handed
 * to that queue rather than done inside the Queue methods. WriteFadeCommand is virtual, so a
 * subclass can replace the command-entry encoding with direct memory-bank writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using FeatureGenerics;

internal class FadeLightDevice : LineSwitchDevice
{
    /// <summary>
    /// These fields carry partial results between the three read replies. Queueing a new read does
    /// not reset them.
    /// </summary>
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;

    #region Constructor

    public FadeLightDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Column order must match AddValuesToTable, which adds rows by position as on-time, delay,
        // off-time.
        DataTable dataTable = new DataTable(FeatureSet.LineSwitch.FadeValues);
        dataTable.Columns.Add(FeatureGenericStrings.Value.FadeOnTime, typeof(int));
        dataTable.Columns.Add(FeatureGenericStrings.Value.SwitchOffDelayTime, typeof(int));
        dataTable.Columns.Add(FeatureGenericStrings.Value.FadeOffTime, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, dataTable);
    }

    #endregion

    #region Overrides

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.oi(9) };
    }

    #endregion

    #region Methods

    #region Get Methods

    internal void QueueFadeRead(NetworkNode node)
    {
        // Clearing before queueing keeps rows from an earlier read out of the new result.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(() => ReadFadeValues(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }

    private void ReadFadeValues(NetworkNode node)
    {
        // The delay is requested as two bytes and each fade time as one. All three replies go to
        // one handler, which tells them apart by address.
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), 1, HandleFadeResponse, node);
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), 2, HandleFadeResponse, node);
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), 1, HandleFadeResponse, node);
    }

    private void HandleFadeResponse(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.oi(22))
        {
            _fadeOnTime = message.Data[0];
        }
        else if (message.Addr == ConstantTable.oi(23))
        {
            // The first byte is the high part. It is shifted by the constant-table shift value,
            // and the second byte is added to it.
            _switchOffDelayTime = (message.Data[0] << ConstantTable.oi(7)) + message.Data[1];
        }
        else if (message.Addr == ConstantTable.oi(24))
        {
            _fadeOffTime = message.Data[0];
            // A row is appended only when the off-time reply arrives, using whatever the other two
            // fields hold at that moment. This relies on the two earlier replies having been
            // handled first.
            AddValuesToTable(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    private void AddValuesToTable(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        rows.Add(new object[] { fadeOnTime, switchOffDelayTime, fadeOffTime });
    }

    #endregion

    #region Set Methods

    internal void QueueFadeWrite(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Each value must lie between zero and its table limit. An out-of-range value throws
        // before anything is queued, so no partial write happens.
        if (fadeOnTime < 0 || fadeOnTime > ConstantTable.oi(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Value.FadeOnTime, FeatureGenericStrings.Value.OneToTwentySecconds));
        }

        if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantTable.oi(20))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Value.SwitchOffDelayTime, FeatureGenericStrings.Value.TenToTwoHundredthsOfSeconds));
        }

        if (fadeOffTime < 0 || fadeOffTime > ConstantTable.oi(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Value.FadeOffTime, FeatureGenericStrings.Value.OneToTwentySecconds));
        }

        // The lambda captures the checked arguments, and virtual dispatch runs a subclass override
        // when one exists.
        QueueAction(() => WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
    }

    #endregion

    protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Packs the off-time, the delay split into masked high and low bytes, and the on-time into
        // the first four slots. It then sets a further slot to 1 and sends the whole array as one
        // command entry.
        byte[] data = new byte[ConstantTable.oi(12)];
        data[0] = (byte)fadeOffTime;
        data[1] = (byte)((switchOffDelayTime >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[2] = (byte)(switchOffDelayTime & ConstantTable.oi(13));
        data[3] = (byte)fadeOnTime;
        data[ConstantTable.oi(1)] = 1;
        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(21), data, node, true);
    }

    #endregion
}
