using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume.Scripts;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Implements the read and write behavior for ActiLume mode configuration
/// </summary>
internal class ActiLumeModeScript : FeatureScript
{
    #region Constants

    // Data memory bank 0
    private const int NUMBER_OF_MODES = 16; // 0x10
    private const int NUMBER_OF_CHANNELS = 5;
    private const ushort APPLICATION_MODE_SETTINGS_MB = 0x640C;
    private const byte DELAY_TIME = 0x4;
    private const byte PROLONG_TIME = 0x5;
    private const byte GRACE = 0x6;
    private const byte DIM_LEVEL = 0x7;
    private const byte MAN_OVERRIDE_BEHAVIOUR = 0x8;
    // Data memory bank 1
    private const ushort APPLICATION_MODE_CHANNEL_SETTINGS_MB = 0x640D;
    private const byte BASIC_CONTROL_CONFIGURATION = 0x4;
    private const byte EXTENDED_CONTROL_CONFIGURATION = 0x5;
    // Data memory bank 2
    private const ushort MODE_BASED_LINKING_MB = 0x640E;
    private const byte MODE_BASED_LINKING_ADDR = 0x4;
    // Data memory bank 3
    private const ushort GROUP_BASED_LINKING_MB = 0x640F;
    private const byte GROUP_BASED_LINKING_ADDR = 0x4;
    // Command memory bank 0
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x6402;
    private const byte APPLICATION_MODE_SETTINGS_CMD = 0x70;
    private const byte APPLICATION_MODE_CHANNEL_SETTINGS_CMD = 0x71;
    private const byte APPLICATION_MODE_MODEBASED_LINKING_CMD = 0x72;
    private const byte APPLICATION_MODE_GROUPBASED_LINKING_CMD = 0x73;
    #endregion  Constants
    #region Fields

    private readonly bool _fullFunctionality;

    private ActiLumeModeGeneralData _generalDataReadBuffer;
    private ActiLumeModeGroupData _groupDataReadBuffer;
    private bool _activateDaylightRegulationBuffer;

    #endregion  Fields
    #region Constructors

    /// <summary>
    /// All four tables are created once here and only cleared later, so their column layout must
    /// match the row arrays built in the SetDataTableToDataSource methods.
    /// </summary>
    internal ActiLumeModeScript(CommLayer.ICommunicationManager commManager, bool fullFunctionality) : base(commManager)
    {
        _fullFunctionality = fullFunctionality;

        DataTable generalValueTable;
        DataTable groupValueTable;
        DataTable modeBasedLinkingTable;
        DataTable groupBasedLinkingTable;

        generalValueTable = new DataTable(FeatureSet.ActiLumeMode.GeneralValues);
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.HoldTimer, typeof(int));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimer, typeof(int));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.SmartTimer, typeof(int));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.GraceTimer, typeof(int));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.GraceFading, typeof(bool));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel, typeof(int));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.LightStatusOnPowerUp, typeof(int));
        generalValueTable.Columns.Add(FeatureSet.ActiLumeMode.RetentionTime, typeof(int));

        groupValueTable = new DataTable();
        groupValueTable.Columns.Add(FeatureSet.ActiLumeMode.GroupOccupancyMode, typeof(int));
        groupValueTable.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOverride, typeof(bool));
        groupValueTable.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightSwitching, typeof(bool));
        groupValueTable.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightRegulation, typeof(bool));
        groupValueTable.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOffset, typeof(int));
        groupValueTable.Columns.Add(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation, typeof(bool));

        modeBasedLinkingTable = new DataTable();
        modeBasedLinkingTable.Columns.Add(StringTable.aro(21805), typeof(int));

        groupBasedLinkingTable = new DataTable();
        groupBasedLinkingTable.Columns.Add(StringTable.aro(21805), typeof(int));

        base.FeatureData.Add(FeatureSet.ActiLumeMode.GeneralValues, generalValueTable);
        base.FeatureData.Add(FeatureSet.ActiLumeMode.GroupValues, groupValueTable);
        base.FeatureData.Add(FeatureSet.ActiLumeMode.ModeBasedLinking, modeBasedLinkingTable);
        base.FeatureData.Add(FeatureSet.ActiLumeMode.GroupBasedLinking, groupBasedLinkingTable);
    }

    #endregion  Constructors
    #region Overridden FeatureScript methods

    /// <summary>
    /// These banks must match the ones used by the reads and writes below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Returns a list of the memory banks used in this driver
        return new List<ushort>
        {
            (ushort)ConstantTable.arr(51),
            (ushort)ConstantTable.arr(52),
            (ushort)ConstantTable.arr(53),
            (ushort)ConstantTable.arr(54)
        };
    }

    #endregion  Overridden FeatureScript methods
    #region Queue methods

    /// <summary>
    /// Reads the general values for the selected ActiLume mode from the data memory banks
    /// and saves it in the general mode configuration table.
    /// </summary>
    /// <param name="modeNumber">The ActiLume mode which should be read out.</param>
    /// <param name="node">The node and interface on which the ActiLume mode values should be read out.</param>
    internal void QueueModeSettings(int modeNumber, NetworkNode node)
    {
        string valueTable = FeatureSet.ActiLumeMode.GeneralValues;
        List<Action> bufferInitialization;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        // Initializes the buffer object for the general mode values.
        _generalDataReadBuffer = new ActiLumeModeGeneralData();

        bufferInitialization = new List<Action>
        {
            () => WriteModeSettingsCommand(modeNumber, node),
            () => ReadGeneralValues(node)
        };

        // Adds the complete read command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(4), node);
    }

    /// <summary>
    /// Reads the group values of every channel for the selected ActiLume mode from the data memory banks
    /// and saves it in the group mode configuration table.
    /// </summary>
    /// <param name="modeNumber">The ActiLume mode which should be read out.</param>
    /// <param name="node">The node and interface on which the ActiLume mode values should be read out.</param>
    internal void QueueChannelSettings(int modeNumber, NetworkNode node)
    {
        string valueTable = FeatureSet.ActiLumeMode.GroupValues;
        List<Action> bufferInitialization;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        // Initializes the buffer object for the group mode values.
        _groupDataReadBuffer = new ActiLumeModeGroupData();

        bufferInitialization = new List<Action>();

        for (int channel = ConstantTable.arr(0); channel < ConstantTable.arr(7); channel += ConstantTable.arr(2))
        {
            // Channel numbers sent to the device are the loop index plus an offset, so the list
            // index and the device channel number differ.
            int channelNumber = channel + ConstantTable.arr(2);

            // Selects the channel and reads out its control configuration
            bufferInitialization.Add(() => WriteChannelSettingsCommand(channelNumber, modeNumber, node));
            // Reads for each channel are queued right after that channel is selected, so the order
            // of rows in the table follows the order of the channels.
            bufferInitialization.Add(() => ReadGroupValues(node));
        }

        // Adds the complete read command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(4), node);
    }

    /// <summary>
    /// Reads the mode based linking values for the selected ActiLume mode from the data memory banks
    /// and saves it in the mode based linking table.
    /// </summary>
    /// <param name="modeNumber">The ActiLume mode which should be read out.</param>
    /// <param name="node">The node and interface on which the mode based linking values should be read out.</param>
    internal void QueueModeLinking(int modeNumber, NetworkNode node)
    {
        string valueTable = FeatureSet.ActiLumeMode.ModeBasedLinking;
        List<Action> bufferInitialization;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        bufferInitialization = new List<Action>
        {
            () => WriteModeLinkingCommand(modeNumber, node),
            () => ReadModeBasedLinking(node)
        };

        // Adds the complete read command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(4), node);
    }

    /// <summary>
    /// Reads the group based linking values for the selected ActiLume mode from the data memory banks
    /// and saves it in the group based linking table.
    /// </summary>
    /// <param name="modeNumber">The ActiLume mode which should be read out.</param>
    /// <param name="node">The node and interface on which the group based linking values should be read out.</param>
    internal void QueueGroupLinking(int modeNumber, NetworkNode node)
    {
        string valueTable = FeatureSet.ActiLumeMode.GroupBasedLinking;
        List<Action> bufferInitialization;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        bufferInitialization = new List<Action>
        {
            () => WriteGroupLinkingCommand(modeNumber, node),
            () => ReadGroupBasedLinking(node)
        };

        // Adds the complete read command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(4), node);
    }

    /// <summary>
    /// Validates the general values and writes them for the selected ActiLume mode.
    /// </summary>
    /// <param name="generalData">The general values to be written.</param>
    /// <param name="modeNumber">The ActiLume mode which should be written.</param>
    /// <param name="node">The node and interface on which the values should be written.</param>
    internal void QueueGeneralData(ActiLumeModeGeneralData generalData, int modeNumber, NetworkNode node)
    {
        string valueTable;
        List<Action> bufferInitialization;

        if (generalData == null)
        {
            throw new ArgumentNullException(StringTable.aro(21794));
        }

        FeatureActiLume.FeatureActiLumeUtility.ValidateValueIsWithinRange(StringTable.aro(21814), generalData.Brightness, ConstantTable.arr(0), ConstantTable.arr(9));
        FeatureActiLume.FeatureActiLumeUtility.ValidateValueIsWithinRange(StringTable.aro(21836), generalData.Duration, ConstantTable.arr(0), ConstantTable.arr(9));
        FeatureActiLume.FeatureActiLumeUtility.ValidateValueIsWithinRange(StringTable.aro(21843), generalData.Intensity, ConstantTable.arr(0), ConstantTable.arr(5));
        // Saturation and speed are only checked with full functionality, because without it
        // WriteGeneralData does not write them.
        if (_fullFunctionality)
        {
            FeatureActiLume.FeatureActiLumeUtility.ValidateValueIsWithinRange(StringTable.aro(21862), generalData.Saturation, ConstantTable.arr(0), ConstantTable.arr(9));
            FeatureActiLume.FeatureActiLumeUtility.ValidateValueIsWithinRange(StringTable.aro(21885), generalData.Speed, ConstantTable.arr(0), ConstantTable.arr(9));
        }
        // Warmth is accepted in a lower continuous range or at one single higher value, and every
        // value in between is rejected.
        if (generalData.Warmth < ConstantTable.arr(0)
            || (generalData.Warmth > ConstantTable.arr(10) && generalData.Warmth < ConstantTable.arr(20))
            || generalData.Warmth > ConstantTable.arr(20))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.aro(21903), StringTable.aro(21888)));
        }

        valueTable = FeatureSet.ActiLumeMode.GeneralValues;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        bufferInitialization = new List<Action>
        {
            () => WriteModeSettingsCommand(modeNumber, node),
            () => WriteGeneralData(generalData, modeNumber, node)
        };

        // Adds the complete write command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(8), node);
    }

    /// <summary>
    /// Validates the group values and writes them per channel for the selected ActiLume mode.
    /// </summary>
    /// <param name="groupData">The group values of every channel.</param>
    /// <param name="modeNumber">The ActiLume mode which should be written.</param>
    /// <param name="node">The node and interface on which the values should be written.</param>
    internal void QueueGroupData(List<ActiLumeModeGroupData> groupData, int modeNumber, NetworkNode node)
    {
        List<Action> bufferInitialization;

        ValidateGroupData(groupData);

        // Clears the table before adding new values
        base.FeatureData[FeatureSet.ActiLumeMode.GroupValues].Clear();

        bufferInitialization = new List<Action>();

        for (int channel = ConstantTable.arr(0); channel < ConstantTable.arr(7); channel += ConstantTable.arr(2))
        {
            // Without full functionality, channels past this index are skipped altogether and
            // their entries in groupData are never written, although ValidateGroupData still
            // checks them.
            if (channel > ConstantTable.arr(5) && !_fullFunctionality)
            {
                continue;
            }

            int channelNumber = channel + ConstantTable.arr(2);
            ActiLumeModeGroupData thisGroupData;

            // The channel and mode are selected first so that the following read and write hit
            // that channel's copy of the data memory bank. The closures copy channelNumber and
            // thisGroupData per iteration, because the queued actions run after the loop has moved
            // on.
            bufferInitialization.Add(() => WriteChannelSettingsCommand(channelNumber, modeNumber, node));
            if (!_fullFunctionality)
            {
                // Without full functionality the caller's GroupActive is not used. The device's
                // current flag is read first, so the flags byte written next keeps that bit as it
                // is.
                bufferInitialization.Add(() => ReadDaylightRegulation(node));
            }
            thisGroupData = groupData[channel];
            bufferInitialization.Add(() => WriteGroupData(thisGroupData, channelNumber, modeNumber, node));
        }

        // Adds the complete write command to the queue
        base.QueueActions(bufferInitialization, FeatureSet.ActiLumeMode.GroupValues, (ReadWriteStatus)ConstantTable.arr(8), node);
    }

    /// <summary>
    /// Validates the mode based linking values and writes them for the selected ActiLume mode.
    /// </summary>
    /// <param name="modeBasedLinkingData">The mode based linking values.</param>
    /// <param name="modeNumber">The ActiLume mode which should be written.</param>
    /// <param name="node">The node and interface on which the values should be written.</param>
    internal void QueueGroupData(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
    {
        string valueTable;
        List<Action> bufferInitialization;

        if (modeBasedLinkingData == null)
        {
            throw new ArgumentNullException(StringTable.aro(21913));
        }
        // The count must match the four values per byte that WriteModeBasedLinking packs, because
        // its fixed indices would throw on a shorter list.
        if (modeBasedLinkingData.Count != ConstantTable.arr(18))
        {
            throw new ArgumentException(string.Format(FeatureActiLume.Strings.avw, ConstantTable.arr(18)));
        }
        // Every linking value has to fit its bit field. A larger value would spill into the next
        // field when it is shifted and ORed.
        if (modeBasedLinkingData.Any(value => value < ConstantTable.arr(0) || value > ConstantTable.arr(4)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.aro(21922), StringTable.aro(21967)));
        }

        valueTable = FeatureSet.ActiLumeMode.ModeBasedLinking;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        bufferInitialization = new List<Action>
        {
            () => WriteModeLinkingCommand(modeNumber, node),
            () => WriteModeBasedLinking(modeBasedLinkingData, modeNumber, node)
        };

        // Adds the complete write command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(8), node);
    }

    /// <summary>
    /// Validates the group based linking values and writes them for the selected ActiLume mode.
    /// </summary>
    /// <param name="groupBasedLinkingData">The group based linking values.</param>
    /// <param name="modeNumber">The ActiLume mode which should be written.</param>
    /// <param name="node">The node and interface on which the values should be written.</param>
    internal void QueueGroupBasedLinking(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
    {
        string valueTable;
        List<Action> bufferInitialization;

        if (groupBasedLinkingData == null)
        {
            throw new ArgumentNullException(StringTable.aro(21963));
        }
        // WriteGroupBasedLinking reads fixed indices, so a wrong count is rejected here before
        // anything is queued.
        if (groupBasedLinkingData.Count != ConstantTable.arr(4))
        {
            throw new ArgumentException(FeatureActiLume.Strings.avp);
        }
        if (groupBasedLinkingData.Any(value => value < ConstantTable.arr(0) || value > ConstantTable.arr(4)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.aro(21973), StringTable.aro(22015)));
        }

        valueTable = FeatureSet.ActiLumeMode.GroupBasedLinking;

        // Clears the table before adding new values
        base.FeatureData[valueTable].Clear();

        bufferInitialization = new List<Action>
        {
            () => WriteGroupLinkingCommand(modeNumber, node),
            () => WriteGroupBasedLinking(groupBasedLinkingData, modeNumber, node)
        };

        // Adds the complete write command to the queue
        base.QueueActions(bufferInitialization, valueTable, (ReadWriteStatus)ConstantTable.arr(8), node);
    }

    /// <summary>
    /// Queues the application mode settings command for the selected ActiLume mode.
    /// </summary>
    internal void QueueModeCommand(int modeNumber, NetworkNode node)
    {
        string valueTable;
        byte[] parameters = new byte[ConstantTable.arr(4)];

        // The first parameter holds the mode and the second holds the command's action code.
        // Convert.ToByte throws for a mode outside the byte range.
        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        parameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(4);
        valueTable = FeatureSet.ActiLumeMode.GeneralValues;

        // Unlike the Queue...Data methods, this only queues the command and does not unlock, write
        // or lock a bank, and the table is not cleared.
        base.QueueAction(() => WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(55), parameters, node, ConstantTable.arr(2) != 0),
            valueTable, (ReadWriteStatus)ConstantTable.arr(9), node);
    }

    /// <summary>
    /// Queues the application mode channel settings command for the selected ActiLume mode.
    /// </summary>
    internal void QueueChannelCommand(int modeNumber, NetworkNode node)
    {
        string valueTable;
        byte[] parameters = new byte[ConstantTable.arr(4)];

        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        parameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(4);
        valueTable = FeatureSet.ActiLumeMode.GroupValues;

        base.QueueAction(() => WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(56), parameters, node, ConstantTable.arr(2) != 0),
            valueTable, (ReadWriteStatus)ConstantTable.arr(9), node);
    }

    /// <summary>
    /// Queues the mode based linking command for the selected ActiLume mode.
    /// </summary>
    internal void QueueModeLinkingCommand(int modeNumber, NetworkNode node)
    {
        string valueTable;
        byte[] parameters = new byte[ConstantTable.arr(4)];

        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        parameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(4);
        valueTable = FeatureSet.ActiLumeMode.ModeBasedLinking;

        base.QueueAction(() => WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(57), parameters, node, ConstantTable.arr(2) != 0),
            valueTable, (ReadWriteStatus)ConstantTable.arr(9), node);
    }

    /// <summary>
    /// Queues the group based linking command for the selected ActiLume mode.
    /// </summary>
    internal void QueueGroupLinkingCommand(int modeNumber, NetworkNode node)
    {
        string valueTable;
        byte[] parameters = new byte[ConstantTable.arr(4)];

        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        parameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(4);
        valueTable = FeatureSet.ActiLumeMode.GroupBasedLinking;

        base.QueueAction(() => WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(31), parameters, node, ConstantTable.arr(2) != 0),
            valueTable, (ReadWriteStatus)ConstantTable.arr(9), node);
    }

    #endregion  Queue methods
    #region Read callbacks

    /// <summary>
    /// Callback method for the read daylight regulation flag.
    /// </summary>
    /// <param name="message">The received message.</param>
    protected void ParseDaylightRegulation(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.arr(7))
        {
            // This flag is kept only so that WriteGroupData can write it back unchanged when full
            // functionality is off. Each channel reads it right before its own write, so the value
            // always belongs to the channel being written.
            _activateDaylightRegulationBuffer = (message.Data[ConstantTable.arr(0)] & ConstantTable.arr(11)) >> ConstantTable.arr(5) == ConstantTable.arr(2);
        }
    }

    /// <summary>
    /// Callback method for read general mode value and handling of read value.
    /// </summary>
    /// <param name="message">The received message.</param>
    private void ReadCallback(CommunicationMessage message)
    {
        byte dataBuffer;

        // Each read of the general settings arrives here with its own address, and the offset from
        // the first address selects which fields are unpacked. Only the last case pushes the
        // buffer into the table, so the five reads in ReadGeneralValues must all complete and the
        // one mapped to case 4 must finish last in the queue for a complete row to be shown.
        switch (message.Addr - ConstantTable.arr(8))
        {
            case 0:
                dataBuffer = message.Data[ConstantTable.arr(0)];
                _generalDataReadBuffer.Brightness = dataBuffer & ConstantTable.arr(9);
                _generalDataReadBuffer.Intensity = (dataBuffer & ConstantTable.arr(34)) >> ConstantTable.arr(5);
                break;
            case 1:
                _generalDataReadBuffer.Warmth = message.Data[ConstantTable.arr(0)];
                break;
            case 2:
                dataBuffer = message.Data[ConstantTable.arr(0)];
                _generalDataReadBuffer.Saturation = dataBuffer & ConstantTable.arr(9);
                _generalDataReadBuffer.Enabled = (dataBuffer & ConstantTable.arr(11)) >> ConstantTable.arr(5) == ConstantTable.arr(2);
                break;
            case 3:
                dataBuffer = message.Data[ConstantTable.arr(0)];
                _generalDataReadBuffer.Delay = dataBuffer & ConstantTable.arr(2);
                _generalDataReadBuffer.Duration = (dataBuffer & ConstantTable.arr(16)) >> ConstantTable.arr(2);
                break;
            case 4:
                // Reaching this case publishes the whole buffer, so any field whose read has not
                // been handled yet keeps its default value in the row.
                _generalDataReadBuffer.Speed = message.Data[ConstantTable.arr(0)];

                // Puts the data into the value table
                SetDataTableToDataSource(_generalDataReadBuffer);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Callback method for read group mode value and handling of read value.
    /// </summary>
    /// <param name="message">The received message.</param>
    private void ReadGroupCallback(CommunicationMessage message)
    {
        byte dataBuffer;

        // A channel's level byte and flags byte come back as two separate messages. The flags
        // message closes the channel, so ReadGroupValues has to keep reading the level address
        // before the flags address, or the level values would land in the next channel's buffer.
        if (message.Addr == ConstantTable.arr(8))
        {
            dataBuffer = message.Data[ConstantTable.arr(0)];
            _groupDataReadBuffer.GroupLevel = dataBuffer & ConstantTable.arr(5);
            _groupDataReadBuffer.GroupDimLevel = (dataBuffer & ConstantTable.arr(58)) >> ConstantTable.arr(4);
        }
        else if (message.Addr == ConstantTable.arr(7))
        {
            dataBuffer = message.Data[ConstantTable.arr(0)];
            _groupDataReadBuffer.GroupEnabled = (dataBuffer & ConstantTable.arr(2)) == ConstantTable.arr(2);
            _groupDataReadBuffer.GroupDaylight = (dataBuffer & ConstantTable.arr(4)) >> ConstantTable.arr(2) == ConstantTable.arr(2);
            _groupDataReadBuffer.GroupOverride = (dataBuffer & ConstantTable.arr(8)) >> ConstantTable.arr(4) == ConstantTable.arr(2);
            _groupDataReadBuffer.GroupActive = (dataBuffer & ConstantTable.arr(11)) >> ConstantTable.arr(5) == ConstantTable.arr(2);

            // Puts the data into the value table and starts a new buffer for the next channel
            SetDataTableToDataSource(_groupDataReadBuffer);
            // A fresh buffer here keeps one channel's values out of the next channel's row,
            // because QueueChannelSettings creates only one buffer for the whole loop.
            _groupDataReadBuffer = new ActiLumeModeGroupData();
        }
    }

    /// <summary>
    /// Callback method for read mode based linking values.
    /// </summary>
    /// <param name="message">The received message.</param>
    private void ReadModeLinkingCallback(CommunicationMessage message)
    {
        List<int> modeBasedLinkingData = new List<int>();
        byte[] messageData = message.Data;

        // Each data byte gives four linking values, so the table gets four rows per byte received
        // and the number of rows depends on how long the reply is.
        for (int channel = ConstantTable.arr(0); channel < messageData.Length; channel += ConstantTable.arr(2))
        {
            byte value = messageData[channel];

            modeBasedLinkingData.Add(value & ConstantTable.arr(5));
            modeBasedLinkingData.Add((value & ConstantTable.arr(15)) >> ConstantTable.arr(4));
            modeBasedLinkingData.Add((value & ConstantTable.arr(59)) >> ConstantTable.arr(8));
            modeBasedLinkingData.Add((value & ConstantTable.arr(60)) >> ConstantTable.arr(10));
        }
        SetDataTableToDataSource(modeBasedLinkingData);
    }

    /// <summary>
    /// Callback method for read group based linking values.
    /// </summary>
    /// <param name="message">The received message.</param>
    private void ReadGroupLinkingCallback(CommunicationMessage message)
    {
        List<int> groupBasedLinkingData = new List<int>();
        byte value = message.Data[ConstantTable.arr(0)];

        // Only the two lowest fields of the byte are used. Any further bits in the reply are
        // ignored.
        groupBasedLinkingData.Add(value & ConstantTable.arr(5));
        groupBasedLinkingData.Add((value & ConstantTable.arr(15)) >> ConstantTable.arr(4));
        SetGroupBasedLinkingDataSource(groupBasedLinkingData);
    }

    #endregion  Read callbacks
    #region Feature generic methods

    /// <summary>
    /// Puts the value in the general mode configuration table rows.
    /// </summary>
    /// <param name="actiLumeModeGeneralData">The values to be shown in the table.</param>
    private void SetDataTableToDataSource(ActiLumeModeGeneralData actiLumeModeGeneralData)
    {
        DataRowCollection valueRows = base.FeatureData[FeatureSet.ActiLumeMode.GeneralValues].Rows;
        // Values are placed by column index, so this order must follow the column order set in the
        // constructor. Slots that are not assigned stay null.
        object[] values = new object[ConstantTable.arr(11)];

        values[ConstantTable.arr(0)] = actiLumeModeGeneralData.Brightness;
        values[ConstantTable.arr(2)] = actiLumeModeGeneralData.Warmth;
        values[ConstantTable.arr(4)] = actiLumeModeGeneralData.Intensity;
        values[ConstantTable.arr(5)] = actiLumeModeGeneralData.Saturation;
        values[ConstantTable.arr(8)] = actiLumeModeGeneralData.Enabled;
        values[ConstantTable.arr(7)] = actiLumeModeGeneralData.Duration;
        values[ConstantTable.arr(10)] = actiLumeModeGeneralData.Delay;
        values[ConstantTable.arr(9)] = actiLumeModeGeneralData.Speed;
        valueRows.Add(values);
    }

    /// <summary>
    /// Puts the value in the group mode configuration table rows.
    /// </summary>
    /// <param name="actiLumeModeGroupData">The values to be shown in the table.</param>
    private void SetDataTableToDataSource(ActiLumeModeGroupData actiLumeModeGroupData)
    {
        DataRowCollection valueRows = base.FeatureData[FeatureSet.ActiLumeMode.GroupValues].Rows;
        // The same rule applies here: each index is a column of the group table.
        object[] values = new object[ConstantTable.arr(10)];

        values[ConstantTable.arr(0)] = actiLumeModeGroupData.GroupLevel;
        values[ConstantTable.arr(2)] = actiLumeModeGroupData.GroupEnabled;
        values[ConstantTable.arr(4)] = actiLumeModeGroupData.GroupDaylight;
        values[ConstantTable.arr(5)] = actiLumeModeGroupData.GroupOverride;
        values[ConstantTable.arr(8)] = actiLumeModeGroupData.GroupDimLevel;
        values[ConstantTable.arr(7)] = actiLumeModeGroupData.GroupActive;
        valueRows.Add(values);
    }

    /// <summary>
    /// Puts the value in the mode based linking table rows.
    /// </summary>
    /// <param name="modeBasedLinkingData">The value to be shown in the table. </param>
    private void SetDataTableToDataSource(IEnumerable<int> modeBasedLinkingData)
    {
        // Go through each value and puts them in the data source.
        foreach (int value in modeBasedLinkingData)
        {
            // Each linking value becomes its own single-column row.
            object[] row = new object[ConstantTable.arr(2)];
            row[ConstantTable.arr(0)] = value;
            base.FeatureData[FeatureSet.ActiLumeMode.ModeBasedLinking].Rows.Add(row);
        }
    }

    /// <summary>
    /// Puts the value in the group based linking table rows.
    /// </summary>
    /// <param name="groupBasedLinkingData">The value to be shown in the table. </param>
    private void SetGroupBasedLinkingDataSource(IEnumerable<int> groupBasedLinkingData)
    {
        // Go through each value and puts them in the data source.
        foreach (int value in groupBasedLinkingData)
        {
            object[] row = new object[ConstantTable.arr(2)];
            row[ConstantTable.arr(0)] = value;
            base.FeatureData[FeatureSet.ActiLumeMode.GroupBasedLinking].Rows.Add(row);
        }
    }

    /// <summary>
    /// Reads the daylight regulation flag of the selected channel.
    /// </summary>
    /// <param name="node">The node and interface on which the read should be executed.</param>
    private void ReadDaylightRegulation(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(52), (byte)ConstantTable.arr(7), (byte)ConstantTable.arr(2), ParseDaylightRegulation, node);
    }

    /// <summary>
    /// Handles the reads that are needed to read out the complete general configuration of an ActiLume Mode.
    /// </summary>
    /// <param name="node">The node and interface on which the read should be executed.</param>
    private void ReadGeneralValues(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(8), (byte)ConstantTable.arr(2), ReadCallback, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(7), (byte)ConstantTable.arr(2), ReadCallback, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(10), (byte)ConstantTable.arr(2), ReadCallback, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(9), (byte)ConstantTable.arr(2), ReadCallback, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(11), (byte)ConstantTable.arr(2), ReadCallback, node);
    }

    /// <summary>
    /// Handles the reads that are needed to read out the group configuration of the selected channel.
    /// </summary>
    /// <param name="node">The node and interface on which the read should be executed.</param>
    private void ReadGroupValues(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(52), (byte)ConstantTable.arr(8), (byte)ConstantTable.arr(2), ReadGroupCallback, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(52), (byte)ConstantTable.arr(7), (byte)ConstantTable.arr(2), ReadGroupCallback, node);
    }

    /// <summary>
    /// Handles the read that is needed to read out the mode based linking configuration of an ActiLume Mode.
    /// </summary>
    /// <param name="node">The node and interface on which the read should be executed.</param>
    private void ReadModeBasedLinking(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(53), (byte)ConstantTable.arr(8), (byte)ConstantTable.arr(8), ReadModeLinkingCallback, node);
    }

    /// <summary>
    /// Handles the read that is needed to read out the group based linking configuration of an ActiLume Mode.
    /// </summary>
    /// <param name="node">The node and interface on which the read should be executed.</param>
    private void ReadGroupBasedLinking(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(54), (byte)ConstantTable.arr(8), (byte)ConstantTable.arr(2), ReadGroupLinkingCallback, node);
    }

    /// <summary>
    /// Writes the general values of an ActiLume mode into the data memory bank and applies them.
    /// </summary>
    private void WriteGeneralData(ActiLumeModeGeneralData generalData, int modeNumber, NetworkNode node)
    {
        // Intensity takes the upper bits and brightness the lower bits of one byte. The range
        // checks in QueueGeneralData keep the two fields from overlapping.
        byte brightnessIntensity = (byte)((byte)(generalData.Intensity << ConstantTable.arr(5)) | (byte)generalData.Brightness);
        byte durationDelay;
        byte saturationEnabled;
        byte[] commandParameters;

        durationDelay = (byte)(generalData.Duration << ConstantTable.arr(2) | (byte)generalData.Delay);
        // Without full functionality this byte is never written, because the write below is
        // skipped as well.
        saturationEnabled = (byte)ConstantTable.arr(0);
        if (_fullFunctionality)
        {
            byte enabled = (byte)(generalData.Enabled ? ConstantTable.arr(2) : ConstantTable.arr(0));
            saturationEnabled = (byte)((byte)(enabled << ConstantTable.arr(5)) | (byte)generalData.Saturation);
        }

        // The bank is unlocked before any write and locked again only after the apply command.
        // Writes placed outside this pair would go to a locked bank.
        base.UnlockMemoryBank((ushort)ConstantTable.arr(51), node);

        byte[] brightnessData = new byte[ConstantTable.arr(2)];
        brightnessData[ConstantTable.arr(0)] = brightnessIntensity;
        base.WriteMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(8), brightnessData, node);

        byte[] warmthData = new byte[ConstantTable.arr(2)];
        warmthData[ConstantTable.arr(0)] = (byte)generalData.Warmth;
        base.WriteMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(7), warmthData, node);

        if (_fullFunctionality)
        {
            byte[] saturationData = new byte[ConstantTable.arr(2)];
            saturationData[ConstantTable.arr(0)] = saturationEnabled;
            base.WriteMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(10), saturationData, node);
        }

        byte[] durationData = new byte[ConstantTable.arr(2)];
        durationData[ConstantTable.arr(0)] = durationDelay;
        base.WriteMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(9), durationData, node);

        if (_fullFunctionality)
        {
            byte[] speedData = new byte[ConstantTable.arr(2)];
            speedData[ConstantTable.arr(0)] = (byte)generalData.Speed;
            base.WriteMemoryBank((ushort)ConstantTable.arr(51), (byte)ConstantTable.arr(11), speedData, node);
        }

        // The same command used to select the mode is sent again with a different second
        // parameter, which applies the values just written to that mode.
        commandParameters = new byte[ConstantTable.arr(4)];
        commandParameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        commandParameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(2);
        // This is still inside the unlocked window on purpose, so the device applies the data
        // before the bank is locked again.
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(55), commandParameters, node, ConstantTable.arr(2) != 0);
        base.LockMemoryBank((ushort)ConstantTable.arr(51), node);
    }

    /// <summary>
    /// Writes the group values of one channel of an ActiLume mode into the data memory bank and applies them.
    /// </summary>
    private void WriteGroupData(ActiLumeModeGroupData groupData, int group, int modeNumber, NetworkNode node)
    {
        byte dimLevel = (byte)ConstantTable.arr(0);
        byte levelValue;
        byte enabled;
        byte daylight;
        byte overrideValue;
        byte active;
        byte flagsValue;
        byte[] commandParameters;

        // The dim level is only packed from the second channel on, matching the check in
        // ValidateGroupData. For the first channel the high bits of the level byte stay zero
        // whatever GroupDimLevel holds.
        if (group > ConstantTable.arr(2))
        {
            dimLevel = (byte)(groupData.GroupDimLevel << ConstantTable.arr(4));
        }
        // The level and dim level share one byte, so both must keep within the ranges checked in
        // ValidateGroupData, or the OR would let one field spill into the other's bits.
        levelValue = (byte)(groupData.GroupLevel | dimLevel);
        enabled = (byte)(groupData.GroupEnabled ? ConstantTable.arr(2) : ConstantTable.arr(0));
        daylight = (byte)((groupData.GroupDaylight ? ConstantTable.arr(2) : ConstantTable.arr(0)) << ConstantTable.arr(2));
        overrideValue = (byte)((groupData.GroupOverride ? ConstantTable.arr(2) : ConstantTable.arr(0)) << ConstantTable.arr(4));
        // With full functionality the caller's value is written. Otherwise the flag read back by
        // ReadDaylightRegulation is written again, so this write never changes that bit.
        active = _fullFunctionality
            ? (byte)((groupData.GroupActive ? ConstantTable.arr(2) : ConstantTable.arr(0)) << ConstantTable.arr(5))
            : (byte)((_activateDaylightRegulationBuffer ? ConstantTable.arr(2) : ConstantTable.arr(0)) << ConstantTable.arr(5));
        flagsValue = (byte)(enabled | daylight | overrideValue | active);

        base.UnlockMemoryBank((ushort)ConstantTable.arr(52), node);

        byte[] levelData = new byte[ConstantTable.arr(2)];
        levelData[ConstantTable.arr(0)] = levelValue;
        base.WriteMemoryBank((ushort)ConstantTable.arr(52), (byte)ConstantTable.arr(8), levelData, node);

        byte[] flagsData = new byte[ConstantTable.arr(2)];
        flagsData[ConstantTable.arr(0)] = flagsValue;
        base.WriteMemoryBank((ushort)ConstantTable.arr(52), (byte)ConstantTable.arr(7), flagsData, node);

        commandParameters = new byte[ConstantTable.arr(5)];
        commandParameters[ConstantTable.arr(0)] = Convert.ToByte(group);
        commandParameters[ConstantTable.arr(2)] = Convert.ToByte(modeNumber);
        commandParameters[ConstantTable.arr(4)] = (byte)ConstantTable.arr(2);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(56), commandParameters, node, ConstantTable.arr(2) != 0);
        base.LockMemoryBank((ushort)ConstantTable.arr(52), node);
    }

    /// <summary>
    /// Writes the mode based linking values of an ActiLume mode into the data memory bank and applies them.
    /// </summary>
    private void WriteModeBasedLinking(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
    {
        byte[] linkingData = new byte[ConstantTable.arr(8)];
        byte[] commandParameters;

        // Four linking values are packed into each byte, lowest bits first, and the list indices
        // follow a fixed mapping per byte. ReadModeLinkingCallback unpacks them in the same bit
        // order, so the two methods must change together.
        linkingData[ConstantTable.arr(0)] = (byte)(modeBasedLinkingData[ConstantTable.arr(0)]
            | modeBasedLinkingData[ConstantTable.arr(2)] << ConstantTable.arr(4)
            | modeBasedLinkingData[ConstantTable.arr(4)] << ConstantTable.arr(8)
            | modeBasedLinkingData[ConstantTable.arr(5)] << ConstantTable.arr(10));
        linkingData[ConstantTable.arr(2)] = (byte)(modeBasedLinkingData[ConstantTable.arr(8)]
            | modeBasedLinkingData[ConstantTable.arr(7)] << ConstantTable.arr(4)
            | modeBasedLinkingData[ConstantTable.arr(10)] << ConstantTable.arr(8)
            | modeBasedLinkingData[ConstantTable.arr(9)] << ConstantTable.arr(10));
        linkingData[ConstantTable.arr(4)] = (byte)(modeBasedLinkingData[ConstantTable.arr(11)]
            | modeBasedLinkingData[ConstantTable.arr(12)] << ConstantTable.arr(4)
            | modeBasedLinkingData[ConstantTable.arr(13)] << ConstantTable.arr(8)
            | modeBasedLinkingData[ConstantTable.arr(14)] << ConstantTable.arr(10));
        linkingData[ConstantTable.arr(5)] = (byte)(modeBasedLinkingData[ConstantTable.arr(15)]
            | modeBasedLinkingData[ConstantTable.arr(3)] << ConstantTable.arr(4)
            | modeBasedLinkingData[ConstantTable.arr(16)] << ConstantTable.arr(8)
            | modeBasedLinkingData[ConstantTable.arr(17)] << ConstantTable.arr(10));

        base.UnlockMemoryBank((ushort)ConstantTable.arr(53), node);
        base.WriteMemoryBank((ushort)ConstantTable.arr(53), (byte)ConstantTable.arr(8), linkingData, node);

        commandParameters = new byte[ConstantTable.arr(4)];
        commandParameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        commandParameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(2);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(57), commandParameters, node, ConstantTable.arr(2) != 0);
        base.LockMemoryBank((ushort)ConstantTable.arr(53), node);
    }

    /// <summary>
    /// Writes the group based linking values of an ActiLume mode into the data memory bank and applies them.
    /// </summary>
    private void WriteGroupBasedLinking(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
    {
        // Two linking values share one byte, and ReadGroupLinkingCallback splits them again in the
        // same order.
        byte linkingValue = (byte)(groupBasedLinkingData[ConstantTable.arr(0)] | groupBasedLinkingData[ConstantTable.arr(2)] << ConstantTable.arr(4));
        byte[] commandParameters;

        base.UnlockMemoryBank((ushort)ConstantTable.arr(54), node);

        byte[] linkingData = new byte[ConstantTable.arr(2)];
        linkingData[ConstantTable.arr(0)] = linkingValue;
        base.WriteMemoryBank((ushort)ConstantTable.arr(54), (byte)ConstantTable.arr(8), linkingData, node);

        commandParameters = new byte[ConstantTable.arr(4)];
        commandParameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        commandParameters[ConstantTable.arr(2)] = (byte)ConstantTable.arr(2);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(31), commandParameters, node, ConstantTable.arr(2) != 0);
        base.LockMemoryBank((ushort)ConstantTable.arr(54), node);
    }

    #region State Actions

    /// <summary>
    /// Selects the ActiLume mode for the application mode settings.
    /// </summary>
    private void WriteModeSettingsCommand(int modeNumber, NetworkNode node)
    {
        // Only the mode is set here. The action parameter stays zero, which is what sets this call
        // apart from the apply command sent in WriteGeneralData.
        byte[] parameters = new byte[ConstantTable.arr(4)];
        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(55), parameters, node, ConstantTable.arr(2) != 0);
    }

    /// <summary>
    /// Selects the channel and ActiLume mode for the application mode channel settings.
    /// </summary>
    private void WriteChannelSettingsCommand(int channel, int modeNumber, NetworkNode node)
    {
        // The channel comes before the mode, which is the same order WriteGroupData uses when it
        // applies the data.
        byte[] parameters = new byte[ConstantTable.arr(5)];
        parameters[ConstantTable.arr(0)] = Convert.ToByte(channel);
        parameters[ConstantTable.arr(2)] = Convert.ToByte(modeNumber);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(56), parameters, node, ConstantTable.arr(2) != 0);
    }

    /// <summary>
    /// Selects the ActiLume mode for the mode based linking.
    /// </summary>
    private void WriteModeLinkingCommand(int modeNumber, NetworkNode node)
    {
        byte[] parameters = new byte[ConstantTable.arr(4)];
        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(57), parameters, node, ConstantTable.arr(2) != 0);
    }

    /// <summary>
    /// Selects the ActiLume mode for the group based linking.
    /// </summary>
    private void WriteGroupLinkingCommand(int modeNumber, NetworkNode node)
    {
        byte[] parameters = new byte[ConstantTable.arr(4)];
        parameters[ConstantTable.arr(0)] = Convert.ToByte(modeNumber);
        base.WriteCommandEntry((ushort)ConstantTable.arr(49), (byte)ConstantTable.arr(31), parameters, node, ConstantTable.arr(2) != 0);
    }

    /// <summary>
    /// Checks the group values of every channel before they are written.
    /// </summary>
    /// <param name="groupData">The group values of every channel.</param>
    private void ValidateGroupData(List<ActiLumeModeGroupData> groupData)
    {
        if (groupData == null)
        {
            throw new ArgumentNullException(StringTable.aro(22011));
        }
        // The list must hold one entry for every channel, because QueueGroupData indexes it by
        // channel without further checks.
        if (groupData.Count != ConstantTable.arr(7))
        {
            throw new ArgumentException(string.Format(FeatureActiLume.Strings.avt, ConstantTable.arr(7)));
        }

        for (int channel = ConstantTable.arr(0); channel < ConstantTable.arr(7); channel += ConstantTable.arr(2))
        {
            // The level shares its byte with the dim level in WriteGroupData, so this upper bound
            // keeps the level out of the dim bits.
            if (groupData[channel].GroupLevel < ConstantTable.arr(0) || groupData[channel].GroupLevel > ConstantTable.arr(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.aro(22001), StringTable.aro(21507)));
            }

            // The dim level is only used from the second channel on
            if (channel + ConstantTable.arr(2) > ConstantTable.arr(2)
                && (groupData[channel].GroupDimLevel < ConstantTable.arr(0) || groupData[channel].GroupDimLevel > ConstantTable.arr(9)))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.aro(21535), StringTable.aro(21550)));
            }
        }
    }

    #endregion  State Actions

    #endregion  Feature generic methods
}
