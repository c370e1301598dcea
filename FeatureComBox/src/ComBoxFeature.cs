/*
 * Keeps a ComBox device's settings in an int array and moves them to and from one device memory
 * bank through the base class's read, write, unlock and lock calls. A read resets every slot to -1
 * and then queues one read per bank offset. Each reply comes back through ProcessReceivedMessage,
 * which decodes it by address into its slot. A write works the other way, encoding slots into byte
 * arrays sent between an unlock and a lock of the bank. The offset-to-slot mapping and byte
 * splitting in WriteDeviceState match those in ProcessReceivedMessage, so a change to one must be
 * made in the other.
 */
using System;
using System.Collections.Generic;

using NetworkLayout;
using CommLayerInterface;
using CommLayer;

using FeatureComBox;

/// <summary>
/// This class implements the raw data read and write methods for the ComBox device
/// </summary>
internal class ComBoxFeature : MemoryBankFeatureBase
{
    public ComBoxFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // One slot per ComBoxParameters member; every slot index used below must stay within this
        // length.
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    /// <summary>
    /// Reports the single bank that RequestDeviceState reads and WriteDeviceState writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)AddressLookup.mq(11) };
    }

    protected override void RequestDeviceState(NetworkNode node)
    {
        // Clears old values first so a slot whose reply has not yet been decoded reads as -1.
        ResetValues();

        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(20), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(21), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(22), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(23), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        // This offset is read with a different length than its single-byte neighbours because its
        // reply is reassembled from several bytes in ProcessReceivedMessage.
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(24), (byte)AddressLookup.mq(4), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(25), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(26), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(27), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(28), (byte)AddressLookup.mq(1), new Action<CommunicationMessage>(di), node);
        // Read last; in ProcessReceivedMessage the reply for this offset is the one that passes
        // _values on via di.
        ReadMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(29), (byte)AddressLookup.mq(3), new Action<CommunicationMessage>(di), node);
    }

    protected override void WriteDeviceState(int[] values, NetworkNode node)
    {
        // rgbData and data carry the multi-byte values; the single-byte ones are built per write
        // by CreateSingleByteData.
        byte[] data = null, rgbData = new byte[AddressLookup.mq(4)];
        int ledIntensity, ledTemperature;

        data = new byte[AddressLookup.mq(3)];

        ledIntensity = values[AddressLookup.mq(3)];
        // Splits the value into separate bytes by shifting; ProcessReceivedMessage joins them with
        // the same shifts and indices.
        rgbData[AddressLookup.mq(0)] = (byte)(ledIntensity >> AddressLookup.mq(14));
        rgbData[AddressLookup.mq(1)] = (byte)(ledIntensity >> AddressLookup.mq(9));
        rgbData[AddressLookup.mq(3)] = (byte)ledIntensity;

        ledTemperature = values[AddressLookup.mq(5)];
        data[AddressLookup.mq(0)] = (byte)(ledTemperature >> AddressLookup.mq(9));
        data[AddressLookup.mq(1)] = (byte)ledTemperature;

        // The bank is unlocked before the writes and, through the finally block, locked again even
        // when a write or a byte conversion throws.
        UnlockMemoryBank((ushort)AddressLookup.mq(11), node);
        try
        {

        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(20), CreateSingleByteData(values[AddressLookup.mq(1)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(21), CreateSingleByteData(values[AddressLookup.mq(10)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(22), CreateSingleByteData(values[AddressLookup.mq(9)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(23), CreateSingleByteData(values[AddressLookup.mq(8)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(24), rgbData, node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(25), CreateSingleByteData(values[AddressLookup.mq(0)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(26), CreateSingleByteData(values[AddressLookup.mq(6)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(27), CreateSingleByteData(values[AddressLookup.mq(7)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(28), CreateSingleByteData(values[AddressLookup.mq(4)]), node);
        WriteMemoryBank((ushort)AddressLookup.mq(11), (byte)AddressLookup.mq(29), data, node);
        }
        finally
        {
            LockMemoryBank((ushort)AddressLookup.mq(11), node);
        }
    }

    protected override void ProcessReceivedMessage(CommunicationMessage message)
    {
        // A message whose address matches none of these offsets is ignored and changes no slot.
        if (message.Addr == AddressLookup.mq(20))
        {
            _values[AddressLookup.mq(1)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(21))
        {
            _values[AddressLookup.mq(10)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(22))
        {
            _values[AddressLookup.mq(9)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(23))
        {
            _values[AddressLookup.mq(8)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(24))
        {
            // Rebuilds the value by shifting each byte back to the place WriteDeviceState took it
            // from and OR-ing them together.
            _values[AddressLookup.mq(3)] = (message.Data[AddressLookup.mq(0)] << AddressLookup.mq(14)) | (message.Data[AddressLookup.mq(1)] << AddressLookup.mq(9)) | message.Data[AddressLookup.mq(3)];
        }
        else if (message.Addr == AddressLookup.mq(25))
        {
            _values[AddressLookup.mq(0)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(26))
        {
            _values[AddressLookup.mq(6)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(27))
        {
            _values[AddressLookup.mq(7)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(28))
        {
            _values[AddressLookup.mq(4)] = message.Data[AddressLookup.mq(0)];
        }
        else if (message.Addr == AddressLookup.mq(29))
        {
            _values[AddressLookup.mq(5)] = message.Data[AddressLookup.mq(0)] << AddressLookup.mq(9) | message.Data[AddressLookup.mq(1)];

            // Runs only when this final offset is decoded; slots whose replies have not been
            // decoded by then still hold -1.
            di(_values);
        }
    }

    #region Private Methods
    private void ResetValues()
    {
        for (int i = AddressLookup.mq(0); i < _values.Length; i += AddressLookup.mq(1))
        {
            // Single-byte replies decode to 0 through 255, so -1 stands apart from any of them.
            _values[i] = -1;
        }
    }

    private static byte[] CreateSingleByteData(int value)
    {
        byte[] data = new byte[AddressLookup.mq(1)];
        // Convert.ToByte throws OverflowException for values below 0 or above 255, so each
        // single-byte slot must be in that range before writing.
        data[AddressLookup.mq(0)] = Convert.ToByte(value);
        return data;
    }
    #endregion
}
