/*
 * Keeps one single-column string DataTable in FeatureData for each of six device-info items
 * (device model, device label, order code, LED reference bin, LED colour, LED bin), all created by
 * the constructor under matching FeatureSet keys. Each Read or Write method first empties the
 * item's table and then hands QueueAction a deferred call to an abstract hook, tagged with the
 * same key, a Read or Write status and the node. Subclasses implement the hooks and refill the
 * tables through the protected Add…Row helpers. Because every request clears its table first, a
 * table only holds rows added after the newest request for that item.
 */
using FeatureGenerics;
using FeatureGenerics.Scripts;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using System;
using System.Data;
using System.Linq;

/// <summary>
/// Subclasses supply all eighteen abstract hooks; the base class only decides when each node hook
/// is queued and under which key and status.
/// </summary>
internal abstract class DeviceInfoScript : FeatureScript
{
    /// <summary>
    /// Read methods queue the node-only hooks in this order: ReadDeviceModel runs OnNodeRefreshed,
    /// ReadDeviceLabel OnNodeSynced, ReadOrderCode OnNodeCommitted, ReadLedRefBin OnNodeValidated,
    /// ReadLedColor OnNodeColorChanged and ReadLedBin OnNodeBinChanged.
    /// </summary>
    protected abstract void OnNodeRefreshed (NetworkLayout.NetworkNode node);

    protected abstract void OnNodeSynced (NetworkLayout.NetworkNode node);

    protected abstract void OnNodeCommitted (NetworkLayout.NetworkNode node);

    protected abstract void OnNodeValidated (NetworkLayout.NetworkNode node);

    protected abstract void OnNodeColorChanged (NetworkLayout.NetworkNode node);

    protected abstract void OnNodeBinChanged (NetworkLayout.NetworkNode node);

    /// <summary>
    /// Each value-carrying hook runs for the matching Write method and gets the argument as passed,
    /// except the order code, which arrives trimmed.
    /// </summary>
    protected abstract void OnDeviceModelChanged (String deviceModel, NetworkLayout.NetworkNode node);

    protected abstract void OnDeviceLabelChanged (String deviceLabel, NetworkLayout.NetworkNode node);

    protected abstract void OnOrderCodeChanged (String orderCode, NetworkLayout.NetworkNode node);

    protected abstract void OnLedRefBinChanged (String ledRefBinCode, NetworkLayout.NetworkNode node);

    protected abstract void OnLedColorChanged (String ledColorCode, NetworkLayout.NetworkNode node);

    protected abstract void OnLedBinChanged (String ledBinCode, NetworkLayout.NetworkNode node);

    /// <summary>
    /// One message hook per item, each receiving a CommunicationMessage rather than a node.
    /// </summary>
    protected abstract void OnDeviceModelMessage (CommunicationMessage message);

    protected abstract void OnDeviceLabelMessage (CommunicationMessage message);

    protected abstract void OnOrderCodeMessage (CommunicationMessage message);

    protected abstract void OnLedRefBinMessage (CommunicationMessage message);

    protected abstract void OnLedColorMessage (CommunicationMessage message);

    protected abstract void OnLedBinMessage (CommunicationMessage message);

    #region StateMachineDefinition

    /// <summary>
    /// Every table is named and keyed by the same FeatureSet constant and has exactly one String
    /// column of that name, which is why each Add…Row helper passes a one-element array.
    /// </summary>
    protected DeviceInfoScript(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Initialize data collection
        DataTable deviceModelUpdated = new DataTable(Utility.FeatureSet.DeviceInfo.DeviceModel);
        deviceModelUpdated.Columns.Add(Utility.FeatureSet.DeviceInfo.DeviceModel, typeof(String));
        this.FeatureData.Add(Utility.FeatureSet.DeviceInfo.DeviceModel, deviceModelUpdated);

        DataTable deviceLabelUpdated = new DataTable(Utility.FeatureSet.DeviceInfo.DeviceLabel);
        deviceLabelUpdated.Columns.Add(Utility.FeatureSet.DeviceInfo.DeviceLabel, typeof(String));
        this.FeatureData.Add(Utility.FeatureSet.DeviceInfo.DeviceLabel, deviceLabelUpdated);

        DataTable orderCodeUpdated = new DataTable(Utility.FeatureSet.DeviceInfo.OrderCode);
        orderCodeUpdated.Columns.Add(Utility.FeatureSet.DeviceInfo.OrderCode, typeof(String));
        this.FeatureData.Add(Utility.FeatureSet.DeviceInfo.OrderCode, orderCodeUpdated);

        DataTable ledRefUpdated = new DataTable(Utility.FeatureSet.DeviceInfo.LedReferenceBinCode);
        ledRefUpdated.Columns.Add(Utility.FeatureSet.DeviceInfo.LedReferenceBinCode, typeof(String));
        this.FeatureData.Add(Utility.FeatureSet.DeviceInfo.LedReferenceBinCode, ledRefUpdated);

        DataTable ledColorCodeUpdated = new DataTable(Utility.FeatureSet.DeviceInfo.LedColorCode);
        ledColorCodeUpdated.Columns.Add(Utility.FeatureSet.DeviceInfo.LedColorCode, typeof(String));
        this.FeatureData.Add(Utility.FeatureSet.DeviceInfo.LedColorCode, ledColorCodeUpdated);

        DataTable ledBinCodeUpdated = new DataTable(Utility.FeatureSet.DeviceInfo.LedBinCode);
        ledBinCodeUpdated.Columns.Add(Utility.FeatureSet.DeviceInfo.LedBinCode, typeof(String));
        this.FeatureData.Add(Utility.FeatureSet.DeviceInfo.LedBinCode, ledBinCodeUpdated);
    }


    /// <summary>
    /// Clearing before queuing means rows left from an earlier request cannot be mistaken for this
    /// one's result; the lambda captures node, so OnNodeRefreshed runs whenever QueueAction
    /// executes it, not during this call.
    /// </summary>
    internal void ReadDeviceModel(NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.DeviceModel].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnNodeRefreshed(node), Utility.FeatureSet.DeviceInfo.DeviceModel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Same clear-then-queue pattern as ReadDeviceModel, under the DeviceLabel key.
    /// </summary>
    internal void ReadDeviceLabel(NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.DeviceLabel].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnNodeSynced(node), Utility.FeatureSet.DeviceInfo.DeviceLabel, ReadWriteStatus.Read, node);
    }

    internal void ReadOrderCode(NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.OrderCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnNodeCommitted(node), Utility.FeatureSet.DeviceInfo.OrderCode, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The key here is LedReferenceBinCode, which differs from the method's own name, and the
    /// queued hook is OnNodeValidated.
    /// </summary>
    internal void ReadLedRefBin(NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedReferenceBinCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnNodeValidated(node), Utility.FeatureSet.DeviceInfo.LedReferenceBinCode, ReadWriteStatus.Read, node);
    }

    internal void ReadLedColor(NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedColorCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnNodeColorChanged(node), Utility.FeatureSet.DeviceInfo.LedColorCode, ReadWriteStatus.Read, node);
    }

    internal void ReadLedBin(NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedBinCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnNodeBinChanged(node), Utility.FeatureSet.DeviceInfo.LedBinCode, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Writes are queued as Write, and clear the same table a read uses, so a write's echoed
    /// reply lands in that table too.
    /// </summary>
    internal void WriteDeviceModel(String deviceModel, NetworkLayout.NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.DeviceModel].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnDeviceModelChanged(deviceModel, node), Utility.FeatureSet.DeviceInfo.DeviceModel, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Same as WriteDeviceModel: the value is passed on unchanged and the DeviceLabel table is
    /// emptied first.
    /// </summary>
    internal void WriteDeviceLabel(String deviceLabel, NetworkLayout.NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.DeviceLabel].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnDeviceLabelChanged(deviceLabel, node), Utility.FeatureSet.DeviceInfo.DeviceLabel, ReadWriteStatus.Write, node);
    }

    internal void WriteOrderCode(String orderCode, NetworkLayout.NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.OrderCode].Clear();

        // The table is already cleared before this check, so a rejected code still leaves it
        // empty. Trimming first lets padded input pass: " 0123 " becomes "0123"; "12-3" fails
        // because '-' is not a digit. All returns true on an empty sequence, so "" or all-space
        // input passes as "". A null orderCode fails at Trim with a NullReferenceException.
        String orderCodeNumber = orderCode.Trim();
        // Char.IsDigit also accepts Unicode decimal digits outside ASCII, so such characters pass
        // this check.
        if (!orderCodeNumber.All(Char.IsDigit))
        {
            // Throwing here means nothing is queued for a rejected code.
            throw new ArgumentException(String.Format(FeatureDeviceInfo.Strings.ReservedText));
        }

        // Pre-Action QueueAction
        this.QueueAction(() => OnOrderCodeChanged(orderCodeNumber, node), Utility.FeatureSet.DeviceInfo.OrderCode, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Despite the parameter name, the value goes to the LedReferenceBinCode table's request and to
    /// OnLedRefBinChanged, not to the LED bin item.
    /// </summary>
    internal void WriteLedRefBin(String ledBinCode, NetworkLayout.NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedReferenceBinCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnLedRefBinChanged(ledBinCode, node), Utility.FeatureSet.DeviceInfo.LedReferenceBinCode, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Clears the LedColorCode table and queues OnLedColorChanged with the value unchanged.
    /// </summary>
    internal void WriteLedColor(String ledColorCode, NetworkLayout.NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedColorCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnLedColorChanged(ledColorCode, node), Utility.FeatureSet.DeviceInfo.LedColorCode, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Clears the LedBinCode table and queues OnLedBinChanged with the value unchanged.
    /// </summary>
    internal void WriteLedBin(String ledBinCode, NetworkLayout.NetworkNode node)
    {
        // Pre-Action Clear
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedBinCode].Clear();

        // Pre-Action QueueAction
        this.QueueAction(() => OnLedBinChanged(ledBinCode, node), Utility.FeatureSet.DeviceInfo.LedBinCode, ReadWriteStatus.Write, node);
    }
    #endregion StateMachineDefinition

    #region ActivationMethods

    /// <summary>
    /// Each call appends one row and nothing here clears the table, so repeated calls build up rows
    /// until the next Read or Write for the item empties it.
    /// </summary>
    protected void AddDeviceModelRow(string deviceModel)
    {
        // The one-element array fills the table's single String column; the row's index is its
        // arrival order since the last clear.
        this.FeatureData[Utility.FeatureSet.DeviceInfo.DeviceModel].Rows.Add(new object[] { deviceModel });
    }

    protected void AddDeviceLabelRow(string deviceLabel)
    {
        this.FeatureData[Utility.FeatureSet.DeviceInfo.DeviceLabel].Rows.Add(new object[] { deviceLabel });
    }

    protected void AddOrderCodeRow(string orderCode)
    {
        // Stores the order code as text, so leading zeros such as those in "0123" are kept.
        this.FeatureData[Utility.FeatureSet.DeviceInfo.OrderCode].Rows.Add(new object[] { orderCode });
    }

    protected void AddLedRefBinRow(string ledReferenceBinCode)
    {
        // Fills the LedReferenceBinCode table, the one ReadLedRefBin and WriteLedRefBin clear.
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedReferenceBinCode].Rows.Add(new object[] { ledReferenceBinCode });
    }

    protected void AddLedColorRow(string ledColorCode)
    {
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedColorCode].Rows.Add(new object[] { ledColorCode });
    }

    protected void AddLedBinRow(string ledBinCode)
    {
        // Fills the LedBinCode table, kept separate from the LED reference bin table.
        this.FeatureData[Utility.FeatureSet.DeviceInfo.LedBinCode].Rows.Add(new object[] { ledBinCode });
    }

    #endregion ActivationMethods

}
