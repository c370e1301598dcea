/*
 * Manages lamp selection on a network node by reading lamp data from a memory bank on the device
 * and writing the chosen lamp back as a command. A Read request clears the available-lamps table
 * and queues a chain of reads, one per reply, that adds each new lamp type and version to that
 * table. Deselecting a node queues a single read whose reply fills the selected-lamp table.
 * Selecting a lamp checks its id, clears the selected-lamp table and queues a command write that
 * holds the id and version. Results reach callers only through the two DataTables registered in
 * FeatureData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Keeps a fixed id-to-label lookup and a per-read set of seen lamp keys, and relies on the base
/// class to queue actions and to run device reads and writes.
/// </summary>
internal class LampSelectionFeature : LampSelectionScript
{
    private const ushort FEATURE_MB = 51971;
    private const byte LAMP_SELECTED_ADDR = 31;
    private const byte LAMP_TYPE_ADDR = 34;
    private const ushort GENERIC_CMD_MB = 51970;
    private const byte VALUES_CMD = 111;
    private const int EEPROM_TABLE = 8000;

    /// <summary>
    /// Maps lamp type ids to display labels; it is filled once in the constructor and then only
    /// read, by OnLampSelected and the read reply handler.
    /// </summary>
    private readonly Dictionary<int, string> _lampTypes = new Dictionary<int, string>();
    /// <summary>
    /// Holds the label-plus-version keys already added during the current read chain; it is the
    /// only thing that stops the chain once replies start repeating.
    /// </summary>
    private readonly List<string> _retreivedTypes = new List<string>();

    /// <summary>
    /// Constructor
    /// </summary>
    public LampSelectionFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Every id that OnLampSelected accepts, apart from one extra id, must be a key added here;
        // a reply id that is missing from the table is shown under a fallback label.
        _lampTypes.Add(ConstantProvider.my(1), LampLabels.mv(18242));
        _lampTypes.Add(ConstantProvider.my(2), LampLabels.mv(17819));
        _lampTypes.Add(ConstantProvider.my(3), LampLabels.mv(17806));
        _lampTypes.Add(ConstantProvider.my(0), LampLabels.mv(17853));
        _lampTypes.Add(ConstantProvider.my(4), LampLabels.mv(18196));
        _lampTypes.Add(ConstantProvider.my(5), LampLabels.mv(18208));
        _lampTypes.Add(ConstantProvider.my(6), LampLabels.mv(18232));
        _lampTypes.Add(ConstantProvider.my(7), LampLabels.mv(17665));
        _lampTypes.Add(ConstantProvider.my(8), LampLabels.mv(17725));
        _lampTypes.Add(ConstantProvider.my(9), LampLabels.mv(17705));
        _lampTypes.Add(ConstantProvider.my(10), LampLabels.mv(17752));
        _lampTypes.Add(ConstantProvider.my(11), LampLabels.mv(17743));
        _lampTypes.Add(ConstantProvider.my(12), LampLabels.mv(17784));
        _lampTypes.Add(ConstantProvider.my(13), LampLabels.mv(18290));
        _lampTypes.Add(ConstantProvider.my(14), LampLabels.mv(18200));
        _lampTypes.Add(ConstantProvider.my(15), LampLabels.mv(18287));
        _lampTypes.Add(ConstantProvider.my(16), LampLabels.mv(18167));
        _lampTypes.Add(ConstantProvider.my(17), LampLabels.mv(18144));
        _lampTypes.Add(ConstantProvider.my(18), LampLabels.mv(18077));
        _lampTypes.Add(ConstantProvider.my(19), LampLabels.mv(17626));
        _lampTypes.Add(ConstantProvider.my(20), LampLabels.mv(17623));
        _lampTypes.Add(ConstantProvider.my(21), LampLabels.mv(17600));
        _lampTypes.Add(ConstantProvider.my(22), LampLabels.mv(17775));
        _lampTypes.Add(ConstantProvider.my(23), LampLabels.mv(17691));
        _lampTypes.Add(ConstantProvider.my(24), LampLabels.mv(17684));
        _lampTypes.Add(ConstantProvider.my(25), LampLabels.mv(18034));
        _lampTypes.Add(ConstantProvider.my(26), LampLabels.mv(18031));
        _lampTypes.Add(ConstantProvider.my(27), LampLabels.mv(17944));
        _lampTypes.Add(ConstantProvider.my(28), LampLabels.mv(18062));
        _lampTypes.Add(ConstantProvider.my(29), LampLabels.mv(18107));
        _lampTypes.Add(ConstantProvider.my(30), LampLabels.mv(18100));
        _lampTypes.Add(ConstantProvider.my(31), LampLabels.mv(18140));
        _lampTypes.Add(ConstantProvider.my(32), LampLabels.mv(18170));
        _lampTypes.Add(ConstantProvider.my(33), LampLabels.mv(18121));
        _lampTypes.Add(ConstantProvider.my(34), LampLabels.mv(17856));
        _lampTypes.Add(ConstantProvider.my(35), LampLabels.mv(17917));
        _lampTypes.Add(ConstantProvider.my(36), LampLabels.mv(17902));
        _lampTypes.Add(ConstantProvider.my(37), LampLabels.mv(18081));
        _lampTypes.Add(ConstantProvider.my(38), LampLabels.mv(18000));
        _lampTypes.Add(ConstantProvider.my(39), LampLabels.mv(17987));
        _lampTypes.Add(ConstantProvider.my(40), LampLabels.mv(17925));
        _lampTypes.Add(ConstantProvider.my(41), LampLabels.mv(17880));
        _lampTypes.Add(ConstantProvider.my(42), LampLabels.mv(17876));
        _lampTypes.Add(ConstantProvider.my(43), LampLabels.mv(17824));

        // The column names given here must match what OnLampAdded passes to Rows.Add, in the same
        // order: id, label, version.
        DataTable availableLamps = new DataTable(FeatureSet.LampSelection.AvailableLamps);
        availableLamps.Columns.Add(LampLabels.mv(17926), typeof(int));
        availableLamps.Columns.Add(LampLabels.mv(17941), typeof(string));
        availableLamps.Columns.Add(LampLabels.mv(17934), typeof(int));
        FeatureData.Add(FeatureSet.LampSelection.AvailableLamps, availableLamps);

        // Same id and version columns as the available-lamps table, without the label;
        // OnSelectedLampChanged fills it by position.
        DataTable selectedLamp = new DataTable(FeatureSet.LampSelection.SelectedLamp);
        selectedLamp.Columns.Add(LampLabels.mv(17926), typeof(int));
        selectedLamp.Columns.Add(LampLabels.mv(17934), typeof(int));
        FeatureData.Add(FeatureSet.LampSelection.SelectedLamp, selectedLamp);
    }

    #region Feature Overrides

    /// <summary>
    /// Get the banks that the feature uses to read and write to the device
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Reports a single bank, the same one that OnNodeRemoved and RetrieveLampTypes read from.
        return new List<ushort> { (ushort)ConstantProvider.my(44) };
    }

    internal override void OnReadPressed(NetworkLayout.NetworkNode node)
    {
        // Cleared here, before the chain starts, because OnNodeChanged resets only the seen-key
        // list and not the table.
        FeatureData[FeatureSet.LampSelection.AvailableLamps].Clear();

        QueueAction(() => OnNodeChanged(node), FeatureSet.LampSelection.AvailableLamps, (CommLayerInterface.ReadWriteStatus)ConstantProvider.my(3), node);
    }

    internal override void OnNodeDeselected(NetworkLayout.NetworkNode node)
    {
        // Cleared before the queued read so the table will hold at most the lamp from that read's
        // reply.
        FeatureData[FeatureSet.LampSelection.SelectedLamp].Clear();

        QueueAction(() => OnNodeRemoved(node), FeatureSet.LampSelection.SelectedLamp, (CommLayerInterface.ReadWriteStatus)ConstantProvider.my(3), node);
    }

    internal override void OnLampSelected(int selectedLampId, int selectedLampVersion, NetworkLayout.NetworkNode node)
    {
        // Validates before anything is cleared or queued, so a rejected id leaves the current
        // selection table as it is.
        if (!_lampTypes.ContainsKey(selectedLampId) && selectedLampId != ConstantProvider.my(45))
        {
            throw new ArgumentException(FeatureLampSelection.Strings.TypeMessage);
        }

        FeatureData[FeatureSet.LampSelection.SelectedLamp].Clear();

        // The id and version are captured by the lambda, so the write uses the values from this
        // call even though it runs later.
        QueueAction(() => OnWriteStatusSend(selectedLampId, selectedLampVersion, node), FeatureSet.LampSelection.SelectedLamp, (CommLayerInterface.ReadWriteStatus)ConstantProvider.my(4), node);
    }

    protected override void OnLampAdded(int lampNumber, string lampType, int lampVersion)
    {
        FeatureData[FeatureSet.LampSelection.AvailableLamps].Rows.Add(lampNumber, lampType, lampVersion);
    }

    protected override void OnSelectedLampChanged(int selectedLampId, int selectedLampVersion)
    {
        FeatureData[FeatureSet.LampSelection.SelectedLamp].Rows.Add(selectedLampId, selectedLampVersion);
    }

    protected override void OnNodeChanged(NetworkLayout.NetworkNode node)
    {
        // Reset first, because entries left from an earlier chain would count as duplicates and
        // end the new chain after its first reply.
        _retreivedTypes.Clear();
        RetrieveLampTypes(node);
    }

    protected override void OnNodeRemoved(NetworkLayout.NetworkNode node)
    {
        // Reads through the one-argument RetrieveLampType overload, so the reply fills the
        // selected-lamp table rather than the available-lamps table.
        ReadMemoryBank((ushort)ConstantProvider.my(44), (byte)ConstantProvider.my(31), (byte)ConstantProvider.my(0), RetrieveLampType, node);
    }

    protected override void OnWriteStatusSend(int lampId, int lampVersion, NetworkLayout.NetworkNode node)
    {
        // Packs the version into one byte and the id into two bytes, using a shift and a mask,
        // before sending.
        byte[] senddata = new byte[ConstantProvider.my(0)];
        senddata[ConstantProvider.my(1)] = Convert.ToByte(lampVersion);
        senddata[ConstantProvider.my(2)] = Convert.ToByte(lampId >> ConstantProvider.my(8) & ConstantProvider.my(46));
        senddata[ConstantProvider.my(3)] = Convert.ToByte(lampId & ConstantProvider.my(46));

        // Sends the packed bytes as a command entry through the base class; the reply is not
        // handled in this class.
        WriteCommandEntry((ushort)ConstantProvider.my(47), (byte)ConstantProvider.my(48), senddata, node, true);
    }
    #endregion

    #region Helper Functions
    /// <summary>
    /// Data Received from select available lamps stored under Features.LampSelection.AvailableLamps
    /// </summary>
    private void RetrieveLampType(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        // Combines two reply bytes into one lamp id by shifting the first and adding the second.
        int lampsAvailable = (message.Data[ConstantProvider.my(1)] << ConstantProvider.my(8)) + message.Data[ConstantProvider.my(2)];

        int lampTypes = 1;
        if (!_lampTypes.ContainsKey(lampsAvailable))
        {
            lampTypes = 0;
        }

        // Unknown ids still get a label so they can be listed, but every unknown id shares it, so
        // unknown types with the same version produce one key.
        string lampName = lampTypes == 0
            ? LampLabels.mv(17660)
            : _lampTypes[lampsAvailable];

        byte lampVersion = message.Data[ConstantProvider.my(3)];

        int lampVersionInt = lampVersion;

        // The chain goes on only while replies report the expected result and give a key not yet
        // seen; a repeat or any other result ends it without a further read.
        if (!_retreivedTypes.Contains(lampName + LampLabels.mv(17652) + lampVersionInt) && (int)message.Result == ConstantProvider.my(2))
        {
            // An id of zero is not listed, but the chain still goes on past it.
            if (lampsAvailable != 0)
            {
                _retreivedTypes.Add(lampName + LampLabels.mv(17652) + lampVersionInt);

                OnLampAdded(lampsAvailable, lampName, lampVersionInt);
            }

            // Each accepted reply triggers the next read, so the lamps are gathered one reply at a
            // time instead of in a single read.
            RetrieveLampTypes(node);
        }
    }

    /// <summary>
    /// Data Received from select available lamps stored under Features.LampSelection.SelectedLamp
    /// </summary>
    private void RetrieveLampType(CommLayerInterface.CommunicationMessage message)
    {
        // Decodes the same id and version positions as the available-lamp handler, without the
        // table lookup or duplicate check.
        int lampsAvailable = (message.Data[ConstantProvider.my(1)] << ConstantProvider.my(8)) + message.Data[ConstantProvider.my(2)];
        byte lampVersion = message.Data[ConstantProvider.my(3)];

        OnSelectedLampChanged(lampsAvailable, lampVersion);
    }
    #endregion

    #region Send Functions

    private void RetrieveLampTypes(NetworkLayout.NetworkNode node)
    {
        // The lambda carries the node so that the two-argument handler can start the next read on
        // the same node.
        ReadMemoryBank((ushort)ConstantProvider.my(44), (byte)ConstantProvider.my(34), (byte)ConstantProvider.my(0), message => RetrieveLampType(message, node), node);
    }

    #endregion
}
