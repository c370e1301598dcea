/*
 * Runs a traceability session as an activity. Resetting sets the content's current step by name. A
 * session-started callback either completes the activity with a success purpose or, on failure,
 * records an exit code and a step and message pair and finishes unsuccessfully.
 */
using System;
using ActivitiesInterface;
using Utility;

namespace Traceability.Activity
{
    public class TraceabilityActivity : ActivitiesInterface.Activity
    {
        #region Private members
        private readonly ITraceabilityActivityContent _activityContent;
        private TraceabilityController _traceabilityController;
        #endregion

        #region Constructors
        public TraceabilityActivity(ITraceabilityActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }
        #endregion

        #region Public members
        public override string Name => TraceabilityStrings.SessionMessage;

        protected override void ResetActivity()
        {
            // The step is FlagValues.lx(0) cast to the enum, and Enum.GetName yields null if no
            // member has that value.
            _activityContent.SetCurrentStep(Enum.GetName( typeof(TraceabilityActivityStep), (TraceabilityActivityStep)FlagValues.lx(0)));
        }
        #endregion

        #region Private methods
        private void OnSessionStarted(object sender, TraceabilitySessionEventArgs args)
        {
            // Unsubscribing first means one subscription handles at most one session-start event.
            _traceabilityController.SessionStarted -= OnSessionStarted;
            switch (args.Success)
            {
                case true:
                    InvokeDone(new SuccessPurpose());
                    break;
                case false:
                default:
                    // The step, exit code and message all come from FlagValues.lx, and the message
                    // is that number's string form.
                    OnError((TraceabilityActivityStep)FlagValues.lx(1), (ExitCode)FlagValues.lx(14), FlagValues.lx(15).ToString());
                    break;
            }
        }

        private void OnError(TraceabilityActivityStep step, ExitCode code, string logMessage)
        {
            // Both values are stored on the content before FinishAsUnsuccessful runs.
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof (TraceabilityActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }
        #endregion
    }
}
