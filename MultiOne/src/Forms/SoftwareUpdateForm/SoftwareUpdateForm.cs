/*
 * Runs a wizard that walks the user from choosing an update file, through optional update settings
 * and device selection, to running a software update and showing its result. A single
 * ISoftwareUpdateExecutor, built from the root of the current communication network layout, is
 * shared by every stage control and raises the events that drive button states and the jump to the
 * finished stage. Each move sets _currentWizardStage first and then calls InitViewForStage,
 * InitButtonsForStage and InitButtonEnabledState in that order, since all three read the stage.
 * One CancellationTokenSource is recreated on entering device selection and cancelled on Back,
 * close or confirmed abort.
 */
namespace MultiOne.Forms.SoftwareUpdateForm
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using CommLayer;
    using DeviceLayerInterface;
    using global::SoftwareUpdate;
    using LordeMex;
    using static LordeMex.ColorScheme;
    using Properties;
    using SoftwareUpdateInterface;
    using Utility;

    internal class SoftwareUpdateForm : Form
    {
        private readonly IDeviceLayer _devLayer;
        /// <summary>
        /// Measures one update run; it is reset and started just before the executor's Update call
        /// and stopped in the UpdateFinished handler, so the finished view reports only that
        /// interval.
        /// </summary>
        private readonly Stopwatch _updateTimer = new Stopwatch();
        private readonly PreferencesManager _preferencesManager;

        /// <summary>
        /// Shared by all stage controls built in BuildControls; if the factory returns null, no
        /// executor events are subscribed.
        /// </summary>
        private ISoftwareUpdateExecutor _softwareUpdateExecutor;

        /// <summary>
        /// Drives which control sits in the middle row and how the three buttons are labelled,
        /// shown and enabled.
        /// </summary>
        private WizardStage _currentWizardStage;
        private SelectedFileControl _selectedFileControl;
        private FileDetailsControl _fileDetailsControl;
        private SelectedDevicesControl _selectedDevicesControl;
        private UpdateProgressControl _updateProgressControl;
        private UpdateFinishedControl _finishedControl;
        private UpdateSettingsControl _updateSettingsControl;

        /// <summary>
        /// Owned by this form and replaced by CreateCancellationToken, which disposes the previous
        /// source; _cancellationToken always caches the token of the current source.
        /// </summary>
        private CancellationTokenSource _cancellationSource;
        private CancellationToken _cancellationToken;

        /// <summary>
        /// Three-row grid: the selected-file control in row 0, the current stage control in row 1,
        /// and the buttons in row 2.
        /// </summary>
        private TableLayoutPanel tlpInformation;
        private ZentevikButton btnRight;
        private ZentevikButton btnMiddle;
        private ZentevikButton btnLeft;

        /// <summary>
        /// The executor must exist before BuildControls, because every stage control receives it in
        /// its constructor; the stage is set before the three Init calls because each of them reads
        /// it.
        /// </summary>
        internal SoftwareUpdateForm(IDeviceLayer deviceLayer, ICommunicationManager commManager, PreferencesManager preferences)
        {
            this._devLayer = deviceLayer;
            this.InitializeComponent();
            this.BackColor = GeneralColors.BackgroundColor2;
            this._preferencesManager = preferences;

            var rootNode = commManager.GetNetworkLayout(commManager.CurrentCommType).Root;
            this.BuildUpdateHandler(rootNode);

            this.BuildControls();

            this._currentWizardStage = WizardStage.SelectFile;

            this.InitViewForStage();
            this.InitButtonsForStage();
            this.InitButtonEnabledState();
        }

        /// <summary>
        /// Sealed so that setting BackColor in the constructor cannot dispatch to an override in a
        /// derived class; both accessors only pass through to the base.
        /// </summary>
        public sealed override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// The token is created before the executor exists, so CreateCancellationToken skips
        /// SetCancellationToken here and the token is passed to the factory instead.
        /// </summary>
        private void BuildUpdateHandler(NetworkLayout.NetworkNode rootNode)
        {
            this.CreateCancellationToken();

            this._softwareUpdateExecutor = SoftwareUpdateFactory.CreateSoftwareUpdateExecutor(this._cancellationToken, rootNode);

            if (this._softwareUpdateExecutor != null)
            {
                this._softwareUpdateExecutor.UpdateFinished += this.SoftwareUpdateExecutorOnUpdateFinished;
                this._softwareUpdateExecutor.ViewModel.ViewModelChanged += this.ViewModelOnViewModelChanged;
                this._softwareUpdateExecutor.ViewModel.DeviceSelectionChanged += this.ViewModelOnDeviceSelectionChanged;
            }
        }

        /// <summary>
        /// Only the selected-file control is placed now, permanently in row 0; the others are
        /// swapped into row 1 by ShowControl as stages change, so each is built once and reused on
        /// later visits.
        /// </summary>
        private void BuildControls()
        {
            this._selectedFileControl = new SelectedFileControl(this._softwareUpdateExecutor) { Dock = DockStyle.Fill };
            this.tlpInformation.Controls.Add(this._selectedFileControl, 0, 0);
            this.tlpInformation.SetColumnSpan(this._selectedFileControl, 4);

            this._fileDetailsControl = new FileDetailsControl(this._softwareUpdateExecutor);

            this._selectedDevicesControl = new SelectedDevicesControl(this._devLayer, this._softwareUpdateExecutor);

            this._updateProgressControl = new UpdateProgressControl(this._softwareUpdateExecutor);

            this._updateSettingsControl = new UpdateSettingsControl(this._devLayer, this._softwareUpdateExecutor);

            this._finishedControl = new UpdateFinishedControl(this._softwareUpdateExecutor);
        }

        /// <summary>
        /// The browse button in the file control is shown only while the stage is SelectFile, so
        /// the file cannot be changed from any later stage.
        /// </summary>
        private void InitViewForStage()
        {
            this._selectedFileControl.BrowseButtonVisible = this._currentWizardStage == WizardStage.SelectFile;

            switch (this._currentWizardStage)
            {
                case WizardStage.None:
                    break;

                case WizardStage.SelectFile:
                    this.InitSelectFileView();
                    break;

                case WizardStage.SelectDevices:
                    // Current cancellation token is invalidated when currentWizardStage returns to this view
                    this.CreateCancellationToken();
                    this.InitSelectDevicesView();
                    break;

                case WizardStage.UpdateSettings:
                    this.InitUpdateSettingsView();
                    break;

                case WizardStage.Updating:
                    this.InitUpdateView();
                    break;

                case WizardStage.Finished:
                    this.InitFinishedView();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The right button is disabled by HandleAbort and is only re-enabled here on reaching
        /// Finished.
        /// </summary>
        private void InitButtonsForStage()
        {
            if (this._currentWizardStage == WizardStage.Finished)
            {
                this.btnRight.Text = SoftwareUpdateFormStrings.ButtonTextClose;
                this.btnRight.Enabled = true;
            }
            else
            {
                this.btnRight.Text = (this._currentWizardStage == WizardStage.Updating) ? SoftwareUpdateFormStrings.ButtonTextAbort : SoftwareUpdateFormStrings.ButtonTextCancel;
            }

            this.btnLeft.Visible = this._currentWizardStage == WizardStage.SelectDevices || this._currentWizardStage == WizardStage.UpdateSettings;
            this.btnLeft.Text = SoftwareUpdateFormStrings.ButtonTextBack;

            this.btnMiddle.Text = (this._currentWizardStage == WizardStage.SelectDevices) ?
                SoftwareUpdateFormStrings.ButtonTextStartUpdate : SoftwareUpdateFormStrings.ButtonTextNext;

            // The expression reduces to stage being SelectFile, SelectDevices or UpdateSettings,
            // so the middle button is hidden during Updating and Finished.
            this.btnMiddle.Visible = !(this._currentWizardStage != WizardStage.SelectFile && this._currentWizardStage != WizardStage.SelectDevices) || this._currentWizardStage == WizardStage.UpdateSettings;
        }

        /// <summary>
        /// Does nothing in the Updating and Finished stages, because neither branch matches them.
        /// </summary>
        private void InitButtonEnabledState()
        {
            if (this._currentWizardStage == WizardStage.SelectFile || this._currentWizardStage == WizardStage.UpdateSettings)
            {
                this.btnMiddle.Enabled = this._softwareUpdateExecutor.ViewModel.UpdateValid;
                this.btnMiddle.ImageNormal = null;
            }

            if (this._currentWizardStage == WizardStage.SelectDevices)
            {
                // All returns true on an empty device list and Any returns false, so with no
                // devices Back is enabled and Start Update is disabled; while any device is still
                // initializing, Back is disabled.
                if (this._softwareUpdateExecutor.ViewModel.Devices.All(x => x.Initialized))
                {
                    this.btnMiddle.Enabled = this._softwareUpdateExecutor.ViewModel.Devices.Any(x => x.Selected);
                    this.btnLeft.Enabled = true;
                }
                else
                {
                    this.btnLeft.Enabled = false;
                }

                // Shows a warning icon on Start Update as soon as any selected device needs the
                // forced procedure; Refresh repaints the button so the icon change appears at
                // once.
                if (this._softwareUpdateExecutor.ViewModel.Devices.Any(x => x.SupportedState.Equals(UpdateSupportedState.DeviceRequiresForcedProcedure) && x.Selected))
                {
                    this.btnMiddle.ImageNormal = Resources.warning_icon;
                    this.btnMiddle.Refresh();
                }
                else
                {
                    this.btnMiddle.ImageNormal = null;
                    this.btnMiddle.Refresh();
                }
            }
        }

        private void UpdateTitleBar(string stageTitle)
        {
            string title = string.Format(SoftwareUpdateFormStrings.FormTitleText, stageTitle);
            // Routed through Threading.ExecuteAction with this form because UpdateTitleBar is also
            // reached from the UpdateFinished handler.
            Threading.ExecuteAction(() => this.Text = title, this);
        }

        /// <summary>
        /// Row 1 holds at most one stage control: whatever currently sits at column 0 of that row
        /// is removed and the new control takes its place, spanning all four columns.
        /// </summary>
        private void ShowControl(Control controlToShow, DockStyle dockStyle = DockStyle.Fill)
        {
            controlToShow.Dock = dockStyle;
            this.tlpInformation.SetColumnSpan(controlToShow, 4);

            var control = this.tlpInformation.GetControlFromPosition(0, 1);
            this.tlpInformation.Controls.Remove(control);
            this.tlpInformation.Controls.Add(controlToShow, 0, 1);
        }

        /// <summary>
        /// The forward path is SelectFile, then UpdateSettings only when ShowAccessLevelForm
        /// returns true, then SelectDevices, Updating and Finished; asking past Finished throws.
        /// </summary>
        private WizardStage GetNextWizardStage()
        {
            switch (this._currentWizardStage)
            {
                case WizardStage.None:
                    return WizardStage.SelectFile;

                case WizardStage.SelectFile:

                    return this._softwareUpdateExecutor.ShowAccessLevelForm() ? WizardStage.UpdateSettings : WizardStage.SelectDevices;

                case WizardStage.SelectDevices:
                    return WizardStage.Updating;

                case WizardStage.UpdateSettings:
                    return WizardStage.SelectDevices;

                case WizardStage.Updating:
                    return WizardStage.Finished;

                case WizardStage.Finished:
                    throw new ArgumentException("No next stage defined");

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void InitSelectFileView()
        {
            this.UpdateTitleBar(SoftwareUpdateFormStrings.FormTitleSelectFile);
            this.ShowControl(this._fileDetailsControl, DockStyle.Top);
        }

        private void InitSelectDevicesView()
        {
            this.UpdateTitleBar(SoftwareUpdateFormStrings.FormTitleSelectDevices);
            this._selectedDevicesControl.CheckAvailableDevices();
            this.ShowControl(this._selectedDevicesControl);
        }

        private void InitUpdateSettingsView()
        {
            this.UpdateTitleBar(SoftwareUpdateFormStrings.FormTitleUpdateSettings);
            this._updateSettingsControl.CheckIfPasswordShouldBeEnabled();
            this._updateSettingsControl.UpdatePasswordEnabledState();
            this.ShowControl(this._updateSettingsControl);
        }

        private void InitUpdateView()
        {
            this.UpdateTitleBar(SoftwareUpdateFormStrings.FormTitleUpdating);
            // The progress view is reset before the timer starts and before Update is called, so
            // progress reports cannot reach a view that has not been initialized.
            this._updateProgressControl.InitializeProgressView();

            this.ShowControl(this._updateProgressControl);

            this._updateTimer.Reset();
            this._updateTimer.Start();

            // Progress<int> captures the synchronization context of the thread that constructs it;
            // because this runs from a button handler, SetProgress callbacks are posted back to
            // that context.
            this._softwareUpdateExecutor.Update(this._cancellationToken, new Progress<int>(this._updateProgressControl.SetProgress));
        }

        private void InitFinishedView()
        {
            this.UpdateTitleBar(SoftwareUpdateFormStrings.FormTitleUpdateFinished);
            this._finishedControl.UpdateResult();
            var elapsed = this._updateTimer.Elapsed;
            // Uses the TimeSpan components, so for example 75.5 seconds is shown as 0 hours, 1
            // minute, 15 seconds and 500 milliseconds; the Hours component leaves out whole days.
            this._finishedControl.UpdateTime = string.Format(SoftwareUpdateFormStrings.UpdateFinishedTime, elapsed.Hours, elapsed.Minutes, elapsed.Seconds, elapsed.Milliseconds);
            this.ShowControl(this._finishedControl);
        }

        /// <summary>
        /// Mirrors GetNextWizardStage: from SelectDevices it returns to UpdateSettings only when
        /// ShowAccessLevelForm returns true, otherwise to SelectFile.
        /// </summary>
        private WizardStage GetPreviousWizardStage()
        {
            switch (this._currentWizardStage)
            {
                case WizardStage.None:
                case WizardStage.SelectFile:
                    {
                        throw new ArgumentException("No stage before current stage");
                    }

                case WizardStage.UpdateSettings:
                    {
                        return WizardStage.SelectFile;
                    }

                case WizardStage.SelectDevices:
                    {
                        return this._softwareUpdateExecutor.ShowAccessLevelForm() ? WizardStage.UpdateSettings : WizardStage.SelectFile;
                    }

                case WizardStage.Updating:
                    {
                        return WizardStage.SelectDevices;
                    }

                case WizardStage.Finished:
                    {
                        return WizardStage.Updating;
                    }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// On Yes the right button shows the aborting text and stays disabled until the Finished
        /// stage; cancelling the source leaves it to the executor to stop and raise UpdateFinished.
        /// </summary>
        private void HandleAbort()
        {
            var dialogResult = ZentevikMessageBox.Show(
                this,
                SoftwareUpdateFormStrings.AbortUpdateText,
                SoftwareUpdateFormStrings.AbortUpdateDialogTitle,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);

            if (dialogResult == DialogResult.Yes)
            {
                this.btnRight.Text = SoftwareUpdateFormStrings.ButtonTextAborting;
                this.btnRight.Enabled = false;
                this._cancellationSource.Cancel();
            }
        }

        /// <summary>
        /// Closing is refused only while the executor reports an update in progress; in every other
        /// stage the form may close.
        /// </summary>
        private bool CloseAllowed()
        {
            return !this._softwareUpdateExecutor.IsUpdating;
        }

        private void BtnRightClick(object sender, EventArgs e)
        {
            if (this.CloseAllowed())
            {
                // The close notice appears only when at least one selected device reached the
                // Finished update state and the user has not turned it off; the checkbox result is
                // saved, and ticking it sets the preference to false.
                if (this._currentWizardStage == WizardStage.Finished && this._softwareUpdateExecutor.ViewModel.Devices.Any(x => x.UpdateState.Equals(UpdateProcessState.Finished) && x.Selected) && this._preferencesManager.Preferences.ShowFirmwareUpdateCloseInformation)
                {
                    bool doNotShow = false;
                    ZentevikMessageBox.Show(
                        this,
                        SoftwareUpdateFormStrings.CloseUpdateText,
                        SoftwareUpdateFormStrings.CloseUpdateDialogTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        true,
                        out doNotShow);
                    this._preferencesManager.Preferences.ShowFirmwareUpdateCloseInformation = !doNotShow;
                    this._preferencesManager.SavePreferences();
                }

                // Cancels any work still using the token before closing; for the ArtNet executor
                // the ArtNet communication handler is also told to abort.
                this._cancellationSource.Cancel();

                if (this._softwareUpdateExecutor is SoftwareUpdateArtNetExecutor)
                {
                    var commType = CommunicationManager.Instance.GetCommunicationHandler(CommLayerInterface.CommType.ArtNet);
                    commType.AbortCommunication();
                }

                // Close raises FormClosing, which unsubscribes the executor events because
                // CloseAllowed is true on this path; the form is then disposed.
                this.Close();
                this.Dispose();
            }
            else
            {
                this.HandleAbort();
            }
        }

        private void BtnMiddleClick(object sender, EventArgs e)
        {
            switch (this._currentWizardStage)
            {
                case WizardStage.SelectDevices:
                     // Counts only selected devices that require the forced procedure; the count
                     // is put into the confirmation text, and any count above zero switches to the
                     // warning dialog.
                     var forcedDevicesCount = this._softwareUpdateExecutor.ViewModel.Devices.Count(x => x.SupportedState.Equals(UpdateSupportedState.DeviceRequiresForcedProcedure) && x.Selected);
                    DialogResult dialogResult;

                    if (forcedDevicesCount > 0)
                    {
                        dialogResult = ZentevikMessageBox.Show(
                            this,
                            string.Format(SoftwareUpdateFormStrings.StartForcedUpdateText, forcedDevicesCount),
                            SoftwareUpdateFormStrings.StartUpdateDialogTitle,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        dialogResult = ZentevikMessageBox.Show(
                            this,
                            SoftwareUpdateFormStrings.StartUpdateText,
                            SoftwareUpdateFormStrings.StartUpdateDialogTitle,
                            MessageBoxButtons.YesNo);
                    }

                    if (dialogResult == DialogResult.Yes)
                    {
                        // Advancing from SelectDevices enters Updating, whose view init starts the
                        // update, so the update runs only after the user confirms with Yes.
                        this.UpdateWizardStage();
                    }

                    break;

                case WizardStage.UpdateSettings:
                    // The settings stage does not advance until the settings control accepts its
                    // text fields.
                    if (this._updateSettingsControl.CheckTextFieldsValid())
                    {
                        this.UpdateWizardStage();
                    }

                    break;

                default:
                    {
                        this.UpdateWizardStage();
                    }

                    break;
            }
        }

        /// <summary>
        /// The order matters: the stage must change first, and the enabled-state pass runs last so
        /// it works on the labels and visibility just set for the new stage.
        /// </summary>
        private void UpdateWizardStage()
        {
            this._currentWizardStage = this.GetNextWizardStage();
            this.InitViewForStage();
            this.InitButtonsForStage();
            this.InitButtonEnabledState();
        }

        private void BtnLeftClick(object sender, EventArgs e)
        {
            // The stage moves back before cancellation, and the source is not replaced here; a new
            // token is only made on the next entry into SelectDevices.
            this._currentWizardStage = this.GetPreviousWizardStage();
            this._cancellationSource.Cancel();

            if (this._softwareUpdateExecutor is SoftwareUpdateArtNetExecutor)
            {
                var commType = CommunicationManager.Instance.GetCommunicationHandler(CommLayerInterface.CommType.ArtNet);
                commType.AbortCommunication();
            }

            this.InitViewForStage();
            this.InitButtonsForStage();
            this.InitButtonEnabledState();
        }

        /// <summary>
        /// Both view-model events are handled the same way: button enablement is recomputed through
        /// Threading.ExecuteAction with this form.
        /// </summary>
        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(this.InitButtonEnabledState, this);
        }

        private void ViewModelOnDeviceSelectionChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(this.InitButtonEnabledState, this);
        }

        /// <summary>
        /// The timer stops before any view work, so the reported time covers only the update;
        /// InitButtonEnabledState is not called because it does nothing in the Finished stage.
        /// </summary>
        private void SoftwareUpdateExecutorOnUpdateFinished(object sender, EventArgs eventArgs)
        {
            this._updateTimer.Stop();
            this._currentWizardStage = WizardStage.Finished;
            Threading.ExecuteAction(this.InitViewForStage, this);
            Threading.ExecuteAction(this.InitButtonsForStage, this);
        }

        /// <summary>
        /// While an update runs, the close is cancelled and the abort prompt is shown instead, so
        /// the form stays open; otherwise the three handlers added in BuildUpdateHandler are
        /// removed.
        /// </summary>
        private void SoftwareUpdateFormFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.CloseAllowed())
            {
                e.Cancel = true;
                this.HandleAbort();
                return;
            }

            this._softwareUpdateExecutor.UpdateFinished -= this.SoftwareUpdateExecutorOnUpdateFinished;
            this._softwareUpdateExecutor.ViewModel.ViewModelChanged -= this.ViewModelOnViewModelChanged;
            this._softwareUpdateExecutor.ViewModel.DeviceSelectionChanged -= this.ViewModelOnDeviceSelectionChanged;
        }

        /// <summary>
        /// Disposes the previous source before replacing it; the executor is given the new token
        /// only once it exists, so the first call from BuildUpdateHandler updates only the fields.
        /// </summary>
        private void CreateCancellationToken()
        {
            this._cancellationSource?.Dispose();
            this._cancellationSource = new CancellationTokenSource();
            this._cancellationToken = this._cancellationSource.Token;
            this._softwareUpdateExecutor?.SetCancellationToken(this._cancellationToken);
        }

        /// <summary>
        /// The first column stretches and the three fixed 86-pixel columns hold Back, Next and
        /// Close from left to right; the rows are an 80-pixel file header, a stretching stage area
        /// and a 32-pixel button bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpInformation = new TableLayoutPanel();
            this.btnRight = new ZentevikButton();
            this.btnMiddle = new ZentevikButton();
            this.btnLeft = new ZentevikButton();
            this.tlpInformation.SuspendLayout();
            this.SuspendLayout();

            // tlpInformation
            this.tlpInformation.ColumnCount = 4;
            this.tlpInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 86F));
            this.tlpInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 86F));
            this.tlpInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 86F));
            this.tlpInformation.Controls.Add(this.btnRight, 3, 2);
            this.tlpInformation.Controls.Add(this.btnMiddle, 2, 2);
            this.tlpInformation.Controls.Add(this.btnLeft, 1, 2);
            this.tlpInformation.Dock = DockStyle.Fill;
            this.tlpInformation.Location = new Point(5, 5);
            this.tlpInformation.Name = "tlpInformation";
            this.tlpInformation.RowCount = 3;
            this.tlpInformation.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            this.tlpInformation.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpInformation.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tlpInformation.Size = new Size(825, 555);
            this.tlpInformation.TabIndex = 1;

            // btnRight
            this.btnRight.BorderColor = Color.Transparent;
            this.btnRight.FocusRectangleEnabled = true;
            this.btnRight.Font = new Font("Verdana", 8F);
            this.btnRight.ImageBorderColor = Color.Chocolate;
            this.btnRight.ImageBorderEnabled = true;
            this.btnRight.ImageDropShadow = true;
            this.btnRight.ImageFocused = null;
            this.btnRight.ImageInactive = null;
            this.btnRight.ImageMouseOver = null;
            this.btnRight.ImageNormal = null;
            this.btnRight.ImagePressed = null;
            this.btnRight.InnerBorderColor = Color.LightGray;
            this.btnRight.InnerBorderColor_Focus = Color.LightBlue;
            this.btnRight.InnerBorderColor_MouseOver = Color.Gold;
            this.btnRight.Location = new Point(742, 526);
            this.btnRight.Name = "btnRight";
            this.btnRight.OffsetPressedContent = true;
            this.btnRight.Pressed = false;
            this.btnRight.Size = new Size(75, 23);
            this.btnRight.StretchImage = false;
            this.btnRight.TabIndex = 14;
            this.btnRight.Text = "Close";
            this.btnRight.TextDropShadow = false;
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += this.BtnRightClick;

            // btnMiddle
            this.btnMiddle.BorderColor = Color.Transparent;
            this.btnMiddle.FocusRectangleEnabled = true;
            this.btnMiddle.Font = new Font("Verdana", 8F);
            this.btnMiddle.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnMiddle.ImageBorderColor = Color.Chocolate;
            this.btnMiddle.ImageBorderEnabled = false;
            this.btnMiddle.ImageDropShadow = false;
            this.btnMiddle.ImageFocused = null;
            this.btnMiddle.ImageInactive = null;
            this.btnMiddle.ImageMouseOver = null;
            this.btnMiddle.ImageNormal = null;
            this.btnMiddle.ImagePressed = null;
            this.btnMiddle.InnerBorderColor = Color.LightGray;
            this.btnMiddle.InnerBorderColor_Focus = Color.LightBlue;
            this.btnMiddle.InnerBorderColor_MouseOver = Color.Gold;
            this.btnMiddle.Location = new Point(656, 526);
            this.btnMiddle.Name = "btnMiddle";
            this.btnMiddle.OffsetPressedContent = true;
            this.btnMiddle.Pressed = false;
            this.btnMiddle.Size = new Size(75, 23);
            this.btnMiddle.StretchImage = false;
            this.btnMiddle.TabIndex = 15;
            this.btnMiddle.Text = "Next >>";
            this.btnMiddle.TextDropShadow = false;
            this.btnMiddle.UseVisualStyleBackColor = true;
            this.btnMiddle.Click += this.BtnMiddleClick;

            // btnLeft
            this.btnLeft.BorderColor = Color.Transparent;
            this.btnLeft.FocusRectangleEnabled = true;
            this.btnLeft.Font = new Font("Verdana", 8F);
            this.btnLeft.ImageBorderColor = Color.Chocolate;
            this.btnLeft.ImageBorderEnabled = true;
            this.btnLeft.ImageDropShadow = true;
            this.btnLeft.ImageFocused = null;
            this.btnLeft.ImageInactive = null;
            this.btnLeft.ImageMouseOver = null;
            this.btnLeft.ImageNormal = null;
            this.btnLeft.ImagePressed = null;
            this.btnLeft.InnerBorderColor = Color.LightGray;
            this.btnLeft.InnerBorderColor_Focus = Color.LightBlue;
            this.btnLeft.InnerBorderColor_MouseOver = Color.Gold;
            this.btnLeft.Location = new Point(570, 526);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.OffsetPressedContent = true;
            this.btnLeft.Pressed = false;
            this.btnLeft.Size = new Size(75, 23);
            this.btnLeft.StretchImage = false;
            this.btnLeft.TabIndex = 16;
            this.btnLeft.Text = "<< Back";
            this.btnLeft.TextDropShadow = false;
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += this.BtnLeftClick;

            // SoftwareUpdateForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(835, 565);
            this.Controls.Add(this.tlpInformation);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.MinimumSize = new Size(800, 600);
            this.Name = "SoftwareUpdateForm";
            this.Padding = new Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Software Update";
            this.FormClosing += this.SoftwareUpdateFormFormClosing;
            this.tlpInformation.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// None is never the starting stage, but both navigation methods handle it: going forward
        /// it leads to SelectFile, and going back it throws.
        /// </summary>
        private enum WizardStage
        {
            None,
            SelectFile,
            SelectDevices,
            UpdateSettings,
            Updating,
            Finished
        }
    }
}
