internal class EmergencyMemoryHandler : MemoryBankDevice
{
    public EmergencyMemoryHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        System.Collections.Generic.List<ushort> witnessList = new System.Collections.Generic.List<ushort>();
        witnessList.Add((ushort)bn.mn(7));
        return witnessList;
    }
    protected override void OnPreConditionMet(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)bn.mn(7), (byte)bn.mn(5), (byte)bn.mn(8), this.db, node);
    }
    protected override void WriteEmergencyBank(byte[] values, NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)bn.mn(7), node);
        this.WriteMemoryBank((ushort)bn.mn(7), (byte)bn.mn(5), values, node);
        this.LockMemoryBank((ushort)bn.mn(7), node);
    }
    protected override void WriteEmergencyByte(byte value, NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)bn.mn(7), node);
        byte[] valueArray = new byte[bn.mn(2)];
        valueArray[bn.mn(1)] = value;
        this.WriteMemoryBank((ushort)bn.mn(7), (byte)bn.mn(9), valueArray, node);
        this.LockMemoryBank((ushort)bn.mn(7), node);
    }
    protected override void WriteEmergencyConfigByte(byte value, NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)bn.mn(7), node);
        byte[] valueArray = new byte[bn.mn(2)];
        valueArray[bn.mn(1)] = value;
        this.WriteMemoryBank((ushort)bn.mn(7), (byte)bn.mn(START_BATTERY_CAPACITY_ADDR), valueArray, node);
        this.LockMemoryBank((ushort)bn.mn(7), node);
    }
    protected override void ParseEmergencyMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte MemoryBankH = message.Data[bn.mn(1)];
        byte EmBSocC1 = message.Data[bn.mn(2)];
        byte EmBSocT1 = message.Data[bn.mn(3)];
        byte EmdisChargeActive = message.Data[bn.mn(4)];
        byte EmBCV = message.Data[bn.mn(5)];
        byte EmBCM = message.Data[bn.mn(6)];
        byte emBatteryCapacity = message.Data[bn.mn(0)];
        byte EmBType = message.Data[bn.mn(START_BATTERY_TYPE_ADDR)];
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows.Add(MemoryBankH, EmBSocC1, EmBSocT1, EmdisChargeActive, EmBCV, EmBCM);
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(emBatteryCapacity);
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(EmBType);
    }
}
