/*
 * Validates the loaded schedules before they run, failing the activity when a schedule has a
 * BeginForItem whose MaxCount is zero. Both reset and run set the current step to
 * CheckScheduleFile first. Schedules are checked in enumeration order, and the first faulty one
 * sets ScheduleInvalid as the exit code, records a step/message pair, logs the error and stops the
 * check. A null or empty schedule set also fails, but it sets no exit code or message.
 */
using ActivitiesInterface;
using System;
using System.Linq;

namespace Scheduler.Activity
{
    public class CheckSchedulerActivity : ActivitiesInterface.Activity
    {
        private readonly ICheckScheduleFileActivityContent _activityContent;

        public CheckSchedulerActivity(ICheckScheduleFileActivityContent activityContent, bool waitForUserInput) :
            base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get
            {
                return SchedulerResources.CHK_SCHEDULER_ACTIVITY_NAME;
            }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CheckScheduleFileActivityStep), CheckScheduleFileActivityStep.CheckScheduleFile));
        }

        protected override void RunActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CheckScheduleFileActivityStep), CheckScheduleFileActivityStep.CheckScheduleFile));

            // An absent schedule set is treated as a failure, not as nothing to check.
            if (_activityContent.Schedules == null || !_activityContent.Schedules.Any())
            {
                invokeDone(false);
                return;
            }
            foreach (var typeSchedule in _activityContent.Schedules)
            {
                // The step is used only to label the error message: a Background key maps to the
                // background step, and every other key maps to the main one.
                var step = typeSchedule.Key == ScheduleFileTypes.Background
                    ? CheckScheduleFileActivityStep.CheckBackgroundScheduleFile
                    : CheckScheduleFileActivityStep.CheckMainScheduleFile;
                if (checkScheduleForErrors(typeSchedule))
                {
                    _activityContent.LastExitCode = ExitCode.ScheduleInvalid;
                    _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(CheckScheduleFileActivityStep), step), Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop));
                    this.InvokeLoggableEvent(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop), LoggableEventArgs.Levels.Minimal);
                    invokeDone(false);
                    return;
                }
            }
            invokeDone(true);
        }

        /// <summary>
        /// A success result passes a SuccessPurpose to InvokeDone, and a failure goes through
        /// FinishAsUnsuccessful.
        /// </summary>
        private void invokeDone(bool success)
        {
            if (success)
                this.InvokeDone(new SuccessPurpose());
            else
                this.FinishAsUnsuccessful();
        }

        /// <summary>
        /// Returns true as soon as any item is a BeginForItem with MaxCount 0. For example, items
        /// with MaxCount 3 and 1 pass, while a single one with 0 fails the whole schedule.
        /// </summary>
        private bool checkScheduleForErrors(System.Collections.Generic.KeyValuePair<ScheduleFileTypes, Schedule> schedule)
        {
            return schedule.Value.ScheduleItems.Any(x => x is BeginForItem && ((BeginForItem)x).MaxCount == 0);
        }

    }
}
