/*
 * Runs a wizard that exports diagnostics or feature data from the user's selected devices and
 * saves the results to a file. The constructor builds a view model and a matching export handler,
 * then moves through the stages SelectDevices, Exporting and Finished, swapping one control into
 * the top cell of the designer's layout panel at each stage. Leaving SelectDevices runs an OEM
 * read-out protection check, whose callback either starts the handler's export or sends the wizard
 * back to selection. The handler's ActionFinished event moves the wizard to Finished, where the
 * middle button saves the collected data. Close requests are vetoed while an export runs or while
 * finished data is unsaved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommLayer;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export;
using FeaturesHandler.Export.Diagnostics;
using FeaturesHandler.Export.FileHandler;
using FeaturesHandler.Export.Feature;
using MultiOne.Properties;
using LordeMex;
using SecurityInterface;
using Utility;
using Threading = Utility.Threading;

namespace MultiOne.Forms.Export
{
    internal partial class ExportForm : ParentUserForm
    {
        /// <summary>
        /// Chooses which handler BuildExportHandler creates, and is formatted by name into the
        /// title bar and the start-export dialog title.
        /// </summary>
        internal enum Export { Diagnostics, Features, }

        private readonly ApplicationProfile _appProfile;
        private readonly Export _exportName;
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        /// <summary>
        /// Set after the Finished stage's save dialog is confirmed, so closing no longer asks about
        /// unsaved export data.
        /// </summary>
        private bool _savedFile;
        private IExportViewModel _viewModel;
        /// <summary>
        /// Stage the form is showing; the button texts, the middle button's state and the closing
        /// rules all read it.
        /// </summary>
        private WizardStage _currentWizardStage;
        private IExportHandler _exportHandler;
        private SelectedDevicesControl _selectedDevicesControl;
        private ProgressControl _exportingControl;
        private FinishedControl _finishedControl;
        /// <summary>
        /// Source created once in BuildExportHandler; its token goes to the handler's Export call
        /// and is cancelled when the user aborts while closing.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Measures from the start of the Exporting view until ActionFinished, and the elapsed time
        /// is shown on the finished control.
        /// </summary>
        private readonly Stopwatch _exportTimer = new Stopwatch();

        /// <summary>
        /// The order matters: InitializeComponent creates the layout panel ShowControl needs, and
        /// BuildExportHandler must run before BuildControls because the controls receive the view
        /// model and handler.
        /// </summary>
        internal ExportForm(IDeviceLayer deviceLayer, ICommunicationManager commManager, ICloudDatabaseHandler cloudDbHandler,
            ApplicationProfile profile, PreferencesManager preferences, Export toExport)
        {
            _savedFile = false;
            _devLayer = deviceLayer;
            _commManager = commManager;
            _appProfile = profile;
            _exportName = toExport;
            _cloudDbHandler = cloudDbHandler;
            InitializeComponent();
            BuildExportHandler();
            BuildControls();
            _currentWizardStage = WizardStage.SelectDevices;
            InitViewForStage();
            InitButtonsForStage();
            InitButtonEnabledState();
            FormClosing += ExportFormClosing;
        }

        /// <summary>
        /// Picks the handler from _exportName and wires its finish event and the view model's
        /// change events back into the form.
        /// </summary>
        private void BuildExportHandler()
        {
            _viewModel = new ExportViewModel();
            CreateCancellationToken();

            switch (_exportName)
            {
                case Export.Diagnostics:
                    _exportHandler = new ExportDiagnosticsHandler(_viewModel, _commManager.GetCurrentCommunicationLayer, _appProfile);
                    break;
                case Export.Features:
                    _exportHandler = new ExportFeatureHandler(_viewModel, _appProfile, _cloudDbHandler);
                    break;
            }

            // Raised when the export completes, which moves the wizard to Finished.
            _exportHandler.ActionFinished += ExportHandlerOnExportFinished;
            _viewModel.ViewModelChanged += ViewModelOnViewModelChanged;
            _viewModel.DeviceSelectionChanged += ViewModelOnDeviceSelectionChanged;
        }

        private void BuildControls()
        {
            // The device selection control shares the same handler and view model, so selections
            // made there appear in _viewModel.Devices.
            _selectedDevicesControl = new SelectedDevicesControl(_devLayer, _exportHandler, _viewModel, false);
            _exportingControl = new ProgressControl();
            // InitButtonsForStage is handed over as a callback, so the finished control can re-run
            // the button setup.
            _finishedControl = new FinishedControl(_viewModel, InitButtonsForStage);
        }

        /// <summary>
        /// Shows the view for the current stage; the SelectDevices branch also re-queries the
        /// available devices each time it runs.
        /// </summary>
        private void InitViewForStage()
        {
            switch (_currentWizardStage)
            {
                case WizardStage.None:
                    break;
                case WizardStage.SelectDevices:
                    InitSelectDevicesView();
                    break;
                case WizardStage.Exporting:
                    // Device-layer events stay suspended from the start of Exporting until
                    // Finished resumes them in the branch below, or a protected device sends the
                    // wizard back to selection.
                    _devLayer.SuspendEvents();
                    InitExportView();
                    break;
                case WizardStage.Finished:
                    _devLayer.ResumeEvents();
                    InitFinishedView();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sets the two buttons from the stage: SelectDevices gives Cancel plus a visible Start
        /// Export; Exporting gives Abort with the middle button hidden; Finished gives Close plus
        /// Save, enabled only when at least one device is selected. Outside Finished the middle
        /// button is enabled here, and InitButtonEnabledState narrows that for SelectDevices.
        /// </summary>
        private void InitButtonsForStage()
        {
            btnRight.Visible = true;
            btnRight.Text = _currentWizardStage == WizardStage.Finished ? ExportStrings.ButtonTextClose :
                 _currentWizardStage == WizardStage.Exporting ? ExportStrings.ButtonTextAbort : ExportStrings.ButtonTextCancel;
            btnMiddle.Text = _currentWizardStage == WizardStage.SelectDevices ? ExportStrings.ButtonTextStartExport :
                 _currentWizardStage == WizardStage.Finished ? ExportStrings.ButtonSaveText : ExportStrings.ButtonTextNext;
            btnMiddle.Visible = _currentWizardStage == WizardStage.SelectDevices || _currentWizardStage == WizardStage.Finished;
            btnMiddle.Enabled = _currentWizardStage != WizardStage.Finished || _viewModel.Devices.Any(x => x.Selected);
        }

        /// <summary>
        /// Only acts in SelectDevices, where Start Export needs at least one selected device; the
        /// image is cleared and Refresh forces the button to redraw with its new state.
        /// </summary>
        private void InitButtonEnabledState()
        {
            if (_currentWizardStage == WizardStage.SelectDevices)
            {
                btnMiddle.Enabled = _viewModel.Devices.Any(x => x.Selected);
                btnMiddle.ImageNormal = null;
                btnMiddle.Refresh();
            }
        }

        /// <summary>
        /// The export kind and the stage title go to the format string as arguments 0 and 1, and
        /// the assignment runs through Threading.ExecuteAction because callers include event
        /// handlers.
        /// </summary>
        private void UpdateTitleBar(string stageTitle)
        {
            var title = string.Format(ExportStrings.FormTitleTextExport, _exportName, stageTitle);
            Threading.ExecuteAction(() => Text = title, this);
        }

        /// <summary>
        /// Cell (0,0) of the layout panel holds the current stage's control; it is replaced by the
        /// new one, which spans all four columns above the button row. The panel is hidden during
        /// the swap.
        /// </summary>
        private void ShowControl(Control controlToShow, DockStyle dockStyle = DockStyle.Fill)
        {
            tlpInformation.Visible = false;

            var toRemove = tlpInformation.GetControlFromPosition(0, 0);
            tlpInformation.Controls.Remove(toRemove);

            controlToShow.Dock = dockStyle;
            tlpInformation.SetColumnSpan(controlToShow, 4);
            tlpInformation.Controls.Add(controlToShow, 0, 0);

            tlpInformation.Visible = true;
        }

        /// <summary>
        /// Gives the linear successor of the current stage; Finished has none and throws, so
        /// callers must not advance past it.
        /// </summary>
        private WizardStage GetNextWizardStage()
        {
            switch (_currentWizardStage)
            {
                case WizardStage.None:
                    return WizardStage.SelectDevices;
                case WizardStage.SelectDevices:
                    return WizardStage.Exporting;
                case WizardStage.Exporting:
                    return WizardStage.Finished;
                case WizardStage.Finished:
                    throw new ArgumentException("No next stage defined");
            }

            throw new ArgumentOutOfRangeException();
        }

        private void InitSelectDevicesView()
        {
            UpdateTitleBar(ExportStrings.FormTitleSelectDevices);
            _selectedDevicesControl.CheckAvailableDevices();
            ShowControl(_selectedDevicesControl);
        }

        /// <summary>
        /// The timer restarts before the protection check, so the reported time includes that check
        /// as well as the export.
        /// </summary>
        private void InitExportView()
        {
            UpdateTitleBar(ExportStrings.FormTitleExporting);
            _exportTimer.Reset();
            _exportTimer.Start();
            ShowControl(_exportingControl);
            // Only the devices currently selected are checked, and the result arrives through
            // ReadOutProtectionHandler.
            OemProtectionUtility.HandleOemReadoutProtection(_commManager,
                _viewModel.Devices.Where(x => x.Selected).Select(x => x.Device).ToList(), ReadOutProtectionHandler, this);
        }

        /// <summary>
        /// NotProtected and BypassProtected start the export with a label-updating progress
        /// callback and the shared token; Protected returns the user to device selection. Any other
        /// status leaves the wizard in Exporting.
        /// </summary>
        private void ReadOutProtectionHandler(OemProtectionStatus status, string message)
        {
            if (status == OemProtectionStatus.NotProtected || status == OemProtectionStatus.BypassProtected)
            {
                _exportHandler.Export(_exportingControl.UpdateDeviceLabel, _cancellationToken);
            }
            else if (status == OemProtectionStatus.Protected)
            {
                // Leaving Exporting by assignment skips InitViewForStage's Finished branch, so
                // device-layer events are resumed here.
                _devLayer.ResumeEvents();
                _currentWizardStage = WizardStage.SelectDevices;
                InitViewForStage();
                InitButtonsForStage();
                InitButtonEnabledState();
            }
        }

        private void InitFinishedView()
        {
            // Reports an empty, successful communication status before the results are shown.
            InvokeCommunicationStatusEvent(string.Empty, ComResult.Succes);
            UpdateTitleBar(ExportStrings.FormTitleExportFinished);
            _finishedControl.UpdateResult();
            var ts = _exportTimer.Elapsed;
            // The TimeSpan parts fill the format's four slots; for example 65.25 seconds gives
            // hours 0, minutes 1, seconds 5, milliseconds 250.
            var elapsedTime = string.Format(ExportStrings.TimeFormat, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            _finishedControl.ExportTime = elapsedTime;
            ShowControl(_finishedControl);
        }

        #region Event handlers
        private void BtnRightClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The middle button asks for confirmation before starting the export in SelectDevices,
        /// saves the results in Finished, and simply advances the stage otherwise.
        /// </summary>
        private void BtnMiddleClick(object sender, EventArgs e)
        {
            if (_currentWizardStage == WizardStage.SelectDevices)
            {
                var result = ZentevikMessageBox.Show(this, ExportStrings.StartExportText, string.Format(ExportStrings.StartExportDialogTitle, _exportName), MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    ExportWizardStage();
                }
            }
            else if (_currentWizardStage == WizardStage.Finished)
            {
                var saveFileDialog = new SaveFileDialog()
                {
                    InitialDirectory = "C:\\",
                    Filter = ExportStrings.ExportFormats,
                    DefaultExt = "xml",
                };

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Each selected device becomes one top-level DeviceInformation item whose
                    // children are its address, its display name and then its ExportData; two
                    // selected devices give two top-level items.
                    var dataToExport = new List<SerializedFeatureItemData>();
                    var itemDatas = _viewModel.Devices.Where(x => x.Selected);
                    foreach (var itemData in itemDatas)
                    {
                        var deviceInformationData = new List<SerializedFeatureItemData>
                        {
                            new SerializedFeatureItemData(ExportStrings.AddressText, itemData.Device.Node.Address.ToString()),
                            new SerializedFeatureItemData(ExportStrings.DeviceText, itemData.Device.DisplayName),
                        };
                        deviceInformationData.AddRange(itemData.ExportData);
                        dataToExport.Add(new SerializedFeatureItemData("DeviceInformation", string.Empty, string.Empty, deviceInformationData));
                    }
                    try
                    {
                        // The format comes from the chosen name's ending: ".xml" gives Xml,
                        // ".xlsx" gives Excel, and any other name is written as Text. The match is
                        // case-sensitive, so "REPORT.XML" is written as Text.
                        var fileFormat = FileFormat.Text;
                        if (saveFileDialog.FileName.EndsWith(".xml"))
                        {
                            fileFormat = FileFormat.Xml;
                        }
                        else if (saveFileDialog.FileName.EndsWith(".xlsx"))
                        {
                            fileFormat = FileFormat.Excel;
                        }

                        var exporter = SerializedFeatureItemDataExporterFactory.CreateExporter(fileFormat);
                        exporter.Export(dataToExport, saveFileDialog.FileName);
                    }
                    catch (FormatException)
                    {
                        ZentevikMessageBox.Show(this, string.Format(ExportStrings.FileSaveFailure, saveFileDialog.FileName), ExportStrings.FileSaveFailureTitle, MessageBoxButtons.OK);
                    }
                    catch (Exception)
                    {
                        ZentevikMessageBox.Show(this, string.Format(ExportStrings.FileSaveFailure, saveFileDialog.FileName), ExportStrings.FileSaveFailureTitle, MessageBoxButtons.OK);
                    }
                    _savedFile = true;
                }
            }
            else
            {
                ExportWizardStage();
            }
        }

        /// <summary>
        /// Decides whether a close goes ahead. While Exporting, confirming the abort cancels the
        /// token and aborts communication but still keeps the form open, and it stays open until
        /// the export finishes. In SelectDevices the form closes. In Finished it closes unless a
        /// selected device has finished data that was never saved and the user declines. Every
        /// other path keeps the form open.
        /// </summary>
        private void ExportFormClosing(object sender, FormClosingEventArgs e)
        {
            if (_currentWizardStage == WizardStage.Exporting)
            {
                if (ZentevikMessageBox.Show(this, ExportStrings.AbortExportText, ExportStrings.AbortExportDialogTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    _cancellationTokenSource.Cancel();
                    CommLayer.CommunicationManager.Instance.AbortCommunication();
                    e.Cancel = true;
                    return;
                }
            }
            else if (!_exportHandler.IsExporting)
            {
                if (_currentWizardStage == WizardStage.SelectDevices)
                {
                    e.Cancel = false;
                    return;
                }
                if (_currentWizardStage == WizardStage.Finished)
                {
                    // True when a selected device finished exporting, meaning there is data the
                    // user could still save.
                    var openItemToExportExist = _viewModel.Devices.Any(x => x.ExportState.Equals(ExportProcessState.Finished) && x.Selected);
                    if (openItemToExportExist && !_savedFile)
                    {
                        var dialogResult = ZentevikMessageBox.Show(this, ExportStrings.CloseExportText, ExportStrings.CloseExportDialogTitle, MessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.Yes)
                        {
                            e.Cancel = false;
                            return;
                        }
                    }
                    else
                    {
                        e.Cancel = false;
                        return;
                    }
                }
            }

            e.Cancel = true;
        }

        /// <summary>
        /// Advances one stage and rebuilds the view and buttons; the three init calls run in this
        /// order so that InitButtonEnabledState can refine the enabled state InitButtonsForStage
        /// set.
        /// </summary>
        private void ExportWizardStage()
        {
            _currentWizardStage = GetNextWizardStage();
            InitViewForStage();
            InitButtonsForStage();
            InitButtonEnabledState();
        }

        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitButtonEnabledState, this);
        }

        private void ViewModelOnDeviceSelectionChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitButtonEnabledState, this);
        }

        /// <summary>
        /// Jumps straight to Finished rather than calling GetNextWizardStage, and the view and
        /// button updates run through Threading.ExecuteAction; the Finished view also resumes
        /// device-layer events.
        /// </summary>
        private void ExportHandlerOnExportFinished(object sender, EventArgs eventArgs)
        {
            _exportTimer.Stop();
            _currentWizardStage = WizardStage.Finished;
            Threading.ExecuteAction(InitViewForStage, this);
            Threading.ExecuteAction(InitButtonsForStage, this);
        }

        /// <summary>
        /// Detaches every handler the form attached, then sets the device layer's selected device
        /// to the selected node of the current communication type's network layout.
        /// </summary>
        private void ExportFormClosed(object sender, EventArgs e)
        {
            FormClosing -= ExportFormClosing;
            btnMiddle.Click -= BtnMiddleClick;
            btnRight.Click -= BtnRightClick;
            _exportHandler.ActionFinished -= ExportHandlerOnExportFinished;
            _viewModel.ViewModelChanged -= ViewModelOnViewModelChanged;
            _viewModel.DeviceSelectionChanged -= ViewModelOnDeviceSelectionChanged;
            _devLayer.SetSelectedDevice(_commManager.GetNetworkLayout(_commManager.CurrentCommType).SelectedNode);
        }
        #endregion

        /// <summary>
        /// Disposes any earlier source before replacing it, so _cancellationToken always belongs to
        /// the current source.
        /// </summary>
        private void CreateCancellationToken()
        {
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationToken = _cancellationTokenSource.Token;
        }

        
    }
}
