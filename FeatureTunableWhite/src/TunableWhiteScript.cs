/*
 * Defines the shared base for tunable-white feature scripts: the constructor registers one
 * DataTable per tunable-white parameter in FeatureData, and the public methods queue node
 * operations through QueueAction. Each queued lambda wraps an abstract protected method, so
 * subclasses supply the actual messaging, while this class fixes the table layout and the key and
 * status each operation is queued under. The abstract handlers and node methods form the contract
 * a concrete script must fill in.
 */
using System;
using System.Data;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using static Utility.FeatureSet;

internal abstract class TunableWhiteScript : FeatureScript
{
    #region Constructors

    /// <summary>
    /// Builds the per-parameter tables before any node operation can run, so later reads and writes
    /// find them under their FeatureData keys. Each table takes its parameter name as both its
    /// table name and its single column name, with the column typed to the parameter's width: byte,
    /// ushort, Int16 or int.
    /// </summary>
    protected TunableWhiteScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Configuration method and light output over Tc are the only single-value parameters
        // stored as byte; the colour coordinates, Tc limits, lumen and current values use ushort.
        DataTable tmpDataTable = new DataTable(TunableWhite.ConfigurationMethod);
        tmpDataTable.Columns.Add(TunableWhite.ConfigurationMethod, typeof(byte));
        FeatureData.Add(TunableWhite.ConfigurationMethod, tmpDataTable);

        DataTable tmpDataTable2 = new DataTable(TunableWhite.CoolX);
        tmpDataTable2.Columns.Add(TunableWhite.CoolX, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolX, tmpDataTable2);

        DataTable tmpDataTable3 = new DataTable(TunableWhite.CoolY);
        tmpDataTable3.Columns.Add(TunableWhite.CoolY, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolY, tmpDataTable3);

        DataTable tmpDataTable7 = new DataTable(TunableWhite.TcPhysicalCoolest);
        tmpDataTable7.Columns.Add(TunableWhite.TcPhysicalCoolest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcPhysicalCoolest, tmpDataTable7);

        DataTable tmpDataTable8 = new DataTable(TunableWhite.CoolRatedLm);
        tmpDataTable8.Columns.Add(TunableWhite.CoolRatedLm, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolRatedLm, tmpDataTable8);

        DataTable tmpDataTable9 = new DataTable(TunableWhite.CoolRatedCurrent);
        tmpDataTable9.Columns.Add(TunableWhite.CoolRatedCurrent, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolRatedCurrent, tmpDataTable9);

        DataTable tmpDataTable4 = new DataTable(TunableWhite.WarmX);
        tmpDataTable4.Columns.Add(TunableWhite.WarmX, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmX, tmpDataTable4);

        DataTable tmpDataTable5 = new DataTable(TunableWhite.WarmY);
        tmpDataTable5.Columns.Add(TunableWhite.WarmY, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmY, tmpDataTable5);

        DataTable tmpDataTable6 = new DataTable(TunableWhite.TcPhysicalWarmest);
        tmpDataTable6.Columns.Add(TunableWhite.TcPhysicalWarmest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcPhysicalWarmest, tmpDataTable6);

        DataTable tmpDataTable10 = new DataTable(TunableWhite.WarmRatedLm);
        tmpDataTable10.Columns.Add(TunableWhite.WarmRatedLm, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmRatedLm, tmpDataTable10);

        DataTable tmpDataTable11 = new DataTable(TunableWhite.WarmRatedCurrent);
        tmpDataTable11.Columns.Add(TunableWhite.WarmRatedCurrent, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmRatedCurrent, tmpDataTable11);

        DataTable tmpDataTable20 = new DataTable(TunableWhite.LightOutputOverTc);
        tmpDataTable20.Columns.Add(TunableWhite.LightOutputOverTc, typeof(byte));
        FeatureData.Add(TunableWhite.LightOutputOverTc, tmpDataTable20);

        DataTable tmpDataTable16 = new DataTable(TunableWhite.PowerOnTc);
        tmpDataTable16.Columns.Add(TunableWhite.PowerOnTc, typeof(ushort));
        FeatureData.Add(TunableWhite.PowerOnTc, tmpDataTable16);

        DataTable tmpDataTable17 = new DataTable(TunableWhite.CoolLANRALIN);
        tmpDataTable17.Columns.Add(TunableWhite.CoolLANRALIN, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolLANRALIN, tmpDataTable17);

        DataTable tmpDataTable18 = new DataTable(TunableWhite.WarmLANRALIN);
        tmpDataTable18.Columns.Add(TunableWhite.WarmLANRALIN, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmLANRALIN, tmpDataTable18);

        // DutyCycles is the one table with two columns, a byte column and a ushort column, whose
        // names come from MessageTable rather than from the parameter name.
        DataTable tmpDataTable19 = new DataTable(TunableWhite.DutyCycles);
        tmpDataTable19.Columns.Add(MessageTable.qr(9366), typeof(byte));
        tmpDataTable19.Columns.Add(MessageTable.qr(9576), typeof(ushort));
        FeatureData.Add(TunableWhite.DutyCycles, tmpDataTable19);

        DataTable tmpDataTable13 = new DataTable(TunableWhite.TcCoolest);
        tmpDataTable13.Columns.Add(TunableWhite.TcCoolest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcCoolest, tmpDataTable13);

        DataTable tmpDataTable14 = new DataTable(TunableWhite.TcWarmest);
        tmpDataTable14.Columns.Add(TunableWhite.TcWarmest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcWarmest, tmpDataTable14);

        DataTable tmpDataTable21 = new DataTable(TunableWhite.SystemFailureTc);
        tmpDataTable21.Columns.Add(TunableWhite.SystemFailureTc, typeof(ushort));
        FeatureData.Add(TunableWhite.SystemFailureTc, tmpDataTable21);

        // TcOffset uses a signed 16-bit column, unlike the other Tc values, so an offset below
        // zero can be stored.
        DataTable tmpDataTable15 = new DataTable(TunableWhite.TcOffset);
        tmpDataTable15.Columns.Add(TunableWhite.TcOffset, typeof(Int16));
        FeatureData.Add(TunableWhite.TcOffset, tmpDataTable15);

        // FlexTuneProperties is the only 32-bit column registered here.
        DataTable tmpDataTable22 = new DataTable(TunableWhite.FlexTuneProperties);
        tmpDataTable22.Columns.Add(TunableWhite.FlexTuneProperties, typeof(int));
        FeatureData.Add(TunableWhite.FlexTuneProperties, tmpDataTable22);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Discards the stored offset rows and queues a fresh offset read for the node.
    /// </summary>
    internal void ResetTcOffset(NetworkNode node)
    {
        // Clears only the TcOffset table; every other registered table keeps its rows.
        FeatureData[TunableWhite.TcOffset].Clear();
        // The read is queued under the TcOffsetValues key, the same key SetTcOffsetValues uses,
        // with status code qu(3) rather than the qu(12) the two setters pass.
        QueueAction(() => SendGetTcOffset(node), TunableWhite.TcOffsetValues, (ReadWriteStatus)CodeTable.qu(3), node);
    }

    /// <summary>
    /// Queues the raw byte array for the node; the array is captured by the lambda, so changes made
    /// to it before the queued action runs are seen by SendGetValues.
    /// </summary>
    internal void SetValues(byte[] values, NetworkNode node)
    {
        // Queued under the Values key with status code qu(12), the same code SetTcOffsetValues
        // uses.
        QueueAction(() => SendGetValues(values, node), TunableWhite.Values, (ReadWriteStatus)CodeTable.qu(12), node);
    }

    /// <summary>
    /// Queues the offset bytes for the node under TcOffsetValues; how the bytes map to an offset is
    /// left to the subclass's ApplyTcOffsetValues.
    /// </summary>
    internal void SetTcOffsetValues(byte[] values, NetworkNode node)
    {
        QueueAction(() => ApplyTcOffsetValues(values, node), TunableWhite.TcOffsetValues, (ReadWriteStatus)CodeTable.qu(12), node);
    }

    /// <summary>
    /// Node-level operations that callers outside the class invoke directly, with no queuing in
    /// this base class.
    /// </summary>
    internal abstract void UpdateNode(NetworkNode node);

    internal abstract void ApplyNodeSettings(NetworkNode node);

    internal abstract void ApplyNodeLimits(NetworkNode node);

    /// <summary>
    /// Protected per-node steps that subclasses implement and call from their own code paths.
    /// </summary>
    protected abstract void InitializeNodeTables(NetworkNode node);

    protected abstract void RefreshNodeState(NetworkNode node);

    protected abstract void ApplyNodeCooling(NetworkNode node);

    /// <summary>
    /// These three are the bodies that ResetTcOffset, SetValues and SetTcOffsetValues wrap in
    /// queued lambdas.
    /// </summary>
    protected abstract void SendGetTcOffset(NetworkNode node);

    protected abstract void SendGetValues(byte[] values, NetworkNode node);

    protected abstract void ApplyTcOffsetValues(byte[] values, NetworkNode node);

    /// <summary>
    /// Message callbacks for incoming traffic, status replies and errors, each taking the received
    /// CommunicationMessage.
    /// </summary>
    protected abstract void HandleMessage(CommunicationMessage message);

    protected abstract void HandleStatusMessage(CommunicationMessage message);

    /// <summary>
    /// Receives a message as well, so a subclass can end a pending offset read based on the reply
    /// it got.
    /// </summary>
    protected abstract void StopGetTcOffsetActionTimerCallback(CommunicationMessage message);

    protected abstract void HandleErrorMessage(CommunicationMessage message);

    #endregion
}
