using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class SelfContainedBatteryDevice : MemoryBankDeviceBase {
    private const byte START_BATTERY_CAPACITY_ADDR = 0x08;
    private const byte START_BATTERY_TYPE_ADDR = 0x20;
    public SelfContainedBatteryDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { SELF_CONTAINED_BANK };
    }

    #region Read Block Functions

    protected override void ReadBlock(NetworkNode node) {
        ReadMemoryBank(SELF_CONTAINED_BANK, 
            SELF_CONTAINED_START_ADDR,
            SELF_CONTAINED_DATA_LENGTH, OnMemoryBankRead, node);
    }

    #endregion

    #region Write Block Functions

    protected override void WriteBatteryRegisters(byte[] values, NetworkNode node) {
        UnlockMemoryBank(SELF_CONTAINED_BANK, node);
        WriteMemoryBank(SELF_CONTAINED_BANK, SELF_CONTAINED_START_ADDR, values, node);
        LockMemoryBank(SELF_CONTAINED_BANK, node);
    }

    #endregion

    #region Write DataMEM functions

    protected override void WriteBatteryCapacity(byte value, NetworkNode node) {
        UnlockMemoryBank(SELF_CONTAINED_BANK, node);
        WriteMemoryBank(SELF_CONTAINED_BANK, START_BATTERY_CAPACITY_ADDR,
            new[] { value }, node);
        LockMemoryBank(SELF_CONTAINED_BANK, node);
    }

    protected override void WriteBatteryEntry(byte value, NetworkNode node) {
        UnlockMemoryBank(SELF_CONTAINED_BANK, node);
        WriteMemoryBank(SELF_CONTAINED_BANK, START_BATTERY_TYPE_ADDR,
            new[] { value }, node);
        LockMemoryBank(SELF_CONTAINED_BANK, node);
    }

    #endregion
    
    #region Custom Message Response

    protected override void HandleBatteryMessage(CommunicationMessage message) {
        FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(
            message.Data[(int)SelfContainedEmergencyEnums.EmLightOutputType], // EM light output type
            message.Data[(int)SelfContainedEmergencyEnums.EmSystemOption], // EM system option
            message.Data[(int)SelfContainedEmergencyEnums.EmLightBiasLevel], // EM light bias level
            message.Data[(int)SelfContainedEmergencyEnums.EmBatteryTestResult], // EM battery test result
            message.Data[(int)SelfContainedEmergencyEnums.EmTestExecuteStatus], // EM test execute status
            message.Data[(int)SelfContainedEmergencyEnums.EmLightOperationMode] // EM light operation mode
        );
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(
            message.Data[(int)SelfContainedEmergencyEnums.EmBatteryType]);
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(
            message.Data[(int)SelfContainedEmergencyEnums.EmBatteryCapacity]);
    }
    
    #endregion
}
