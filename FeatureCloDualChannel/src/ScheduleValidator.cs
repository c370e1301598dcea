/*
 * Checks and repairs the two channel schedules of a dual-channel view model. ValidateSchedules
 * only reports problems, putting status messages on scenes and channels, while NormalizeSchedules
 * changes the scene values in place so they pass those same checks. Both methods accept only a
 * CloDualChannelViewModelData and throw ArgumentException for any other view model. Within a
 * channel, the first scene must start at zero working hours, and each later scene must not have
 * fewer hours than the one before it. Two scenes with equal hours must also have the same dim
 * level.
 */
using System;
using System.Text;
using FeatureClo;
using FeatureCloDualChannel;
using FeatureGenerics.ViewModel;

/// <summary>
/// Validates the view model for the Clo
/// </summary>
internal static class ScheduleValidator
{
    /// <summary>
    /// Validates the specified viewModel
    /// </summary>
    /// <param name="viewModel">The view model being validated</param>
    /// <exception cref="ArgumentException">Thrown when a incorrect view model type is passed in.</exception>
    internal static void ValidateSchedules(FeatureViewModel viewModel)
    {
        // The pattern match checks the type and casts in one step, and it also rejects null.
        if (!(viewModel is CloDualChannelViewModelData cloViewModel))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CLOScene)));
        }

        CheckLocalScenes(cloViewModel.ChannelOneSchedule);
        CheckLocalScenes(cloViewModel.ChannelTwoSchedule);
    }

    /// <summary>
    /// Resets the view model.
    /// </summary>
    /// <param name="viewModel">The view model being reset.</param>
    /// <exception cref="ArgumentException">Thrown when a incorrect view model type is passed in.</exception>
    internal static void NormalizeSchedules(FeatureViewModel viewModel)
    {
        if (!(viewModel is CloDualChannelViewModelData cloViewModel))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CLOScene)));
        }

        ValidateLocalScenes(cloViewModel.ChannelOneSchedule);
        ValidateLocalScenes(cloViewModel.ChannelTwoSchedule);
    }

    private static void CheckLocalScenes(ContainerParameter<CLOScene> channel)
    {
        // Channels that are already invalid are skipped, so an existing channel status and message
        // are not replaced.
        if (channel.IsValid)
        {
            var sb = new StringBuilder();

            var index = 0;

            var dimLevel = 0;
            var workingHours = 0;
            foreach (var scene in channel.Parameters)
            {
                if (index == 0)
                {
                    // A wrong first scene is flagged on its own WorkingHours field rather than
                    // added to the channel message.
                    if (scene.WorkingHours.Value != 0)
                    {
                        scene.WorkingHours.StatusMessage = string.Format(Strings.CLOIncorrectWorkingHours0, index + 1);
                        scene.WorkingHours.Status = ParameterStatus.Invalid;
                    }
                }
                else
                {
                    // Messages use the scene's one-based position; for hours 0, 4, 4 with dim
                    // levels 10, 20, 30, the third scene gets the "same hours" message.
                    if (scene.WorkingHours.Value < workingHours) // Check that the 'working hours' is bigger than the previous scene
                    {
                        sb.Append(string.Format(Strings.CLOIncorrectWorkingHoursHigher, index + 1));
                    }
                    else if (scene.WorkingHours.Value == workingHours && scene.DimLevel.Value != dimLevel) // Check that the 'working hours' is the same so let the 'dim level' determine which scene comes first.
                    {
                        sb.Append(string.Format(Strings.CLOIncorrectWorkingHoursSame, index + 1));
                    }
                }

                // These are updated for every scene, even a flagged one, so each scene is compared
                // only with the scene just before it.
                workingHours = scene.WorkingHours.Value;
                dimLevel = scene.DimLevel.Value;

                index++;
            }

            // All messages for the channel are joined into one status, and the channel is marked
            // invalid only if at least one was added.
            if (sb.Length > 0)
            {
                channel.StatusMessage = sb.ToString();
                channel.Status = ParameterStatus.Invalid;
            }
        }
    }

    private static void ValidateLocalScenes(ContainerParameter<CLOScene> channel)
    {
        var index = 0;
        var workingHour = 0;
        var dimLevel = 0;

        foreach (var scene in channel.Parameters)
        {
            if (index == 0)
            {
                if (scene.WorkingHours.Value != 0)
                {
                    channel.Parameters[0].WorkingHours.Value = 0;
                    channel.Parameters[0].WorkingHours.Status = ParameterStatus.Valid;
                }
            }
            else
            {
                // Raises the hours to the previous value; for example, hours 0, 5, 3 become 0, 5,
                // 5.
                if (scene.WorkingHours.Value < workingHour)
                {
                    channel.Parameters[index].WorkingHours.Value = workingHour;
                    channel.Parameters[index].WorkingHours.Status = ParameterStatus.Valid;
                }
                else if (scene.WorkingHours.Value == workingHour && scene.DimLevel.Value != dimLevel)
                {
                    // For equal hours, the dim level is copied from the previous scene instead of
                    // changing the hours.
                    channel.Parameters[index].DimLevel.Value = dimLevel;
                    channel.Parameters[index].DimLevel.Status = ParameterStatus.Valid;
                }
            }

            workingHour = scene.WorkingHours.Value;
            dimLevel = scene.DimLevel.Value;

            index += 1;
        }

        // An empty channel is marked invalid because it has no scenes to repair.
        if (channel.Parameters.Count <= 0)
        {
            channel.Status = ParameterStatus.Invalid;
            channel.StatusMessage = Strings.CLOIncorrectScene;
        }
        else
        {
            if (channel.Parameters.Count > 0)
            {
                channel.Parameters[0].WorkingHours.Value = 0;
                channel.Parameters[0].WorkingHours.Status = ParameterStatus.Valid;
            }
        }

        // Sorting uses CLOScene's own comparison and runs after all values have been fixed.
        channel.Parameters.Sort();
    }
}
