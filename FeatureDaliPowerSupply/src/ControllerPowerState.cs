/*
 * Reads and writes a controller power state held in one memory bank, using the base class's bank
 * helpers. A read requests that bank for a node, and the response handler turns one data byte into
 * a boolean passed to cj. Applying a state unlocks the bank, writes the encoded byte, then locks
 * it again.
 */
using System.Collections.Generic;

internal class ControllerPowerState : MemoryBankDeviceBase
{
  public ControllerPowerState(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
    _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy(commManager);
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>() { (ushort)Constants.kp(4) };
  }

  protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
  {
    ReadMemoryBank((ushort)Constants.kp(4), (byte)Constants.kp(3), (byte)Constants.kp(0), cj, node);
  }

  protected override void HandleReadResponse(CommLayerInterface.CommunicationMessage message)
  {
    byte commandValue = message.Data[Constants.kp(1)];
    // The state reads as on only when this byte equals kp(0), which is the value ApplyPowerSupply
    // writes for enabled, so a written state reads back unchanged.
    cj(commandValue == Constants.kp(0));
  }

  protected override void ApplyPowerSupply(bool enabled, NetworkLayout.NetworkNode node)
  {
    bool on = enabled;

    if (!on)
    {
      _commInterfaceProxy.EnablePowerSupply(node);
    }

    byte stateValue = (byte)((enabled ? Constants.kp(0) : Constants.kp(1)));

    // The write happens only between this unlock and the lock that follows it.
    base.UnlockMemoryBank((ushort)Constants.kp(4), node);

    byte[] data = new byte[Constants.kp(0)];
    data[Constants.kp(1)] = stateValue;
    base.WriteMemoryBank((ushort)Constants.kp(4), (byte)Constants.kp(3), data, node);

    base.LockMemoryBank((ushort)Constants.kp(4), node);
  }
}
