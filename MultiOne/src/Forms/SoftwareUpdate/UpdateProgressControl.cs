/*
 * Shows the progress of a software update run by the handler passed to the constructor, with one
 * row per update part, an overall bar, a line naming the remaining devices and a count of devices
 * already updated. InitializeProgressView must run before the update starts: it builds the rows
 * from the view model's update parts and takes the list of selected devices, and both event
 * handlers rely on those rows existing. UpdateStarted resets every row for a new attempt.
 * ProgressChanged then highlights the reported part and closes the previous row as finished or as
 * having rescheduled devices. UI work goes through Utility.Threading.ExecuteAction with this
 * control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeaturesHandler.SoftwareUpdate;
using ProgressStrings = MultiOne.Forms.SoftwareUpdate.Strings.SoftwareUpdate.ProgressView;


namespace MultiOne.Forms.SoftwareUpdate
{
    using System.Windows.Forms;

    internal partial class UpdateProgressControl : UserControl
    {
        #region Fields

        /// <summary>
        /// The selected devices as of the last InitializeProgressView call; later changes to a
        /// device's Selected flag do not alter this list until that method runs again.
        /// </summary>
        private readonly List<IUpdateDevice> _selectedDevices = new List<IUpdateDevice>();
        private readonly ISoftwareUpdateHandler _handler;
        /// <summary>
        /// Rows keyed by the update part key; Add throws ArgumentException if a key is already
        /// present.
        /// </summary>
        private readonly Dictionary<int, PartProgressControl> _partControls = new Dictionary<int, PartProgressControl>();
        /// <summary>
        /// The part whose row is highlighted; an incoming id that differs from it marks the switch
        /// to a new part.
        /// </summary>
        private int _currentPartControlId;
        /// <summary>
        /// Failed-device count taken at the last part switch, so the next switch can report only
        /// newly failed devices.
        /// </summary>
        private int _noOfFailedDevices;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateProgressControl"/> class.
        /// </summary>
        /// <param name="handler">The handler.</param>
        internal UpdateProgressControl(ISoftwareUpdateHandler handler)
        {
            // Creates flpProgressItems and the labels, which the rest of the class uses.
            InitializeComponent();

            // Initialize fields.
            _handler = handler;

            // Register for the progress events.
            _handler.ProgressChanged += HandlerOnProgressChanged;
            // The handler keeps a reference to this control through these delegates until Dispose
            // removes them.
            _handler.UpdateStarted += HandlerOnUpdateStarted;
            _noOfFailedDevices = 0;
        }
        #endregion

        #region Internal API
        /// <summary>
        /// Initializes the progress view.
        /// </summary>
        internal void InitializeProgressView()
        {
            CheckDisposedStatus();
            // With no update parts this throws InvalidOperationException from First(), and no rows
            // are built.
            BuildPartProgressControls();

            _selectedDevices.Clear();
            _selectedDevices.AddRange(_handler.ViewModel.Devices.Where(x => x.Selected));
            UpdateActionDescriptionLabel();
        }

        /// <summary>
        /// Sets the progress.
        /// </summary>
        /// <param name="value">The value.</param>
        internal void SetProgress(int value)
        {
            CheckDisposedStatus();

            // Goes through the same ExecuteAction path as the event handlers.
            Utility.Threading.ExecuteAction(() => barOverallProgress.Value = value, this);
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Detaching stops the handler from calling into, and holding on to, a disposed
            // control.
            _handler.ProgressChanged -= HandlerOnProgressChanged;
            _handler.UpdateStarted -= HandlerOnUpdateStarted;
            base.Dispose(disposing);
        }
        #endregion

        #region Private methods

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void BuildPartProgressControls()
        {
            _partControls.Clear();

            // Build part progress controls.
            foreach (var updatePart in _handler.ViewModel.UpdateParts)
            {
                // If setting up or adding the row throws, it is disposed before the rethrow, while
                // rows added earlier stay in place.
                var control = new PartProgressControl();
                try
                {
                    control.PartName = updatePart.Value;
                    control.Width = flpProgressItems.Width;
                    _partControls.Add(updatePart.Key, control);
                    flpProgressItems.Controls.Add(control);
                    control.Dock = DockStyle.Top;
                }
                catch (Exception)
                {
                    control.Dispose();

                    throw;
                }
            }

            // Set current control id to the first of the updates.
            _currentPartControlId = _partControls.First().Key;
        }

        /// <summary>
        /// Runs at every UpdateStarted, so a retry starts with no highlighted, finished or
        /// rescheduled row.
        /// </summary>
        private void ResetPartControls()
        {
            // Set each part control to default value.
            foreach (var control in _partControls.Values)
            {
                control.Finished = false;
                control.Selected = false;
                control.PartProgress = string.Empty;
            }
        }

        private void DisplayProgress(int partId, HandlerState partState, int stateProgress)
        {
            // When the part changes, the old row is closed before the new one is highlighted; the
            // result label is refreshed on every event.
            if (_currentPartControlId != partId)
            {
                // A stored id that has no row skips the closing step, so an unknown id cannot
                // raise a KeyNotFoundException here.
                if (_partControls.ContainsKey(_currentPartControlId))
                {
                    UpdateControlForPreviousPart(_currentPartControlId);
                }
                _currentPartControlId = partId;
            }

            UpdateCurrentPartControl(_currentPartControlId, partState, stateProgress);

            UpdateFinishedDevices();
        }

        private void UpdateControlForPreviousPart(int partId)
        {
            var control = _partControls[partId];
            control.Selected = false;

            // Calculate rescheduled.
            var failedDevices = _selectedDevices.Count(x => x.DeviceFailed);
            // Example: 1 failed device at the last switch and 3 now gives 2 rescheduled, and the
            // stored count becomes 3.
            var rescheduled = failedDevices - _noOfFailedDevices;
            _noOfFailedDevices = failedDevices;

            // Check for rescheduled devices.
            if (rescheduled > 0)
            {
                control.PartProgress = string.Format(ProgressStrings.RescheduledString, rescheduled);
            }
            else
            {
                // A row is marked finished only when no new failures appeared while its part ran.
                control.Finished = true;
            }
        }

        private void UpdateCurrentPartControl(int partId, HandlerState partState, int stateProgress)
        {
            PartProgressControl control;
            // Ids the panel has no line for and UnknownState updates are ignored, so the row keeps
            // its last shown text and its selection.
            if (_partControls.TryGetValue(partId, out control) && partState != HandlerState.UnknownState)
            {
                control.Selected = true;
                // The row shows the state text together with the progress number given for that
                // state.
                control.PartProgress = string.Format(ProgressStrings.ProgressString, GetHandlerStateString(partState), stateProgress);
            }
        }

        private void UpdateFinishedDevices()
        {
            // Example: 3 of 5 selected devices in Success gives the arguments 3 and 5.
            lblResult.Text = string.Format(ProgressStrings.DevicesSuccessfullyUpdatedString, _selectedDevices.Count(x => x.UpdateState == UpdateProcessState.Success), _selectedDevices.Count);
        }

        private void UpdateActionDescriptionLabel()
        {
            // Every device not in Success counts as remaining; the attempt number is added only
            // when ShowAttempt returns true.
            lblActionDescription.Text = _handler.ShowAttempt()
                ? string.Format(ProgressStrings.UpdatingString, _selectedDevices.Count(x => x.UpdateState != UpdateProcessState.Success), _handler.UpdateExecutionTryCount)
                : string.Format(ProgressStrings.UpdatingStringWithoutAttempt, _selectedDevices.Count(x => x.UpdateState != UpdateProcessState.Success));
        }
        #endregion

        #region Eventhandling
        private void HandlerOnProgressChanged(object sender, ProgressDetailsEventArgs args)
        {
            Utility.Threading.ExecuteAction(() => DisplayProgress(args.CurrentUpdatePartId, args.CurrentPartState, args.StateProgress), this);
        }

        private void HandlerOnUpdateStarted(object sender, EventArgs eventArgs)
        {
            Utility.Threading.ExecuteAction(UpdateActionDescriptionLabel, this);
            Utility.Threading.ExecuteAction(ResetPartControls, this);

            // This assignment runs directly on the thread that raised the event rather than
            // through ExecuteAction, and it restarts tracking at the first part.
            _currentPartControlId = _partControls.First().Key;
        }
        #endregion

        #region State texts
        private string GetHandlerStateString(HandlerState state)
        {
            switch (state)
            {
                case HandlerState.UnknownState:
                    return ProgressStrings.UnknownState;
                case HandlerState.ReInitializeState:
                    return ProgressStrings.RestartingState;
                case HandlerState.VerifyReinitializeState:
                    return ProgressStrings.VerifyRestartState;
                case HandlerState.WritePagesState:
                    return ProgressStrings.WritePagesState;
                case HandlerState.VerifyPagesState:
                    return ProgressStrings.VerifyPagesState;
                case HandlerState.VerifyVersionState:
                    return ProgressStrings.VerifyVersionState;
                case HandlerState.FinishedState:
                    return ProgressStrings.FinishedState;
                case HandlerState.TransferFile:
                    return ProgressStrings.TransferFile;
                case HandlerState.TransferPackets:
                    return ProgressStrings.TransferPackets;
                case HandlerState.VerifyPackets:
                    return ProgressStrings.VerifyPackets;
                case HandlerState.SwitchImage:
                    return ProgressStrings.SwitchToNewImage;
                // Any state not listed falls back to the unknown-state text.
                default:
                    return ProgressStrings.UnknownState;
            }
        }
        #endregion
    }
}
