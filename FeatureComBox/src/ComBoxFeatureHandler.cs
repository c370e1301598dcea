/*
 * Reads and writes the combo box parameters of a network node, all held in one memory bank. A read
 * first resets the cached `_values` to -1, then requests ten sub-addresses, F0x1 through F0xA.
 * Each reply goes to HandleMessage, which stores its bytes in the matching `_values` slot. Only
 * the reply for F0xA passes the whole array to OnValuesRead. A write packs the label into three
 * bytes and the second width into two, then writes the same ten addresses between an unlock and a
 * lock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureComBox;
using NetworkLayout;

#region ComboBox
internal class ComBoxFeatureHandler : MemoryBankDevice
{
    #region Constructor

    public ComBoxFeatureHandler(ICommunicationManager commManager) : base(commManager)
    {
        // One slot per name in ComBoxParameters, indexed by casting a parameter to int.
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }
    #endregion

    #region Methods
    public override List<ushort> UsedMemoryBanks()
    {

        // Only the combo box bank is reported as used by this handler.
        List<ushort> adapterMemoryBanks = new List<ushort>() { (ushort)ComBoxMemoryBanks.MB_ComBox };
        return adapterMemoryBanks;
    }

    protected override void ReadMemoryBanks(NetworkLayout.NetworkNode node)
    {
        // Clearing to -1 first means any address that never answers shows as -1, not as a value
        // left over from an earlier read.
        RST();

        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x1, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x2, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x3, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x4, (byte)1,
            message => HandleMessage(message), node);
        // The label at F0x5 spans three bytes, and the width at F0xA spans two; every other
        // address is one byte.
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x5, (byte)3,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x6, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x7, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x8, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x9, (byte)1,
            message => HandleMessage(message), node);
        base.ReadMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0xA, (byte)2,
            message => HandleMessage(message), node);
    }

    protected override void WriteMemoryBanks(int[] values, NetworkLayout.NetworkNode node)
    {
        byte[] arrayByteWidth = new byte[2];
        byte[] arrayByteLabel = new byte[3];

        #region Label
        // The label is split big-endian into three bytes, so bits above 24 are dropped; 0x123456
        // becomes 0x12, 0x34, 0x56.
        int label = values[(int)ComBoxParameters.PAR_LABEL];
        arrayByteLabel[0] = (byte)(label >> 16);
        arrayByteLabel[1] = (byte)(label >> 8);
        arrayByteLabel[2] = (byte)label;
        #endregion

        #region ItemWidth
        // The width is split big-endian into two bytes, so bits above 16 are dropped; 300 (0x012C)
        // becomes 0x01, 0x2C.
        int width = values[(int)ComBoxParameters.PAR_ITEM_WIDTH1];
        arrayByteWidth[0] = (byte)(width >> 8);
        arrayByteWidth[1] = (byte)width;
        #endregion

        // The bank is unlocked before the writes, and the finally block locks it again even if a
        // write throws.
        base.UnlockMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, node);
        try
        {

        // Convert.ToByte throws OverflowException for a value outside 0 to 255, for example the -1
        // that RST leaves. The finally block still runs.
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x1,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LIST0]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x2,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LIST1]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x3,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LIST2]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x4,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LIST3]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x5, arrayByteLabel, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x6,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LIST4]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x7,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LIST5]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x8,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_LABEL_WRITE]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0x9,
            new byte[] { Convert.ToByte(values[(int)ComBoxParameters.PAR_ITEM_WIDTH0]) }, node);
        base.WriteMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, (byte)FAddr.F0xA, arrayByteWidth, node);

        }
        finally
        {
            base.LockMemoryBank((ushort)ComBoxMemoryBanks.MB_ComBox, node);
        }
    }
    #endregion

    #region Delegate$Callbacks

    /// <summary>
    /// Each reply is matched by its address and ends at the first match; a reply with any other
    /// address changes nothing.
    /// </summary>
    protected override void HandleMessage(CommLayerInterface.CommunicationMessage message)
    {
        if (message.Addr == (byte)FAddr.F0x1)
        {
            _values[(int)ComBoxParameters.PAR_LIST0] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x2)
        {
            _values[(int)ComBoxParameters.PAR_LIST1] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x3)
        {
            _values[(int)ComBoxParameters.PAR_LIST2] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x4)
        {
            _values[(int)ComBoxParameters.PAR_LIST3] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x5)
        {
            // This rebuilds the three big-endian label bytes, the reverse of the packing in
            // WriteMemoryBanks; 0x12, 0x34, 0x56 gives 0x123456.
            _values[(int)ComBoxParameters.PAR_LABEL] = message.Data[0] << 16 | message.Data[1] << 8 | message.Data[2];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x6)
        {
            _values[(int)ComBoxParameters.PAR_LIST4] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x7)
        {
            _values[(int)ComBoxParameters.PAR_LIST5] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x8)
        {
            _values[(int)ComBoxParameters.PAR_LABEL_WRITE] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0x9)
        {
            _values[(int)ComBoxParameters.PAR_ITEM_WIDTH0] = message.Data[0];
            return;
        }
        if (message.Addr == (byte)FAddr.F0xA)
        {
            // The bytes 0x01, 0x2C give 300. Only this branch raises OnValuesRead, with the whole
            // array, so any slot whose reply has not been handled yet still holds -1.
            _values[(int)ComBoxParameters.PAR_ITEM_WIDTH1] = message.Data[0] << 8 | message.Data[1];
            OnValuesRead(_values);
        }
    }
    #endregion

    #region Reset
    /// <summary>
    /// Marks every parameter as unread by setting it to -1.
    /// </summary>
    private void RST()
    {
        for (int r = 0; r < _values.Length; r++)
        {
            _values[r] = -1;
        }
    }

    #endregion
}
#endregion
