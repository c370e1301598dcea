/*
 * Builds and cleans CLO scene schedules: a default curve with a quadratic dim level, a
 * straight-line schedule between two levels, and removal of repeated adjacent scenes. There is one
 * removal overload for view-model scenes and one for device scenes.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;

namespace FeatureClo
{
    public static class CloUtility
    {
        // Schedule defaults from the configured values the CLO view model starts with; the dual
        // channel feature reads them here.
        public static readonly int MIN_STEP_VALUE = ConfigurationValues.Get(11);
        public static readonly int MAX_DIM_LEVEL = ConfigurationValues.Get(10);
        public static readonly int MIN_BURNING_HOURS = ConfigurationValues.Get(9);
        public static readonly int MIN_WORKING_HOURS_CHANGE = ConfigurationValues.Get(21);

        public static ContainerParameter<CLOScene> GetDefaultSchedule(int stepValue, int cloMaxWorkingHours, int cloMaxDimLevel)
        {
            ContainerParameter<CLOScene> defaultSchedule = new ContainerParameter<CLOScene>(MessageLookup.mu(10524), string.Empty);
            // Working hours start at sw(1) and step evenly by cloMaxWorkingHours divided by sw(0)
            // across mx(14) scenes. Each value is truncated to int when it is stored.
            float deltaTime = cloMaxWorkingHours / ConfigurationValues.sw(0);
            float time = ConfigurationValues.sw(1);
            for (int i = 0; i < ConfigurationValues.mx(14); i++)
            {
                CLOScene scene = new CLOScene(stepValue, cloMaxWorkingHours, cloMaxDimLevel);
                scene.WorkingHours.Value = (int)time;
                // The dim level is quadratic in the scene index i, so it does not step evenly the
                // way the hours do.
                scene.DimLevel.Value = (int)(ConfigurationValues.sx(1) + i * i / ConfigurationValues.sx(2));
                defaultSchedule.Parameters.Add(scene);
                time += deltaTime;
            }

            return defaultSchedule;
        }

        public static ContainerParameter<CLOScene> GetLineairSchedule(int stepValue, int cloMaxWorkingHours, int cloMaxDimLevel, int numberOfScenes, int startLevel, int stopLevel, int stopWorkingHours)
        {
            ContainerParameter<CLOScene> defaultSchedule = new ContainerParameter<CLOScene>(MessageLookup.mu(10528), string.Empty);
            // With numberOfScenes scenes there are numberOfScenes - 1 gaps. For example, 5 scenes
            // from 100 to 60 with stopWorkingHours 40000 step by 10000 hours and -10 levels,
            // giving levels 100, 90, 80, 70 and 60.
            float deltaTime = (float)stopWorkingHours / (numberOfScenes - 1);
            float time = ConfigurationValues.sw(1);
            float dimLevel = startLevel;
            float deltaDim = (float)(stopLevel - startLevel) / (numberOfScenes - 1);
            for (int i = 0; i < numberOfScenes; i++)
            {
                CLOScene scene = new CLOScene(stepValue, cloMaxWorkingHours, cloMaxDimLevel);
                // The last scene takes stopLevel directly, because the accumulated float can fall
                // short after truncation. With one scene the steps above divide by zero, but only
                // this scene is built, at stopLevel.
                scene.DimLevel.Value = i == numberOfScenes - 1 ? stopLevel : (int)dimLevel;
                scene.WorkingHours.Value = (int)time;
                defaultSchedule.Parameters.Add(scene);
                dimLevel += deltaDim;
                time += deltaTime;
            }

            return defaultSchedule;
        }

        /// <summary>
        /// Drops a scene only when it Equals the scene just before it, so non-adjacent repeats
        /// stay. With fewer than two scenes the same container is returned; otherwise a new one is
        /// built.
        /// </summary>
        public static ContainerParameter<CLOScene> RemoveDuplicateScenes(ContainerParameter<CLOScene> schedule)
        {
            int numberOfScenes = schedule.Parameters.Count;
            if (numberOfScenes < 2)
            {
                return schedule;
            }

            ContainerParameter<CLOScene> returnSchedule = new ContainerParameter<CLOScene>(MessageLookup.mu(10548), string.Empty);
            returnSchedule.Parameters.Add(schedule.Parameters[0]);

            for (int i = 1; i < schedule.Parameters.Count; i++)
            {
                if (!(schedule.Parameters[i].Equals(schedule.Parameters[i - 1])))
                {
                    returnSchedule.Parameters.Add(schedule.Parameters[i]);
                }
            }

            return returnSchedule;
        }

        public static List<CloScene> RemoveDuplicateScenes(List<CloScene> scenes)
        {
            int numberOfScenes = scenes.Count;
            if (numberOfScenes < 2)
            {
                return scenes;
            }

            List<CloScene> returnSchedule = new List<CloScene>();
            returnSchedule.Add(scenes[0]);

            for (int i = 1; i < scenes.Count; i++)
            {
                // Same adjacent-only rule, but comparing just Time and DimLevel. For example,
                // times 0, 0, 5 with levels 10, 10, 10 keep two scenes.
                if ((scenes[i].Time != scenes[i - 1].Time) || (scenes[i].DimLevel != scenes[i - 1].DimLevel))
                {
                    returnSchedule.Add(scenes[i]);
                }
            }

            return returnSchedule;
        }
    }
}
