/*
 * Shows the diagnostics of the selected device and reads them on request. Each device selection
 * takes a diagnostics handler from a cache keyed by communication type and device, or creates one,
 * and listens for that handler's ReadDone. Read opens a modal waiting dialog whose action runs a
 * callback chain: optional communication initialization, then an access-mechanism query, then
 * access handling and the handler's own read. ReadDone, or any failure or refusal, resets Status,
 * reports the result, rebuilds the view on the UI thread and stops the dialog. The view is a
 * two-column table, with single, time and bit values on the left and histogram charts on the
 * right.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CapabilitiesModule;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using FeatureGenerics;
using FeaturesHandler;
using FeaturesHandler.DataHandler.Diagnostics;
using NetworkLayout;
using FontStyle = System.Drawing.FontStyle;
using MultiOne.UserActions;
using LordeMex;
using Utility;
using Utility.Types;
using Label = System.Windows.Forms.Label;
using Strings = MultiOne.Resources.Strings;

namespace MultiOne.Forms
{
    /// <summary>
    /// Diagnostics Form
    /// </summary>
    public partial class DiagnosticsForm : ParentUserForm
    {
        /// <summary>
        /// Fixed pixel height of every value row and of the header row. Histogram rows use nine
        /// times this, 180 px, which equals the chart height.
        /// </summary>
        private const int LABEL_HEIGHT = 20;

        /// <summary>
        /// Margin on all sides of value labels and charts. The height estimates add it to each row,
        /// so a value row counts as 23 px and a chart row as 183 px.
        /// </summary>
        private const int LABEL_MARGIN = 3;

        /// <summary>
        /// Chosen once from the preferred protocol at construction and handed to every diagnostics
        /// handler this form creates.
        /// </summary>
        private readonly ICommunicationLayer _communicationLayer;

        private readonly CommInitializationProxy _commInitProxy;

        /// <summary>
        /// When false, CanRead always returns false and the view only shows the "no diagnostics"
        /// message.
        /// </summary>
        private readonly bool _diagnosticsAllowed;

        private readonly AccessMechanismReader _accessMechanismReader;

        /// <summary>
        /// Handler of the currently selected device, null until a device is selected while
        /// diagnostics are allowed. ReadDone is attached only to this handler.
        /// </summary>
        private IDiagnosticsDataHandler _currentDiagnosticsHandler;

        /// <summary>
        /// Lets the callbacks stop the dialog or hide its abort button. It stays set after
        /// ShowWaitingForm disposes the dialog, so checks against a disposed instance are needed.
        /// </summary>
        private WaitingForm _waitingForm;

        /// <summary>
        /// Caches one handler per device and communication type, so selecting a device again shows
        /// its last read values instead of an empty view.
        /// </summary>
        private readonly Dictionary<CommType, Dictionary<IDevice, IDiagnosticsDataHandler>> _infoPerDevice =
        new Dictionary<CommType, Dictionary<IDevice, IDiagnosticsDataHandler>>();

        internal DiagnosticsForm(IDeviceLayer deviceLayer, ICommunicationManager commManager,
            PreferencesManager preferences, bool diagnosticsAllowed, FocusDelegate focusDelegate)
            : base(deviceLayer, commManager, preferences.Preferences, focusDelegate)
        {
            // Every CommType gets an inner dictionary here, before any event is hooked, because
            // the device-selected and scan handlers index the outer dictionary without checking
            // for the key.
            foreach (CommType key in Enum.GetValues(typeof(CommType)))
            {
                _infoPerDevice.Add(key, new Dictionary<IDevice, IDiagnosticsDataHandler>());
            }

            InitializeComponent();

            // These two subscriptions are removed in Dispose; the per-handler ReadDone
            // subscription is managed separately.
            _devLayer.DeviceSelectedEvent += DeviceLayerOnDeviceSelectedEvent;
            UserActionsController.ScanStarted += ScanStartedEventHandler;
            _accessMechanismReader = new AccessMechanismReader(commManager);
            _commInitProxy = new CommInitializationProxy(_commManager);
            _communicationLayer = _commManager.SwitchToProtocol(_preferences.SelectedProtocol);
            _diagnosticsAllowed = diagnosticsAllowed;
            // No handler exists yet at this point, so the view starts with a message label rather
            // than tables.
            InitializeDiagnosticsView();
        }

        /// <summary>
        /// Read the device diagnostics data
        /// </summary>
        public override void Read()
        {
            CheckDisposedStatus();

            // CanRead requires Status to be Ready, so a second read cannot start while one is
            // running.
            if (CanRead())
            {
                // Must be set before CanAbortInitialize is evaluated below, because that method
                // only allows the abort button while Status is Reading.
                Status = ReadWriteStatus.Reading;

                string initializationHeader;
                string initializationText;
                // If the proxy reports that initialization needs user action, its header and text
                // are shown in the dialog; otherwise a generic reading header with an empty text
                // line is used.
                bool unknownInitialization = _commInitProxy.InitializationRequiresUserAction(
                    _devLayer.SelectedDevice.Node,
                    out initializationHeader, out initializationText);
                if (!unknownInitialization)
                {
                    initializationHeader = DiagnosticsStrings.ReadingDiagnostics;
                    initializationText = string.Empty;
                }

                // Blocks in ShowDialog until the chain calls CloseWaitingForm. The lambda reads
                // the selected node when the dialog runs it, not at this point.
                ShowWaitingForm(() => ContinueRead(_devLayer.SelectedDevice.Node),
                    initializationHeader, initializationText,
                    CanAbortInitialize());
            }
        }

        /// <summary>
        /// Indicate if read operation is supported
        /// </summary>
        public override bool CanRead()
        {
            CheckDisposedStatus();
            // A real device can always be read; a virtual device only if the current communication
            // handler's virtual-device properties allow diagnostics. Example: a virtual device on
            // a handler with CanReadDiagnostics false gives false even when everything else is
            // ready.
            return _currentDiagnosticsHandler != null && _diagnosticsAllowed &&
                Status == ReadWriteStatus.Ready &&
                _devLayer.SelectedDevice != null &&
                (_devLayer.SelectedDevice != null && !_devLayer.SelectedDevice.IsVirtualDevice ||
                _commManager.GetCommunicationHandler(_commManager.CurrentCommType)
                .GetVirtualDeviceProperties().CanReadDiagnostics);
        }

        /// <summary>
        /// Releases unused resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Detaches from the device layer and the scan notifications, which otherwise would
            // keep calling into this disposed form.
            _devLayer.DeviceSelectedEvent -= DeviceLayerOnDeviceSelectedEvent;
            UserActionsController.ScanStarted -= ScanStartedEventHandler;
            base.Dispose(disposing);
        }

        private static Label CreateSingleTableLabel(string text)
        {
            // Every value label gets the same height and margin, which is what the row-count
            // height formulas in CreateSingleTable rely on.
            return new Label { Height = LABEL_HEIGHT, Margin = new Padding(LABEL_MARGIN), Dock = DockStyle.Fill, Text = text };
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                // Read and CanRead call this first, so using a closed form raises
                // ObjectDisposedException instead of touching disposed controls.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void ShowWaitingForm(Action actionHandler, string header, string text, bool showAbortButton)
        {
            // The field and the local refer to the same dialog; the using block disposes it once
            // ShowDialog returns.
            using (var waitingForm = _waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.HeaderText = header;
                _waitingForm.CustomTextLine1 = text;
                _waitingForm.ShowAbortButton(showAbortButton);
                // The abort handler is attached only when the button is shown. It detaches itself
                // on the first click, and DisableWaitFormAbort also detaches it.
                if (showAbortButton)
                    _waitingForm.AbortButtonClicked += WaitingFormAbortButtonClicked;

                // Modal call; it returns when the chain stops the dialog on success, failure,
                // cancellation or refused access.
                _waitingForm.ShowDialog(this);
            }
        }

        private void WaitingFormAbortButtonClicked(object sender, EventArgs eventArgs)
        {
            // Detaching first means repeated clicks trigger at most one abort.
            _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
            if (_devLayer?.SelectedDevice != null)
                _commInitProxy.AbortInitialization(_commManager.CurrentCommType);
        }

        private void CloseWaitingForm()
        {
            // Ends the modal ShowDialog in ShowWaitingForm. The field must already have been set
            // by a Read.
            _waitingForm.Stop();
        }

        private void CheckForAccessMechanism(NetworkNode node)
        {
            // Subscribing before starting the query means a quick reply is still caught.
            // AccessMechanismReceived detaches again after one reply.
            _accessMechanismReader.AccessMechanismReturned += AccessMechanismReceived;
            _accessMechanismReader.ReadAccessMechanism(node);
        }

        private void ContinueRead(NetworkNode selectedNode)
        {
            // Both branches end in CheckForAccessMechanism: either directly, or after asynchronous
            // initialization through CommInitProxyOnCommInitializationDone.
            if (_commInitProxy.InitializationRequired(selectedNode))
            {
                // Attached before initialization starts; the handler removes itself when it runs.
                _commInitProxy.CommInitializationDone += CommInitProxyOnCommInitializationDone;
                _commInitProxy.InitializeCommunication(selectedNode, ReadWriteStatus.Reading);
            }
            else
            {
                CheckForAccessMechanism(selectedNode);
            }
        }

        private void ReadDiagnostics()
        {
            bool isReadDiagnosticsAllowed = true;
            // OptionFlags sets the after-sale access level and then reads. SwitchingCode lets the
            // OEM readout-protection handling decide, and a refusal blocks the read. Any other
            // mechanism reads directly.
            if (_accessMechanismReader.DeviceAccessMechanism == AccessMechanism.OptionFlags)
            {
                AccessControl.SetAfterSaleAccessLevel(_devLayer.SelectedDevice.Node);
            }
            else if (_accessMechanismReader.DeviceAccessMechanism == AccessMechanism.SwitchingCode)
            {
                isReadDiagnosticsAllowed = OemProtectionUtility.HandleOemReadoutProtectionForEngineering(
                    _commManager, _devLayer, this);
            }

            if (isReadDiagnosticsAllowed)
            {
                // The result arrives later through ReadDone, which also closes the waiting dialog.
                _currentDiagnosticsHandler.ReadConfiguration();
            }
            else
            {
                // A refused read has to do ReadDone's cleanup itself. Without this, Status would
                // stay Reading and the modal dialog would stay open.
                Status = ReadWriteStatus.Ready;
                Threading.ExecuteAction(InitializeDiagnosticsView, this);
                CloseWaitingForm();
            }
        }

        private bool CanAbortInitialize()
        {
            // The non-short-circuit & still queries the proxy when Status is not Reading, but the
            // result equals that of &&.
            bool abortSupported = Status == ReadWriteStatus.Reading
                & _commInitProxy.AbortInitializationSupported(_devLayer.SelectedDevice.Node);
            return abortSupported;
        }

        private void CommInitProxyOnCommInitializationDone(object sender,
            StatusEventArgs eventArgs)
        {
            // The subscription is one-shot, so a later initialization started from elsewhere does
            // not re-enter this read.
            _commInitProxy.CommInitializationDone -= CommInitProxyOnCommInitializationDone;
            // Once initialization has finished, the abort button is removed, so a click can no
            // longer reach AbortInitialization during the rest of the read.
            DisableWaitFormAbort();
            var initEventArgs = eventArgs as InitializeFinalizeStatusEventArgs;
            // Success, or an InitializeFinalizeStatusEventArgs carrying UserActionRequired, both
            // continue with the access-mechanism query. Example: a failed result with
            // UserActionRequired still proceeds.
            if (eventArgs.Result || initEventArgs != null &&
                initEventArgs.StatusResult.Equals(StatusResultValue.UserActionRequired))
            {
                CheckForAccessMechanism(_devLayer.SelectedDevice.Node);
            }
            else if (eventArgs.Cancelled)
            {
                // Cancellation closes the dialog, returns to Ready and reports a failure with an
                // empty message.
                CloseWaitingForm();
                Status = ReadWriteStatus.Ready;
                InvokeCommunicationStatusEvent(string.Empty, ComResult.Failed);
            }
            else
            {
                // A failed, not cancelled, initialization closes the dialog and resets Status to
                // Ready.
                CloseWaitingForm();
                Status = ReadWriteStatus.Ready;
                InvokeCommunicationStatusEvent(string.Empty, ComResult.Failed);
            }
        }

        private void DisableWaitFormAbort()
        {
            // The field keeps the last dialog after it is disposed, so a stale instance is skipped
            // here.
            if (_waitingForm != null && !_waitingForm.IsDisposed)
            {
                _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
                // The button change runs through Threading.ExecuteAction with this form, in the
                // same way as the view refreshes.
                Threading.ExecuteAction(() =>
                {
                    _waitingForm.ShowAbortButton(false);
                }, this);
            }
        }

        private void InitializeDiagnosticsView()
        {
            // There are five outcomes: diagnostics not allowed; an unsupported virtual device;
            // tables when the values exist; a "not read" message for a handler without values; and
            // a message when there is no selection or no handler.
            if (!_diagnosticsAllowed)
            {
                lblMessage.Text = DiagnosticsStrings.SelectedDeviceDoesNotHaveDiagnostics;
                lblMessage.Size = new Size(450, 50);
                lblMessage.Visible = true;
                pnlDiagnostics.Visible = false;
            }
            else if (_devLayer.SelectedDevice != null && _currentDiagnosticsHandler != null)
            {
                // Same virtual-device rule as CanRead, so the message explains why Read stays
                // disabled.
                if (_devLayer.GetVirtualDevices().Contains(_devLayer.SelectedDevice) &&
                    !_commManager.GetCommunicationHandler(_commManager.CurrentCommType)
                    .GetVirtualDeviceProperties().CanReadDiagnostics)
                {
                    pnlDiagnostics.Visible = false;
                    lblMessage.Text = Strings.NoDiagnosticsForVirtualDevice;
                    lblMessage.Visible = true;
                }
                else if (_currentDiagnosticsHandler.DiagnosticsViewModel != null
                && _currentDiagnosticsHandler.DiagnosticsViewModel.Values != null)
                {
                    // Add master table
                    pnlDiagnostics.Controls.Clear();
                    // The height is computed from row counts rather than measured, and it is
                    // applied after the table is added to the panel.
                    int masterTableHeight;
                    var masterTable = CreateMasterTable(out masterTableHeight);
                    pnlDiagnostics.Controls.Add(masterTable);
                    masterTable.Height = masterTableHeight;
                    pnlDiagnostics.Visible = true;
                    lblMessage.Visible = false;
                }
                else
                {
                    pnlDiagnostics.Visible = false;
                    lblMessage.Text = Strings.NoDiagnosticsRead;
                    lblMessage.Visible = true;
                }
            }
            else
            {
                pnlDiagnostics.Visible = false;
                // The device property SupportsWriteProtectionError chooses between the "not
                // supported" and the plain "no diagnostics" message.
                if (_devLayer.SelectedDevice != null && _devLayer.SelectedDevice.DeviceProperties.SupportsWriteProtectionError)
                {
                    lblMessage.Text = Strings.NotSupportedDevice;
                }
                else
                {
                    lblMessage.Text = Strings.NoDiagnostics;
                }
                lblMessage.Visible = true;
            }
        }

        private void ReadDone(object sender, ResultEventArgs eventArgs)
        {
            // Runs while Status is still Reading, before the reset below.
            PlayCommunicationDoneSound(eventArgs.Success == Success.True, Status);

            Status = ReadWriteStatus.Ready;
            // Only Success.False counts as failure; every other value is reported as success.
            InvokeCommunicationStatusEvent(eventArgs.Message,
                eventArgs.Success == Success.False ? ComResult.Failed : ComResult.Succes);
            // The view is rebuilt on the UI thread before the dialog is stopped, so the new values
            // are in place when control returns to the form.
            Threading.ExecuteAction(InitializeDiagnosticsView, this);
            CloseWaitingForm();
        }

        private void DeviceLayerOnDeviceSelectedEvent(object sender, EventArgs eventArgs)
        {
            // Detaches ReadDone from the previous handler before switching, so only the current
            // device's reads refresh the view.
            UnsubscribeToEvents();
            if (_diagnosticsAllowed && _devLayer.SelectedDevice != null)
            {
                // Example: selecting device A for the first time creates and caches a handler, and
                // selecting A again reuses it. After a scan starts, the cache for the current type
                // is empty, so A gets a new handler.
                if (!_infoPerDevice[_commManager.CurrentCommType].ContainsKey(_devLayer.SelectedDevice))
                {
                    IDiagnosticsDataHandler newObject = TabbedFeatureFactory
                        .GetDiagnosticsDataHandler(_devLayer, _communicationLayer,
                        Profile.GetApplicationProfile(), null);
                    _currentDiagnosticsHandler = newObject;
                    _infoPerDevice[_commManager.CurrentCommType].Add(_devLayer.SelectedDevice, _currentDiagnosticsHandler);
                }
                else
                {
                    _currentDiagnosticsHandler = _infoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
                }
                SubscribeToEvents();
            }

            // Runs even when nothing was switched. With no selected device, the view falls to the
            // message branch, even though the previous handler stays current.
            Threading.ExecuteAction(InitializeDiagnosticsView, this);
        }

        private TableLayoutPanel CreateMasterTable(out int masterTableHeight)
        {
            // Row 0 holds the headers and row 1 the two content tables; column 0 holds single
            // values and column 1 histograms.
            var table = new TableLayoutPanel { Dock = DockStyle.Top };
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));
            var labelExists = 0;
            if (_currentDiagnosticsHandler.DiagnosticsViewModel.SingleDiagnosticsValues.Any()
            || _currentDiagnosticsHandler.DiagnosticsViewModel.TimeDiagnosticsValues.Any()
            || _currentDiagnosticsHandler.DiagnosticsViewModel.BitDiagnosticsValues.Any())
            {
                // labelExists doubles as the width percent of column 0. It becomes 50 when any
                // single, time or bit value exists, giving 50/50; otherwise it stays 0 and the
                // histogram column takes 100.
                labelExists = 50;
                Label labelSingle = new Label
                {
                    Text = DiagnosticsStrings.SingleValues,
                    Font = new Font(SystemFonts.DefaultFont.FontFamily, SystemFonts.DefaultFont.Size, FontStyle.Bold),
                    Anchor = AnchorStyles.Left
                };
                // Each header is added only when its section has content, so an empty section
                // leaves its header cell blank.
                table.Controls.Add(labelSingle, 0, 0);
            }

            if (_currentDiagnosticsHandler.DiagnosticsViewModel.ListDiagnosticsValues.Any())
            {
                Label labelList = new Label
                {
                    Text = DiagnosticsStrings.Histograms,
                    Font = new Font(SystemFonts.DefaultFont.FontFamily, SystemFonts.DefaultFont.Size, FontStyle.Bold),
                    Anchor = AnchorStyles.Left
                };
                table.Controls.Add(labelList, 1, 0);
            }

            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, labelExists));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, labelExists == 0 ? 100 : 50));

            int histTableHeight;
            var histogramTable = CreateHistogramTable(
                _currentDiagnosticsHandler.DiagnosticsViewModel.ListDiagnosticsValues, out histTableHeight);
            int singleTableHeight;
            var singleTable = CreateSingleTable(
                _currentDiagnosticsHandler.DiagnosticsViewModel.SingleDiagnosticsValues,
                _currentDiagnosticsHandler.DiagnosticsViewModel.TimeDiagnosticsValues,
                _currentDiagnosticsHandler.DiagnosticsViewModel.BitDiagnosticsValues,
                out singleTableHeight);
            // The content row takes the taller child. Example: 3 single values give 69 px and 1
            // histogram gives 183 px, so the row is 183 px and 203 px is reported with the header.
            masterTableHeight = Math.Max(histTableHeight, singleTableHeight);
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, masterTableHeight));
            table.Controls.Add(singleTable, 0, 1);
            table.Controls.Add(histogramTable, 1, 1);
            masterTableHeight = masterTableHeight + LABEL_HEIGHT;
            return table;
        }

        private TableLayoutPanel CreateSingleTable(IList<SingleDiagnosticsValue> singleValues,
            IList<TimeDiagnosticsValue> timeValues,
            IList<BitDiagnosticsValue> bitValueCollections, out int singleTableHeight)
        {
            var table = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                Margin = new Padding(0)
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));

            var rowIndex = 0;
            // Rows are filled in the order time, single, bit, each taking the next rowIndex; the
            // same title/value label pattern repeats in all three loops.
            foreach (TimeDiagnosticsValue diagnosticsValue in timeValues)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

                var strTitle = diagnosticsValue.DisplayName;
                if (!string.IsNullOrEmpty(diagnosticsValue.DisplayUnit))
                {
                    strTitle += " (" + diagnosticsValue.DisplayUnit + ")";
                }

                //CreateSingleTableLabel and set property in order to reach 20px height for table
                var labelTitle = CreateSingleTableLabel(strTitle);
                labelTitle.AutoSize = false;
                labelTitle.AutoEllipsis = true;
                table.Controls.Add(labelTitle, 0, rowIndex);

                string labelValue;
                if (diagnosticsValue.DriverValue != null)
                {
                    // DriverValue is in seconds. Example: 9000 s gives a TotalHours of 2.5,
                    // truncated to 2, and 30 minutes, so hours are not capped at 24.
                    TimeSpan timeSpan = TimeSpan.FromSeconds(diagnosticsValue.DriverValue.Value);
                    labelValue = string.Format(DiagnosticsStrings.TimeRepresentation, (int)timeSpan.TotalHours, timeSpan.Minutes);
                }
                else
                {
                    labelValue = DiagnosticsStrings.NotAvailable;
                }

                var labelResult = CreateSingleTableLabel(labelValue);
                labelResult.AutoSize = false;
                labelResult.AutoEllipsis = true;
                table.Controls.Add(labelResult, 1, rowIndex);
                rowIndex++;
            }

            foreach (SingleDiagnosticsValue diagnosticsValue in singleValues)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

                var strTitle = diagnosticsValue.DisplayName;
                if (!string.IsNullOrEmpty(diagnosticsValue.DisplayUnit))
                {
                    strTitle += " (" + diagnosticsValue.DisplayUnit + ")";
                }

                //CreateSingleTableLabel and set property in order to reach 20px height for table
                var labelTitle = CreateSingleTableLabel(strTitle);
                labelTitle.AutoSize = false;
                labelTitle.AutoEllipsis = true;
                table.Controls.Add(labelTitle, 0, rowIndex);

                // Numbers are formatted with the invariant culture, and a null value shows the
                // "not available" text.
                var labelValue = diagnosticsValue.DriverValue?.ToString(CultureInfo.InvariantCulture) ?? DiagnosticsStrings.NotAvailable;
                var labelResult = CreateSingleTableLabel(labelValue);
                labelResult.AutoSize = false;
                labelResult.AutoEllipsis = true;
                table.Controls.Add(labelResult, 1, rowIndex);
                rowIndex++;
            }

            foreach (BitDiagnosticsValue bitValue in bitValueCollections)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

                var strTitle = bitValue.DisplayName;
                if (!string.IsNullOrEmpty(bitValue.DisplayUnit))
                {
                    strTitle += " (" + bitValue.DisplayUnit + ")";
                }

                //CreateSingleTableLabel and set property in order to reach 20px height for table
                var labelTitle = CreateSingleTableLabel(strTitle);
                labelTitle.AutoSize = false;
                labelTitle.AutoEllipsis = true;
                table.Controls.Add(labelTitle, 0, rowIndex);

                // A bit value is a plain bool, so it always shows the True or False text, never
                // "not available".
                string labelValue = bitValue.DriverValue ? DiagnosticsStrings.True : DiagnosticsStrings.False;
                var labelResult = CreateSingleTableLabel(labelValue);
                labelResult.AutoSize = false;
                labelResult.AutoEllipsis = true;
                table.Controls.Add(labelResult, 1, rowIndex);
                rowIndex++;
            }

            // Example: 2 time, 3 single and 1 bit value give 6 × 23 = 138 px.
            int masterTableHeight = (timeValues.Count + singleValues.Count + bitValueCollections.Count)
                * (LABEL_HEIGHT + LABEL_MARGIN);
            singleTableHeight = masterTableHeight;
            return table;
        }

        //Create a specific table containing histograms for list diagnostics value
        private TableLayoutPanel CreateHistogramTable(IList<ListDiagnosticsValue> listValues, out int histTableHeight)
        {
            var height = 0;
            // Created outside the try so that the catch can dispose it if building any chart
            // fails.
            var histogramTable = new TableLayoutPanel();
            try
            {
                histogramTable.Dock = DockStyle.Fill;
                histogramTable.Margin = new Padding(0);
                if (listValues.Any())
                {
                    foreach (ListDiagnosticsValue value in listValues)
                    {
                        Chart chart = null;
                        ChartArea area = null;
                        Title title = null;
                        Series series = null;
                        try
                        {
                            chart = new Chart();
                            area = new ChartArea();
                            // The parentheses are always added, even with an empty unit, unlike
                            // the titles in CreateSingleTable.
                            title = new Title(value.DisplayName + " (" + value.DisplayUnit + ")");
                            series = new Series();
                            //size of the chart
                            chart.Width = 270;
                            // 180 px equals the LABEL_HEIGHT * 9 row height used below, so each
                            // chart fits its row.
                            chart.Height = 180;
                            chart.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                            chart.Margin = new Padding(LABEL_MARGIN);

                            //chart area specifications
                            area.Name = "chartArea";
                            area.AxisX.MajorGrid.Enabled = false;
                            area.AxisX.MinorGrid.Enabled = false;
                            area.AxisX.LabelStyle.Font = new Font("Verdana", 8f, FontStyle.Regular);
                            area.AxisY.MajorGrid.Enabled = false;
                            area.AxisY.MinorGrid.Enabled = false;
                            area.AxisY.LabelStyle.Font = new Font("Verdana", 8f, FontStyle.Regular);
                            chart.ChartAreas.Add(area);

                            //title specifications
                            title.Docking = Docking.Bottom;
                            chart.Titles.Add(title);

                            //series specifications
                            series.ChartArea = "chartArea";
                            series.IsValueShownAsLabel = true;
                            var index = 0;
                            foreach (var point in value.ListItems)
                            {
                                // X positions run 0, 1, 2 in list order, and each point's axis
                                // label is the item's display name.
                                DataPoint serie = new DataPoint(index, point.DriverValue);
                                try
                                {
                                    serie.AxisLabel = point.DisplayName;
                                    series.Points.Add(serie);
                                    index++;
                                }
                                catch (Exception)
                                {
                                    // A point that fails to be added is disposed before
                                    // rethrowing; the outer catch then disposes the chart parts.
                                    serie.Dispose();
                                    throw;
                                }
                            }
                            chart.Series.Add(series);

                            //add chart in the table containing chart
                            histogramTable.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT * 9));
                            histogramTable.Controls.Add(chart);
                        }
                        catch (Exception)
                        {
                            series?.Dispose();
                            title?.Dispose();
                            area?.Dispose();
                            chart?.Dispose();
                            throw;
                        }
                    }

                    // Example: two histograms give 2 × (180 + 3) = 366 px; no histograms leave the
                    // height at 0.
                    height = listValues.Count * (LABEL_HEIGHT * 9 + LABEL_MARGIN);
                }
            }
            catch (Exception)
            {
                // A failure disposes the whole table and rethrows, so no partly built table is
                // returned.
                histogramTable.Dispose();
                throw;
            }
            histTableHeight = height;
            return histogramTable;
        }

        private void ScanStartedEventHandler(object sender, EventArgs e)
        {
            // Only the current communication type's cache is cleared. The current handler stays in
            // use until the next device selection.
            _infoPerDevice[_commManager.CurrentCommType].Clear();
        }

        private void AccessMechanismReceived(object sender, EventArgs eventArgs)
        {
            // One-shot detach, matching the attach in CheckForAccessMechanism.
            _accessMechanismReader.AccessMechanismReturned -= AccessMechanismReceived;
            ReadDiagnostics();
        }

        private void DiagnosticsFormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing removes the per-read and per-handler subscriptions; Dispose removes the
            // device and scan subscriptions.
            UnsubscribeToEvents();
        }

        private void UnsubscribeToEvents()
        {
            if (_currentDiagnosticsHandler != null)
            {
                // Removing a handler that was never attached has no effect, so this is harmless
                // before the first subscription.
                _currentDiagnosticsHandler.ReadDone -= ReadDone;
            }

            if (_accessMechanismReader != null)
            {
                _accessMechanismReader.AccessMechanismReturned -= AccessMechanismReceived;
            }
        }

        private void SubscribeToEvents()
        {
            if (_currentDiagnosticsHandler != null)
            {
                // Paired with the UnsubscribeToEvents call at the start of device selection, so
                // even when the same handler is reselected it ends up attached only once.
                _currentDiagnosticsHandler.ReadDone += ReadDone;
            }
        }
    }
}
