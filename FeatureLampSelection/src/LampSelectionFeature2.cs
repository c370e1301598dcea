/*
 * Reads and writes a network node's lamp selection through memory banks, and keeps the results in
 * two DataTables stored in FeatureData. A read first fetches a one-byte count of lamp tables. It
 * then chains two-byte lamp reads, each adding a row to the available lamps table, until the count
 * reaches zero or a read fails. Deselecting a node reads the two-byte selected lamp. Selecting a
 * lamp writes its number and version, byte-swapped, as a command entry. Each table is cleared
 * before its action is queued.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using Utility;
using CommLayer;
using NetworkLayout;
using FeatureLampSelection;

class LampSelectionFeature2 : LampSelectionScript
{
    #region Constants
    private const ushort FEATURE_MB = 0xC80D;
    private const byte LAMP_SELECTED_ADDR = 0x07;
    private const byte LAMP_TYPE_ADDR = 0x09;
    private const byte NUMBER_OF_LAMP_TABLES_ADDR = 0x06;

    private const ushort GENERIC_CMD_MB = 0xC802;
    private const byte VALUES_CMD = 0x0A;

    /// <summary>
    /// Remaining number of lamp reads. OnNodeChanged sets it from a single byte, so it ranges from
    /// 0 to 255, and GetLampDefinition counts it down. The callbacks of the read chain share it.
    /// </summary>
    private int _numberOfLampTables;
    #endregion

    #region Fields

    /// <summary>
    /// Maps lamp number bytes to display names, and 0x04 and 0x05 map to the same name. An unknown
    /// number gets a fallback text when it is read, and OnLampSelected refuses it.
    /// </summary>
    private readonly Dictionary<Int32, String> _lampTypes = new Dictionary<Int32, string>
    {
        { 0x01, "Lametek Audra Delivery" },
        { 0x00, "Audra SPS" },
        { 0x02, "Audra HTS" },
        { 0x03, "Audra Technathan" },
        { 0x04, "Flens" },
        { 0x05, "Flens" },
        { 0x06, "Tridonic 7850" },
        { 0x07, "Tridonic SPS" },
        { 0x08, "Tridonic Lamp Selection Slot" },
        { 0x09, "Supertex" },
        { 0x0A, "Ifflandt" },
        { 0x0B, "Magnum SPS" },
        { 0x0C, "GE Light 400" },
        { 0x0D, "Supertex S5" },
        { 0x0E, "Zumtobel" },
        { 0x0F, "Lametek SSPB" },
        { 0x10, "GE Radium 400" },
        { 0x11, "Tal Standard" },
        { 0x12, "Tal High Top" }
    };
    #endregion

    #region Constructor
    public LampSelectionFeature2(ICommunicationManager commManager) : base(commManager)
    {
        //Available lamps table
        DataTable availableLampsTable = new DataTable(FeatureSet.GenericLampSelection.AvailableLamps);
        // Column order must match the argument order of Rows.Add in OnLampAdded: number, type,
        // version.
        availableLampsTable.Columns.Add("Lamp number", typeof(Int32));
        availableLampsTable.Columns.Add("Lamp type", typeof(String));
        availableLampsTable.Columns.Add("Lamp version", typeof(Int32));

        //Selected lamp table
        DataTable currentLampsTable= new DataTable(FeatureSet.GenericLampSelection.SelectedLamp);
        // Column order must match the argument order of Rows.Add in OnSelectedLampChanged: number,
        // version.
        currentLampsTable.Columns.Add("Lamp number", typeof(Int32));
        currentLampsTable.Columns.Add("Lamp version", typeof(Int32));

        // The table names double as FeatureData keys, which the action methods use to find each
        // table.
        FeatureData.Add(FeatureSet.GenericLampSelection.AvailableLamps, availableLampsTable);
        FeatureData.Add(FeatureSet.GenericLampSelection.SelectedLamp, currentLampsTable);
    }
    #endregion

    #region Base Class Overrides
    public override List<ushort> UsedMemoryBanks()
    {
        // Lists only the feature bank that all reads come from.
        return new List<ushort>() { FEATURE_MB };
    }
    #endregion

    #region Feature Actions
    internal override void OnReadPressed(NetworkNode node)
    {
        //Clear lamp data before sending command, as there might be data that will not get overwritten
        FeatureData[FeatureSet.GenericLampSelection.AvailableLamps].Clear();
        // The queued action starts the count-then-lamps read chain in OnNodeChanged.
        QueueAction(() => OnNodeChanged(node), FeatureSet.GenericLampSelection.AvailableLamps, ReadWriteStatus.Read, node);
    }

    internal override void OnNodeDeselected(NetworkNode node)
    {
        FeatureData[FeatureSet.GenericLampSelection.SelectedLamp].Clear();
        //Read lamp selection MB
        QueueAction(() => OnNodeRemoved(node), FeatureSet.GenericLampSelection.SelectedLamp, ReadWriteStatus.Read, node);
    }

    internal override void OnLampSelected(int selectedLampId, int selectedLampVersion, NetworkNode node)
    {
        // Only the numbers 0x00 to 0x12 pass. Any other number throws before the table is cleared
        // or a write is queued.
        if (!_lampTypes.ContainsKey(selectedLampId))
        {
            throw new ArgumentException(Strings.TypeMessage);
        }

        //Clear data before write actions
        FeatureData[FeatureSet.GenericLampSelection.SelectedLamp].Clear();
        QueueAction(() => OnWriteStatusSend(selectedLampId, selectedLampVersion, node), FeatureSet.GenericLampSelection.SelectedLamp, ReadWriteStatus.Write, node);
    }

    protected override void OnLampAdded(int lampNumber, string lampType, int lampVersion)
    {
        FeatureData[FeatureSet.GenericLampSelection.AvailableLamps].Rows.Add(lampNumber, lampType, lampVersion);
    }

    protected override void OnSelectedLampChanged(int selectedLampId, int selectedLampVersion)
    {
        FeatureData[FeatureSet.GenericLampSelection.SelectedLamp].Rows.Add(selectedLampId, selectedLampVersion);
    }
    #endregion

    #region Private Helper Methods
    protected override void OnNodeChanged(NetworkNode node)
    {
        // Reads one byte at NUMBER_OF_LAMP_TABLES_ADDR. A failed read or a count of zero leaves
        // the available lamps table empty.
        ReadMemoryBank(FEATURE_MB, NUMBER_OF_LAMP_TABLES_ADDR, 1,
            (message) => 
            {
                if (message.Result == Result.Success)
                {
                    _numberOfLampTables = message.Data[0];
                    if (_numberOfLampTables > 0)
                    {
                        GetLampType(node);
                    }
                }
            }, node);

    }

    private void GetLampDefinition(CommunicationMessage message, NetworkNode node)
    {
        int lampNumber = message.Data[0];
        // For example, byte 0x0E gives "Zumtobel", while 0x20 gives the unknown text.
        string lampType = _lampTypes.ContainsKey(lampNumber) ? _lampTypes[lampNumber] : "Lamp type is unknown";
        int lampVersion = message.Data[1];

        if (message.Result == Result.Success)
        {
            OnLampAdded(lampNumber, lampType, lampVersion);

            // Each successful read adds one row and triggers another read while tables remain.
            // A count of 2 therefore gives two reads and two rows. A failed read ends
            // the chain.
            _numberOfLampTables -= 1;
            if (_numberOfLampTables > 0)
            {
                GetLampType(node);
            }
        }
    }

    protected override void OnNodeRemoved(NetworkNode node)
    {
        //Must be 2 bytes long
        ReadMemoryBank(FEATURE_MB, LAMP_SELECTED_ADDR, 2,
            (message) => ProcessSelectedLampMessage(message) , node);
    }

    /// <summary>
    /// Byte 0 is the lamp number and byte 1 the version, the reverse of the order OnWriteStatusSend
    /// writes.
    /// </summary>
    private void ProcessSelectedLampMessage(CommunicationMessage message)
    {
        int lampNumber = message.Data[0];
        int lampVersion = message.Data[1];

        OnSelectedLampChanged(lampNumber, lampVersion);
    }

    private void GetLampType(NetworkNode node)
    {
        // Reads two bytes, lamp number then version, and hands them to GetLampDefinition, which
        // may call back here for the next lamp.
        ReadMemoryBank(FEATURE_MB, LAMP_TYPE_ADDR, 2,
            (innerMessage) => 
            { 
                GetLampDefinition(innerMessage, node); 
            }, node);
    }

    protected override void OnWriteStatusSend(int lampId, int lampVersion, NetworkNode node)
    {
        byte[] message = new byte[2] { default, default };

        // Convert.ToByte throws OverflowException for values outside 0 to 255, so no write is
        // queued for them.
        message[0] = Convert.ToByte(lampId);
        message[1] = Convert.ToByte(lampVersion);

        // For example, lamp 3 with version 2 gives {3, 2}, which is sent as {2, 3}, version first.
        Array.Reverse(message);

        WriteCommandEntry(GENERIC_CMD_MB, VALUES_CMD, message, node, true);

    }
    #endregion
}
