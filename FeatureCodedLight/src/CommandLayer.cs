/*
 * Reports and sets a node's enabled state through a command entry instead of a memory bank. No
 * memory banks are claimed. Reads go through the base ReadMemoryBank call with ck as the callback.
 * Writes build a small command payload holding a type byte and the on/off byte. A received
 * message's data byte is reduced to a bool and handed to ck.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class CommandLayer : MemoryLayerBase
{
    public CommandLayer(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// An empty list means this layer claims no memory banks; MemoryBankLayer overrides this.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.kq(4), (byte)ConfigValues.kq(5),
           (byte)ConfigValues.kq(0), ck, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The enabled flag picks one of two config values, which become the on/off byte.
        byte hardOn = (byte)(enabled ? ConfigValues.kq(0) : ConfigValues.kq(1));

        byte[] data = new byte[ConfigValues.kq(2)];
        data[ConfigValues.kq(1)] = hardOn;

        byte byteType = (byte)ConfigValues.kq(2);
        data[ConfigValues.kq(0)] = byteType;

        // The payload carries the type byte and the on/off byte together in one command write.
        base.WriteCommandEntry((ushort)ConfigValues.kq(6), (byte)ConfigValues.kq(0),
           data, node, ConfigValues.kq(0) != 0);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Only the bits selected by the kq(3) mask count, so other bits in the byte cannot change
        // the result.
        bool sensorValue = (message.Data[ConfigValues.kq(1)] &
            ConfigValues.kq(3)) > ConfigValues.kq(1);

        ck(sensorValue);
    }

}
