/*
 * Layers polling of power and energy-unit readings over EnergyCounterReader. Each reader's
 * constructor registers one DataTable per reading in FeatureData, keyed and column-named by the
 * reading's name, so the tables must exist before any Queue method runs. A Queue method clears its
 * table's rows, then hands QueueAction a deferred ReadMemoryBank call. That call's callback
 * decodes the message bytes and appends one row. UnitEnergyReader inherits the actual-power table
 * through ExtendedMeterReader, so it holds three tables.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;

/// <summary>
/// The Actual Power Consumption will be polled and read.
/// </summary>
internal class ActualPowerReader : EnergyCounterReader
{
    #region Constructor

    public ActualPowerReader(ICommunicationManager commManager)
        : base(commManager)
    {
        // AppendActualPower stores an int in this ulong column, which the DataTable converts on
        // insertion; decoded values run from 0 to 65535, so no negative value reaches it.
        DataTable dtActualPowerConsumption = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
        dtActualPowerConsumption.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));
        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, dtActualPowerConsumption);
    }

    #endregion

    #region Poll Data

    internal void QueueActualPowerRead(NetworkNode node)
    {
        // Clearing first means that once the callback runs, the table holds only this read's
        // result and no samples from an earlier poll.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        QueueAction(() => ReadActualPowerBank(node), FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadActualPowerBank(NetworkNode node)
    {
        // Two bytes are requested, matching the two bytes HandleActualPowerMessage combines.
        ReadMemoryBank((ushort)ConstantResolver.pp(6), (byte)ConstantResolver.pp(14), 2, (m) => HandleActualPowerMessage(m), node);
    }

    protected virtual void HandleActualPowerMessage(CommunicationMessage message)
    {
        // Big-endian 16-bit value: bytes 0x01, 0xF4 give 256 + 244 = 500. Data shorter than two
        // bytes throws IndexOutOfRangeException.
        int actualPowerConsumption = (message.Data[0] << 8) | message.Data[1];
        AppendActualPower(actualPowerConsumption);
    }

    #endregion

    #region Supporting Method

    protected void AppendActualPower(int actualPowerConsumption)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }

    #endregion
}

/// <summary>
/// Adds nothing to ActualPowerReader; it passes the communication manager through, and
/// UnitEnergyReader builds on it.
/// </summary>
internal class ExtendedMeterReader : ActualPowerReader
{
    #region Constructor

    public ExtendedMeterReader(ICommunicationManager commManager)
        : base(commManager) { }

    #endregion
}

/// <summary>
/// Both UnitOfEnergyConsumed and UnitOfEnergyConsumedTotal will be polled and read.
/// </summary>
internal class UnitEnergyReader : ExtendedMeterReader
{
    #region Constructor

    public UnitEnergyReader(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable dtUnitOfEnergyConsumed = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        DataTable dtUnitOfEnergyConsumedTotal = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
        // Both columns hold signed bytes, matching the sbyte casts in the two Handle methods.
        dtUnitOfEnergyConsumed.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));
        dtUnitOfEnergyConsumedTotal.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, dtUnitOfEnergyConsumed);
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, dtUnitOfEnergyConsumedTotal);
    }

    #endregion

    #region Poll Data

    internal void QueueUnitOfEnergyRead(NetworkNode node)
    {
        // Only this reading's table is cleared; the total table keeps its rows until
        // QueueUnitOfEnergyTotalRead runs.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        QueueAction(() => ReadUnitOfEnergyBank(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.Read, node);
    }

    internal void QueueUnitOfEnergyTotalRead(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        QueueAction(() => ReadUnitOfEnergyTotalBank(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadUnitOfEnergyBank(NetworkNode node)
    {
        // One byte is requested because the handler reads only Data[0].
        ReadMemoryBank((ushort)ConstantResolver.pp(6), (byte)ConstantResolver.pp(15), 1, (m) => HandleUnitOfEnergyMessage(m), node);
    }

    protected virtual void ReadUnitOfEnergyTotalBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantResolver.pp(6), (byte)ConstantResolver.pp(16), 1, (m) => HandleUnitOfEnergyTotalMessage(m), node);
    }

    protected virtual void HandleUnitOfEnergyMessage(CommunicationMessage message)
    {
        // The cast reinterprets the byte as signed in the default unchecked context: 0xFD becomes
        // -3, while 0x02 stays 2.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];
        AddUnitOfEnergySample(unitOfEnergyConsumed);
    }

    protected virtual void HandleUnitOfEnergyTotalMessage(CommunicationMessage message)
    {
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];
        AddUnitOfEnergyTotalSample(unitOfEnergyConsumedTotal);
    }

    #endregion
    
    #region Supporting Method

    protected void AddUnitOfEnergySample(sbyte unitOfEnergyConsumed)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    /// <summary>
    /// Rows are appended, not replaced, so callbacks that arrive without a Queue call in between
    /// accumulate samples.
    /// </summary>
    protected void AddUnitOfEnergyTotalSample(sbyte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }

    #endregion
}
