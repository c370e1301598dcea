/*
 * Checks and repairs a dimming schedule held in a DynadimmerViewModelData, marking parameters
 * Invalid with localized messages and throwing only when another view model type is passed.
 * ValidateSchedule only flags problems: scene times that go backwards, too many scenes, a first
 * scene not at StartHour when FillStartOfGraph is off, and an empty schedule. NormalizeSchedule
 * changes the data: it drops surplus scenes, puts each time on day 1 or day 2 so after-midnight
 * scenes sort last, clips the parameters, sorts by time and moves the first scene to StartHour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics.ViewModel;

internal static class ScheduleValidator
{
    internal static void ValidateSchedule(FeatureViewModel viewModel)
    {
        DynadimmerViewModelData concreteViewModel = viewModel as DynadimmerViewModelData;
        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(DynadimmerViewModelData)));
        }

        // The ordering check starts at StartHour on day 1, so with StartHour 18 a first scene at
        // day 1 17:00 is flagged; scenes after midnight must be on day 2 to pass.
        DateTime date = new DateTime(1, 1, 1, concreteViewModel.StartHour, 0, 0);

        foreach (DynadimScene scene in concreteViewModel.Schedule.Parameters)
        {
            if (date > scene.Time.Value)
            {
                scene.Time.Status = ParameterStatus.Invalid;
                scene.Time.StatusMessage = Strings.LocalizedString15;
            }

            // The running date moves on even after an invalid scene, so each scene is compared
            // only with the one just before it.
            date = scene.Time.Value;
        }

        if (concreteViewModel.NumberOfScenes > concreteViewModel.MaxNumberOfScenes)
        {
            concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedString13;
        }
        else if (concreteViewModel.Schedule.Parameters.Count > 0)
        {
            // The list count is checked apart from NumberOfScenes and gets its own message.
            if (concreteViewModel.Schedule.Parameters.Count <= concreteViewModel.MaxNumberOfScenes)
            {
                if (!concreteViewModel.FillStartOfGraph)
                {
                    // The check runs on a new scene built from the first one, and Copy writes it
                    // back only when the start time is wrong.
                    DynadimScene scene = new DynadimScene(concreteViewModel.Schedule.Parameters[0], DynadimTwBased.None);

                    date = scene.Time.Value;
                    if (date.Hour != concreteViewModel.StartHour || date.Minute != 0)
                    {
                        scene.Time.Status = ParameterStatus.Invalid;
                        scene.Time.StatusMessage = Strings.LocalizedString14;
                        concreteViewModel.Schedule.Parameters[0].Copy(scene);
                        concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
                        concreteViewModel.Schedule.StatusMessage = scene.Time.StatusMessage;
                    }
                }
            }
            else
            {
                concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
                concreteViewModel.Schedule.StatusMessage = Strings.LocalizedString16;
            }
        }
        else
        {
            // The empty-schedule message depends on CopiedFlag.
            ValidateEmptySchedule(concreteViewModel);
        }
    }

    internal static void NormalizeSchedule(FeatureViewModel viewModel)
    {
        DynadimmerViewModelData dynadimmer = viewModel as DynadimmerViewModelData;
        if (dynadimmer == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(DynadimmerViewModelData)));
        }

        if (dynadimmer.Schedule.Parameters.Count > dynadimmer.MaxNumberOfScenes)
        {
            // Removes from the end down to index MaxNumberOfScenes, so with 10 scenes and a
            // maximum of 8, indices 9 and 8 go and the first eight stay.
            for (int index = dynadimmer.Schedule.Parameters.Count - 1; index >= dynadimmer.MaxNumberOfScenes; index--)
            {
                dynadimmer.Schedule.Parameters.Remove(dynadimmer.Schedule.Parameters[index]);
            }
        }

        // Times get their day before sorting, so the sort puts day 2 scenes after the evening
        // ones.
        NormalizeSceneTimes(dynadimmer);

        dynadimmer.MidnightOffset.Clip();
        dynadimmer.MinDimLevel.Clip();
        dynadimmer.TimeBased.Clip();
        dynadimmer.Schedule.Clip();

        List<DynadimScene> sorted = dynadimmer.Schedule.Parameters.OrderBy(x => x.Time.Value).ToList();
        dynadimmer.Schedule.Parameters = new ParameterList<DynadimScene>(sorted);

        if (dynadimmer.Schedule.Parameters.Count > 0)
        {
            if (!dynadimmer.FillStartOfGraph)
            {
                DynadimScene first = dynadimmer.Schedule.Parameters[0];

                if (first.Time.Value.Hour != dynadimmer.StartHour || first.Time.Value.Minute != 0)
                {
                    // Only the first scene after sorting is moved to StartHour:00 on day 1, then
                    // revalidated.
                    first.Time.Value = new DateTime(1, 1, 1, dynadimmer.StartHour, 0, 0);
                    first.Validate();
                }
            }
        }
        else
        {
            dynadimmer.Schedule.Status = ParameterStatus.Invalid;
            dynadimmer.Schedule.StatusMessage = Strings.LocalizedString17;
        }
    }

    private static void ValidateEmptySchedule(DynadimmerViewModelData concreteViewModel)
    {
        concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
        if (concreteViewModel.CopiedFlag)
        {
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedString12;
        }
        else
        {
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedString17;
        }
    }

    private static void NormalizeSceneTimes(DynadimmerViewModelData concreteViewModel)
    {
        // Works on a clone and copies it back once, at the end of the method.
        ContainerParameter<DynadimScene> clonedSchedule = (ContainerParameter<DynadimScene>)concreteViewModel.Schedule.Clone();
        foreach (DynadimScene scene in clonedSchedule.Parameters)
        {
            DateTime time = scene.Time.Value;
            // Time-based schedules only reset the day to 1, keeping hour and minute.
            if (concreteViewModel.TimeBased.Value)
            {
                if (time.Day != 1)
                {
                    scene.Time.Value = new DateTime(1, 1, 1, time.Hour, time.Minute, 0);
                }
                continue;
            }

            // EndHour - 24 is the end hour on the next morning; hours in the gap up to StartHour
            // snap to the nearer bound, ties going to the end. With StartHour 18 and EndHour 30:
            // hour 10 gives 8 >= 4, so day 2 06:00; hour 15 gives 3 < 9, so day 1 18:00.
            if (time.Hour >= concreteViewModel.EndHour - 24 && time.Hour < concreteViewModel.StartHour)
            {
                int hour = time.Hour;
                if (concreteViewModel.StartHour - hour >= hour - (concreteViewModel.EndHour - 24))
                {
                    hour = concreteViewModel.EndHour - 24;
                    scene.Time.Value = new DateTime(1, 1, 2, hour, 0, 0);
                }
                else
                {
                    hour = concreteViewModel.StartHour;
                    scene.Time.Value = new DateTime(1, 1, 1, hour, 0, 0);
                }
            }

            time = scene.Time.Value;
            // Hours before the morning end, or a time equal to Max, go on day 2; the rest on day
            // 1, keeping minutes and dropping seconds: with an end of 06, 02:30 lands on day 2.
            if (time.Hour < concreteViewModel.EndHour - 24 || scene.Time.Value == scene.Time.Max)
            {
                scene.Time.Value = new DateTime(1, 1, 2, time.Hour, time.Minute, 0);
            }
            else
            {
                scene.Time.Value = new DateTime(1, 1, 1, time.Hour, time.Minute, 0);
            }
        }
        concreteViewModel.Schedule.Copy(clonedSchedule);
    }
}
