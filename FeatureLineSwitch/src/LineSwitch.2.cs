using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LevelBankWriter : CommandDevice
{
  public LevelBankWriter(ICommunicationManager commManager) :
      base(commManager)
  {
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort> { (ushort)ConstantTable.Get(9) };
  }

  protected override void WriteLevelBytes(int activeLevel, int inactiveLevel,
      int polarity, NetworkNode node)
  {
    byte[] lineParams = new byte[ConstantTable.Get(12)];

    lineParams[ConstantTable.Get(2)] = (byte)((activeLevel >> ConstantTable.Get(7)) & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(0)] = (byte)(activeLevel & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(3)] = (byte)((inactiveLevel >> ConstantTable.Get(7)) & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(4)] = (byte)(inactiveLevel & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(1)] = (byte)polarity;

    UnlockMemoryBank((ushort)ConstantTable.Get(9), node);
    WriteMemoryBank((ushort)ConstantTable.Get(9), (byte)ConstantTable.Get(1), lineParams, node);
    LockMemoryBank((ushort)ConstantTable.Get(9), node);
  }
}
internal class LineSwitchController : CommandDevice
{
  public LineSwitchController(ICommunicationManager commManager) :
      base(commManager)
  {
    DataTable typeTable = new DataTable(FeatureSet.LineSwitch.Enabled);
    typeTable.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
    FeatureData.Add(FeatureSet.LineSwitch.Enabled, typeTable);
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>();
  }

  internal void RefreshFeatureState(NetworkNode node)
  {
    FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
    QueueAction(
      () => ReadEnabledState(node),
      FeatureSet.LineSwitch.Enabled,
      ReadWriteStatus.Read,
      node);
  }

  internal void SetEnabledState(bool enabled, NetworkNode node)
  {
    FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
    QueueAction(
      () => WriteEnabledCommand(enabled, node),
      FeatureSet.LineSwitch.Enabled,
      ReadWriteStatus.Write,
      node);
  }

  protected override void WriteLevelCommand(int activeLevel, int inactiveLevel,
      int polarity, NetworkNode node)
  {
    byte[] lineParams = new byte[ConstantTable.Get(12)];

    lineParams[ConstantTable.Get(2)] = (byte)((inactiveLevel >> ConstantTable.Get(7)) & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(0)] = (byte)(inactiveLevel & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(3)] = (byte)polarity;
    lineParams[ConstantTable.Get(4)] = (byte)((activeLevel >> ConstantTable.Get(7)) & ConstantTable.Get(13));
    lineParams[ConstantTable.Get(1)] = (byte)(activeLevel & ConstantTable.Get(13));

    WriteCommandEntry((ushort)ConstantTable.Get(14), (byte)ConstantTable.Get(15), lineParams, node, ConstantTable.Get(0) != 0);
  }

  protected virtual void ReadEnabledState(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConstantTable.Get(16), (byte)ConstantTable.Get(17), (byte)ConstantTable.Get(0),
        ApplyReadMessage, node);
  }

  protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
  {
    byte[] enabledMemoryBank = new byte[ConstantTable.Get(3)];

    enabledMemoryBank[ConstantTable.Get(0)] = (byte)ConstantTable.Get(8);
    enabledMemoryBank[ConstantTable.Get(2)] = (byte)(enabled ? ConstantTable.Get(0) : ConstantTable.Get(2));

    WriteCommandEntry((ushort)ConstantTable.Get(14), (byte)ConstantTable.Get(3), enabledMemoryBank, node, ConstantTable.Get(0) != 0);
  }

  protected virtual void ApplyReadMessage(CommunicationMessage message)
  {
    bool enabled = (message.Data[ConstantTable.Get(2)] & ConstantTable.Get(18)) > ConstantTable.Get(2);
    AddFeatureRow(enabled);
  }

  protected void AddFeatureRow(bool enabled)
  {
    DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.Enabled].Rows;
    object[] values = new object[ConstantTable.Get(0)];
    values[ConstantTable.Get(2)] = enabled;
    rows.Add(values);
  }
}
