/*
 * Checks and repairs the scene schedule held in a CLO view model. Each internal entry point
 * rejects a null or non-CLO view model, then hands the cast model to a private overload of the
 * same name. EnforceSceneLimit only sets error statuses and messages. NormalizeSchedule changes
 * values instead: it trims extra scenes, clamps values, then sorts. Both apply the same scene
 * rules: the first scene starts at 0 working hours, working hours never decrease, and scenes with
 * equal working hours share a dim level.
 */
#region

using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Text;

#endregion

/// <summary>
/// The CLO View model validator.
/// </summary>
internal static class SceneScheduleValidator
{
    /// <summary>
    /// Validates the view model and flags a schedule with too many scenes.
    /// </summary>
    /// <param name="viewModel">
    /// The view model.
    /// </param>
    internal static void EnforceSceneLimit(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var model = viewModel as CLOViewModelData;
        if (model == null)
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CLOViewModelData)));
        }

        // Exceeding the limit marks the schedule as an error but removes nothing.
        if (model.Schedule.Parameters.Count > model.MaxNumberOfScenes)
        {
            model.Schedule.Status = ParameterStatus.Error;
        }

        // Because model is typed CLOViewModelData, this resolves to the private overload rather
        // than calling itself.
        EnforceSceneLimit(model);
    }

    /// <summary>
    /// Repairs the schedule of the view model.
    /// </summary>
    /// <param name="viewModel">
    /// The view model.
    /// </param>
    internal static void NormalizeSchedule(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var model = viewModel as CLOViewModelData;
        if (model == null)
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CLOViewModelData)));
        }

        if (model.Schedule.Parameters.Count > model.MaxNumberOfScenes)
        {
            // Keeps the first MaxNumberOfScenes scenes; with 7 scenes and a limit of 5, two scenes
            // are removed starting at index 5.
            model.Schedule.Parameters.RemoveRange(model.MaxNumberOfScenes, model.Schedule.Parameters.Count - model.MaxNumberOfScenes);
        }

        // Runs after trimming, so only the scenes that were kept get repaired.
        NormalizeSchedule(model);

        // An empty schedule has no first scene to reset, so it is reported as an error instead.
        if (model.Schedule.Parameters.Count == 0)
        {
            model.Schedule.Status = ParameterStatus.Error;
            model.Schedule.StatusMessage = Strings.CLOIncorrectScene;
        }
        else
        {
            model.Schedule.Parameters[0].WorkingHours.Value = 0;
            model.Schedule.Parameters[0].WorkingHours.Status = ParameterStatus.Original;
        }

        // Sorting happens last, using the scenes' own ordering, once their values have been
        // clamped.
        model.Schedule.Parameters.Sort();
    }

    /// <summary>
    /// Validates the scenes of the schedule.
    /// </summary>
    /// <param name="viewModel">
    /// The view model.
    /// </param>
    private static void EnforceSceneLimit(CLOViewModelData viewModel)
    {
        // Scene checks run only while the schedule reports IsValid; otherwise nothing more is
        // flagged.
        if (!viewModel.Schedule.IsValid)
        {
            return;
        }

        int number = 0;
        int previousWorkingHours = 0;
        int previousDimLevel = 0;
        var message = new StringBuilder();

        foreach (CLOScene scene in viewModel.Schedule.Parameters)
        {
            if (number == 0)
            {
                if (scene.WorkingHours.Value != 0)
                {
                    // A nonzero first scene is flagged on that scene's WorkingHours, not in the
                    // schedule-wide message.
                    scene.WorkingHours.StatusMessage = string.Format(Strings.CLOIncorrectWorkingHours0, number + 1);
                    scene.WorkingHours.Status = ParameterStatus.Error;
                }
            }
            else
            {
                // For working hours 0, 4, 2, the third scene fails this check and its message uses
                // scene number 3.
                if (scene.WorkingHours.Value < previousWorkingHours)
                {
                    message.Append(string.Format(Strings.CLOIncorrectWorkingHoursHigher, number + 1));
                }
                else
                {
                    if (scene.WorkingHours.Value == previousWorkingHours && scene.DimLevel.Value != previousDimLevel)
                    {
                        message.Append(string.Format(Strings.CLOIncorrectWorkingHoursSame, number + 1));
                    }
                }
            }

            // The previous values are updated even after an error, so each scene is compared with
            // its direct predecessor.
            previousWorkingHours = scene.WorkingHours.Value;
            previousDimLevel = scene.DimLevel.Value;
            number += 1;
        }

        // All ordering messages are collected first and then set on the schedule as one error.
        if (message.Length > 0)
        {
            viewModel.Schedule.StatusMessage = message.ToString();
            viewModel.Schedule.Status = ParameterStatus.Error;
        }
    }

    /// <summary>
    /// Repairs the scenes of the schedule.
    /// </summary>
    /// <param name="viewModel">
    /// The view model.
    /// </param>
    private static void NormalizeSchedule(CLOViewModelData viewModel)
    {
        int number = 0;
        int previousWorkingHours = 0;
        int previousDimLevel = 0;

        foreach (CLOScene scene in viewModel.Schedule.Parameters)
        {
            if (number == 0)
            {
                if (scene.WorkingHours.Value != 0)
                {
                    // Only index 0 is reset here, since number is 0 only on the first pass.
                    viewModel.Schedule.Parameters[0].WorkingHours.Value = 0;
                    viewModel.Schedule.Parameters[0].WorkingHours.Status = ParameterStatus.Original;
                }
            }
            else
            {
                if (scene.WorkingHours.Value < previousWorkingHours)
                {
                    // Raises a decreasing value to the previous one; hours 0, 6, 3 give 6 for the
                    // third scene.
                    viewModel.Schedule.Parameters[number].WorkingHours.Value = previousWorkingHours;
                    viewModel.Schedule.Parameters[number].WorkingHours.Status = ParameterStatus.Original;
                }
                else
                {
                    if (scene.WorkingHours.Value == previousWorkingHours && scene.DimLevel.Value != previousDimLevel)
                    {
                        // When working hours are equal, the dim level is copied from the previous
                        // scene instead of being changed.
                        viewModel.Schedule.Parameters[number].DimLevel.Value = previousDimLevel;
                        viewModel.Schedule.Parameters[number].DimLevel.Status = ParameterStatus.Original;
                    }
                }
            }

            previousWorkingHours = scene.WorkingHours.Value;
            previousDimLevel = scene.DimLevel.Value;
            number += 1;
        }
    }
}
