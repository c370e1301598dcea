/*
 * Queues reads and writes of three line-switch settings (an enabled flag, a delay time and a
 * value) for a network node, and keeps each result in its own one-column table in FeatureData.
 * Each public method puts its arguments into a small request object and passes that object's Run
 * to QueueAction. Run later calls the private method that talks to the device. Reads go through
 * ReadMemoryBank with a callback that decodes the reply bytes into a row of the matching table.
 * Writes always unlock the memory bank, write it, then lock it again.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

internal class LineSwitchController : SwitchConfigWriter
{
    /// <summary>
    /// Each table and its only column share the setting's name, and the same name is the
    /// FeatureData key. The callbacks find their table by that key, and a caller finds the stored
    /// result the same way.
    /// </summary>
    internal LineSwitchController(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable3 = new DataTable(LineSwitch.LevelTwoEnabled);
        dataTable3.Columns.Add(LineSwitch.LevelTwoEnabled, typeof(bool));
        base.FeatureData.Add(LineSwitch.LevelTwoEnabled, dataTable3);

        DataTable dataTable = new DataTable(LineSwitch.LevelTwoDelayTime);
        dataTable.Columns.Add(LineSwitch.LevelTwoDelayTime, typeof(int));
        base.FeatureData.Add(LineSwitch.LevelTwoDelayTime, dataTable);

        DataTable dataTable2 = new DataTable(LineSwitch.LevelTwoValue);
        dataTable2.Columns.Add(LineSwitch.LevelTwoValue, typeof(int));
        base.FeatureData.Add(LineSwitch.LevelTwoValue, dataTable2);
    }

    /// <summary>
    /// The table is cleared before queuing, so after the callback runs it holds only this read's
    /// row. All reads pass one status constant to QueueAction and all writes pass another.
    /// </summary>
    internal void ReadEnabledState(NetworkNode node)
    {
        EnabledReadRequest request = new EnabledReadRequest();
        request.controller = this;
        request.node = node;
        base.FeatureData[LineSwitch.LevelTwoEnabled].Clear();
        base.QueueAction(new Action(request.Run), LineSwitch.LevelTwoEnabled, (ReadWriteStatus)ConstantResolver.oi(3), request.node);
    }

    /// <summary>
    /// The enabled value is captured now but only sent when the queued request runs. Clearing the
    /// table means an old read result isn't mistaken for the new state.
    /// </summary>
    internal void WriteEnabledState(bool enabled, NetworkNode node)
    {
        EnabledWriteRequest request = new EnabledWriteRequest();
        request.controller = this;
        request.enabled = enabled;
        request.node = node;
        base.FeatureData[LineSwitch.LevelTwoEnabled].Clear();
        base.QueueAction(new Action(request.Run), LineSwitch.LevelTwoEnabled, (ReadWriteStatus)ConstantResolver.oi(1), request.node);
    }

    internal void ReadDelayTime(NetworkNode node)
    {
        DelayTimeReadRequest request = new DelayTimeReadRequest();
        request.controller = this;
        request.node = node;
        base.FeatureData[LineSwitch.LevelTwoDelayTime].Clear();
        base.QueueAction(new Action(request.Run), LineSwitch.LevelTwoDelayTime, (ReadWriteStatus)ConstantResolver.oi(3), request.node);
    }

    internal void ReadValue(NetworkNode node)
    {
        ValueReadRequest request = new ValueReadRequest();
        request.controller = this;
        request.node = node;
        base.FeatureData[LineSwitch.LevelTwoValue].Clear();
        base.QueueAction(new Action(request.Run), LineSwitch.LevelTwoValue, (ReadWriteStatus)ConstantResolver.oi(3), request.node);
    }

    /// <summary>
    /// Unlike WriteEnabledState, this leaves the delay table untouched, so rows from an earlier
    /// read stay until the next ReadDelayTime clears them.
    /// </summary>
    internal void WriteDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        DelayTimeWriteRequest request = new DelayTimeWriteRequest();
        request.controller = this;
        request.levelTwoDelayTime = levelTwoDelayTime;
        request.node = node;
        base.QueueAction(new Action(request.Run), LineSwitch.LevelTwoDelayTime, (ReadWriteStatus)ConstantResolver.oi(1), request.node);
    }

    internal void WriteValue(int levelTwo, NetworkNode node)
    {
        ValueWriteRequest request = new ValueWriteRequest();
        request.controller = this;
        request.levelTwo = levelTwo;
        request.node = node;
        base.QueueAction(new Action(request.Run), LineSwitch.LevelTwoValue, (ReadWriteStatus)ConstantResolver.oi(1), request.node);
    }

    /// <summary>
    /// This reads the same bank and address that WriteEnabledToDevice writes, and the reply goes to
    /// EnabledReadResultCallback.
    /// </summary>
    private void ReadEnabledFromDevice(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(27), (byte)ConstantResolver.oi(0), new Action<CommunicationMessage>(EnabledReadResultCallback), node);
    }

    private void EnabledReadResultCallback(CommunicationMessage message)
    {
        // The flag is true only when the reply byte equals the constant that WriteEnabledToDevice
        // writes for true, so a write followed by a read returns the same flag.
        bool enabled = message.Data[ConstantResolver.oi(2)] == ConstantResolver.oi(0);
        DataRowCollection rows = base.FeatureData[LineSwitch.LevelTwoEnabled].Rows;
        // Rows.Add maps array items to columns by position, so the item goes into the table's
        // single column.
        object[] row = new object[ConstantResolver.oi(0)];
        row[ConstantResolver.oi(2)] = enabled;
        rows.Add(row);
    }

    /// <summary>
    /// The flag becomes one byte, and each state gets its own constant.
    /// </summary>
    private void WriteEnabledToDevice(bool enabled, NetworkNode node)
    {
        byte[] array = new byte[ConstantResolver.oi(0)];
        array[ConstantResolver.oi(2)] = (byte)(enabled ? ConstantResolver.oi(0) : ConstantResolver.oi(2));
        byte[] data = array;
        // The write must sit between unlock and lock on the same bank. All three write helpers
        // follow this order.
        base.UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);
        base.WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(27), data, node);
        base.LockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }

    /// <summary>
    /// The int is split across two bytes: a shifted, masked part goes in one slot and a masked part
    /// goes in the other. ValueReadResultCallback rebuilds the int by shifting the first slot back
    /// and adding the second.
    /// </summary>
    private void WriteDelayTimeToDevice(int secondDelayTime, NetworkNode node)
    {
        byte[] array = new byte[ConstantResolver.oi(3)];
        array[ConstantResolver.oi(2)] = (byte)(secondDelayTime >> ConstantResolver.oi(7) & ConstantResolver.oi(13));
        array[ConstantResolver.oi(0)] = (byte)(secondDelayTime & ConstantResolver.oi(13));
        base.UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);
        base.WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(28), array, node);
        base.LockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }

    /// <summary>
    /// This uses the same two-byte encoding as the delay time but a different address. The shared
    /// read callback uses that address to tell the two replies apart.
    /// </summary>
    private void WriteValueToDevice(int levelTwoValue, NetworkNode node)
    {
        byte[] array = new byte[ConstantResolver.oi(3)];
        array[ConstantResolver.oi(2)] = (byte)(levelTwoValue >> ConstantResolver.oi(7) & ConstantResolver.oi(13));
        array[ConstantResolver.oi(0)] = (byte)(levelTwoValue & ConstantResolver.oi(13));
        base.UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);
        base.WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(29), array, node);
        base.LockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }

    private void ReadDelayTimeFromDevice(NetworkNode node)
    {
        // The delay read uses ValueReadResultCallback, the same callback as the value read,
        // because both replies share one decoder.
        base.ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(28), (byte)ConstantResolver.oi(3), new Action<CommunicationMessage>(ValueReadResultCallback), node);
    }

    private void ReadValueFromDevice(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(29), (byte)ConstantResolver.oi(3), new Action<CommunicationMessage>(ValueReadResultCallback), node);
    }

    /// <summary>
    /// The target table is chosen by message.Addr. A reply from an address other than the delay or
    /// value address adds no row.
    /// </summary>
    private void ValueReadResultCallback(CommunicationMessage message)
    {
        if (message.Addr == ConstantResolver.oi(28))
        {
            // This undoes the split made in WriteDelayTimeToDevice.
            int delayTime = (message.Data[ConstantResolver.oi(2)] << ConstantResolver.oi(7)) + message.Data[ConstantResolver.oi(0)];
            DataRowCollection rows = base.FeatureData[LineSwitch.LevelTwoDelayTime].Rows;
            object[] row = new object[ConstantResolver.oi(0)];
            row[ConstantResolver.oi(2)] = delayTime;
            rows.Add(row);
        }
        else if (message.Addr == ConstantResolver.oi(29))
        {
            // This decodes the same way as the delay branch but stores into the value table.
            int value = (message.Data[ConstantResolver.oi(2)] << ConstantResolver.oi(7)) + message.Data[ConstantResolver.oi(0)];
            DataRowCollection rows = base.FeatureData[LineSwitch.LevelTwoValue].Rows;
            object[] row = new object[ConstantResolver.oi(0)];
            row[ConstantResolver.oi(2)] = value;
            rows.Add(row);
        }
    }

    /// <summary>
    /// Each request class holds the controller, the node and any value, so that QueueAction can
    /// take a parameterless Action and the device access runs only when the queue calls Run.
    /// </summary>
    private sealed class EnabledReadRequest
    {
        internal LineSwitchController controller;
        internal NetworkNode node;

        internal void Run()
        {
            controller.ReadEnabledFromDevice(node);
        }
    }

    /// <summary>
    /// Holds the flag chosen when WriteEnabledState was called. That value is what gets written,
    /// even if the caller's state changes later.
    /// </summary>
    private sealed class EnabledWriteRequest
    {
        internal LineSwitchController controller;
        internal bool enabled;
        internal NetworkNode node;

        internal void Run()
        {
            controller.WriteEnabledToDevice(enabled, node);
        }
    }

    private sealed class DelayTimeReadRequest
    {
        internal LineSwitchController controller;
        internal NetworkNode node;

        internal void Run()
        {
            controller.ReadDelayTimeFromDevice(node);
        }
    }

    private sealed class ValueReadRequest
    {
        internal LineSwitchController controller;
        internal NetworkNode node;

        internal void Run()
        {
            controller.ReadValueFromDevice(node);
        }
    }

    /// <summary>
    /// Holds the delay time for a queued write to the delay address.
    /// </summary>
    private sealed class DelayTimeWriteRequest
    {
        internal LineSwitchController controller;
        internal int levelTwoDelayTime;
        internal NetworkNode node;

        internal void Run()
        {
            controller.WriteDelayTimeToDevice(levelTwoDelayTime, node);
        }
    }

    /// <summary>
    /// Holds the value for a queued write to the value address.
    /// </summary>
    private sealed class ValueWriteRequest
    {
        internal LineSwitchController controller;
        internal int levelTwo;
        internal NetworkNode node;

        internal void Run()
        {
            controller.WriteValueToDevice(levelTwo, node);
        }
    }
}
