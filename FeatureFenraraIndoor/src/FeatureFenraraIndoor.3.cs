using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Keeps beta across two separate bank replies so they can be joined into one row.
/// </summary>
class ResistanceFeature : DimmerChannelAlt
{
  private int _betaValue;

  //#Region "Constructor"
  internal ResistanceFeature(ICommunicationManager commManager) : base(commManager)
  {
    var _resTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
    _resTable.Columns.Add(ResourceLookup.sy(28007), typeof(int));
    _resTable.Columns.Add(ResourceLookup.sy(28023), typeof(int));
    FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Resistance, _resTable);
  }

  //#Region "Public Methods"
  /// <summary>
  /// Reads the beta value and the resistance value from the node provided
  /// </summary>
  /// <param name="node">Node from which the values will be Read.</param>
  internal void ReadResistance(NetworkNode node)
  {
    // Cleared before queuing so the table holds only results from this request.
    FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();
    QueueAction(() => ReadResistanceBanks(node), Utility.FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.ReadRequest, node);
  }

  /// <summary>
  /// Sets the resistance and the beta value to the node provided.
  /// </summary>
  /// <param name="resistance">Resistance value to be set</param>
  /// <param name="betaValue">Beta Value to be set</param>
  /// <param name="node">Node to which the value will be set</param>
  internal void WriteResistance(int resistance, int betaValue, NetworkNode node)
  {
    // Both values share the same bound and must be non-negative before anything is queued, so an
    // invalid call leaves the table untouched.
    if (resistance > ConstantTable.tb(12) || resistance < 0)
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(27985), ResourceLookup.sy(27980)));
    if (betaValue < 0 || betaValue > ConstantTable.tb(12))
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(27974), ResourceLookup.sy(27980)));

    FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();

    QueueAction(() => WriteResistanceBanks(resistance, betaValue, node), Utility.FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.WriteRequest, node);
  }

  //#Region "Private Methods"
  private void ReadResistanceBanks(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(33), 2, OnResistanceBankRead, node);
    ReadMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(34), 2, OnResistanceBankRead, node);
  }

  private void WriteResistanceBanks(int resistance, int betaValue, NetworkNode node)
  {
    // Convert.ToUInt16 throws OverflowException above 65535, so the range check in WriteResistance
    // must stay within that.
    var _betaData = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
    var _resistanceData = BitConverter.GetBytes(Convert.ToUInt16(resistance));
    // BitConverter gives little-endian bytes on this platform; reversing sends the high byte
    // first, matching the read side, so 0x1234 goes out as 12 34.
    Array.Reverse(_betaData);
    Array.Reverse(_resistanceData);

    // Writes happen between unlock and lock; dropping the unlock or reordering would leave the
    // bank locked for the writes or left open afterwards.
    UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
    WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(33), _betaData, node);
    WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(34), _resistanceData, node);
    LockMemoryBank((ushort)ConstantTable.tb(31), node);
  }

  private void OnResistanceBankRead(CommunicationMessage message)
  {
    if (message.Addr == ConstantTable.tb(33))
    {
      // Stores beta only; no row is added until the resistance bank replies, so each read yields
      // one row holding both values.
      _betaValue = (message.Data[0] << 8) + message.Data[1];
      return;
    }
    // Replies from any other address are ignored.
    if (message.Addr != ConstantTable.tb(34))
      return;

    // The beta half must already be stored, so this relies on the beta bank reply arriving before
    // this one, as queued in ReadResistanceBanks; otherwise the row pairs resistance with a stale
    // or zero beta.
    var resistance = (message.Data[0] << 8) + message.Data[1];
    FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, resistance);
  }
}
class EnabledFeature : ResistanceFeature
{
  //#Region "Constructor"
  internal EnabledFeature(ICommunicationManager commManager) : base(commManager)
  {
    var _enabledTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
    _enabledTable.Columns.Add(Utility.FeatureSet.FenraraIndoor.Enabled, typeof(bool));
    FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Enabled, _enabledTable);
  }

  //#Region "Public Methods"
  /// <summary>
  /// Reads the Enabled value from the node provided
  /// </summary>
  /// <param name="node">Node from which Enabled will be Read.</param>
  internal void ReadEnabled(NetworkNode node)
  {
    FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
    QueueAction(() => ReadEnabledBank(node), Utility.FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.ReadRequest, node);
  }

  /// <summary>
  /// Sets the Enabled value to the node provided.
  /// </summary>
  /// <param name="enabled">Enabled value to be set.</param>
  /// <param name="node">Node to which the value will be set.</param>
  internal void WriteEnabled(bool enabled, NetworkNode node)
  {
    FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
    QueueAction(() => WriteEnabledBank(enabled, node), Utility.FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.WriteRequest, node);
  }

  //#Region "Private Methods"
  private void ReadEnabledBank(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(35), 1, OnEnabledBankRead, node);
  }

  private void WriteEnabledBank(bool enabled, NetworkNode node)
  {
    var _btrackData = new byte[1];
    _btrackData[0] = (byte)(enabled ? 1 : 0);
    byte[] brArray = _btrackData;

    UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
    WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(35), brArray, node);
    LockMemoryBank((ushort)ConstantTable.tb(31), node);
  }

  private void OnEnabledBankRead(CommunicationMessage message)
  {
    // Only a byte equal to 1 reads as enabled; any other value reads as disabled.
    var _enabledValue = message.Data[0] == 1;

    FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Add(new object[] { _enabledValue });
  }
}
