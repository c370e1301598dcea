/*
 * Keeps a node's UART control settings as named DataTables in the inherited FeatureData store and
 * queues reads and writes of those settings against a network node. The constructor builds one
 * table per setting: single-column tables for the active channel count, control protocol, failure
 * detection timeout and slave address, and three-column tables for each of six channels. ClearData
 * empties every table and then queues a read through the subclass's OnReadControlData, so that
 * read starts from empty tables. ApplyValues queues a write through the subclass's
 * WriteNodeValues. Both pass the same Values key to QueueAction and differ only in the read or
 * write status.
 */
using System.Data;

using DeviceLayerInterface;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using Utility;
using CommLayer;
using NetworkLayout;

abstract class MemoryBankFeature : FeatureScript
{
    /// <summary>
    /// Implemented by subclasses to send a raw byte array to the node; it is called only as the
    /// action queued by ApplyValues.
    /// </summary>
    protected abstract void WriteNodeValues(byte[] values, NetworkNode node);
    /// <summary>
    /// Implemented by subclasses to fetch the settings from the node; it is called only as the
    /// action queued by ClearData, after all ten tables have been emptied.
    /// </summary>
    protected abstract void OnReadControlData(NetworkNode node);

    protected MemoryBankFeature(ICommunicationManager commManager)
        : base(commManager)
    {

        // Each single-setting table, its only column and its FeatureData key all use the same
        // name, so the table can be looked up by the name of the value it holds.
        DataTable dataTable = new DataTable(Utility.FeatureSet.UART.NumberOfActiveChannels);
        dataTable.Columns.Add(Utility.FeatureSet.UART.NumberOfActiveChannels, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.NumberOfActiveChannels, dataTable);

        DataTable dtUartControlControlProtocol = new DataTable(Utility.FeatureSet.UART.ControlProtocol);
        dtUartControlControlProtocol.Columns.Add(Utility.FeatureSet.UART.ControlProtocol, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ControlProtocol, dtUartControlControlProtocol);

        // The timeout and slave address columns are typed as string, unlike the int columns
        // elsewhere, so values put into these tables must be text.
        System.Data.DataTable dataTableUartFailureDetectionTimeout = new DataTable(Utility.FeatureSet.UART.FailureDetectionTimeout);
        dataTableUartFailureDetectionTimeout.Columns.Add(Utility.FeatureSet.UART.FailureDetectionTimeout, typeof(string));
        base.FeatureData.Add(Utility.FeatureSet.UART.FailureDetectionTimeout, dataTableUartFailureDetectionTimeout);

        System.Data.DataTable dataTableUartControlSlaveAddress = new DataTable(Utility.FeatureSet.UART.SlaveAddress);
        dataTableUartControlSlaveAddress.Columns.Add(Utility.FeatureSet.UART.SlaveAddress, typeof(string));
        base.FeatureData.Add(Utility.FeatureSet.UART.SlaveAddress, dataTableUartControlSlaveAddress);

        // The six channel tables share one schema of three int columns (power-on level, system
        // failure level and channel address) and differ only in their table name and key.
        DataTable dtUartControlChannelOneSettings = new DataTable(Utility.FeatureSet.UART.ChannelOneSettings);
        dtUartControlChannelOneSettings.Columns.Add(Utility.FeatureSet.UART.PoweronLevel, typeof(int));
        dtUartControlChannelOneSettings.Columns.Add(Utility.FeatureSet.UART.SystemFailureLevel, typeof(int));
        dtUartControlChannelOneSettings.Columns.Add(Utility.FeatureSet.UART.ChannelAddress, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ChannelOneSettings, dtUartControlChannelOneSettings);

        DataTable dtUartControlChannelTwoSettings = new DataTable(Utility.FeatureSet.UART.ChannelTwoSettings);
        dtUartControlChannelTwoSettings.Columns.Add(Utility.FeatureSet.UART.PoweronLevel, typeof(int));
        dtUartControlChannelTwoSettings.Columns.Add(Utility.FeatureSet.UART.SystemFailureLevel, typeof(int));
        dtUartControlChannelTwoSettings.Columns.Add(Utility.FeatureSet.UART.ChannelAddress, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ChannelTwoSettings, dtUartControlChannelTwoSettings);

        DataTable dtUartControlChannelThreeSettings = new DataTable(Utility.FeatureSet.UART.ChannelThreeSettings);
        dtUartControlChannelThreeSettings.Columns.Add(Utility.FeatureSet.UART.PoweronLevel, typeof(int));
        dtUartControlChannelThreeSettings.Columns.Add(Utility.FeatureSet.UART.SystemFailureLevel, typeof(int));
        dtUartControlChannelThreeSettings.Columns.Add(Utility.FeatureSet.UART.ChannelAddress, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ChannelThreeSettings, dtUartControlChannelThreeSettings);

        DataTable dtUartControlChannelFourSettings = new DataTable(Utility.FeatureSet.UART.ChannelFourSettings);
        dtUartControlChannelFourSettings.Columns.Add(Utility.FeatureSet.UART.PoweronLevel, typeof(int));
        dtUartControlChannelFourSettings.Columns.Add(Utility.FeatureSet.UART.SystemFailureLevel, typeof(int));
        dtUartControlChannelFourSettings.Columns.Add(Utility.FeatureSet.UART.ChannelAddress, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ChannelFourSettings, dtUartControlChannelFourSettings);

        DataTable dtUartControlChannelFiveSettings = new DataTable(Utility.FeatureSet.UART.ChannelFiveSettings);
        dtUartControlChannelFiveSettings.Columns.Add(Utility.FeatureSet.UART.PoweronLevel, typeof(int));
        dtUartControlChannelFiveSettings.Columns.Add(Utility.FeatureSet.UART.SystemFailureLevel, typeof(int));
        dtUartControlChannelFiveSettings.Columns.Add(Utility.FeatureSet.UART.ChannelAddress, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ChannelFiveSettings, dtUartControlChannelFiveSettings);

        DataTable dtUartControlChannelSixSettings = new DataTable(Utility.FeatureSet.UART.ChannelSixSettings);
        dtUartControlChannelSixSettings.Columns.Add(Utility.FeatureSet.UART.PoweronLevel, typeof(int));
        dtUartControlChannelSixSettings.Columns.Add(Utility.FeatureSet.UART.SystemFailureLevel, typeof(int));
        dtUartControlChannelSixSettings.Columns.Add(Utility.FeatureSet.UART.ChannelAddress, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.UART.ChannelSixSettings, dtUartControlChannelSixSettings);
    }

    /// <summary>
    /// The node argument is used only for the queued read; the tables are cleared no matter which
    /// node is passed.
    /// </summary>
    public void ClearData(NetworkNode node)
    {
        // Clear removes the rows but keeps the columns defined in the constructor, so the schema
        // survives for the next read.
        base.FeatureData[Utility.FeatureSet.UART.NumberOfActiveChannels].Clear();
        base.FeatureData[Utility.FeatureSet.UART.FailureDetectionTimeout].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ControlProtocol].Clear();
        base.FeatureData[Utility.FeatureSet.UART.SlaveAddress].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ChannelOneSettings].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ChannelTwoSettings].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ChannelThreeSettings].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ChannelFourSettings].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ChannelFiveSettings].Clear();
        base.FeatureData[Utility.FeatureSet.UART.ChannelSixSettings].Clear();

        // The lambda captures node, and OnReadControlData runs only when the queue processes this
        // action, not during this call.
        base.QueueAction(() => this.OnReadControlData(node), Utility.FeatureSet.UART.Values, ReadWriteStatus.Read, node);
    }

    internal void ApplyValues(byte[] values, NetworkNode node)
    {
        // The lambda captures the array reference rather than a copy of its contents, so changes
        // made to values before the queued write runs are the bytes that get written.
        base.QueueAction(() => this.WriteNodeValues(values, node), Utility.FeatureSet.UART.Values, ReadWriteStatus.Write, node);
    }
}
