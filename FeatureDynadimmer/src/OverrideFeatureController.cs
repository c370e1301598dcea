/*
 * Keeps a one-column boolean table of an override setting and queues reads and writes of that
 * setting for a network node. Each queue method stores the controller, node and value in a small
 * state object, clears the table and passes a bound parameterless delegate to QueueAction, so the
 * memory read or command write runs later. A read response is turned into a bool and appended as a
 * row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using Utility;
internal class OverrideFeatureController : DynadimFeature {
    internal OverrideFeatureController(ICommunicationManager commManager) : base(commManager) {
        // The table has a single boolean column, filled only by AddOverrideRow.
        DataTable table = new DataTable(FeatureSet.Dynadim.Override);
        table.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimLed.Override, table);
    }
    internal void QueueOverrideRead(NetworkNode node) {
        ReadCallbackState state = new ReadCallbackState();
        state.controller = this;
        state.node = node;
        // Clearing first means callers see an empty table until a response arrives, not a stale
        // value.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        // The state object fixes this node for the delegate, which runs whenever the queued action
        // executes.
        QueueAction(new Action(state.RunRead), FeatureSet.Dynadim.Override, (ReadWriteStatus)NumericConstants.vc(2), state.node);
    }
    internal virtual void QueueOverrideWrite(bool overrideEnabled, NetworkNode node) {
        WriteCallbackState state = new WriteCallbackState();
        state.controller = this;
        state.overrideEnabled = overrideEnabled;
        state.node = node;
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(new Action(state.RunWrite), FeatureSet.Dynadim.Override, (ReadWriteStatus)NumericConstants.vc(3), state.node);
    }
    protected virtual void HandleReadResponse(CommunicationMessage message) {
        // Only a byte equal to the compared constant counts as enabled; any other value reads as
        // disabled.
        bool overrideEnabled = message.Data[NumericConstants.vc(1)] == NumericConstants.vc(1);
        AddOverrideRow(overrideEnabled);
    }
    /// <summary>
    /// The response goes to HandleReadResponse, which appends the parsed flag to the table.
    /// </summary>
    protected virtual void ReadOverrideMemory(NetworkNode node) => ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(31), (byte)NumericConstants.vc(0), HandleReadResponse, node);
    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node) {
        byte[] data = new byte[NumericConstants.vc(0)];
        data[NumericConstants.vc(1)] = (byte)(overrideEnabled ? NumericConstants.vc(1) : NumericConstants.vc(0));
        WriteCommandEntry((ushort)NumericConstants.vc(100), (byte)NumericConstants.vc(109), data, node, NumericConstants.vc(0) != 0);
    }
    /// <summary>
    /// Appends rather than replaces, relying on the queue methods to clear the table beforehand.
    /// </summary>
    protected void AddOverrideRow(bool overrideEnabled) {
        DataRowCollection rows = FeatureData[FeatureSet.Dynadim.Override].Rows;
        object[] values = new object[NumericConstants.vc(0)];
        values[NumericConstants.vc(1)] = overrideEnabled;
        rows.Add(values);
    }
    /// <summary>
    /// Holds the arguments so RunRead fits the parameterless Action that QueueAction takes.
    /// </summary>
    private sealed class ReadCallbackState {
        internal OverrideFeatureController controller;
        internal NetworkNode node;
        public ReadCallbackState() {
        }
        internal void RunRead() => controller.ReadOverrideMemory(node);
    }
    private sealed class WriteCallbackState {
        internal OverrideFeatureController controller;
        internal bool overrideEnabled;
        internal NetworkNode node;
        public WriteCallbackState() {
        }
        internal void RunWrite() => controller.WriteOverrideCommand(overrideEnabled, node);
    }
}
