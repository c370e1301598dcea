using System;
using System.Data;
using System.Collections.Generic;

using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;

/// <summary>
/// Line switch fade values.
/// </summary>
internal class FadeValuesFeature : LineSwitchFeature
{
    //! Fade on time.
    int _fadeOnTime = 0;

    //! Fade off time.
    int _fadeOffTime = 0;

    //! Switch off delay time
    int _switchOffDelayTime = 0;

    /// <summary>
    /// Creates the DataTable that holds the Line Switch Fade Values.
    /// </summary>
    /// <param name="commManager">Communication Manager</param>
    public FadeValuesFeature(ICommunicationManager commManager) : base(commManager)
    {
        // The column order must match the argument order in AddFadeRow: fade on time, switch off
        // delay time, fade off time.
        DataTable FadeValues = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);

        FadeValues.Columns.Add(ResourceLookup.en(9779), typeof(int));
        FadeValues.Columns.Add(ResourceLookup.en(9734), typeof(int));
        FadeValues.Columns.Add(ResourceLookup.en(10180), typeof(int));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.FadeValues, FadeValues);
    }

    /// <summary>
    /// Returns the list of used memory banks
    /// </summary>
    /// <returns>Used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> bankList = new List<ushort>();
        // Line switch fade values
        bankList.Add(9);
        return bankList;
    }

    #region Set Line Switch Fade Values

    ///<summary>
    /// Clears the fade values data and queues the query of the line switch fade values.
    ///</summary>
    /// <param name="node">Target node </param>
    internal void ReloadFadeValues(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(() => { ReadFadeValues(node); }, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }

    ///<summary>
    /// Checks the ranges and queues the setting of the line switch fade values.
    /// </summary>
    ///<param name = "fadeOnTime" > Fade on time </param>
    ///<param name = "switchOffDelayTime" > switch off delay time </param>
    ///<param name = "fadeOffTime" > Fade off time </param>
    /// <param name="node">Target node to which the values are to be sent</param>
    internal void SetFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // All three ranges are checked before anything is queued, so an out-of-range value throws
        // and nothing is sent. Fade on and fade off share the same upper bound.
        if (fadeOnTime < 0 || fadeOnTime > ConstantHelper.eq(19))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.en(10184), ResourceLookup.en(10205)));

        if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantHelper.eq(20))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.en(10148), ResourceLookup.en(10174)));

        if (fadeOffTime < 0 || fadeOffTime > ConstantHelper.eq(19))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.en(10119), ResourceLookup.en(10205)));

        QueueAction(() => { WriteFadeEntry(fadeOnTime, switchOffDelayTime, fadeOffTime, node); }, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
    }

    ///<summary>
    /// Sends the line switch fade values as a command entry.
    /// </summary>
    ///<param name = "fadeOnTime" > Fade on time </param>
    ///<param name = "switchOffDelayTime" > switch off delay time </param>
    ///<param name = "fadeOffTime" > Fade off time </param>
    /// <param name="node">Target node to which the values are to be sent</param>
    protected virtual void WriteFadeEntry(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // The fade times are cast to a single byte each, and only the delay gets two bytes, high
        // byte first. The range checks exist only in SetFadeValues, so direct callers pass values
        // through unchecked.
        byte[] data = new byte[ConstantHelper.eq(12)];
        data[0] = (byte)fadeOffTime;

        data[1] = (byte)((switchOffDelayTime >> ConstantHelper.eq(7)) & ConstantHelper.eq(13));
        data[2] = (byte)(switchOffDelayTime & ConstantHelper.eq(13));

        data[3] = (byte)fadeOnTime;

        // This slot always holds 1, whatever values are passed.
        data[ConstantHelper.eq(1)] = 1;

        WriteCommandEntry(0x000E, (byte)ConstantHelper.eq(21), data, node, true);
    }

    /// <summary>
    ///  Reads the fade on time, switch off delay time and fade off time.
    /// </summary>
    /// <param name="node">Node to which the request is to be sent.</param>
    private void ReadFadeValues(NetworkNode node)
    {
        // The row is added only when the 0x18 response arrives. It uses whatever fade on and delay
        // values are stored at that moment, so these reads are issued in address order.
        ReadMemoryBank(9, 0x16, 1, OnFadeRead, node);
        ReadMemoryBank(9, 0x17, 2, OnFadeRead, node);
        ReadMemoryBank(9, 0x18, 1, OnFadeRead, node);
    }

    /// <summary>
    /// Process the response of the line switch fade values
    /// </summary>
    /// <param name="message">Response Message</param>
    private void OnFadeRead(CommunicationMessage message)
    {
        // Responses for any other address are ignored.
        switch(message.Addr)
        {
            // Fade On Time
            case 0x16:
                {
                    _fadeOnTime = message.Data[0];
                }
                break;

            // Switch off delay time
            case 0x17:
                {
                    // The high byte comes first. For example, bytes 0x01 and 0x2C give 0x012C,
                    // which is 300, when the shift is 8.
                    _switchOffDelayTime = (message.Data[0] << ConstantHelper.eq(7)) + message.Data[1];
                }
                break;

            // Fade Off Time
            case 0x18:
                {
                    _fadeOffTime = message.Data[0];
                    // A row is added on every 0x18 response, so repeated reloads each add one row
                    // after their clear.
                    AddFadeRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
                }
                break;
        }
    }

    /// <summary>
    /// Displays fade values to the targeted dataset
    /// </summary>
    /// <param name="fadeOnTime">fade on time value</param>
    /// <param name="switchOffDelayTime">switch off time value</param>
    /// <param name="fadeOffTime">fade off time value</param>
    private void AddFadeRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Rows.Add(new object[] {
            fadeOnTime,
            switchOffDelayTime,
            fadeOffTime });
    }
    #endregion
}
