/*
 * Reads and writes the dynadim scene table of a network node through a memory bank. Reload and
 * save requests are queued with QueueAction rather than run at once. The read path fills _scenes
 * and the Scenes DataTable through HandleSceneResponse. The write path validates all scenes,
 * unlocks the bank, writes the count, pads the list with placeholders and writes the scenes sorted
 * by start time, one record per slot, before locking the bank again.
 */
using CommLayerInterface;
using Utility;
using NetworkLayout;
using CommLayer;
using FeatureGenerics;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FeatureDynadimmer
{
    internal partial class DynadimSceneFeature2 : DynadimmerSceneFeature
    {
        /// <summary>
        /// Adds an int NumberOfScenes column to the shared Scenes table; the reassignment puts back
        /// the same DataTable instance.
        /// </summary>
        internal DynadimSceneFeature2(ICommunicationManager commManager) : base(commManager)
        {
            DataTable scenesBackup = FeatureData[FeatureSet.Dynadim.Scenes];
            FeatureData[FeatureSet.Dynadim.Scenes].Columns.Add("NumberOfScenes", typeof(int));
            FeatureData[FeatureSet.Dynadim.Scenes] = scenesBackup;
        }

        public void ReloadScenes(NetworkNode node, int maxNumberOfScenes)
        {
            // Because the table is cleared before the read is queued, it stays empty until the
            // queued read completes.
            FeatureData[FeatureSet.Dynadim.Scenes].Clear();
            QueueAction(() => RequestScenes(node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
        }

        protected override void RequestScenes(NetworkNode node, int maxNumberOfScenes)
        {
            // A fresh list per request stops scenes from earlier reads being appended again in
            // HandleSceneResponse.
            _scenes = new List<DynadimScriptScene>();
            ReadSceneData(node, maxNumberOfScenes);
        }

        protected override void WriteSceneData(NetworkNode node, int maxNumberOfScenes)
        {
            // This reads the bank: the length covers SceneCount records from the first record
            // offset, and the callback decodes them.
            ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(18), (byte)(ConstantTable.vc(15) * SceneCount), message => HandleSceneResponse(message, maxNumberOfScenes), node);
        }

        public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
        {
            // Slot sceneNumber starts at the first record offset plus sceneNumber record sizes;
            // the byte cast wraps if the sum passes 255.
            byte memoryLocation = (byte)(ConstantTable.vc(18) + sceneNumber * ConstantTable.vc(15));
            byte[] data = null;

            data = new byte[ConstantTable.vc(15)];

            // Each field is masked to one byte. Fade and cct also store their shifted high bytes,
            // matching how HandleSceneResponse rebuilds them.
            data[ConstantTable.vc(2)] = (byte)(scene.DimLevel & ConstantTable.vc(90));
            data[ConstantTable.vc(3)] = (byte)(scene.Fade & ConstantTable.vc(90));
            data[ConstantTable.vc(1)] = (byte)(scene.Hour & ConstantTable.vc(90));
            data[ConstantTable.vc(0)] = (byte)(scene.Minute & ConstantTable.vc(90));
            data[ConstantTable.vc(13)] = (byte)(scene.Cct & ConstantTable.vc(90));
            data[ConstantTable.vc(6)] = (byte)((scene.Fade >> ConstantTable.vc(14)) & ConstantTable.vc(90));
            data[ConstantTable.vc(4)] = (byte)((scene.Cct >> ConstantTable.vc(14)) & ConstantTable.vc(90));

            WriteMemoryBank((ushort)ConstantTable.vc(99), memoryLocation, data, node);
        }

        public override void SaveScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            // The work runs later from the queue, and SendScenesToDevice changes the passed list
            // in place.
            QueueAction(() => SendScenesToDevice(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
        }

        protected override void SendScenesToDevice(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            int numberOfScenesInDevice;
            List<DynadimScriptScene> existingScenes;

            foreach (DynadimScriptScene newScene in scenes)
            {
                // All scenes are validated before the bank is unlocked, so an invalid scene throws
                // before anything is written.
                ValidateScene2(newScene);
            }

            UnlockMemoryBank((ushort)ConstantTable.vc(99), node);

            // The count written is taken before padding, so placeholders are not counted.
            numberOfScenesInDevice = scenes.Count;

            WriteNumberOfScenes(numberOfScenesInDevice, node);

            // Pads the list with placeholder scenes whose hour and minute carry the unused marker
            // that HandleSceneResponse skips.
            for (; numberOfScenesInDevice < ConstantTable.vc(4); numberOfScenesInDevice += ConstantTable.vc(0))
            {
                scenes.Add(new DynadimScriptScene(ConstantTable.vc(1), ConstantTable.vc(86), ConstantTable.vc(105), ConstantTable.vc(105), ConstantTable.vc(5), ConstantTable.vc(1)));
            }

            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

            // Slot order follows start time by hour, then minute, not the caller's order;
            // placeholders are placed by their marker value.
            existingScenes = scenes.OrderBy(x => (int)x.Hour).ThenBy(x => (int)x.Minute).ToList();

            for (int index = ConstantTable.vc(1); index < existingScenes.Count; index += ConstantTable.vc(0))
            {
                DynadimScriptScene newScene = existingScenes[index];
                WriteSceneEntry(newScene, index, node, maxNumberOfScenes);
            }
            // The bank is locked only after every record write has been issued.
            LockMemoryBank((ushort)ConstantTable.vc(99), node);
        }
    }
}
