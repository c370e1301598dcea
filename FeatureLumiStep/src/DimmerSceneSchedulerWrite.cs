/*
 * Handles the replies of the scene read pass that ReadScenes starts. The scene-count reply queues
 * the flag reads and the scene-entry reads. Each scene-entry reply decodes one scene, and after
 * the last expected reply the collected scenes are reported together with ScheduleValid.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

partial class DimmerSceneScheduler
{
    #region Receiving Command Messages  

    private void ReadingDynadimScenes(CommunicationMessage message, NetworkNode node)
    {
        // The count is stored even when the pass stops below, so SceneCount can hold a value for
        // which no entry reads were queued.
        SceneCount = message.Data[ConstantTable.oo(1)];

        // Only a reply byte matching the expected constant continues the pass; otherwise nothing
        // more is read and no scene rows are added.
        if (message.Data[ConstantTable.oo(1)] != ConstantTable.oo(2))
            return;

        var actions = new List<Action>();
        actions.Add(() => ReadSceneOverride(node));
        actions.Add(() => ReadOverrideFlag(node));
        actions.Add(() => ReadScheduleFlags(node));

        for (var i = ConstantTable.oo(1); i < SceneCount; i += ConstantTable.oo(0))
            actions.Add(() => ReadSceneEntry(node));

        // Adds to the existing LumiStep scenes sub-queue instead of starting a new one.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);
    }

    private void ReadDynadimScenes(CommunicationMessage message)
    {
        // Every reply is counted, including skipped entries, so completion is still detected when
        // some entries are empty.
        SceneIndex = SceneIndex + ConstantTable.oo(0);

        int sceneNumber = message.Data[ConstantTable.oo(1)];
        int hour = message.Data[ConstantTable.oo(0)];
        int minute = message.Data[ConstantTable.oo(2)];
        // Divides by the same constant that SendDynadimScriptSceneCommand multiplies the dim level
        // by.
        int dimLevel = ((message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)]) / ConstantTable.oo(5);
        int fade = ((message.Data[ConstantTable.oo(17)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(4)]);

        // Entries whose hour or minute equals a sentinel constant are read and counted but not
        // added to Scenes.
        if (hour != ConstantTable.oo(25) && minute != ConstantTable.oo(25))
            Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));

        if (SceneIndex == SceneCount)
            AddSceneRows(Scenes, ScheduleValid);
    }

    #endregion
}
