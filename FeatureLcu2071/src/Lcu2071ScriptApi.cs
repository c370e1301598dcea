using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

/// <summary>
/// Script of the Lcu2071 scene settings (written from its callers, SceneDataHandler and the plug-in,
/// after 053's GroupSettingsScript): one single-byte table per colour, each table and its column
/// named by the colour's key, filled by one read and sent back by one write.
/// </summary>
abstract class Lcu2071ScriptApi : FeatureScript
{
    protected Lcu2071ScriptApi(ICommunicationManager commManager) : base(commManager)
    {
        foreach (string scene in new[] { FeatureSet.Lcu2071.RedSceneSettings, FeatureSet.Lcu2071.PurpleSceneSettings, FeatureSet.Lcu2071.GreenSceneSettings, FeatureSet.Lcu2071.YellowSceneSettings })
        {
            DataTable table = new DataTable(scene);
            table.Columns.Add(scene, typeof(byte));
            FeatureData.Add(scene, table);
        }
    }

    internal void ReadLcu2071Data(NetworkNode node)
    {
        FeatureData[FeatureSet.Lcu2071.RedSceneSettings].Clear();
        FeatureData[FeatureSet.Lcu2071.PurpleSceneSettings].Clear();
        FeatureData[FeatureSet.Lcu2071.GreenSceneSettings].Clear();
        FeatureData[FeatureSet.Lcu2071.YellowSceneSettings].Clear();
        QueueAction(() => ReadScenes(node), FeatureSet.Lcu2071.SceneValues, ReadWriteStatus.Read, node);
    }

    internal void WriteLcu2071Data(byte[] data, NetworkNode node)
    {
        QueueAction(() => WriteScenes(data, node), FeatureSet.Lcu2071.SceneValues, ReadWriteStatus.Write, node);
    }

    protected abstract void ReadScenes(NetworkNode node);

    protected abstract void WriteScenes(byte[] data, NetworkNode node);
}
