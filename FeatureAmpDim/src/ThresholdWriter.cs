using System;

internal class ThresholdWriter : FeatureAmpDim.Transceivers.AmplifierDimmerController
{
  internal ThresholdWriter(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  protected override void WriteThresholds(
    int startVoltage,
    int stopVoltage,
    int startlevel,
    int stopLevel,
    NetworkLayout.NetworkNode node)
  {
    int memoryValue = startlevel * 100;
    this.UnlockMemoryBank((ushort) 1, node);
    this.WriteMemoryBank((ushort) 1, (byte) 2, Utility.Conversion.ToBigEndianByteArray((ushort) startVoltage), node);
    this.WriteMemoryBank((ushort) 1, (byte) 12, Utility.Conversion.ToBigEndianByteArray((ushort) stopVoltage), node);
    this.WriteMemoryBank((ushort) 1, (byte) 14, Utility.Conversion.ToBigEndianByteArray((ushort) memoryValue), node);
    this.WriteMemoryBank((ushort) 1, (byte) 25, Utility.Conversion.ToBigEndianByteArray((ushort) (stopLevel * 100)), node);
    this.LockMemoryBank((ushort) 1, node);
  }

  protected override void WriteEnabledFlag(
    bool enabled,
    NetworkLayout.NetworkNode node)
  {
    this.UnlockMemoryBank((ushort) 1, node);
    byte[] data = new byte[1];
    data[0] = Utility.Conversion.ToByte(enabled);
    this.WriteMemoryBank((ushort) 1, (byte) 26, data, node);
    this.LockMemoryBank((ushort) 1, node);
  }

  protected override void RequestEnabledFlag(NetworkLayout.NetworkNode node) => this.ReadMemoryBank((ushort) 1, (byte) 26, (byte) 1, new Action<CommLayerInterface.CommunicationMessage>(this.HandleEnabledFlagResponse), node);

  protected override void HandleEnabledFlagResponse(CommLayerInterface.CommunicationMessage message) => this.dt(Convert.ToBoolean(message.Data[0]));
}
