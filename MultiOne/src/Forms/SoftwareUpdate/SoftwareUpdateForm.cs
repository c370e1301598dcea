/*
 * Runs a staged software update wizard in a dialog. A file-selection control stays in the top row
 * of the layout, and one stage-specific control at a time is swapped into the middle row. The
 * current stage lives in one field; every transition sets it and then calls InitViewForStage,
 * InitButtonsForStage and InitButtonEnabledState, in that order, so the view, the button captions
 * and the enabled state agree. All controls share one update handler built from the network root,
 * plus one cancellation token whose flag the form raises on back, close or abort. Handler events
 * reach the controls through Threading.ExecuteAction with the form as target.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommLayer;
using DevLayer;
using FeaturesHandler.SoftwareUpdate;
using MultiOne.Properties;
using NetworkLayout;
using LordeMex;
using LordeMex.ColorScheme;
using Utility;
using Utility.Types;

namespace MultiOne.Forms.SoftwareUpdate
{
    internal partial class SoftwareUpdateForm : Form
    {
        private readonly IDeviceLayer _devLayer;
        private readonly PreferencesManager _preferencesManager;
        /// <summary>
        /// Measures the update duration. InitUpdateView resets and starts it, the UpdateFinished
        /// handler stops it, and InitFinishedView reads it.
        /// </summary>
        private readonly Stopwatch _updateTimer = new Stopwatch();
        private ISoftwareUpdateHandler _softwareUpdateHandler;
        /// <summary>
        /// The only record of wizard progress. GetNextWizardStage and GetPreviousWizardStage read
        /// it, and every transition overwrites it before re-initialising the view.
        /// </summary>
        private WizardStage _currentWizardStage;
        private SelectedFileControl _selectedFileControl;
        private FileDetailsControl _fileDetailsControl;
        private SelectedDevicesControl _selectedDevicesControl;
        private UpdateProgressControl _updateProgressControl;
        private UpdateFinishedControl _finishedControl;
        /// <summary>
        /// A single instance, created in BuildUpdateHandler and given both to the factory and to
        /// Update. The form only toggles its IsCancellationRequested flag instead of making a new
        /// token, which is why the flag is cleared again on entering SelectDevices.
        /// </summary>
        private CancellationToken _cancellationToken;
        private UpdateSettingsControl _updateSettingsControl;

        /// <summary>
        /// Order matters here: InitializeComponent must create tlpInformation before BuildControls
        /// adds to it, and the handler must exist before the controls that take it are constructed.
        /// </summary>
        internal SoftwareUpdateForm(IDeviceLayer deviceLayer, ICommunicationManager commManager, PreferencesManager preferences)
        {
            _devLayer = deviceLayer;
            InitializeComponent();
            BackColor = GeneralColors.BackgroundColor2;
            _preferencesManager = preferences;

            var currentCommunicationType = commManager.CurrentCommType;
            var root = commManager.GetNetworkLayout(currentCommunicationType).Root;

            BuildUpdateHandler(root);
            BuildControls();
            _currentWizardStage = WizardStage.SelectFile;
            InitViewForStage();
            InitButtonsForStage();
            InitButtonEnabledState();
        }

        /// <summary>
        /// Only delegates to the base. Sealing it means the constructor's BackColor assignment
        /// cannot reach an override in a derived class.
        /// </summary>
        public sealed override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }

        /// <summary>
        /// Event subscription happens only when the factory returns a handler.
        /// SoftwareUpdateFormFormClosing removes exactly these three subscriptions.
        /// </summary>
        private void BuildUpdateHandler(NetworkNode rootNode)
        {
            _cancellationToken = new CancellationToken();
            _softwareUpdateHandler = SoftwareUpdateFactory.CreateSoftwareUpdateHandler(_cancellationToken, rootNode);
            if (_softwareUpdateHandler != null)
            {
                _softwareUpdateHandler.UpdateFinished += SoftwareUpdateHandlerOnUpdateFinished;
                _softwareUpdateHandler.ViewModel.ViewModelChanged += ViewModelOnViewModelChanged;
                _softwareUpdateHandler.ViewModel.DeviceSelectionChanged += ViewModelOnDeviceSelectionChanged;
            }
        }

        /// <summary>
        /// The file control is placed once at row 0, spanning all four columns, and stays for every
        /// stage. The other controls are only created here; ShowControl attaches them to row 1 when
        /// their stage is entered.
        /// </summary>
        private void BuildControls()
        {
            _selectedFileControl = new SelectedFileControl(_softwareUpdateHandler)
            {
                Dock = DockStyle.Fill
            };

            tlpInformation.Controls.Add(_selectedFileControl, 0, 0);
            tlpInformation.SetColumnSpan(_selectedFileControl, 4);

            _fileDetailsControl = new FileDetailsControl(_softwareUpdateHandler);
            _selectedDevicesControl = new SelectedDevicesControl(_devLayer, _softwareUpdateHandler);
            _updateProgressControl = new UpdateProgressControl(_softwareUpdateHandler);
            _updateSettingsControl = new UpdateSettingsControl(_devLayer, _softwareUpdateHandler);
            _finishedControl = new UpdateFinishedControl(_softwareUpdateHandler);
        }

        private void InitViewForStage()
        {
            _selectedFileControl.BrowseButtonVisible = _currentWizardStage == WizardStage.SelectFile;

            switch (_currentWizardStage)
            {
                case WizardStage.None:
                    break;

                case WizardStage.SelectFile:
                    InitSelectFileView();
                    break;

                case WizardStage.SelectDevices:
                    // Back and close raise the shared flag, so it is cleared here; otherwise
                    // loading the devices would start out already cancelled.
                    _cancellationToken.IsCancellationRequested = false;
                    //[PB-1345] Workaround to prevent abort of update over ZC when loading devices
                    if (_softwareUpdateHandler is SoftwareUpdateHandler)
                    {
                        // This passes false, whereas the back and close paths pass true.
                        CommunicationManager.Instance.GetCommunicationHandler(CommType.Zc).AbortCommunication(false);
                    }
                    InitSelectDevicesView();
                    break;

                case WizardStage.UpdateSettings:
                    InitUpdateSettingsView();
                    break;

                case WizardStage.Updating:
                    InitUpdateView();
                    break;

                case WizardStage.Finished:
                    InitFinishedView();
                    break;

                // Any stage value outside the enum's named members throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void InitButtonsForStage()
        {
            //At finished we want to show always "close", because you want to be able to close the dialog always.
            //however while updating it's safer to show "abort" (as we do not want to close dialog while updating)
            if (_currentWizardStage == WizardStage.Finished)
            {
                btnRight.Text = SoftwareUpdateStrings.ButtonTextClose;
                btnRight.Enabled = true;
            }
            else
            {
                // The right button is re-enabled only on Finished. After HandleAbort disables it
                // during an update, it stays disabled until the finish event moves the wizard to
                // Finished.
                btnRight.Text = _currentWizardStage == WizardStage.Updating
                    ? SoftwareUpdateStrings.ButtonTextAbort
                    : SoftwareUpdateStrings.ButtonTextCancel;
            }

            // Back is offered only between the file stage and the update itself. It is hidden
            // while Updating and on Finished, even though GetPreviousWizardStage defines stages
            // for both.
            btnLeft.Visible = _currentWizardStage == WizardStage.SelectDevices || _currentWizardStage == WizardStage.UpdateSettings;
            btnLeft.Text = SoftwareUpdateStrings.ButtonTextBack;
            // From SelectDevices the next stage is Updating, so the middle button is labelled as
            // the start of the update there.
            btnMiddle.Text = _currentWizardStage == WizardStage.SelectDevices
                ? SoftwareUpdateStrings.ButtonTextStartUpdate
                : SoftwareUpdateStrings.ButtonTextNext;

            btnMiddle.Visible = _currentWizardStage == WizardStage.SelectFile ||
                                          _currentWizardStage == WizardStage.SelectDevices ||
                                          _currentWizardStage == WizardStage.UpdateSettings;
        }

        /// <summary>
        /// Recomputed on every transition and on each view-model change or selection event. In
        /// SelectDevices, until every device reports Initialized, Back is disabled and the middle
        /// button keeps its previous enabled value. With an empty device list, All is true and
        /// Any(Selected) is false, so Back is enabled and the middle button disabled.
        /// </summary>
        private void InitButtonEnabledState()
        {
            if (_currentWizardStage == WizardStage.SelectFile || _currentWizardStage == WizardStage.UpdateSettings)
            {
                btnMiddle.Enabled = _softwareUpdateHandler.ViewModel.UpdateValid;
                btnMiddle.ImageNormal = null;
            }

            if (_currentWizardStage == WizardStage.SelectDevices)
            {
                if (_softwareUpdateHandler.ViewModel.Devices.All(x => x.Initialized))
                {
                    btnMiddle.Enabled = _softwareUpdateHandler.ViewModel.Devices.Any(x => x.Selected);
                    btnLeft.Enabled = true;
                }
                else
                {
                    btnLeft.Enabled = false;
                }

                // Shows a warning icon on the start button when any selected device has a product
                // code mismatch. Refresh repaints it at once.
                if (_softwareUpdateHandler.ViewModel.Devices.Any(x => x.SupportedState.Equals(UpdateSupportedState.ProductCodeMismatch) && x.Selected))
                {
                    btnMiddle.ImageNormal = Resources.warning_icon;
                    btnMiddle.Refresh();
                }
                else
                {
                    btnMiddle.ImageNormal = null;
                    btnMiddle.Refresh();
                }
            }
        }

        private void UpdateTitleBar(string stageTitle)
        {
            // The stage title is formatted into the general title string. Only the Text assignment
            // is marshalled through Threading.ExecuteAction.
            var description = string.Format(SoftwareUpdateStrings.FormTitleText, stageTitle);

            Threading.ExecuteAction(()=>
            {
                Text = description;
            }, this);
        }

        /// <summary>
        /// Row 1, the percent-sized middle row, holds one stage control at a time. Whatever sits at
        /// (0,1) is removed before the new control is added there with a four-column span.
        /// </summary>
        private void ShowControl(Control controlToShow, DockStyle dockStyle = DockStyle.Fill)
        {
            controlToShow.Dock = dockStyle;
            tlpInformation.SetColumnSpan(controlToShow, 4);
            var controlToRemove = tlpInformation.GetControlFromPosition(0, 1);
            tlpInformation.Controls.Remove(controlToRemove);
            tlpInformation.Controls.Add(controlToShow, 0, 1);
        }

        /// <summary>
        /// Forward order: SelectFile goes to UpdateSettings when ShowAccessLevelForm returns true,
        /// otherwise to SelectDevices; UpdateSettings goes to SelectDevices, then Updating, then
        /// Finished. Finished has no next stage and throws.
        /// </summary>
        private WizardStage GetNextWizardStage()
        {
            switch (_currentWizardStage)
            {
                case WizardStage.None:
                    return WizardStage.SelectFile;

                case WizardStage.SelectFile:
                    return _softwareUpdateHandler.ShowAccessLevelForm()
                        ? WizardStage.UpdateSettings
                        : WizardStage.SelectDevices;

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
            UpdateTitleBar(SoftwareUpdateStrings.FormTitleSelectFile);
            ShowControl(_fileDetailsControl, DockStyle.Top);
        }

        private void InitSelectDevicesView()
        {
            UpdateTitleBar(SoftwareUpdateStrings.FormTitleSelectDevices);
            // Asks the device control to check the available devices before it is shown.
            _selectedDevicesControl.CheckAvailableDevices();
            ShowControl(_selectedDevicesControl);
        }

        private void InitUpdateSettingsView()
        {
            UpdateTitleBar(SoftwareUpdateStrings.FormTitleUpdateSettings);
            // Both password calls run before the settings control becomes visible.
            _updateSettingsControl.CheckIfPasswordShouldBeEnabled();
            _updateSettingsControl.UpdatePasswordEnabledState();
            ShowControl(_updateSettingsControl);
        }

        private void InitUpdateView()
        {
            UpdateTitleBar(SoftwareUpdateStrings.FormTitleUpdating);
            _updateProgressControl.InitializeProgressView();
            ShowControl(_updateProgressControl);

            _updateTimer.Reset();
            _updateTimer.Start();

            // Starts the update with the shared token and a progress reporter feeding SetProgress.
            // The stage moves to Finished only through the UpdateFinished event, not from this
            // method.
            _softwareUpdateHandler.Update(_cancellationToken, new Utility.Types.Progress<int>(_updateProgressControl.SetProgress));
        }

        private void InitFinishedView()
        {
            UpdateTitleBar(SoftwareUpdateStrings.FormTitleUpdateFinished);
            _finishedControl.UpdateResult();

            var duration = _updateTimer.Elapsed;
            // For an elapsed time of 1 h 2 min 3.456 s, the values 1, 2, 3 and 456 are passed to
            // the format string.
            var updateTime = string.Format(SoftwareUpdateStrings.UpdateFinishedTime, duration.Hours, duration.Minutes, duration.Seconds, duration.Milliseconds);
            _finishedControl.UpdateTime = updateTime;
            ShowControl(_finishedControl);
        }

        /// <summary>
        /// Mirrors GetNextWizardStage. SelectDevices returns to UpdateSettings when
        /// ShowAccessLevelForm is true, otherwise to SelectFile. None and SelectFile have no
        /// previous stage and throw.
        /// </summary>
        private WizardStage GetPreviousWizardStage()
        {
            switch (_currentWizardStage)
            {
                case WizardStage.None:
                case WizardStage.SelectFile:
                    throw new ArgumentException("No stage before current stage");

                case WizardStage.UpdateSettings:
                    return WizardStage.SelectFile;

                case WizardStage.SelectDevices:
                    return _softwareUpdateHandler.ShowAccessLevelForm()
                        ? WizardStage.UpdateSettings
                        : WizardStage.SelectFile;

                case WizardStage.Updating:
                    return WizardStage.SelectDevices;

                case WizardStage.Finished:
                    return WizardStage.Updating;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// On Yes, only the flag is raised and the right button is locked as "aborting". The stage
        /// is left unchanged, and the wizard moves on only when the handler raises UpdateFinished.
        /// </summary>
        private void HandleAbort()
        {
            var result = ZentevikMessageBox.Show(this, SoftwareUpdateStrings.AbortUpdateText, SoftwareUpdateStrings.AbortUpdateDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

            if (result == DialogResult.Yes)
            {
                btnRight.Text = SoftwareUpdateStrings.ButtonTextAborting;
                btnRight.Enabled = false;
                _cancellationToken.IsCancellationRequested = true;
            }
        }

        /// <summary>
        /// Closing depends only on whether the handler is updating, not on the wizard stage.
        /// </summary>
        private bool CloseAllowed()
        {
            return !_softwareUpdateHandler.IsUpdating;
        }

        /// <summary>
        /// When closing is allowed, an information box appears on Finished if the preference is on
        /// and at least one selected device reached Updated. Ticking its checkbox turns the
        /// preference off, and the change is saved. Cancellation is then raised, Zc communication
        /// is aborted for a SoftwareUpdateHandler, and the form closes. While an update runs, the
        /// button acts as Abort instead.
        /// </summary>
        private void BtnRightClick(object sender, EventArgs e)
        {
            if (CloseAllowed())
            {
                if (_currentWizardStage == WizardStage.Finished && _softwareUpdateHandler.ViewModel.Devices.Any(x => x.UpdateState.Equals(UpdateProcessState.Updated) && x.Selected) && _preferencesManager.Preferences.ShowFirmwareUpdateCloseInformation)
                {
                    ZentevikMessageBox.Show(this, SoftwareUpdateStrings.CloseUpdateText, SoftwareUpdateStrings.CloseUpdateDialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, out var checkState);
                    _preferencesManager.Preferences.ShowFirmwareUpdateCloseInformation = !checkState;
                    _preferencesManager.SavePreferences();
                }

                _cancellationToken.IsCancellationRequested = true;

                //[PB-1345] OPC and OPCl interferes each other after forced abort of update over ZC
                if (_softwareUpdateHandler is SoftwareUpdateHandler)
                {
                    CommunicationManager.Instance.GetCommunicationHandler(CommType.Zc).AbortCommunication(true);
                }

                this.Dispose();

                // now close the form
                Close();
            }
            else
            {
                HandleAbort();
            }
        }

        private void BtnMiddleClick(object sender, EventArgs e)
        {
            if (_currentWizardStage == WizardStage.SelectDevices)
            {
                DialogResult result;

                // Counts selected devices with a product code mismatch. For example, two such
                // devices put the number 2 into the forced-update confirmation; with zero, the
                // plain start text is shown.
                var forcedDevices = _softwareUpdateHandler.ViewModel.Devices.Count(x => x.SupportedState.Equals(UpdateSupportedState.ProductCodeMismatch) && x.Selected);
                if (forcedDevices > 0)
                {
                    result = ZentevikMessageBox.Show(this, string.Format(SoftwareUpdateStrings.StartForcedUpdateText, forcedDevices), SoftwareUpdateStrings.StartUpdateDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                }
                else
                {
                    result = ZentevikMessageBox.Show(this, SoftwareUpdateStrings.StartUpdateText, SoftwareUpdateStrings.StartUpdateDialogTitle, MessageBoxButtons.YesNo);
                }

                // Only Yes advances; any other answer leaves the wizard on SelectDevices.
                if (result == DialogResult.Yes)
                {
                    UpdateWizardStage();
                }
            }
            else if (_currentWizardStage == WizardStage.UpdateSettings)
            {
                // Advances only when the settings control accepts its text fields; otherwise the
                // stage stays on UpdateSettings.
                if (_updateSettingsControl.CheckTextFieldsValid())
                {
                    UpdateWizardStage();
                }
            }
            else
            {
                UpdateWizardStage();
            }
        }

        /// <summary>
        /// The shared forward transition. The three Init calls must follow the stage change,
        /// because each one reads _currentWizardStage.
        /// </summary>
        private void UpdateWizardStage()
        {
            _currentWizardStage = GetNextWizardStage();
            InitViewForStage();
            InitButtonsForStage();
            InitButtonEnabledState();
        }

        private void BtnLeftClick(object sender, EventArgs e)
        {
            // Raising the flag stops work still running on the stage being left, such as the
            // device scan. Entering SelectDevices clears it again.
            _currentWizardStage = GetPreviousWizardStage();
            _cancellationToken.IsCancellationRequested = true;

            //[PB-1345] Workaround to prevent abort of update over ZC when scanning of devices and get back to previous form
            if (_softwareUpdateHandler is SoftwareUpdateHandler)
            {
                CommunicationManager.Instance.GetCommunicationHandler(CommType.Zc).AbortCommunication(true);
            }
            InitViewForStage();
            InitButtonsForStage();
            InitButtonEnabledState();
        }

        /// <summary>
        /// Both view-model events lead to the same enabled-state recomputation on the form's
        /// thread.
        /// </summary>
        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitButtonEnabledState, this);
        }

        private void ViewModelOnDeviceSelectionChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitButtonEnabledState, this);
        }

        /// <summary>
        /// The timer is stopped before the stage changes, so InitFinishedView reads the final
        /// duration. InitButtonEnabledState is not called here; it has no branch for Finished
        /// anyway.
        /// </summary>
        private void SoftwareUpdateHandlerOnUpdateFinished(object sender, EventArgs eventArgs)
        {
            _updateTimer.Stop();
            _currentWizardStage = WizardStage.Finished;
            Threading.ExecuteAction(InitViewForStage, this);
            Threading.ExecuteAction(InitButtonsForStage, this);
        }

        /// <summary>
        /// While an update runs, the close is cancelled and the abort prompt is shown instead.
        /// Otherwise the three subscriptions made in BuildUpdateHandler are removed.
        /// </summary>
        private void SoftwareUpdateFormFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CloseAllowed())
            {
                e.Cancel = true;
                HandleAbort();
                return;
            }

            _softwareUpdateHandler.UpdateFinished -= SoftwareUpdateHandlerOnUpdateFinished;
            _softwareUpdateHandler.ViewModel.ViewModelChanged -= ViewModelOnViewModelChanged;
            _softwareUpdateHandler.ViewModel.DeviceSelectionChanged -= ViewModelOnDeviceSelectionChanged;
        }

        /// <summary>
        /// The constructor starts at SelectFile, and no shown transition returns None; None appears
        /// only as a case in the switches.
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
