/*
 * Reads and writes single-byte settings at fixed addresses of memory bank 0x0C on a network node,
 * and keeps a local copy of each setting for checksum calculation. Each read passes a handler that
 * stores byte 1 of the reply in that copy and then raises the matching read notification. Each
 * write updates the copy first and then goes through writeToFccFeatureAddress.
 * ComputeAndWriteChecksum computes from whatever the copy holds at that moment, so the settings
 * should be read or written before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
 
 internal class FccTestConfigurator : MemoryBankClient 
{ 
 public FccTestConfigurator(ICommunicationManager commManager) : base(commManager) 
  { 
      // The keys are the bank addresses whose values feed the checksum; each starts at 1 until a
      // read or write replaces it, so a checksum computed before any read uses 1 for every
      // untouched address.
      _writeValuesForCrcCalculation = new Dictionary<byte, byte> 
      { 
  { 0x05, 1 }, 
  { 0x02, 1 }, 
  { 0x09, 1 }, 
  { 0x0a, 1 }, 
  { 0x0b, 1 } 
      }; 
  } 

  public override List<ushort> UsedMemoryBanks() 
  { 
  return new List<ushort> { 0x0C }; 
  } 

  protected override void ReadFcc(NetworkNode node) 
  { 
      ReadMemoryBank(0x0C, 0x05, 0x00, HandleFccEnabledReceived, node); 
  } 

  protected override void HandleFccEnabledReceived(CommunicationMessage message) 
  { 
      // A stored 0x00 means enabled; any other byte, such as 0x01, gives false, and the raw byte
      // rather than the flag goes into the copy.
      var enabledFcc = message.Data[1] == 0x00; 

      _writeValuesForCrcCalculation[0x05] = message.Data[1]; 
      OnFccTestEnabledRead(enabledFcc); 
  } 

  protected override void handleFccTestEnabled(bool enabledFcc, NetworkNode node) 
  { 
  // Mirrors the read mapping: true is written as 0x00 and false as 0x01.
  var fccFlag = enabledFcc ? (byte) 0x00 : (byte) 0x01; 
  _writeValuesForCrcCalculation[0x05] = fccFlag; 
  writeToFccFeatureAddress(node, 0x05, fccFlag); 
  } 

  protected override void ReadFccFccTestId(NetworkNode node) 
  { 
  ReadMemoryBank(0x0C, 0x02, 0x00, HandleFccTestIdReceived, node); 
  } 

  protected override void HandleFccTestIdReceived(CommunicationMessage message) 
  { 
  _writeValuesForCrcCalculation[0x02] = message.Data[1]; 
  OnFccTestIdRead(message.Data[1]); 
  } 

  protected override void WriteFccTestId(byte fccTestId, NetworkNode node) 
  { 
  _writeValuesForCrcCalculation[0x02] = fccTestId; 
  writeToFccFeatureAddress(node, 0x02, fccTestId); 
  } 

  protected override void ReadZigbeeChannel(NetworkNode node) 
  { 
  ReadMemoryBank(0x0C, 0x09, 0x00, HandleZigbeeChannelReceived, node); 
  } 

  protected override void HandleZigbeeChannelReceived(CommunicationMessage message) 
  { 
  _writeValuesForCrcCalculation[0x09] = message.Data[1]; 
  OnZigbeeChannelRead(message.Data[1]); 
  } 

  protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node) 
  { 
  _writeValuesForCrcCalculation[0x09] = zigbeeChannel; 
  writeToFccFeatureAddress(node, 0x09, zigbeeChannel); 
  } 

  protected override void ReadTxPower(NetworkNode node) 
  { 
  ReadMemoryBank(0x0C, 0x0a, 0x00, HandleTxPowerReceived, node); 
  } 

  protected override void HandleTxPowerReceived(CommunicationMessage message) 
  { 
  _writeValuesForCrcCalculation[0x0a] = message.Data[1]; 
  OnTxPowerRead(message.Data[1]); 
  } 

  protected override void handleFccTxPower(byte txPower, NetworkNode node) 
  { 
  _writeValuesForCrcCalculation[0x0a] = txPower; 
  writeToFccFeatureAddress(node, 0x0a, txPower); 
  } 

  protected override void ReadLightLevel(NetworkNode node) 
  { 
  ReadMemoryBank(0x0C, 0x0b, 0x00, HandleLightLevelReceived, node); 
  } 

  protected override void HandleLightLevelReceived(CommunicationMessage message) 
  { 
  _writeValuesForCrcCalculation[0x0b] = message.Data[1]; 
  OnLightLevelRead(message.Data[1]); 
  } 

  protected override void WriteLightLevel(byte lightLevel, NetworkNode node) 
  { 
  _writeValuesForCrcCalculation[0x0b] = lightLevel; 
  writeToFccFeatureAddress(node, 0x0b, lightLevel); 
  } 

  protected override void ReadStoredChecksum(NetworkNode node) 
  { 
  ReadMemoryBank(0x0C, 0x0d, 0x00, HandleStoredChecksumReceived, node); 
  } 

  /// <summary>
  /// The stored checksum at 0x0d is reported but never cached, which keeps it out of its own
  /// calculation.
  /// </summary>
  protected override void HandleStoredChecksumReceived(CommunicationMessage message) 
  { 
  OnStoredChecksumRead(message.Data[1]); 
  } 

  protected override void ComputeAndWriteChecksum(NetworkNode node) 
  { 
  // Only the dictionary values enter the calculation, taken in the dictionary's enumeration order;
  // the addresses themselves are not included.
  var checksum = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray()); 
  writeToFccFeatureAddress(node, 0x0d, checksum); 
  } 

  private void writeToFccFeatureAddress(NetworkNode node, byte addressToWriteTo, byte valueToWrite) 
  { 
      // Each write in this class, the checksum included, uses this unlock, write and relock
      // sequence, so the bank is relocked after every single byte.
      UnlockMemoryBank(0x0C, node); 
      WriteMemoryBank(0x0C,  addressToWriteTo, new [] { valueToWrite }, node); 
      LockMemoryBank(0x0C, node); 
  } 
}
