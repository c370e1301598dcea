/*
 * A Windows Forms panel that shows software update progress for the selected devices: one row per
 * update part, an overall bar, an action line and a count of finished devices. The constructor
 * subscribes to the executor's ProgressChanged and UpdateStarted events, and Dispose unsubscribes
 * from them. InitializeProgressView must run before progress arrives, because it builds the part
 * rows and takes the snapshot of selected devices that the handlers count. When an incoming part
 * id differs from the current one, the previous row is marked finished or shows how many devices
 * were rescheduled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LordeMex;
using SoftwareUpdateInterface;
using Utility;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    internal class UpdateProgressControl : UserControl
    {
        private readonly ISoftwareUpdateExecutor _executor;

        private readonly List<IUpdateDevice> _selectedDevices = new List<IUpdateDevice>();

        /// <summary>
        /// Part rows keyed by update part id from ViewModel.UpdateParts, rebuilt by each
        /// InitializeProgressView.
        /// </summary>
        private readonly Dictionary<int, PartProgressControl> _partControls = new Dictionary<int, PartProgressControl>();

        /// <summary>
        /// Id of the part row being highlighted; an incoming id that differs from it marks a switch
        /// to another part.
        /// </summary>
        private int _currentPartControlId;

        /// <summary>
        /// Failed-device count recorded at the last part switch; it is not reset by UpdateStarted,
        /// so later switches count only newly failed devices.
        /// </summary>
        private int _noOfFailedDevices;

        private ZentevikGroupBox grpUpdateProgress;
        private ZentevikProgressBar barOverallProgress;
        private TableLayoutPanel tlpBaseLayout;
        private ZentevikLabel lblOverallProgress;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblActionDescription;
        private FlowLayoutPanel flpProgressItems;
        private ZentevikLabel lblResult;

        internal UpdateProgressControl(ISoftwareUpdateExecutor executor)
        {
            InitializeComponent();
            _executor = executor;
            _executor.ProgressChanged += ExecutorOnProgressChanged;
            _executor.UpdateStarted += ExecutorOnUpdateStarted;
            _noOfFailedDevices = 0;
        }

        /// <summary>
        /// Throws InvalidOperationException when the view model has no update parts, since
        /// BuildPartProgressControls calls First() on the empty dictionary.
        /// </summary>
        internal void InitializeProgressView()
        {
            CheckDisposedStatus();
            BuildPartProgressControls();
            // The selection is snapshotted here, so selection changes made afterwards are not
            // counted until this runs again.
            _selectedDevices.Clear();
            _selectedDevices.AddRange(_executor.ViewModel.Devices.Where(x => (x.Selected)));
            UpdateActionDescriptionLabel();
        }

        /// <summary>
        /// Throws ObjectDisposedException on a disposed control; the bar is then set through
        /// Threading.ExecuteAction.
        /// </summary>
        internal void SetProgress(int value)
        {
            CheckDisposedStatus();
            Threading.ExecuteAction(() => barOverallProgress.Value = value, this);
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing first keeps the executor from calling handlers on this control after
            // base disposal.
            _executor.ProgressChanged -= ExecutorOnProgressChanged;
            _executor.UpdateStarted -= ExecutorOnUpdateStarted;
            base.Dispose(disposing);
        }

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

            foreach (KeyValuePair<int, string> updatePart in _executor.ViewModel.UpdateParts)
            {
                var partControl = new PartProgressControl();
                // A row that throws before being tracked is disposed, then the exception is
                // rethrown; rows built earlier in the loop stay in place.
                try
                {
                    partControl.PartName = updatePart.Value;
                    partControl.Width = flpProgressItems.Width;
                    _partControls.Add(updatePart.Key, partControl);
                    flpProgressItems.Controls.Add(partControl);
                    partControl.Dock = DockStyle.Top;
                }
                catch (Exception)
                {
                    partControl.Dispose();
                    throw;
                }
            }

            // The current part starts as the first key in dictionary enumeration.
            _currentPartControlId = _partControls.First().Key;
        }

        private void ResetPartControls()
        {
            foreach (PartProgressControl partControl in _partControls.Values)
            {
                partControl.Finished = false;
                partControl.Selected = false;
                partControl.PartProgress = string.Empty;
            }
        }

        private void DisplayProgress(int partId, HandlerState partState, int stateProgress)
        {
            if (_currentPartControlId != partId)
            {
                // Skips closing out when the current id is not a known row, such as an id from a
                // part outside the dictionary.
                if (_partControls.ContainsKey(_currentPartControlId))
                {
                    UpdateControlForPreviousPart(_currentPartControlId);
                }
                _currentPartControlId = partId;
            }

            // The result count is refreshed on every event, including events for unknown ids or
            // the Unknown state.
            UpdateCurrentPartControl(_currentPartControlId, partState, stateProgress);
            UpdateFinishedDevices();
        }

        private void UpdateControlForPreviousPart(int partId)
        {
            var currentPartControl = _partControls[partId];
            currentPartControl.Selected = false;
            var failedDevices = _selectedDevices.Count(x => x.DeviceFailed);
            // For example, with 1 failed device at the last switch and 3 now, repetetions is 2 and
            // the row shows the rescheduled text with 2. A zero or negative difference marks the
            // row finished.
            var repetetions = failedDevices - _noOfFailedDevices;
            _noOfFailedDevices = failedDevices;

            if (repetetions > 0)
            {
                currentPartControl.PartProgress = string.Format(ProgressStrings.RescheduledString, repetetions);
            }
            else
            {
                currentPartControl.Finished = true;
            }
        }

        private void UpdateCurrentPartControl(int partId, HandlerState partState, int stateProgress)
        {
            PartProgressControl partControl;
            // An Unknown state or an unregistered id leaves every row unchanged.
            if (_partControls.TryGetValue(partId, out partControl) && partState != HandlerState.Unknown)
            {
                partControl.Selected = true;
                partControl.PartProgress = string.Format(ProgressStrings.ProgressString, GetHandlerStateString(partState), stateProgress);
            }
        }

        private void UpdateFinishedDevices()
        {
            // For example, with 3 of 5 selected devices in Finished, the text is formatted with 3
            // and 5.
            lblResult.Text = string.Format(ProgressStrings.DevicesSuccessfullyUpdatedString, _selectedDevices.Count(x => x.UpdateState == UpdateProcessState.Finished), _selectedDevices.Count);
        }

        private void UpdateActionDescriptionLabel()
        {
            // Remaining devices are those not yet in Finished; the attempt number is shown only
            // when the executor asks for it.
            lblActionDescription.Text = _executor.ShowAttempt() ? string.Format(ProgressStrings.UpdatingString, _selectedDevices.Count(x => x.UpdateState != UpdateProcessState.Finished), _executor.UpdateExecutionTryCount) : string.Format(ProgressStrings.UpdatingStringWithoutAttempt, _selectedDevices.Count(x => x.UpdateState != UpdateProcessState.Finished));
        }

        private void ExecutorOnProgressChanged(object sender, ProgressDetailsEventArgs args)
        {
            // The event arguments are captured by the lambda and applied through
            // Threading.ExecuteAction with this control.
            Threading.ExecuteAction(() => DisplayProgress(args.CurrentUpdatePartId, args.CurrentPartState, args.StateProgress), this);
        }

        private void ExecutorOnUpdateStarted(object sender, EventArgs eventArgs)
        {
            // Reset all controls
            Threading.ExecuteAction(UpdateActionDescriptionLabel, this);
            Threading.ExecuteAction(ResetPartControls, this);
            // Returning to the first part means the first event of a new attempt is not treated as
            // a switch away from the last part of the previous attempt.
            _currentPartControlId = _partControls.First().Key;
        }

        /// <summary>
        /// Unknown and any unlisted state share the same text.
        /// </summary>
        private string GetHandlerStateString(HandlerState state)
        {
            switch (state)
            {
                case HandlerState.Unknown:
                    return ProgressStrings.UnknownState;
                case HandlerState.RestartingApp:
                    return ProgressStrings.RestartingState;
                case HandlerState.VerifyRestartApp:
                    return ProgressStrings.VerifyRestartState;
                case HandlerState.WritingPagesBlock:
                    return ProgressStrings.WritePagesState;
                case HandlerState.VerifyPagesBlock:
                    return ProgressStrings.VerifyPagesState;
                case HandlerState.VerifyingVersion:
                    return ProgressStrings.VerifyVersionState;
                case HandlerState.Finished:
                    return ProgressStrings.FinishedState;
                case HandlerState.TransferingFile:
                    return ProgressStrings.TransferFile;
                case HandlerState.TransferingPackets:
                    return ProgressStrings.TransferPackets;
                case HandlerState.VerifyingPackets:
                    return ProgressStrings.VerifyPackets;
                case HandlerState.SwitchingToNewImage:
                    return ProgressStrings.SwitchToNewImage;
                default:
                    return ProgressStrings.UnknownState;
            }
        }

        /// <summary>
        /// Builds the layout: the overall bar spans three columns, and the part rows fill the
        /// middle column. The label texts set here are overwritten at runtime by
        /// UpdateActionDescriptionLabel and UpdateFinishedDevices.
        /// </summary>
        private void InitializeComponent()
        {
            grpUpdateProgress = new ZentevikGroupBox();
            tlpBaseLayout = new TableLayoutPanel();
            barOverallProgress = new ZentevikProgressBar();
            lblOverallProgress = new ZentevikLabel();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblActionDescription = new ZentevikLabel();
            flpProgressItems = new FlowLayoutPanel();
            lblResult = new ZentevikLabel();
            grpUpdateProgress.SuspendLayout();
            tlpBaseLayout.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // grpUpdateProgress
            //
            grpUpdateProgress.Controls.Add(tlpBaseLayout);
            grpUpdateProgress.Dock = DockStyle.Fill;
            grpUpdateProgress.Font = new Font("Verdana", 8F, FontStyle.Bold);
            grpUpdateProgress.Location = new Point(0, 0);
            grpUpdateProgress.Name = "grpUpdateProgress";
            grpUpdateProgress.Size = new Size(729, 395);
            grpUpdateProgress.TabIndex = 0;
            grpUpdateProgress.TabStop = false;
            grpUpdateProgress.Text = "Update progress";
            grpUpdateProgress.WidgetStatus = BorderStatus.Normal;
            //
            // tlpBaseLayout
            //
            tlpBaseLayout.ColumnCount = 5;
            tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 421F));
            tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 141F));
            tlpBaseLayout.Controls.Add(barOverallProgress, 1, 1);
            tlpBaseLayout.Controls.Add(lblOverallProgress, 0, 1);
            tlpBaseLayout.Controls.Add(tableLayoutPanel1, 2, 2);
            tlpBaseLayout.Controls.Add(lblResult, 2, 3);
            tlpBaseLayout.Dock = DockStyle.Fill;
            tlpBaseLayout.Location = new Point(3, 16);
            tlpBaseLayout.Name = "tlpBaseLayout";
            tlpBaseLayout.RowCount = 4;
            tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 42F));
            tlpBaseLayout.Size = new Size(723, 376);
            tlpBaseLayout.TabIndex = 2;
            //
            // barOverallProgress
            //
            barOverallProgress.BackColor = Color.FromArgb(234, 236, 255);
            tlpBaseLayout.SetColumnSpan(barOverallProgress, 3);
            barOverallProgress.Cursor = Cursors.Default;
            barOverallProgress.Dock = DockStyle.Fill;
            barOverallProgress.Font = new Font("Verdana", 12F, FontStyle.Bold);
            barOverallProgress.Location = new Point(143, 23);
            barOverallProgress.Name = "barOverallProgress";
            barOverallProgress.Size = new Size(435, 21);
            barOverallProgress.Style = ProgressBarStyle.Continuous;
            barOverallProgress.TabIndex = 1;
            barOverallProgress.TabStop = false;
            //
            // lblOverallProgress
            //
            lblOverallProgress.AutoSize = true;
            lblOverallProgress.BackColor = Color.FromArgb(255, 255, 255);
            lblOverallProgress.Dock = DockStyle.Fill;
            lblOverallProgress.Font = new Font("Verdana", 8F);
            lblOverallProgress.ForeColor = Color.FromArgb(75, 75, 75);
            lblOverallProgress.Location = new Point(3, 20);
            lblOverallProgress.Name = "lblOverallProgress";
            lblOverallProgress.Size = new Size(134, 27);
            lblOverallProgress.TabIndex = 2;
            lblOverallProgress.Text = "Overall progress:";
            lblOverallProgress.TextAlign = ContentAlignment.MiddleLeft;
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lblActionDescription, 0, 1);
            tableLayoutPanel1.Controls.Add(flpProgressItems, 0, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(153, 50);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(415, 281);
            tableLayoutPanel1.TabIndex = 3;
            //
            // lblActionDescription
            //
            lblActionDescription.AutoSize = true;
            lblActionDescription.BackColor = Color.FromArgb(255, 255, 255);
            lblActionDescription.Dock = DockStyle.Fill;
            lblActionDescription.Font = new Font("Verdana", 8F);
            lblActionDescription.ForeColor = Color.FromArgb(75, 75, 75);
            lblActionDescription.Location = new Point(3, 45);
            lblActionDescription.Name = "lblActionDescription";
            lblActionDescription.Size = new Size(409, 27);
            lblActionDescription.TabIndex = 0;
            lblActionDescription.Text = "Updating remaining 5 device(s) (Attempt 2)";
            lblActionDescription.TextAlign = ContentAlignment.MiddleLeft;
            //
            // flpProgressItems
            //
            flpProgressItems.Dock = DockStyle.Fill;
            flpProgressItems.Location = new Point(3, 75);
            flpProgressItems.Name = "flpProgressItems";
            flpProgressItems.Size = new Size(409, 203);
            flpProgressItems.TabIndex = 1;
            //
            // lblResult
            //
            lblResult.AutoSize = true;
            lblResult.BackColor = Color.FromArgb(255, 255, 255);
            tlpBaseLayout.SetColumnSpan(lblResult, 3);
            lblResult.Dock = DockStyle.Right;
            lblResult.Font = new Font("Verdana", 8F);
            lblResult.ForeColor = Color.FromArgb(75, 75, 75);
            lblResult.Location = new Point(527, 334);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(193, 42);
            lblResult.TabIndex = 4;
            lblResult.Text = "0 device(s) successfully updated";
            lblResult.TextAlign = ContentAlignment.MiddleLeft;
            //
            // UpdateProgressControl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpUpdateProgress);
            Name = "UpdateProgressControl";
            Size = new Size(729, 395);
            grpUpdateProgress.ResumeLayout(false);
            tlpBaseLayout.ResumeLayout(false);
            tlpBaseLayout.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
