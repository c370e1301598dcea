/*
 * Runs each loaded schedule with its own ScheduleExecutor, one at a time. RunActivity starts an
 * executor and then blocks on a WaitPulse until the state-changed handler sees every executor in
 * the Waiting state. ResetActivity builds the executor map from the content's schedules, so
 * RunActivity and HandleTermination depend on it having run. When output is enabled, the
 * item-executed handler logs the result of each Query command, with its data as hex. endSchedule
 * sets a flag, unhooks both handlers and finishes the activity, and RunActivity reads that flag so
 * the activity does not finish a second time.
 */
using ActivitiesInterface;
using System;
using Utility;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using Traceability;
using Languages;
using NetworkLayout;

namespace Scheduler.Activity
{
    public class ExecuteScheduleActivity : ActivitiesInterface.Activity
	{
		/// <summary>
		/// Command type passed to GetCommandIds; only executed commands of this type are logged.
		/// </summary>
		private const string COMMAND_TYPE_NAME = "Query";

		private readonly IExecuteScheduleActivityContent _activityContent;

        /// <summary>
        /// Executor most recently started by RunActivity; IsLastCommand reads its command ids.
        /// </summary>
        private ScheduleExecutor _runningExecutor;
		private readonly WaitPulse _waitPulse = new WaitPulse();
		/// <summary>
		/// Set by endSchedule and cleared on reset. RunActivity checks it after each start and
		/// after the loop.
		/// </summary>
		private bool _scheduleEnded;

        /// <summary>
        /// Keyed by schedule type and filled in ResetActivity. The state handler treats the final
        /// entry returned by Last() as the last schedule.
        /// </summary>
        private Dictionary<ScheduleFileTypes, ScheduleExecutor> _schedulersExecutor;

        public ExecuteScheduleActivity(IExecuteScheduleActivityContent activityContent, bool waitForUserInput) :
			base(activityContent, waitForUserInput)
		{
			_activityContent = activityContent;
		}

		public override string Name
		{
			get
			{
                return SchedulerResources.EXECUTE_SCHEDULE_ACTIVITY_NAME;
			}
		}

        /// <summary>
        /// Returns false before the map exists. Because All is true on an empty map, an empty map
        /// counts as all waiting.
        /// </summary>
        private bool AreAllSchedulersWaiting
        {
            get
            {
                return _schedulersExecutor != null
                    && _schedulersExecutor.All(x => x.Value.State == ExecutorState.Waiting);
            }
        }

        /// <summary>
        /// Stops every executor and expects ResetActivity to have built the map.
        /// </summary>
        protected override void HandleTermination()
        {
            foreach (var schedulerExecutor in _schedulersExecutor.Values)
                schedulerExecutor.Stop();
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.CheckSchedulerFile));
            _scheduleEnded = false;

            // Rebuilt on every reset, so executors from an earlier run are not reused.
            _schedulersExecutor = new Dictionary<ScheduleFileTypes, ScheduleExecutor>();

            foreach (var typeSchedule in _activityContent.Schedules)
            {
                var executor = new ScheduleExecutor(_activityContent.CommunicationManager, _activityContent.DevLayer, new NullTraceabilityController()) { Schedule = typeSchedule.Value };
                _schedulersExecutor.Add(typeSchedule.Key, executor);
            }
        }

        protected override void RunActivity()
        {
            // A null schedule set ends the activity as unsuccessful.
            if (_activityContent.Schedules != null)
            {
                foreach (var typeExecutor in _schedulersExecutor)
                {
                    _runningExecutor = typeExecutor.Value;
                    // If starting fails, runSchedule has already called endSchedule, so the loop
                    // returns without waiting.
                    runSchedule(typeExecutor.Value);
                    if (_scheduleEnded)
                        return;
                    // Blocks until the state handler pulses once all executors report Waiting.
                    _waitPulse.Wait();
                }                
                if (!_scheduleEnded)
                    endSchedule(true);
            }
            else
                endSchedule(false);
        }

        private void runSchedule(ScheduleExecutor schedule)
        {
            // Handlers are attached per run; endSchedule detaches them from every executor in the
            // map.
            schedule.ScheduleStateChanged += schedule_scheduleStateChanged;
            schedule.ScheduleItemExecuted += schedule_scheduleItemExecuted;

            try
            {
                var executor = schedule;

                _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.StartSchedule));

                // Starts from the root of the network layout for the current comm type. Any
                // exception here is reported as an invalid schedule file with ExecuteFileNotFound.
                executor.Start(_activityContent.CommunicationManager.GetNetworkLayout(_activityContent.CommunicationManager.CurrentCommType).Root);
            }
            catch (Exception e)
            {
                InvokeLoggableEvent(string.Format(SchedulerResources.EXECUTE_SCHEDULE_INVALID_FILE, e.Message), LoggableEventArgs.Levels.Minimal);
                _activityContent.LastExitCode = ExitCode.ExecuteFileNotFound;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.ExecuteSchedule), Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile));

                endSchedule(false);
            }
        }

        /// <summary>
        /// Maps known Result values to resource text; any other value falls back to its enum name.
        /// </summary>
        private string getResultType(Result result)
        {
            string resultType;
            switch (result)
            {
                case Result.SUCCESS:
                    resultType = SchedulerResources.RAW_SUCCESS;
                    break;
                case Result.INVALID_PARAMETER:
                    resultType = SchedulerResources.RAW_INVALID_PARAMETER;
                    break;
                case Result.INSUFFICIENT_SPACE:
                    resultType = SchedulerResources.RAW_INSUFFICIENT_SPACE;
                    break;
                case Result.DEVICE_NOT_CONNECTED:
                    resultType = SchedulerResources.RAW_DEVICE_NOT_CONNECTED;
                    break;
                case Result.INVALID_RESPONSE:
                    resultType = SchedulerResources.RAW_INVALID_RESPONSE;
                    break;
                case Result.INVALID_CARD_TYPE:
                    resultType = SchedulerResources.RAW_INVALID_CARD_TYPE;
                    break;
                case Result.NO_RESPONSE:
                    resultType = SchedulerResources.RAW_NO_RESPONSE;
                    break;
                case Result.INTERNAL_ERROR:
                    resultType = SchedulerResources.RAW_INTERNAL_ERROR;
                    break;
                default:
                    resultType = result.ToString();
                    break;
            }
            return resultType;
        }

		private void schedule_scheduleStateChanged(object sender, EventArgs eventArgs)
		{
            // The property is read again in the next check, so executor states are re-evaluated.
            if (AreAllSchedulersWaiting)
            {
                _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.WaitFalseResult));
            }

            if (AreAllSchedulersWaiting)
            {

                // The sender is compared by reference with the final map entry.
                var executorSender = (ScheduleExecutor)sender;
                var lastExecutor = _schedulersExecutor.Last();
                if (executorSender == lastExecutor.Value)
                {
                    // With neither output nor detailed results enabled, the run ends here and the
                    // pulse releases RunActivity; otherwise the final pulse lets RunActivity
                    // continue past its loop and end the run.
                    if (!_activityContent.ScheduleOutputEnabled && !_activityContent.SaveDetailedResults)
                    {
                        endSchedule(true);
                        _waitPulse.Pulse();
                    }
                    else
                        _waitPulse.Pulse();
                }
                else
                    _waitPulse.Pulse();
            }
		}

        /// <summary>
        /// True when cmdId is among the running executor's Query command ids; for example, id 5 is
        /// logged only if those ids include 5.
        /// </summary>
        private bool IsLastCommand(int cmdId)
        {
            return getNotSystemResetCmdIds(_runningExecutor).Contains(cmdId);
        }

        private IEnumerable<int> getNotSystemResetCmdIds(ScheduleExecutor exec)
        {
            var cmds = exec.GetCommandIds(COMMAND_TYPE_NAME);
            return cmds;
        }

        /// <summary>
        /// Nothing is logged while schedule output is disabled.
        /// </summary>
        private void schedule_scheduleItemExecuted(object sender, ScheduleItemExecutedEventArgs e)
        {
            if (_activityContent.ScheduleOutputEnabled && IsLastCommand(e.CmdId))
            {
                // Null data is logged as an empty string.
                var data = e.Data == null ? string.Empty : Conversion.ParseByteArrayToHexString(e.Data);
                // Successful results include the hex data; other results show only the command
                // name and result text.
                var msg = e.Result == Result.SUCCESS 
                    ? string.Format(SchedulerResources.SCHEDULE_OUTPUT_WITH_RESULT_DATA, e.CmdName, getResultType(e.Result), data)
                    : string.Format(SchedulerResources.SCHEDULE_OUTPUT_WITH_NON_RESULT_DATA, e.CmdName, getResultType(e.Result));
                this.InvokeLoggableEvent(msg, LoggableEventArgs.Levels.Medium, LoggableEventArgs.Type.Info);
            }
        }

        /// <summary>
        /// The flag is set and the handlers detached before finishing, so later executor events no
        /// longer reach this activity.
        /// </summary>
        private void endSchedule(bool success)
        {
            _scheduleEnded = true;
            foreach (var type in _schedulersExecutor)
            {
                type.Value.ScheduleStateChanged -= schedule_scheduleStateChanged;
                type.Value.ScheduleItemExecuted -= schedule_scheduleItemExecuted;
            }

            if (success)
                this.InvokeDone(new SuccessPurpose());
            else
                this.FinishAsUnsuccessful();
		}
	}
}
