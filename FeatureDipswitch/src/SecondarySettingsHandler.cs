/*
 * Reads and writes one dipswitch settings bank the same way as the primary handler. Writes go
 * through the base queue as unlock, write, lock. Refreshes read the bank and parse eight two-byte
 * words into one row of the shared Dipswitch.Settings table. The read length comes from a
 * different BankMap lookup than the primary's.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;


internal class SecondarySettingsHandler : SettingsHandlerBase
{
    public SecondarySettingsHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Gives the same bank id that WriteSettings and ReadSettingsBank use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)BankMap.mi(33) };
    }

    public override void QueueSettingsUpdate(byte[] settings, NetworkNode node)
    {
        // The captured lambda runs later, when the base queue calls it, not during this call.
        QueueAction(() =>
        {
            WriteSettings(settings, node);
        }, Utility.FeatureSet.Dipswitch.Settings, (ReadWriteStatus)BankMap.mi(5), node);
    }

    public override void WriteSettings(byte[] settings, NetworkNode node)
    {
        // The unlock, write and lock steps keep this order, so the bank is unlocked only around
        // the write.
        UnlockMemoryBank((ushort)BankMap.mi(33), node);
        WriteMemoryBank((ushort)BankMap.mi(33), (byte)BankMap.mi(5), settings, node);
        LockMemoryBank((ushort)BankMap.mi(33), node);
    }

    protected override void RefreshNode(NetworkNode node)
    {
        ReadSettingsBank(node);
    }

    protected virtual void ParseSettingsMessage(CommunicationMessage message, NetworkNode node)
    {
        // Each word is the first byte shifted left by a looked-up amount, plus the second byte.
        // Both index lookups must stay inside the bytes that were read.
        var swcfgData = (message.Data[BankMap.mi(3)] << BankMap.mi(2)) + message.Data[BankMap.mi(1)];
        var ComMonConfigm_extCanBusAddress = (message.Data[BankMap.mi(0)] << BankMap.mi(2)) + message.Data[BankMap.mi(4)];
        var ComMonConfigm_joyFreqHz = (message.Data[BankMap.mi(5)] << BankMap.mi(2)) + message.Data[BankMap.mi(6)];
        var ComMonConfigm_maxEmitPollIntervalUsec = (message.Data[BankMap.mi(7)] << BankMap.mi(2)) + message.Data[BankMap.mi(8)];
        var ComMonConfigm_pollTimeoutPeriodUsec = (message.Data[BankMap.mi(2)] << BankMap.mi(2)) + message.Data[BankMap.mi(10)];
        var DrivePilotApp_rampPeriodMSec = (message.Data[BankMap.mi(11)] << BankMap.mi(2)) + message.Data[BankMap.mi(12)];
        var MotorMgrStatus_minActiveBrakePeriodMSec = (message.Data[BankMap.mi(13)] << BankMap.mi(2)) + message.Data[BankMap.mi(14)];
        var PowerMgrStatus_rampPeriodMSec = (message.Data[BankMap.mi(15)] << BankMap.mi(2)) + message.Data[BankMap.mi(16)];
        // Row size and column indices come from BankMap lookups, and the columns do not follow the
        // parse order.
        var row = new object[BankMap.mi(2)];
        row[BankMap.mi(3)] = swcfgData;
        row[BankMap.mi(1)] = ComMonConfigm_extCanBusAddress;
        row[BankMap.mi(0)] = ComMonConfigm_joyFreqHz;
        row[BankMap.mi(4)] = ComMonConfigm_maxEmitPollIntervalUsec;
        row[BankMap.mi(5)] = ComMonConfigm_pollTimeoutPeriodUsec;
        row[BankMap.mi(6)] = DrivePilotApp_rampPeriodMSec;
        row[BankMap.mi(7)] = MotorMgrStatus_minActiveBrakePeriodMSec;
        row[BankMap.mi(8)] = PowerMgrStatus_rampPeriodMSec;
        // Each message adds one more row to the shared table.
        FeatureData[Utility.FeatureSet.Dipswitch.Settings].Rows.Add(row);
    }

    protected virtual void ReadSettingsBank(NetworkNode node)
    {
        // The length lookup here decides how many bytes arrive in message.Data for the parser.
        ReadMemoryBank((ushort)BankMap.mi(33), (byte)BankMap.mi(5), (byte)BankMap.mi(9), message =>
        {
            ParseSettingsMessage(message, node);
        }, node);
    }
}
