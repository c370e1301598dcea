/*
 * Implements brown-out level transport for one node: a read fetches one byte from the feature bank
 * and hands it to the base table through a callback, while a write sends the level as a
 * controls-bank command.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class BrownOutLevelFeature : BrownOutLevelFeatureBase
{
  protected const ushort FEATURE_MB = 25617;
  protected const byte BROWN_OUT_LEVEL_ADDR = 4;
  protected const ushort CONTROLS_CMD_MB = 25602;
  protected const byte TOUCH_AND_DIM_CMD = 117;

  public BrownOutLevelFeature(ICommunicationManager commManager) :
    base(commManager)
  {
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>{ FEATURE_MB };
  }

  protected override void ReadBrownOutLevel(NetworkNode node)
  {
    base.ReadMemoryBank(FEATURE_MB, BROWN_OUT_LEVEL_ADDR, 1,
      OnBrownOutLevelMessage, node);
  }

  protected override void WriteBrownOutLevel(int brownOutLevel, NetworkNode
    node)
  {
    byte[] data = new byte[2];
    // The payload is two bytes: the level, then a zero byte; QueueBrownOutWrite passes only 0–6,
    // so this cast keeps the value intact.
    data[0] = (byte)brownOutLevel;
    data[1] = 0;
    base.WriteCommandEntry(CONTROLS_CMD_MB, TOUCH_AND_DIM_CMD, data, node,
      true);
  }

  protected void OnBrownOutLevelMessage(CommunicationMessage message)
  {
    // Only the first reply byte is used, matching the one-byte read length.
    AddBrownOutRow(message.Data[0]);
  }
}
