using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class FanController : MemoryBankAccess
{
  internal FanController(ICommunicationManager commManager) : base(commManager) {}

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>() { (ushort)ProtocolConstants.nb(8), (ushort)ProtocolConstants.nb(9) };
  }

  protected override void ReadTemperature(NetworkNode node)
  {
    ReadMemoryBank((ushort)ProtocolConstants.nb(9), (byte)ProtocolConstants.nb(10), (byte)ProtocolConstants.nb(3), OnTemperatureReceived, node);
  }

  protected override void ReadTemperatureLimit(NetworkNode node)
  {
    ReadMemoryBank((ushort)ProtocolConstants.nb(9), (byte)ProtocolConstants.nb(11), (byte)ProtocolConstants.nb(3), OnTemperatureLimitReceived, node);
  }

  protected override void ReadFanSettings(NetworkNode node)
  {
    ReadMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(12), (byte)ProtocolConstants.nb(3), dp, node);
    ReadMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(5), (byte)ProtocolConstants.nb(2), dp, node);
  }

  protected override void ReadFanSettingsAlternate(NetworkNode node)
  {
    ReadMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(13), (byte)ProtocolConstants.nb(3), OnFanDataReceivedAlternate, node);
    ReadMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(1), (byte)ProtocolConstants.nb(2), OnFanDataReceivedAlternate, node);
  }

  protected override void ReadFanLevelCommand(NetworkNode node)
  {
    ReadMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(14), (byte)ProtocolConstants.nb(2), OnFanLevelReceived, node);
  }

  protected override void WriteFanSettings(Int32 fanTemp, Int32 fanLevel, NetworkNode node)
  {
    byte[] fanTempBuf = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
    byte fanLevelValue = Convert.ToByte(fanLevel);
    Array.Reverse(fanTempBuf);
    UnlockMemoryBank((ushort)ProtocolConstants.nb(8), node);
    WriteMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(12), fanTempBuf, node);
    byte[] fanLevelBuf = new byte[ProtocolConstants.nb(2)];
    fanLevelBuf[ProtocolConstants.nb(0)] = fanLevelValue;
    WriteMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(5), fanLevelBuf, node);
    LockMemoryBank((ushort)ProtocolConstants.nb(8), node);
  }

  protected override void WriteFanSettingsAlternate(Int32 fanTemp, Int32 fanLevel, NetworkNode node)
  {
    byte[] fanTempBuf = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
    byte fanLevelValue = Convert.ToByte(fanLevel);
    Array.Reverse(fanTempBuf);
    UnlockMemoryBank((ushort)ProtocolConstants.nb(8), node);
    WriteMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(13), fanTempBuf, node);
    byte[] fanLevelBuf = new byte[ProtocolConstants.nb(2)];
    fanLevelBuf[ProtocolConstants.nb(0)] = fanLevelValue;
    WriteMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(1), fanLevelBuf, node);
    LockMemoryBank((ushort)ProtocolConstants.nb(8), node);
  }

  protected override void WriteFanLevel(Int32 fanLevel, NetworkNode node)
  {
    byte fanLevelValue = Convert.ToByte(fanLevel);
    UnlockMemoryBank((ushort)ProtocolConstants.nb(8), node);
    byte[] fanLevelBuf = new byte[ProtocolConstants.nb(2)];
    fanLevelBuf[ProtocolConstants.nb(0)] = fanLevelValue;
    WriteMemoryBank((ushort)ProtocolConstants.nb(8), (byte)ProtocolConstants.nb(14), fanLevelBuf, node);
    LockMemoryBank((ushort)ProtocolConstants.nb(8), node);
  }

  protected override void OnFanDataReceived(CommunicationMessage message)
  {
    byte address = message.Addr;

    if (address == ProtocolConstants.nb(12))
    {
      _fanTemp = (message.Data[ProtocolConstants.nb(0)] << ProtocolConstants.nb(13)) + message.Data[ProtocolConstants.nb(2)];
      return;
    }
    if (message.Addr == ProtocolConstants.nb(5))
    {
      _fanLevel = message.Data[ProtocolConstants.nb(0)];
      dk(_fanTemp, _fanLevel);
    }
  }

  protected override void OnFanDataReceivedAlternate(CommunicationMessage message)
  {
    byte address = message.Addr;

    if (address == ProtocolConstants.nb(13))
    {
      _fanTemp = (message.Data[ProtocolConstants.nb(0)] << ProtocolConstants.nb(13)) + message.Data[ProtocolConstants.nb(2)];
      return;
    }
    if (message.Addr == ProtocolConstants.nb(1))
    {
      _fanLevel = message.Data[ProtocolConstants.nb(0)];
      dl(_fanTemp, _fanLevel);
    }
  }

  protected override void OnFanLevelReceived(CommunicationMessage message)
  {
    dk((Int32)message.Data[ProtocolConstants.nb(0)]);
  }

  private void OnTemperatureReceived(CommunicationMessage message)
  {
    int temperature = (message.Data[ProtocolConstants.nb(0)] << ProtocolConstants.nb(13)) + message.Data[ProtocolConstants.nb(2)];
    dl(temperature);
  }

  private void OnTemperatureLimitReceived(CommunicationMessage message)
  {
    int temperatureLimit = (message.Data[ProtocolConstants.nb(0)] << ProtocolConstants.nb(13)) + message.Data[ProtocolConstants.nb(2)];
    dm(temperatureLimit);
  }
}
