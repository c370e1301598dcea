/*
 * Reads and writes one block of device parameters in a single memory bank of a network node,
 * keeping them in the inherited _values array indexed by the ComBoxParameters slots. ReadValues
 * resets every slot and then requests each parameter address in turn. ProcessMessage copies each
 * reply into its slot and hands the whole array to di once the reply for the last address arrives.
 * WriteValues packs the slots back into bytes and writes them to the same addresses inside an
 * unlock/lock pair. The address-to-slot pairing and the byte packing must stay identical in
 * WriteValues and ProcessMessage, or a round trip will scramble values.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class ComBoxMemoryAccess : MemoryBankDeviceBase
{
    public ComBoxMemoryAccess(ICommunicationManager commManager) : base(commManager)
    {
        // The array gets one slot per name in ComBoxParameters, so every index used below must
        // stay under that count or the access throws IndexOutOfRangeException.
        _values = new int[System.Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    #region Methods

    /// <summary>
    /// Only this one bank is reported, and every read, write, unlock and lock below uses the same
    /// bank constant.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.mq(11) };
    }

    #endregion

    #region IServer

    protected override void ReadValues(NetworkLayout.NetworkNode node)
    {
        // Clearing first means a slot whose reply never comes back holds -1 rather than a value
        // left over from an earlier read.
        ClearValues();
        // Each call reads one address with its own length; ProcessMessage later matches the
        // replies by address, not by call order.
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(20), (byte)ConstantTable.mq(1), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(21), (byte)ConstantTable.mq(1), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(22), (byte)ConstantTable.mq(1), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(23), (byte)ConstantTable.mq(1), di, node);
        // This address and the last one are read with longer lengths because their values span
        // several bytes, which ProcessMessage reassembles.
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(24), (byte)ConstantTable.mq(4), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(25), (byte)ConstantTable.mq(1), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(26), (byte)ConstantTable.mq(1), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(27), (byte)ConstantTable.mq(1), di, node);
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(28), (byte)ConstantTable.mq(1), di, node);
        // The reply to this final address is the one that triggers di in ProcessMessage.
        ReadMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(29), (byte)ConstantTable.mq(3), di, node);
    }
    #endregion

    #region IServer

    protected override void WriteValues(int[] values, NetworkLayout.NetworkNode node)
    {
        byte[] _temp;
        int _sensorRSSIInt;
        int _tempreadinginterval;
        byte[] _alarmAssessmentpolicy = new byte[ConstantTable.mq(4)];

        _temp = new byte[ConstantTable.mq(3)];
        // The value is split with the same shifts and byte positions that ProcessMessage uses to
        // rebuild it at the matching address.
        _sensorRSSIInt = values[ConstantTable.mq(3)];
        _alarmAssessmentpolicy[ConstantTable.mq(0)] = (byte)(_sensorRSSIInt >> ConstantTable.mq(14));
        _alarmAssessmentpolicy[ConstantTable.mq(1)] = (byte)(_sensorRSSIInt >> ConstantTable.mq(9));
        _alarmAssessmentpolicy[ConstantTable.mq(3)] = (byte)_sensorRSSIInt;
        // Packing happens before the bank is unlocked, so a bad index in values throws while the
        // bank is still untouched.
        _tempreadinginterval = values[ConstantTable.mq(5)];
        _temp[ConstantTable.mq(0)] = (byte)(_tempreadinginterval >> ConstantTable.mq(9));
        _temp[ConstantTable.mq(1)] = (byte)_tempreadinginterval;

        // The finally block relocks the bank even when a conversion or a write throws partway,
        // though writes already done stay on the device.
        UnlockMemoryBank((ushort)ConstantTable.mq(11), node);
        try
        {

        byte[] lockvalue = new byte[ConstantTable.mq(1)];
        // Convert.ToByte throws OverflowException for a value outside 0 to 255, including the -1
        // left by ClearValues. If it throws here, the finally block still locks the bank.
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(1)]);
        // Writes follow the same address order as the reads, and each address gets the slot that
        // ProcessMessage fills from it.
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(20), lockvalue, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(10)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(21), lockvalue, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(9)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(22), lockvalue, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(8)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(23), lockvalue, node);

        // The multi-byte buffers prepared above are written as they are, without Convert.ToByte,
        // so their bytes are truncated casts and never throw.
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(24), _alarmAssessmentpolicy, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(0)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(25), lockvalue, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(6)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(26), lockvalue, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(7)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(27), lockvalue, node);

        lockvalue = new byte[ConstantTable.mq(1)];
        lockvalue[ConstantTable.mq(0)] = Convert.ToByte(values[ConstantTable.mq(4)]);
        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(28), lockvalue, node);

        WriteMemoryBank((ushort)ConstantTable.mq(11), (byte)ConstantTable.mq(29), _temp, node);
        }
        finally
        {
            LockMemoryBank((ushort)ConstantTable.mq(11), node);
        }
    }
    #endregion
    #region IServer

    /// <summary>
    /// Replies are dispatched by address alone. A reply from an address not listed here is ignored.
    /// </summary>
    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte addrs = message.Addr;
        if (addrs == ConstantTable.mq(20))
        {
            // Single-byte parameters take only the first data byte, which is 0 to 255, so -1 can
            // only mean the slot was never read.
            _values[ConstantTable.mq(1)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(21))
        {
            _values[ConstantTable.mq(10)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(22))
        {
            _values[ConstantTable.mq(9)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(23))
        {
            _values[ConstantTable.mq(8)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(24))
        {
            // The value is rebuilt from several data bytes. A reply with fewer bytes than indexed
            // here throws IndexOutOfRangeException.
            _values[ConstantTable.mq(3)] = message.Data[ConstantTable.mq(0)] << ConstantTable.mq(14) | message.Data[ConstantTable.mq(1)] << ConstantTable.mq(9) | message.Data[ConstantTable.mq(3)];
            return;
        }
        if (addrs == ConstantTable.mq(25))
        {
            _values[ConstantTable.mq(0)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(26))
        {
            _values[ConstantTable.mq(6)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(27))
        {
            _values[ConstantTable.mq(7)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(28))
        {
            _values[ConstantTable.mq(4)] = message.Data[ConstantTable.mq(0)];
            return;
        }
        if (addrs == ConstantTable.mq(29))
        {
            _values[ConstantTable.mq(5)] = message.Data[ConstantTable.mq(0)] << ConstantTable.mq(9) | message.Data[ConstantTable.mq(1)];
            // di gets the whole array as soon as this last reply is processed, so any slot whose
            // reply was lost is still -1 at that point.
            di(_values);
        }
    }
    #endregion

    #region Members

    private void ClearValues()
    {
        for (int _lp = ConstantTable.mq(0); _lp < _values.Length; _lp += ConstantTable.mq(1))
        {
            // The -1 marker is also why WriteValues throws OverflowException if it is given an
            // array from a read that did not complete.
            _values[_lp] = -1;
        }
    }

    #endregion
}
