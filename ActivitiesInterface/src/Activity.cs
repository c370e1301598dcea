/*
 * Base class for a runnable step that reports how it ended through the Done event and writes log
 * messages through LoggableEvent. Run clears the user action, then calls the subclass's
 * ResetActivity and RunActivity. An activity that needs a user's choice waits on a shared
 * WaitPulse. The storage-change handler pulses it once a user action is recorded, and Terminate
 * pulses it to release the wait. InvokeDone turns the outcome into a purpose and keeps a shared
 * failure flag on the content object.
 */
using System;
using Utility;

namespace ActivitiesInterface
{
	public abstract class Activity : IActivity
    {
        public abstract string Name { get; }

        protected bool WaitForUserInput { get; private set; }
        protected bool IgnoreWarnings { get; private set; }
        protected bool Terminating { get; private set; }
        /// <summary>
        /// Shared by Wait and Pulse: Wait waits on it, and it is pulsed by both the storage handler
        /// and Terminate.
        /// </summary>
        private readonly WaitPulse _waitPulse = new WaitPulse();
        private readonly IActivityContent _activityContent;

        protected Activity(IActivityContent activityContent, bool waitForUserInput, bool ignoreWarnings)
        {
            _activityContent = activityContent;
            WaitForUserInput = waitForUserInput;
            IgnoreWarnings = ignoreWarnings;
        }

        protected Activity(IActivityContent activityContent, bool waitForUserInput)
            : this(activityContent, waitForUserInput, false)
        { }

        public void Run()
        {
            // Clears any action left from an earlier run, so UserInteractionCompleted starts out
            // false.
            _activityContent.UserAction = UserAction.Unknown;

            ResetActivity();
            RunActivity();
        }

        protected abstract void ResetActivity();
        protected abstract void RunActivity();

        public void Terminate()
        {
            // Set before the pulse so that the released wait, and any later Wait, see termination,
            // and so that InvokeDone reports TerminatedPurpose.
            Terminating = true;

            HandleTermination();
            Pulse();
        }

        protected virtual void HandleTermination() { }

        protected bool UserInteractionCompleted()
        {
            return _activityContent.UserAction != UserAction.Unknown;
        }

        protected void WaitForUserToCompleteInteraction()
        {
            // Reset first so that an action recorded before this wait cannot count as completing
            // it.
            _activityContent.UserAction = UserAction.Unknown;

            // Subscribed only for the length of the wait, so storage changes after it cannot
            // pulse.
            _activityContent.StorageChangedEvent += storageChangedEvent_Handler;
            Wait();
            _activityContent.StorageChangedEvent -= storageChangedEvent_Handler;
        }

        protected void InvokeDone(IMessagePurpose purpose)
        {
            // The flag is sticky: any purpose other than Retry, Success or BatchSuccess sets it,
            // and nothing here clears it. For example, a SkipPurpose sets it to true, and a later
            // SuccessPurpose leaves it true.
            _activityContent.EarlierActivityFailed = _activityContent.EarlierActivityFailed
                || !(purpose is RetryPurpose
                || purpose is SuccessPurpose
                || purpose is BatchSuccessPurpose);

            // A local copy, so the null check and the call use the same delegate.
            EventHandler<StateEventArgs> doneHandler = Done;
            if (doneHandler == null)
                return;

            // Once Terminate has been called, the caller's purpose is replaced by
            // TerminatedPurpose.
            doneHandler(this, new StateEventArgs { Purpose = Terminating ? new TerminatedPurpose() : purpose});
        }

        public event EventHandler<StateEventArgs> Done;

        protected void InvokeLoggableEvent(string message, LoggableEventArgs.Levels level)
        {
            InvokeLoggableEvent(message, level, LoggableEventArgs.Type.Unknown);
        }

        protected void InvokeLoggableEvent(string message, LoggableEventArgs.Levels level, LoggableEventArgs.Type logType)
        {
            if (LoggableEvent != null)
                LoggableEvent(this, new LoggableEventArgs(message, DateTime.Now, level, logType));
        }

        public event EventHandler<LoggableEventArgs> LoggableEvent;

        protected void Pulse()
        {
            _waitPulse.Pulse();
        }

        protected void Wait()
        {
            // Once terminating, Wait returns at once instead of waiting on the pulse.
            if (!Terminating)
                _waitPulse.Wait();
        }

        protected void FinishAsUnsuccessful()
        {
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
                // Terminate released the wait, so the user's choice is ignored.
                if (Terminating)
                {
                    InvokeDone(new TerminatedPurpose());
                    return;
                }

                IMessagePurpose purpose;
                switch (_activityContent.UserAction)
                {
                    case UserAction.Skip:
                        purpose = new SkipPurpose();
                        break;
                    case UserAction.Retry:
                        purpose = new RetryPurpose();
                        break;
                    case UserAction.GiveUp:
                        purpose = new CancelPurpose();
                        break;
                    // Covers Unknown and any other action.
                    default:
                        purpose = new FailurePurpose();
                        break;
                }
                InvokeDone(purpose);
                return;
            }
            // With no user input to wait for, the outcome is always a failure.
            InvokeDone(new FailurePurpose());
        }

        private void storageChangedEvent_Handler(object sender, EventArgs e)
        {
            if (UserInteractionCompleted())
                Pulse();
        }
    }
}
