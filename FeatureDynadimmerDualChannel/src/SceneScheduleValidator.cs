/*
 * Checks and repairs the scene schedules of a dual-channel dimmer view model, applying the same
 * rules to both channels (Schedule and ScheduleTwo). ValidateScenes only flags problems by setting
 * Status and StatusMessage on scenes and schedules. NormalizeScenes changes the data: it trims
 * excess scenes, then CorrectTimes places each scene time on 1 or 2 Jan 2017. It then clips
 * values, sorts each channel by time and pins the first scene to StartHour. Because times carry
 * those two dates, comparing or sorting by full DateTime puts next-day hours after start-day
 * hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.ViewModel;

internal static class SceneScheduleValidator
{
    /// <summary>
    /// The checks run in a fixed order, and some failures return at once. When Schedule is empty or
    /// too long, ScheduleTwo's remaining checks are not run in that pass. Scene-order flags from
    /// the two loops are set before any return and stay set.
    /// </summary>
    internal static void ValidateScenes(FeatureViewModel viewModel)
    {
        var concreteViewModel = viewModel as DynadimmerDualChannelViewModelData;
        if (concreteViewModel == null)
        {
            // Any other FeatureViewModel, or null (for which the as-cast yields null), is rejected
            // with an ArgumentException.
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                FeatureGenerics.FeatureConstants.FeatureDynadimmerDualChannelName));
        }
        // The lower bound for the first scene is StartHour:00 on 1 Jan 2017. This is the same base
        // date CorrectTimes uses for start-day times, so a day 2 time always compares later than
        // any day 1 time.
        var minct = new DateTime(2017, 1, 1, concreteViewModel.StartHour, 0, 0);
        //Scene time should not be less than MCT or previous scene time, both channels
        foreach (var scene in concreteViewModel.Schedule.Parameters)
        {
            // Only a strictly earlier time is invalid, so equal times pass. For example, with
            // StartHour 18 and scenes 18:00 then 17:30 on day 1, the second scene is flagged.
            if (minct > scene.Time.Value)
            {
                scene.Time.Status = ParameterStatus.Invalid;
                scene.Time.StatusMessage = Strings.LocalizedText14;
            }

            // The bound moves to this scene even when it was just flagged, so each scene is
            // compared only with its direct predecessor in list order.
            minct = scene.Time.Value;
        }

        // The bound restarts from StartHour here, so the two channels are checked independently.
        var minctTwo = new DateTime(2017, 1, 1, concreteViewModel.StartHour, 0, 0);
        foreach (var scene in concreteViewModel.ScheduleTwo.Parameters)
        {
            if (minctTwo > scene.Time.Value)
            {
                scene.Time.Status = ParameterStatus.Invalid;
                scene.Time.StatusMessage = Strings.LocalizedText14;
            }

            minctTwo = scene.Time.Value;
        }

        //Number of scenes should not exceed max scenes, both channels
        if (concreteViewModel.NumberOfScenes > concreteViewModel.MaxNumberOfScenes)
        {
            // NumberOfScenes is a single model-level value, so exceeding MaxNumberOfScenes marks
            // both channels and ends validation before the per-channel count checks.
            concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedText12;
            concreteViewModel.ScheduleTwo.Status = ParameterStatus.Invalid;
            concreteViewModel.ScheduleTwo.StatusMessage = Strings.LocalizedText12;
            return;
        }
        //If there are no scenes then mark the schedule invalid, both channels
        if (concreteViewModel.Schedule.Parameters.Count == 0)
        {
            // Returning here means an empty ScheduleTwo is not reported while Schedule is also
            // empty.
            UpdateStartDayScene(concreteViewModel);
            return;
        }
        if (concreteViewModel.ScheduleTwo.Parameters.Count == 0)
        {
            UpdateStartDayScene2nd(concreteViewModel);
            return;
        }
        //Scenes count should not exceed max number of scenes, both channels
        if (concreteViewModel.Schedule.Parameters.Count > concreteViewModel.MaxNumberOfScenes)
        {
            // Only Schedule is flagged before returning, so an oversized ScheduleTwo is reported
            // only once Schedule is within the limit.
            concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedText15;
            return;
        }
        if (concreteViewModel.ScheduleTwo.Parameters.Count > concreteViewModel.MaxNumberOfScenes)
        {
            concreteViewModel.ScheduleTwo.Status = ParameterStatus.Invalid;
            concreteViewModel.ScheduleTwo.StatusMessage = Strings.LocalizedText15;
            return;
        }
        //Validate start of graph time, both channels
        if (!concreteViewModel.FillStartOfGraph)
        {
            // The check works on a scene constructed from the first element, and Copy writes its
            // flagged status back into the list element. Parameters[0] exists because the empty
            // case returned above.
            var firstScene = new DynadimmerDualChannelScene(concreteViewModel.Schedule.Parameters[0]);
            // Only hour and minute are compared, not the day, so with StartHour 18 a first scene
            // at 18:00 passes and one at 18:30 fails.
            if (firstScene.Time.Value.Hour != concreteViewModel.StartHour || firstScene.Time.Value.Minute != 0)
            {
                firstScene.Time.Status = ParameterStatus.Invalid;
                firstScene.Time.StatusMessage = Strings.LocalizedText13;
                concreteViewModel.Schedule.Parameters[0].Copy(firstScene);
                concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
                // The schedule takes the scene's message, so the error shows at both levels.
                concreteViewModel.Schedule.StatusMessage = firstScene.Time.StatusMessage;
            }
            // This check runs even when Schedule's first scene failed, because that branch does
            // not return.
            var firstScene2nd = new DynadimmerDualChannelScene(concreteViewModel.ScheduleTwo.Parameters[0]);
            if (firstScene2nd.Time.Value.Minute != 0 ||
                firstScene2nd.Time.Value.Hour != concreteViewModel.StartHour)
            {
                firstScene2nd.Time.Status = ParameterStatus.Invalid;
                firstScene2nd.Time.StatusMessage = Strings.LocalizedText13;
                concreteViewModel.ScheduleTwo.Parameters[0].Copy(firstScene2nd);
                concreteViewModel.ScheduleTwo.Status = ParameterStatus.Invalid;
                concreteViewModel.ScheduleTwo.StatusMessage = firstScene2nd.Time.StatusMessage;
            }
        }
    }

    /// <summary>
    /// Only sets status and message on Schedule; no scene is added.
    /// </summary>
    private static void UpdateStartDayScene(DynadimmerDualChannelViewModelData concreteViewModel)
    {
        concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
        concreteViewModel.Schedule.StatusMessage = Strings.LocalizedText16;
    }

    /// <summary>
    /// Sets LocalizedText12 on ScheduleTwo, the same text used when NumberOfScenes exceeds the
    /// maximum.
    /// </summary>
    private static void UpdateStartDayScene2nd(DynadimmerDualChannelViewModelData concreteViewModel)
    {
        concreteViewModel.ScheduleTwo.Status = ParameterStatus.Invalid;
        concreteViewModel.ScheduleTwo.StatusMessage = Strings.LocalizedText12;
    }

    /// <summary>
    /// Order matters here. CorrectTimes must assign each time to day 1 or day 2 before the sort, so
    /// the sort by full DateTime follows those dates. The first-scene pin runs after sorting, so it
    /// acts on the earliest scene.
    /// </summary>
    internal static void NormalizeScenes(FeatureViewModel viewModel)
    {
        var concreteViewModel = viewModel as DynadimmerDualChannelViewModelData;
        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                FeatureGenerics.FeatureConstants.FeatureDynadimmerDualChannelName));

        }

        //Remove scenes exceeding max number of scenes, both channels
        while (concreteViewModel.Schedule.Parameters.Count > concreteViewModel.MaxNumberOfScenes)
        {
            // Scenes are dropped from the end of the list before sorting, so the ones removed are
            // the last entries, not necessarily the latest times. For example, with a maximum of 3
            // and 5 scenes, the fourth and fifth entries go.
            var lastScene = concreteViewModel.Schedule.Parameters.Last();
            concreteViewModel.Schedule.Parameters.Remove(lastScene);
        }
        while (concreteViewModel.ScheduleTwo.Parameters.Count > concreteViewModel.MaxNumberOfScenes)
        {
            var lastScene = concreteViewModel.ScheduleTwo.Parameters.Last();
            concreteViewModel.ScheduleTwo.Parameters.Remove(lastScene);
        }
        CorrectTimes(concreteViewModel);

        //Clipping scene
        concreteViewModel.MidnightOffset.Clip();
        concreteViewModel.MinDimLevel.Clip();
        concreteViewModel.TimeBased.Clip();
        concreteViewModel.Schedule.Clip();
        concreteViewModel.ScheduleTwo.Clip();
        //Sort Scene
        var sorted = from parameter in concreteViewModel.Schedule.Parameters
                     orderby parameter.Time.Value ascending
                     select parameter;
        // The list is replaced with a new ParameterList. Sorting by full DateTime places 02:00 on
        // 2 Jan after 22:00 on 1 Jan.
        concreteViewModel.Schedule.Parameters = new ParameterList<DynadimmerDualChannelScene>(sorted.ToList());
        //Mark schedule invalid if no scene found
        if (!concreteViewModel.Schedule.Parameters.Any())
        {
            // Unlike in ValidateScenes, this branch does not return, so ScheduleTwo is still
            // normalized.
            concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedText16;
        }
        //Update First scene time if fill start of graph not set
        else if (!concreteViewModel.FillStartOfGraph)
        {
            var firstScene = concreteViewModel.Schedule.Parameters[0];
            if (firstScene.Time.Value.Hour != concreteViewModel.StartHour || firstScene.Time.Value.Minute != 0)
            {
                // Only the first scene is moved, to StartHour:00 on day 1; later scenes keep their
                // times.
                firstScene.Time.Value = new DateTime(2017, 1, 1, concreteViewModel.StartHour, 0, 0);
                firstScene.Validate();
            }
        }
        //Sort second Scene
        var sortedTwo = from parameter in concreteViewModel.ScheduleTwo.Parameters
                     orderby parameter.Time.Value ascending
                        select parameter;
        concreteViewModel.ScheduleTwo.Parameters = new ParameterList<DynadimmerDualChannelScene>(sortedTwo.ToList());
        //Mark schedule invalid if no scene found
        if (!concreteViewModel.ScheduleTwo.Parameters.Any())
        {
            concreteViewModel.ScheduleTwo.Status = ParameterStatus.Invalid;
            concreteViewModel.ScheduleTwo.StatusMessage = Strings.LocalizedText16;
            return;
        }
        //Update First scene time if fill start of graph not set
        if (concreteViewModel.FillStartOfGraph) return;
        // This point is reached only when ScheduleTwo has scenes and FillStartOfGraph is off; the
        // same pin is applied as for Schedule.
        var firstScene2 = concreteViewModel.ScheduleTwo.Parameters[0];
        if (firstScene2.Time.Value.Minute != 0 || firstScene2.Time.Value.Hour!=concreteViewModel.StartHour)
        {
            firstScene2.Time.Value = new DateTime(2017, 1, 1, concreteViewModel.StartHour, 0, 0);
            firstScene2.Validate();
        }
    }

    /// <summary>
    /// Each schedule's container is cloned, its scenes are adjusted on the clone, and the result is
    /// copied back into the live schedule with Copy.
    /// </summary>
    private static void CorrectTimes(DynadimmerDualChannelViewModelData concreteViewModel)
    {
        var scenes = (ContainerParameter<DynadimmerDualChannelScene>)concreteViewModel.Schedule.Clone();
        foreach (var scene in scenes.Parameters)
        {
            // With TimeBased set, any scene not already on day 1 is moved to 1 Jan 2017, keeping
            // its hour and minute, so all times fall on one day.
            if (concreteViewModel.TimeBased.Value)
            {
                if (scene.Time.Value.Day != 1)
                {
                    scene.Time.Value = new DateTime(2017, 1, 1, scene.Time.Value.Hour,
                                                    scene.Time.Value.Minute, 0);
                }
            }
            else
            {
                var time = scene.Time.Value;
                // Hours in the range from EndHour - 4 up to, but not including, StartHour are
                // snapped to the nearer edge. With EndHour 10 and StartHour 18, that range is 6 to
                // 17. Hour 11 is 7 from 18 and 5 from 6, so it becomes 06:00 on day 2. Hour 13
                // becomes 18:00, and hour 12 ties and goes to 06:00.
                if (time.Hour >= concreteViewModel.EndHour - 4 && time.Hour < concreteViewModel.StartHour)
                {
                    var timeHr = time.Hour;
                    if (concreteViewModel.StartHour - timeHr >= timeHr - (concreteViewModel.EndHour - 4))
                    {
                        // Snapping drops the minutes. Day 2 is also what the day assignment below
                        // picks for this hour.
                        timeHr = concreteViewModel.EndHour - 4;
                        scene.Time.Value = new DateTime(2017, 1, 2, timeHr, 0, 0);
                    }
                    else
                    {
                        timeHr = concreteViewModel.StartHour;
                        scene.Time.Value = new DateTime(2017, 1, 1, timeHr, 0, 0);
                    }
                }

                // The value is re-read because the snap above may have replaced it.
                time = scene.Time.Value;
                // Hours up to and including EndHour - 4, and a time already at its maximum, belong
                // to the day after the start day. All other hours stay on the start day, so the
                // night keeps its order when sorted by full DateTime.
                if ((time.Hour >= 0 && time.Hour <= concreteViewModel.EndHour - 4) || scene.Time.Value == scene.Time.Max)
                {
                    // With EndHour 10, 03:15 becomes 03:15 on 2 Jan, while 22:30 falls to the else
                    // branch and becomes 22:30 on 1 Jan.
                    scene.Time.Value = new DateTime(2017, 1, 2, time.Hour, time.Minute, 0);
                }
                else
                {
                    scene.Time.Value = new DateTime(2017, 1, 1, time.Hour, time.Minute, 0);
                }
            }
        }
        // Writes the adjusted clone back into Schedule.
        concreteViewModel.Schedule.Copy(scenes);

        //Second scene
        var scene2 = (ContainerParameter<DynadimmerDualChannelScene>)concreteViewModel.ScheduleTwo.Clone();
        // Applies the same mapping as for Schedule, this time on a clone of ScheduleTwo.
        foreach (var scene in scene2.Parameters)
        {
            if (concreteViewModel.TimeBased.Value)
            {
                if (scene.Time.Value.Day != 1)
                {
                    scene.Time.Value = new DateTime(2017, 1, 1, scene.Time.Value.Hour,
                                                    scene.Time.Value.Minute, 0);
                }
            }
            else
            {
                var time = scene.Time.Value;
                if (time.Hour >= concreteViewModel.EndHour - 4 && time.Hour < concreteViewModel.StartHour)
                {
                    var timeHr = time.Hour;
                    if (concreteViewModel.StartHour - timeHr >= timeHr - (concreteViewModel.EndHour - 4))
                    {
                        timeHr = concreteViewModel.EndHour - 4;
                        scene.Time.Value = new DateTime(2017, 1, 2, timeHr, 0, 0);
                    }
                    else
                    {
                        timeHr = concreteViewModel.StartHour;
                        scene.Time.Value = new DateTime(2017, 1, 1, timeHr, 0, 0);
                    }
                }

                time = scene.Time.Value;
                if ((time.Hour >= 0 && time.Hour <= concreteViewModel.EndHour - 4) || scene.Time.Value == scene.Time.Max)
                {
                    scene.Time.Value = new DateTime(2017, 1, 2, time.Hour, time.Minute, 0);
                }
                else
                {
                    scene.Time.Value = new DateTime(2017, 1, 1, time.Hour, time.Minute, 0);
                }
            }
        }
        // Writes the adjusted clone back into ScheduleTwo.
        concreteViewModel.ScheduleTwo.Copy(scene2);
    }

}
