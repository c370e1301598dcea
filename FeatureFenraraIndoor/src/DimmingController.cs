/*
 * Reads and writes single bytes at fixed addresses in one device memory bank for a given network
 * node: a high-temperature dimming range, an enabled flag and a resistance selection. The read
 * methods request bytes whose replies come back through the three callbacks. The callbacks keep
 * the values in fields and report them through AddValueRow, AddEnabledRow and AddResistanceRow.
 * The write methods put their writes between UnlockMemoryBank and LockMemoryBank.
 * _hasFenraraExtend, set by ApplyExtend or ApplyResistance, decides whether the extend byte is
 * read or written, and which reply reports the resistance row.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

internal class DimmingController : FenraraOutdoorFeatureScript
{
    #region Const definition

    private const ushort FEATURE_MB = 0xCB6A;

    private const byte ENABLED_ADDR = 26;
    private const byte NTC_WARN_ADDR = 27;
    private const byte NTC_MAX_ADDR = 28;
    private const byte DIMLEVEL_ADDR = 29;
    private const byte SELECTED_RESISTANCE_ADDR = 32;
    private const byte NTC_EXTEND_ADDR = 34;
    private const byte NTC_EXTEND_LIGHT_ENGINE_VALUE = 10;

    #endregion

    #region Private fields

    /// <summary>
    /// Hold the range values between callback replies until the NTC_WARN reply reports all three
    /// together.
    /// </summary>
    private int _dimStart;
    private int _dimStop;
    private int _highTempPerc;

    private int _selectedResistance;
    private bool _hasFenraraExtend;

    #endregion

    #region Constructor

    internal DimmingController(ICommunicationManager commManager) : base(commManager)
    {
    }

    #endregion

    #region Public API

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ApplyValues(NetworkLayout.NetworkNode node)
    {
        // NTC_WARN is requested last because its reply adds the value row, using the two values
        // stored by the earlier replies.
        ReadMemoryBank(FEATURE_MB, NTC_MAX_ADDR, 0x01, OnValuesReceived, node);
        ReadMemoryBank(FEATURE_MB, DIMLEVEL_ADDR, 0x01, OnValuesReceived, node);
        ReadMemoryBank(FEATURE_MB, NTC_WARN_ADDR, 0x01, OnValuesReceived, node);
    }

    protected override void ApplyEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, OnEnabledReceived, node);
    }

    protected override void ApplyExtend(bool hasFenraraExtend, NetworkLayout.NetworkNode node)
    {
        _hasFenraraExtend = hasFenraraExtend;
        // With the extend present, the resistance row is reported only after the NTC_EXTEND reply,
        // so the resistance byte is requested first.
        ReadMemoryBank(FEATURE_MB, SELECTED_RESISTANCE_ADDR, 0x01, OnResistanceReceived, node);
        if (_hasFenraraExtend)
        {
            ReadMemoryBank(FEATURE_MB, NTC_EXTEND_ADDR, 0x01, OnResistanceReceived, node);
        }
    }

    protected override void ApplyHighTempRange(int highTempPerc, int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);

        // Each cast keeps only the low byte, so a value of 300 would be stored as 44.
        WriteMemoryBank(FEATURE_MB, DIMLEVEL_ADDR, new byte[] { (byte)dimStart }, node);

        WriteMemoryBank(FEATURE_MB, NTC_WARN_ADDR, new byte[] { (byte)dimStop }, node);

        WriteMemoryBank(FEATURE_MB, NTC_MAX_ADDR, new byte[] { (byte)highTempPerc }, node);

        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, new byte[] { Convert.ToByte(enabled) }, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void ApplyResistance(int selectedResistance, bool hasFenraraExtend, NetworkLayout.NetworkNode node)
    {
        _hasFenraraExtend = hasFenraraExtend;
        // A selection equal to StatusCodes.tb(3) is stored as resistance byte 1 plus extend byte
        // 10. Any other selection is stored as its own low byte with extend byte 0, so 2 gives
        // resistance 2 and extend 0.
        var isLightEngine = selectedResistance == StatusCodes.tb(3);

        var extendValue = (byte)(isLightEngine ? NTC_EXTEND_LIGHT_ENGINE_VALUE : 0);
        var resistanceValue = (byte)(isLightEngine ? 1 : (byte)selectedResistance);

        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, SELECTED_RESISTANCE_ADDR, new byte[] { resistanceValue }, node);
        if (_hasFenraraExtend)
        {
            // Without the extend no extend byte is written, so a StatusCodes.tb(3) selection reads
            // back as plain resistance 1.
            WriteMemoryBank(FEATURE_MB, NTC_EXTEND_ADDR, new byte[] { extendValue }, node);
        }
        LockMemoryBank(FEATURE_MB, node);
    }
    #endregion

    #region Callbacks

    protected override void OnValuesReceived(CommunicationMessage message)
    {
        if (message.Addr == NTC_MAX_ADDR)
        {
            // The stored byte is divided by 0.2 and rounded, so 18 becomes 90.
            _highTempPerc = Convert.ToInt32(Math.Round(message.Data[1] / 0.2));
        }
        else if (message.Addr == DIMLEVEL_ADDR)
        {
            _dimStart = message.Data[1];
        }
        else if (message.Addr == NTC_WARN_ADDR)
        {
            _dimStop = message.Data[1];
            AddValueRow(_highTempPerc, _dimStart, _dimStop);
        }
    }

    protected override void OnEnabledReceived(CommunicationMessage message)
    {
        // Any nonzero byte reads as enabled.
        AddEnabledRow(Convert.ToBoolean(message.Data[1]));
    }

    protected override void OnResistanceReceived(CommunicationMessage message)
    {
        if (message.Addr == SELECTED_RESISTANCE_ADDR)
        {
            _selectedResistance = message.Data[1];
            // With the extend present, the row waits for the extend reply, which reuses this
            // stored byte.
            if (!_hasFenraraExtend)
            {
                AddResistanceRow(_selectedResistance);
            }
        }
        else if (message.Addr == NTC_EXTEND_ADDR)
        {
            var extendValue = message.Data[1];
            // The extend byte 10 together with stored resistance 1 is read back as
            // StatusCodes.tb(3), undoing the mapping in ApplyResistance. Any other extend value
            // leaves the raw resistance byte as it is.
            if (extendValue == NTC_EXTEND_LIGHT_ENGINE_VALUE && _selectedResistance == 1)
            {
                _selectedResistance = StatusCodes.tb(3);
            }
            AddResistanceRow(_selectedResistance);
        }
    }
    #endregion
}
