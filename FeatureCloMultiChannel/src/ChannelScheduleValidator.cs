/*
 * Checks and repairs the scene lists of the six channel schedules held in a multi-channel view
 * model. Each entry point casts the model and then runs a per-channel routine on the six schedule
 * containers in a fixed order. Validation walks each channel's scenes in list order and only
 * records error statuses and messages. Reset walks the same order, overwrites offending working
 * hours or dim levels with the preceding scene's values, and then sorts the list.
 */
using System;
using System.Text;
using FeatureClo;
using FeatureCloMultiChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Strings = FeatureClo.Strings;

internal static class ChannelScheduleValidator
{
    /// <summary>
    /// A null model, or one of any other type, makes the cast yield null and raises
    /// ArgumentException before any channel is touched.
    /// </summary>
    internal static void ValidateChannelSchedules(FeatureViewModel viewModel)
    {
        CloMultiChannelViewModelData model = viewModel as CloMultiChannelViewModelData;

        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CloMultiChannelViewModelData)));
        }

        ValidateChannelSchedules(model.ChannelOneSchedule);
        ValidateChannelSchedules(model.ChannelTwoSchedule);
        ValidateChannelSchedules(model.ChannelThreeSchedule);
        ValidateChannelSchedules(model.ChannelFourSchedule);
        ValidateChannelSchedules(model.ChannelFiveSchedule);
        ValidateChannelSchedules(model.ChannelSixSchedule);
    }

    /// <summary>
    /// Uses the same type check as validation, then repairs every channel in place.
    /// </summary>
    internal static void ResetChannelSchedules(FeatureViewModel viewModel)
    {
        CloMultiChannelViewModelData model = viewModel as CloMultiChannelViewModelData;

        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CloMultiChannelViewModelData)));
        }

        ResetChannelSchedules(model.ChannelOneSchedule);
        ResetChannelSchedules(model.ChannelTwoSchedule);
        ResetChannelSchedules(model.ChannelThreeSchedule);
        ResetChannelSchedules(model.ChannelFourSchedule);
        ResetChannelSchedules(model.ChannelFiveSchedule);
        ResetChannelSchedules(model.ChannelSixSchedule);
    }

    /// <summary>
    /// Rules: the first scene must have zero working hours. Each later scene must not have fewer
    /// hours than the one before it. A scene with the same hours as its predecessor must also have
    /// the same dim level. Channels whose IsValid is false are skipped.
    /// </summary>
    private static void ValidateChannelSchedules(ContainerParameter<CLOScene> channel)
    {
        if (channel.IsValid)
        {
            int sceneNumber = 0;
            int workingHours = 0;
            int dimLevel = 0;
            var sb = new StringBuilder();

            foreach (CLOScene eachScene in channel.Parameters)
            {
                if (sceneNumber == 0)
                {
                    if (eachScene.WorkingHours.Value != 0)
                    {
                        // The first scene's error is set on its own hours parameter, whereas later
                        // errors are joined into one message on the channel.
                        eachScene.WorkingHours.StatusMessage = string.Format(Strings.CLOIncorrectWorkingHours0, sceneNumber + 1);
                        eachScene.WorkingHours.Status = ParameterStatus.Invalid;
                    }
                }
                else
                {
                    // Example: hours 0, 100, 80 put the third scene (reported as number 3) into
                    // the message, since 80 is below 100.
                    if (eachScene.WorkingHours.Value < workingHours)
                    {
                        sb.Append(string.Format(Strings.CLOIncorrectWorkingHoursHigher, sceneNumber + 1));
                    }
                    else if (eachScene.WorkingHours.Value == workingHours && eachScene.DimLevel.Value != dimLevel)
                    {
                        sb.Append(string.Format(Strings.CLOIncorrectWorkingHoursSame, sceneNumber + 1));
                    }
                }

                // Each scene is compared with its immediate predecessor only, not with a running
                // maximum.
                workingHours = eachScene.WorkingHours.Value;
                dimLevel = eachScene.DimLevel.Value;
                sceneNumber++;
            }

            if (sb.Length > 0)
            {
                channel.StatusMessage = sb.ToString();
                channel.Status = ParameterStatus.Invalid;
            }
        }
    }

    /// <summary>
    /// Fixes the same rule breaks that validation reports, resetting each repaired value's status
    /// to Original.
    /// </summary>
    private static void ResetChannelSchedules(ContainerParameter<CLOScene> channel)
    {
        int sceneNumber = 0;
        int workingHours = 0;
        int dimLevel = 0;

        foreach (CLOScene eachScene in channel.Parameters)
        {
            if (sceneNumber == 0)
            {
                if (eachScene.WorkingHours.Value != 0)
                {
                    channel.Parameters[0].WorkingHours.Value = 0;
                    channel.Parameters[0].WorkingHours.Status = ParameterStatus.Original;
                }
            }
            else
            {
                if (eachScene.WorkingHours.Value < workingHours)
                {
                    // The scene's hours are raised to the previous scene's hours.
                    channel.Parameters[sceneNumber].WorkingHours.Value = workingHours;
                    channel.Parameters[sceneNumber].WorkingHours.Status = ParameterStatus.Original;
                }
                else if (eachScene.WorkingHours.Value == workingHours && eachScene.DimLevel.Value != dimLevel)
                {
                    // With equal hours, the dim level is copied from the previous scene.
                    channel.Parameters[sceneNumber].DimLevel.Value = dimLevel;
                    channel.Parameters[sceneNumber].DimLevel.Status = ParameterStatus.Original;
                }
            }

            workingHours = eachScene.WorkingHours.Value;
            dimLevel = eachScene.DimLevel.Value;
            sceneNumber++;
        }
        
        // An empty list cannot be repaired, so the channel itself is marked invalid.
        if (channel.Parameters.Count == 0)
        {
            channel.Status = ParameterStatus.Invalid;
            channel.StatusMessage = Strings.CLOIncorrectScene;
        }
        else if (channel.Parameters.Count > 0)
        {
            channel.Parameters[0].WorkingHours.Value = 0;
            channel.Parameters[0].WorkingHours.Status = ParameterStatus.Original;
        }

        // Sorting happens only after the repairs, so every comparison above uses the original list
        // order.
        channel.Parameters.Sort();
    }
}
