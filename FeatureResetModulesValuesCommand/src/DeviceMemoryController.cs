/*
 * Handles a device's modules-and-values setting in the user packed memory bank. ReadProcedure
 * requests it with OnMemoryBankRead as callback, RecordResetModulesValues turns the answer into a
 * feature table row, and WriteBankValues writes new bytes between unlocking and relocking that
 * bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DeviceMemoryController : MemoryBankDevice {
  public DeviceMemoryController(ICommunicationManager commManager) : base(commManager) {}

  public override List<ushort> UsedMemoryBanks() {
    return new List<ushort> { DevUsdMemoryBanks.UserPackedMemory };
  }

  protected override void ReadProcedure(NetworkNode node) {
    ReadMemoryBank(DevUsdMemoryBanks.UserPackedMemory, DevUsrMemOffsets.ModulesAndValues, 2, OnMemoryBankRead, node);
  }

  protected override void WriteBankValues(byte[] values, NetworkNode node) {
    UnlockMemoryBank(DevUsdMemoryBanks.UserPackedMemory, node);

    WriteMemoryBank(DevUsdMemoryBanks.UserPackedMemory, DevUsrMemOffsets.ModulesAndValues, values, node: node);

    LockMemoryBank(DevUsdMemoryBanks.UserPackedMemory, node);
  }

  protected override void RecordResetModulesValues(CommunicationMessage message) {
    // The four bytes after ReadIndex are combined most significant first, so bytes 00 00 01 02
    // give 258.
    uint modulesAndValues = (uint)message.Data[AnswerParsing.ReadIndex + 1] << 24 |
                            (uint)message.Data[AnswerParsing.ReadIndex + 2] << 16 |
                            (uint)message.Data[AnswerParsing.ReadIndex + 3] << 8 |
                            message.Data[AnswerParsing.ReadIndex + 4];

    // Any nonzero byte gives true.
    bool resetExceptCompoundNetAlgorithmState = Convert.ToBoolean(message.Data[AnswerParsing.ReadIndex + 5]);

    FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(modulesAndValues, resetExceptCompoundNetAlgorithmState);
  }
}
