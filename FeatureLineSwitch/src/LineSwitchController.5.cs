/*
 * Keeps three one-column DataTables in the inherited FeatureData map, holding the level-two
 * enabled flag, delay time and value read from the single-channel memory bank. Each read clears
 * its table and queues an action whose callback decodes the returned bytes into a new row. Each
 * write queues an unlock, write and lock of the same bank. Callers read results from FeatureData
 * only after the queued action has run.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class LineSwitchController : ExtendedLineSwitchFeature
{
    /// <summary>
    /// Registers one table per setting, keyed and named by the same FeatureSet.LineSwitch string,
    /// so the read callbacks below can find their target table by that key.
    /// </summary>
    internal LineSwitchController(ICommunicationManager commManager) : base(commManager)
    {
        DataTable enabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        enabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, enabled);

        DataTable delayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        delayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, delayTime);

        DataTable value = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        value.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, value);
    }

    internal void ReadEnabled(NetworkLayout.NetworkNode node)
    {
        // Clearing before queuing means the table holds no row until the device answers, so an
        // empty table means no reply has arrived yet.
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(() =>
        {
            ReadMemoryBank((ushort)LineSwitchBank.SingleChannel, (byte)LineSwitchLocation.SCMemoryLevelTwoAccessEnabled, (byte)NumberOfBytes.One, message =>
            {
                bool response;
                // Only a stored byte of exactly 1 counts as enabled; 0, 2 or 0xFF all give false.
                if (message.Data[0] != 1)
                    response = false;
                else
                    response = true;

                FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(response);
            }, node);
        }, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.READ, node);
    }

    internal void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] enableByte;
        if (enabled == false)
            enableByte = new byte[] { 0x00 };
        else
            enableByte = new byte[] { 0x01 };
        // Clears any earlier read result, so a later ReadEnabled is needed to see the written
        // flag.
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(() =>
        {
            // The bank is unlocked before the write and locked again after it, all inside one
            // queued action, so the three steps run together in this order.
            UnlockMemoryBank((ushort)LineSwitchBank.SingleChannel, node);

            WriteMemoryBank((ushort)LineSwitchBank.SingleChannel, (byte)LineSwitchLocation.SCMemoryLevelTwoAccessEnabled, enableByte, node);

            LockMemoryBank((ushort)LineSwitchBank.SingleChannel, node);
        }, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.WRITE, node);
    }

    internal void ReadDelay(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        QueueAction(() =>
        {
            // One four-byte read can answer with messages for both delay locations, and the
            // callback routes each message to the table matching its address.
            ReadMemoryBank((ushort)LineSwitchBank.SingleChannel, (byte)LineSwitchLocation.SCMemoryDelayTime0, (byte)NumberOfBytes.Four, message =>
            {
                if (message.Addr == (int)LineSwitchLocation.SCMemoryDelayTime0)
                {
                    // The first two bytes form a big-endian 16-bit number, so 0x01, 0x2C gives
                    // 300.
                    int length = (message.Data[0] << 8) + message.Data[1];
                    FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(length);
                }

                if (message.Addr == (int)LineSwitchLocation.SCMemoryDelayTime1)
                {
                    int value = (message.Data[0] << 8) + message.Data[1];
                    FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(value);
                }
            }, node);
        }, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.READ, node);
    }

    internal void ReadValue(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        QueueAction(() =>
        {
            // Uses the same address routing as ReadDelay but starts the read at the second delay
            // location.
            ReadMemoryBank((ushort)LineSwitchBank.SingleChannel, (byte)LineSwitchLocation.SCMemoryDelayTime1, (byte)NumberOfBytes.Four, message =>
            {
                if (message.Addr == (int)LineSwitchLocation.SCMemoryDelayTime0)
                {
                    int length = (message.Data[0] << 8) + message.Data[1];
                    FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(length);
                }

                if (message.Addr == (int)LineSwitchLocation.SCMemoryDelayTime1)
                {
                    int value = (message.Data[0] << 8) + message.Data[1];
                    FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(value);
                }
            }, node);
        }, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.READ, node);
    }

    internal void WriteDelay(int levelTwoDelayTime, NetworkLayout.NetworkNode node)
    {
        byte[] value = new byte[(int)NumberOfBytes.Four];
        QueueAction(() =>
        {
            UnlockMemoryBank((ushort)LineSwitchBank.SingleChannel, node);

            // Only the low 16 bits are sent, high byte first, and bytes 2 and 3 stay zero; 300
            // becomes 0x01, 0x2C, while 70000 (0x11170) becomes 0x11, 0x70 and reads back as 4464.
            value[0] = (byte)((levelTwoDelayTime >> 8) & 0xff);
            value[1] = (byte)(levelTwoDelayTime & 0xff);

            WriteMemoryBank((ushort)LineSwitchBank.SingleChannel, (byte)LineSwitchLocation.SCMemoryDelayTime0, value, node);

            LockMemoryBank((ushort)LineSwitchBank.SingleChannel, node);

        }, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.WRITE, node);
    }

    internal void WriteValue(int levelTwo, NetworkLayout.NetworkNode node)
    {
        byte[] value = new byte[(int)NumberOfBytes.Four];
        QueueAction(() =>
        {
            UnlockMemoryBank((ushort)LineSwitchBank.SingleChannel, node);

            // Uses the same big-endian 16-bit encoding as WriteDelay, so -1 is sent as 0xFF, 0xFF
            // and reads back as 65535.
            value[0] = (byte)((levelTwo >> 8) & 0xff);
            value[1] = (byte)(levelTwo & 0xff);

            WriteMemoryBank((ushort)LineSwitchBank.SingleChannel, (byte)LineSwitchLocation.SCMemoryDelayTime1, value, node);

            LockMemoryBank((ushort)LineSwitchBank.SingleChannel, node);
        }, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.WRITE, node);
    }
}
