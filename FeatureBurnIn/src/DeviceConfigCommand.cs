/*
 * Handles the bank-command hooks for one device type. Each read becomes a ReadMemoryBank request
 * whose reply goes to a matching OnXRead callback, which decodes the message bytes and passes the
 * result to dd. Each write becomes a WriteCommandEntry call with a small byte payload. The two
 * flag reads skip the device and report values computed locally.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class DeviceConfigCommand : BankCommandBase
{
  public DeviceConfigCommand(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  /// <summary>
  /// Lists only the bank that all three ReadMemoryBank calls use; the first argument of the writes
  /// is not included.
  /// </summary>
  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>(new ushort[1]
    {
      (ushort) bo.mo(9)
    });
  }

  protected override void ReadPrimaryBank(NetworkLayout.NetworkNode node)
  {
    // ReadSecondaryBank and ReadBurnInTime read the same bank with different byte arguments and
    // different callbacks.
    this.ReadMemoryBank((ushort) bo.mo(9), (byte) bo.mo(5), (byte) bo.mo(1), new Action<CommunicationMessage>(this.OnPrimaryBankRead), node);
  }

  protected override void ReadSecondaryBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) bo.mo(9), (byte) bo.mo(2), (byte) bo.mo(1), new Action<CommunicationMessage>(this.OnSecondaryBankRead), node);
  }

  protected override void ReadBurnInTime(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) bo.mo(9), (byte) bo.mo(10), (byte) bo.mo(3), new Action<CommunicationMessage>(this.OnBurnInTimeRead), node);
  }

  protected override void ReadPrimaryFlag(NetworkLayout.NetworkNode node)
  {
    // No device read is issued here, and the node argument is not used.
    this.ReportPrimaryFlag();
  }

  protected override void ReadSecondaryFlag(NetworkLayout.NetworkNode node)
  {
    this.ReportSecondaryFlag();
  }

  protected override void WriteBurnInLevel(int burnInLevel, NetworkLayout.NetworkNode node)
  {
    byte[] arr = new byte[bo.mo(3)];
    arr[bo.mo(1)] = (byte) bo.mo(5);
    // Convert.ToByte throws OverflowException for a level outside 0 to 255, so the write is never
    // sent.
    arr[bo.mo(0)] = Convert.ToByte(burnInLevel);
    this.WriteCommandEntry((ushort) bo.mo(11), (byte) bo.mo(12), arr, node, bo.mo(1) != 0);
  }

  protected override void WriteBurnInTime(int burnInTime, NetworkLayout.NetworkNode node)
  {
    byte[] arr = new byte[bo.mo(4)];
    arr[bo.mo(3)] = (byte) bo.mo(0);
    // One divisor splits the time. The remainder and quotient go into separate elements, and
    // OnBurnInTimeRead rebuilds the time from them. A negative time, or a quotient above 255,
    // makes Convert.ToByte throw before anything is written.
    arr[bo.mo(1)] = Convert.ToByte(burnInTime % bo.mo(13));
    arr[bo.mo(0)] = Convert.ToByte(burnInTime / bo.mo(13));
    this.WriteCommandEntry((ushort) bo.mo(11), (byte) bo.mo(12), arr, node, bo.mo(1) != 0);
  }

  protected override void WriteFeatureState(
    bool featureEnabled,
    NetworkLayout.NetworkNode node)
  {
    byte[] data = new byte[bo.mo(1)];
    data[bo.mo(0)] = (byte) (featureEnabled ? bo.mo(3) : bo.mo(4));
    this.WriteCommandEntry((ushort) bo.mo(11), (byte) bo.mo(12), data, node, bo.mo(1) != 0);
  }

  protected override void WriteEnabledValue(bool value, NetworkLayout.NetworkNode node)
  {
    byte[] arr = new byte[bo.mo(1)];
    arr[bo.mo(0)] = (byte) bo.mo(2);
    this.WriteCommandEntry((ushort) bo.mo(11), (byte) bo.mo(12), arr, node, bo.mo(1) != 0);
  }

  protected override void WriteModeValue(bool value, NetworkLayout.NetworkNode node)
  {
    byte[] arr = new byte[bo.mo(1)];
    arr[bo.mo(0)] = (byte) bo.mo(1);
    this.WriteCommandEntry((ushort) bo.mo(11), (byte) bo.mo(12), arr, node, bo.mo(1) != 0);
  }

  private void OnPrimaryBankRead(CommunicationMessage message)
  {
    byte value = message.Data[bo.mo(0)];
    // Only a byte exactly equal to bo.mo(1) gives true; any other value gives false.
    this.dd(value == bo.mo(1));
  }

  private void OnSecondaryBankRead(CommunicationMessage message)
  {
    byte value = message.Data[bo.mo(0)];
    // The raw byte is passed on without decoding.
    this.dd(value);
  }

  private void OnBurnInTimeRead(CommunicationMessage message)
  {
    // This reverses WriteBurnInTime: the quotient byte is multiplied back by the divisor and the
    // remainder byte is added.
    int burnInTime = bo.mo(13) * message.Data[bo.mo(0)] + message.Data[bo.mo(1)];
    this.dd(burnInTime);
  }

  private void ReportPrimaryFlag()
  {
    this.de(bo.mo(0) != 0);
  }

  private void ReportSecondaryFlag()
  {
    this.df(bo.mo(0) != 0);
  }
}
