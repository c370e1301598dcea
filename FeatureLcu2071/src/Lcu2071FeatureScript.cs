using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// The Lcu2071 scene settings in the driver's memory (written from its callers): two bytes, purple
/// and red in the first (high and low nibble), yellow and green in the second, as
/// SceneDataHandler.WriteConfiguration packs them.
/// </summary>
internal class Lcu2071FeatureScript : Lcu2071ScriptApi
{
    /// <summary>No file gives the script id: named after 053's "Lcu2070Script" (README, "Values that no file gives").</summary>
    internal const string ScriptId = "Lcu2071Script";

    // No file gives the bank or location of the scene settings: both are 0 (README, "Values that no file gives").
    private const ushort FEATURE_MB = 0;
    private const byte SCENES_START = 0;
    private const byte SCENES_LENGTH = 2;
    private const int SECOND_NIBBLE_SHIFT = 4;

    public Lcu2071FeatureScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ReadScenes(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, SCENES_START, SCENES_LENGTH, HandleScenes, node);
    }

    protected override void WriteScenes(byte[] data, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, SCENES_START, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    private void HandleScenes(CommunicationMessage message)
    {
        FeatureData[FeatureSet.Lcu2071.RedSceneSettings].Rows.Add((byte)(message.Data[0] & 0x0F));
        FeatureData[FeatureSet.Lcu2071.PurpleSceneSettings].Rows.Add((byte)(message.Data[0] >> SECOND_NIBBLE_SHIFT));
        FeatureData[FeatureSet.Lcu2071.GreenSceneSettings].Rows.Add((byte)(message.Data[1] & 0x0F));
        FeatureData[FeatureSet.Lcu2071.YellowSceneSettings].Rows.Add((byte)(message.Data[1] >> SECOND_NIBBLE_SHIFT));
    }
}
