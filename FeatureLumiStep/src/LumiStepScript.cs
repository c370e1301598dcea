/*
 * Keeps a node's enabled flag and its dim scenes in two DataTables registered in FeatureData.
 * Derived classes do the device reads and writes through the abstract methods, and the base
 * QueueAction schedules them. Read implementations fill the tables back through AddEnabledRow and
 * AddSceneRows. BuildScenes turns a dim period and level into the two scenes that the scene-to-row
 * conversion reads back.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics.Scripts;
using Utility;

internal abstract class LumiStepScript : FeatureScript
{

    /// <summary>
    /// Hour 6 ends dimming. A scene at hour 6 with level 100 restores full output.
    /// </summary>
    protected const int DEFAULT_HOUR_AFTER_MIDPOINT = 6;
    protected const int HOURS_IN_A_DAY = 24;
    protected const int DEFAULT_DIM_LEVEL = 100;

    protected abstract void ReadEnabledState(NetworkNode node);

    protected abstract void ReadScenes(NetworkNode node);

    protected abstract void WriteEnabledState(bool enabled, NetworkNode node);

    protected abstract void ApplyDimLevel(int dimPeriod, int dimLevel, NetworkNode node);

    protected LumiStepScript(CommLayer.ICommunicationManager commManager): base(commManager)
    {
        DataTable EnabledTable = new DataTable(FeatureSet.LumiStep.Enabled);
        EnabledTable.Columns.Add(FeatureSet.LumiStep.Enabled, typeof(bool));

        FeatureData.Add(FeatureSet.LumiStep.Enabled, EnabledTable);

        // Each row holds a dim period, a dim level and a bool flag set from the configuration
        // validity check.
        DataTable ScenesTable = new DataTable(FeatureSet.LumiStep.Scenes);
        ScenesTable.Columns.Add(FeatureSet.LumiStep.DimPeriod, typeof(int));
        ScenesTable.Columns.Add(FeatureSet.LumiStep.DimLevel, typeof(int));
        ScenesTable.Columns.Add(NameTable.ok(17779), typeof(bool));

        FeatureData.Add(FeatureSet.LumiStep.Scenes, ScenesTable);
    }


    internal void RefreshEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Enabled].Clear();
        // Clearing the table first means only rows that ReadEnabledState adds through
        // AddEnabledRow remain.
        QueueAction(() => ReadEnabledState(node), FeatureSet.LumiStep.Enabled, ReadWriteStatus.Read, node);
    }

    internal void RefreshScenes(NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Scenes].Clear();
        QueueAction(() => ReadScenes(node), FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    internal void SaveEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledState(enabled, node), FeatureSet.LumiStep.Enabled, ReadWriteStatus.Write, node);
    }

    internal void ResetScenesAndDim(int dimPeriod, int dimLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Scenes].Rows.Clear();
        // Called directly, not through QueueAction, unlike the refresh and save methods.
        ApplyDimLevel(dimPeriod, dimLevel, node);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.LumiStep.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Scenes are sorted by hour, then by minute. An empty list makes First throw. Once
    /// configurationValid turns false, it stays false for every later row, but rows already added
    /// keep true.
    /// </summary>
    protected void AddSceneRows(List<DynadimScriptScene> lumistepScenes, bool configurationValid)
    {
        //We're going to generate scene info from the lumistep scenes and adjust the validity flag
        //Sort out the dim scenes by hours and then minutes

        List<FeatureDynadimmer.DynadimScriptScene> sortedDimScenes = lumistepScenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        //The configuration is only valid when the first scene has scene index zero
        if (sortedDimScenes.First().SceneIndex != 0)
            configurationValid = false;

        //Run through the scenes
        foreach (FeatureDynadimmer.DynadimScriptScene scene in sortedDimScenes)
        {
            //Fades and minutes are not supported by lumistep
            if (scene.Fade != 0 || scene.Minute != 0)
                configurationValid = false;

            // Skips the restore scene that BuildScenes adds, so only dimming steps become rows.
            if (scene.Hour == DEFAULT_HOUR_AFTER_MIDPOINT && scene.DimLevel == DEFAULT_DIM_LEVEL)
                continue;

            // Counts the hours from the scene to hour 6, wrapping past midnight. For example, hour
            // 22 gives (6 - 22 + 24) % 24 = 8, and hour 2 gives 4.
            int dimPeriod = (DEFAULT_HOUR_AFTER_MIDPOINT - scene.Hour + HOURS_IN_A_DAY) % HOURS_IN_A_DAY;
            FeatureData[FeatureSet.LumiStep.Scenes].Rows.Add(new object[] { dimPeriod, scene.DimLevel, configurationValid });
        }
    }

    protected List<DynadimScriptScene> BuildScenes(int dimPeriod, int dimLevel)
    {
        //Dimming starts the dim period before the end hour after the midpoint
        int hour = HOURS_IN_A_DAY - (dimPeriod - DEFAULT_HOUR_AFTER_MIDPOINT);
        if (hour == HOURS_IN_A_DAY)
            hour = 0;

        List<FeatureDynadimmer.DynadimScriptScene> scenes = new List<FeatureDynadimmer.DynadimScriptScene>();
        scenes.Add(new FeatureDynadimmer.DynadimScriptScene(0, dimLevel, hour, 0));
        // The restore scene at hour 6 with level 100 ends the dimming.
        scenes.Add(new FeatureDynadimmer.DynadimScriptScene(0, DEFAULT_DIM_LEVEL, DEFAULT_HOUR_AFTER_MIDPOINT, 0));

        return scenes;
    }
}
