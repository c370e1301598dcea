/*
 * Reads and writes a one-byte tag value held in a single network memory bank, using the base
 * class's bank helpers. Reads pass co as the callback, and received messages hand it one byte from
 * their data. Writes unlock the bank, write the value and then lock the bank again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

namespace FeatureMIN {
  internal class TagMemoryAccess : NetworkMemoryAccessBase {
    public TagMemoryAccess(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() {
      // The read and write methods use this same bank number.
      return new List<ushort> { (ushort)ProtocolConstants.kx(5) };
    }

    protected override void ReadTagValue(NetworkNode node) {
      ReadMemoryBank((ushort)ProtocolConstants.kx(5), (byte)ProtocolConstants.kx(4), (byte)ProtocolConstants.kx(0), co, node);
    }

    protected override void HandleReceivedMessage(CommunicationMessage message) {
      byte minVal = message.Data[ProtocolConstants.kx(1)];
      co(minVal);
    }

    protected override void WriteTagValue(int value, NetworkNode node) {
      UnlockMemoryBank((ushort)ProtocolConstants.kx(5), node);

      byte[] data = new byte[ProtocolConstants.kx(0)];
      // The cast keeps only the value's low byte, so 300 is stored as 44.
      data[ProtocolConstants.kx(1)] = (byte)value;
      WriteMemoryBank((ushort)ProtocolConstants.kx(5), (byte)ProtocolConstants.kx(4), data, node);

      LockMemoryBank((ushort)ProtocolConstants.kx(5), node);
    }
  }
}
