/*
 * Shows energy meter values for the selected device and runs reads and resets on it behind a modal
 * waiting dialog. Selecting a device picks or creates an energy meter data handler, cached per
 * communication type and per device, and subscribes to its ActionDone. InitForm then shows either
 * a message label or a table built from that handler's view model. A read goes through
 * communication initialization if needed, then an access-mechanism check, then the handler's Read;
 * a reset goes through initialization only, then the handler's Reset. Both finish in OnActionDone,
 * which sets Status back to idle, reports the result, refreshes the view and stops the waiting
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CapabilitiesModule;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeaturesHandler;
using FeaturesHandler.DataHandler.EnergyMeter;
using FeaturesHandler.ViewModel;
using NetworkLayout;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary> The energy meter Form. </summary>
    public class EnergyMeterForm : ParentUserForm
    {
        /// <summary>
        /// Each label is 20 px high with a 3 px margin on every side.
        /// </summary>
        private const int LABEL_HEIGHT = 20;
        private const int LABEL_MARGIN = 3;
        private const int MASTER_TABLE_HEADER_HEIGHT = 20;
        /// <summary>
        /// The table has three columns: a 300 px name column, a 100 px value column, and a last
        /// column that takes the rest of the width.
        /// </summary>
        private const int MASTER_TABLE_COL1_ABSOLUTE = 300;
        private const int MASTER_TABLE_COL2_ABSOLUTE = 100;
        private const int MASTER_TABLE_COL3_PERCENT = 100;

        // Communication proxy used to read/write
        private readonly CommInitializationProxy _commInitProxy;
        /// <summary>
        /// Cache of data handlers, keyed first by communication type and then by device.
        /// Reselecting a device reuses its handler instead of creating a new one.
        /// </summary>
        private readonly Dictionary<CommType, Dictionary<IDevice, IEnergyMeterDataHandler>> _infoPerDevice = new Dictionary<CommType, Dictionary<IDevice, IEnergyMeterDataHandler>>();
        // If the form is allowed
        private readonly bool _allowed;
        // Access mechanism reader
        private readonly AccessMechanismReader _accessMechanismReader;
        // Current energy meter data handler
        private IEnergyMeterDataHandler _currentEnergyMeterHandler;
        // Waiting form instance
        private WaitingForm _waitingForm;

        /// <summary>
        /// The constructor fills the cache with one empty dictionary for every CommType value
        /// before anything else. This means lookups by CurrentCommType never find a missing key.
        /// InitForm runs at the end, and since no handler exists yet it shows a message instead of
        /// the table.
        /// </summary>
        internal EnergyMeterForm(IDeviceLayer deviceLayer, ICommunicationManager commManager, PreferencesManager preferences, bool allowed,
            FocusDelegate focusDelegate)
            : base(deviceLayer, commManager, preferences.Preferences, focusDelegate)
        {
            foreach (CommType commType in Enum.GetValues(typeof(CommType)))
            {
                _infoPerDevice.Add(commType, new Dictionary<IDevice, IEnergyMeterDataHandler>());
            }
            InitializeComponent();

            // Allowed handling
            _allowed = allowed;

            // Initialize the comm proxy
            _commInitProxy = new CommInitializationProxy(_commManager);
            _accessMechanismReader = new AccessMechanismReader(commManager);
            // These two subscriptions are removed again in Dispose.
            _devLayer.DeviceSelectedEvent += OnDeviceSelected;
            SharedEvents.hds += OnCommTypeChanged;
            InitForm();
        }

        /// <see cref="ParentUserForm.Read"/>
        public override void Read()
        {
            CheckIfDisposed();
            // When CanRead refuses, Status is left unchanged and no dialog opens.
            if (!CanRead())
            {
                return;
            }

            // Status must be set before ShowWaitingForm, because IsReadAbortSupported checks it to
            // decide whether to offer an abort button.
            Status = ReadWriteStatus.StatusReading;
            // When no user action is required, the header and text from the proxy are replaced
            // with the generic reading header and empty text. Otherwise the proxy's prompt is
            // shown as it is.
            if (!_commInitProxy.InitializationRequiresUserAction(_devLayer.SelectedDevice.Node, out var header, out var text))
            {
                header = EnergyMeterStrings.LocalizedText6;
                text = string.Empty;
            }
            ShowWaitingForm(ReadSelectedDevice, header, text, IsReadAbortSupported());
        }

        /// <see cref="ParentUserForm.Reset"/>
        public override void Reset()
        {
            CheckIfDisposed();
            Status = ReadWriteStatus.StatusResetting;
            // Unlike Read, Reset does not check CanRead. It goes straight to the resetting status
            // and dialog.
            if (!_commInitProxy.InitializationRequiresUserAction(_devLayer.SelectedDevice.Node, out var header, out var text))
            {
                header = EnergyMeterStrings.LocalizedText8;
                text = string.Empty;
            }
            ShowWaitingForm(ResetSelectedDevice, header, text, IsResetAbortSupported());
        }

        /// <see cref="ParentUserForm.Dispose(bool)"/>
        protected override void Dispose(bool disposing)
        {
            // Detaching here stops device-selection and shared events from reaching the form after
            // it is disposed.
            _devLayer.DeviceSelectedEvent -= OnDeviceSelected;
            SharedEvents.hds -= OnCommTypeChanged;
            base.Dispose(disposing);
        }

        #region Private Helpers

        /// <summary> Inits the form. </summary>
        private void InitForm()
        {
            // If the form is not allowed
            if (!_allowed)
            {
                // The form is not allowed text
                lblMessage.Text = EnergyMeterStrings.LocalizedText9;
                // A form that is not allowed returns here before any device check. Because
                // _allowed is readonly, the panel stays hidden for the form's whole lifetime.
                lblMessage.Size = new Size(484, 92);
                lblMessage.Visible = true;
                pnlEnergyMeter.Visible = false;
                return;
            }

            // The handler stays null until a device has been selected while the form is allowed.
            // The message is Strings.gzy when the device supports the write protection error, and
            // LocalizedText3 otherwise, including when no device is selected.
            if (_devLayer.SelectedDevice is null || _currentEnergyMeterHandler is null)
            {
                // Set to invisble
                pnlEnergyMeter.Visible = false;

                // Set the write protection text
                lblMessage.Text = _devLayer.SelectedDevice != null && _devLayer.SelectedDevice.DeviceProperties.SupportsWriteProtectionError
                    ? Strings.gzy
                    : EnergyMeterStrings.LocalizedText3;
                lblMessage.Visible = true;
                return;
            }

            // A virtual device gets the table only if the current communication handler's virtual
            // device properties allow reading the energy meter.
            if (_devLayer.GetVirtualDevices().Contains(_devLayer.SelectedDevice) && !_commManager.GetCommunicationHandler(_commManager.CurrentCommType).GetVirtualDeviceProperties().CanReadEnergyMeter)
            {
                pnlEnergyMeter.Visible = false;
                lblMessage.Text = EnergyMeterStrings.LocalizedText4;
                lblMessage.Visible = true;
                return;
            }

            // If there is no viewmodel
            if (_currentEnergyMeterHandler.EnergyMeterViewModel is null)
            {
                pnlEnergyMeter.Visible = false;
                lblMessage.Text = EnergyMeterStrings.LocalizedText5;
                lblMessage.Visible = true;
                return;
            }

            // Replace the table
            pnlEnergyMeter.Controls.Clear();
            // The table is rebuilt from scratch on every refresh, so it always shows the view
            // model's current values.
            pnlEnergyMeter.Controls.Add(CreateTable());
            // Make the table visible
            pnlEnergyMeter.Visible = true;
            lblMessage.Visible = false;
        }

        /// <summary> Checks whether the device is disposed. </summary>
        private void CheckIfDisposed()
        {
            // Read and Reset are public and can be called after disposal, so they fail here first.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// An abort is offered only during a read, and only when the proxy supports aborting
        /// initialization for the selected node.
        /// </summary>
        private bool IsReadAbortSupported()
        {
            return Status == ReadWriteStatus.StatusReading && _commInitProxy.AbortInitializationSupported(_devLayer.SelectedDevice.Node);
        }

        private bool IsResetAbortSupported()
        {
            return Status == ReadWriteStatus.StatusResetting && _commInitProxy.AbortInitializationSupported(_devLayer.SelectedDevice.Node);
        }

        /// <summary>
        /// ShowDialog blocks until the waiting form closes, and the using block then disposes it.
        /// The abort handler is attached only when the button is shown.
        /// </summary>
        private void ShowWaitingForm(Action actionHandler, string header, string text, bool showAbortButton)
        {
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.hqx = header;
                _waitingForm.hra = text;
                _waitingForm.bts(showAbortButton);
                if (showAbortButton)
                {
                    _waitingForm.hrc += OnCommInitializationAbort;
                }
                _waitingForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// The handler detaches itself, so each dialog sends at most one abort request. Nothing is
        /// aborted when no device is selected.
        /// </summary>
        private void OnCommInitializationAbort(object sender, EventArgs eventArgs)
        {
            _waitingForm.hrc -= OnCommInitializationAbort;
            if (_devLayer?.SelectedDevice is null)
            {
                return;
            }
            _commInitProxy.AbortInitialization(_commManager.CurrentCommType);
        }

        private void StopWaitingForm()
        {
            _waitingForm.bts();
        }

        /// <summary>
        /// The handler is subscribed before the read starts, so a result that arrives during
        /// ReadAccessMechanism is not missed. OnAccessMechanismReturned detaches it again, so each
        /// read calls DoRead once.
        /// </summary>
        private void CheckAccessMechanismAndPerformRead(NetworkNode node)
        {
            _accessMechanismReader.AccessMechanismReturned += OnAccessMechanismReturned;
            _accessMechanismReader.ReadAccessMechanism(node);
        }

        /// <summary>
        /// When no initialization is needed, the read goes straight to the access check. Otherwise
        /// the read continues from OnReadCommInitializationDone.
        /// </summary>
        private void CheckInitAndPerformRead(NetworkNode selectedNode)
        {
            if (!_commInitProxy.InitializationRequired(selectedNode))
            {
                CheckAccessMechanismAndPerformRead(selectedNode);
                return;
            }

            _commInitProxy.CommInitializationDone += OnReadCommInitializationDone;
            _commInitProxy.InitializeCommunication(selectedNode, ReadWriteStatus.StatusReading, true);
        }

        /// <summary>
        /// The AfterSale mechanism sets the access level and continues. Password continues only if
        /// UserPrompts.yc returns true. Any other mechanism continues as it is. If the read is
        /// declined, no ActionDone follows, so this method itself sets Status to idle, refreshes
        /// the view and stops the dialog.
        /// </summary>
        private void DoRead()
        {
            var allowed = true;
            if (_accessMechanismReader.DeviceAccessMechanism == AccessMechanism.AfterSale)
            {
                AccessControl.SetAfterSaleAccessLevel(_devLayer.SelectedDevice.Node);
            }
            else if (_accessMechanismReader.DeviceAccessMechanism == AccessMechanism.Password)
            {
                allowed = UserPrompts.yc(_commManager, _devLayer, this);
            }

            if (allowed)
            {
                _currentEnergyMeterHandler.Read();
                return;
            }

            Status = ReadWriteStatus.StatusIdle;
            Utility.Threading.ExecuteAction(InitForm, this);
            StopWaitingForm();
        }

        /// <summary>
        /// A reset skips the access-mechanism check that a read performs.
        /// </summary>
        private void CheckInitAndPerformReset(NetworkNode selectedNode)
        {
            if (!_commInitProxy.InitializationRequired(selectedNode))
            {
                _currentEnergyMeterHandler.Reset();
                return;
            }

            _commInitProxy.CommInitializationDone += OnResetCommInitializationDone;
            _commInitProxy.InitializeCommunication(selectedNode, ReadWriteStatus.StatusResetting, true);
        }

        /// <summary>
        /// The handler detaches itself, so each initialization triggers one continuation.
        /// </summary>
        private void OnReadCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            _commInitProxy.CommInitializationDone -= OnReadCommInitializationDone;
            // CompletedCommand runs before the result is checked, on both success and failure.
            CompletedCommand();
            var success = eventArgs.Result;
            if (!success && eventArgs is InitializeFinalizeStatusEventArgs eventArgsInitFinalize)
            {
                var eventArgsStatus = eventArgsInitFinalize.StatusResult;
                // A failed result still counts as success when its status is
                // StatusServiceToolIncompleted, and the read continues.
                success = eventArgsStatus.Equals(StatusResultValue.StatusServiceToolIncompleted);
            }
            if (success)
            {
                CheckAccessMechanismAndPerformRead(_devLayer.SelectedDevice.Node);
                return;
            }

            // On failure, this path mirrors the completion in OnActionDone, except that it reports
            // Failed with an empty message and plays no sound.
            StopWaitingForm();
            Status = ReadWriteStatus.StatusIdle;
            InvokeCommunicationStatusEvent(string.Empty, ComResult.Failed);
        }

        /// <summary>
        /// Same flow as OnReadCommInitializationDone, but on success it calls the handler's Reset
        /// directly.
        /// </summary>
        private void OnResetCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            _commInitProxy.CommInitializationDone -= OnResetCommInitializationDone;
            CompletedCommand();
            var success = eventArgs.Result;
            if (!success && eventArgs is InitializeFinalizeStatusEventArgs eventArgsInitFinalize)
            {
                var eventArgsStatus = eventArgsInitFinalize.StatusResult;
                success = eventArgsStatus.Equals(StatusResultValue.StatusServiceToolIncompleted);
            }
            if (success)
            {
                _currentEnergyMeterHandler.Reset();
                return;
            }

            StopWaitingForm();
            Status = ReadWriteStatus.StatusIdle;
            InvokeCommunicationStatusEvent(string.Empty, ComResult.Failed);
        }

        /// <summary>
        /// Once initialization has finished, the abort handler is detached so no abort can be
        /// requested. CloseWaitingForm is passed to Utility.Threading.ExecuteAction together with
        /// this form.
        /// </summary>
        private void CompletedCommand()
        {
            if (!(_waitingForm is null) && !_waitingForm.IsDisposed)
            {
                _waitingForm.hrc -= OnCommInitializationAbort;
                Utility.Threading.ExecuteAction(CloseWaitingForm, this);
            }
        }

        /// <summary>
        /// The old handler is detached first, so it can no longer raise ActionDone into this form.
        /// This also drops any pending access-mechanism callback. InitForm runs even when no device
        /// is selected, so the message state is shown.
        /// </summary>
        private void OnDeviceSelected(object sender, EventArgs eventArgs)
        {
            RemoveViewModelHandler();
            if (_allowed)
            {
                var device = _devLayer.SelectedDevice;
                if (!(device is null))
                {
                    // The cache is looked up under the current communication type. On the first
                    // selection the factory creates a handler and stores it; later selections
                    // reuse it.
                    var exists = _infoPerDevice[_commManager.CurrentCommType].ContainsKey(_devLayer.SelectedDevice);
                    if (!exists)
                    {
                        var newHandler = TabbedFeatureFactory.GetEnergyMeterDataHandler(_devLayer, _commManager.GetCurrentCommunicationLayer, Profile.GetApplicationProfile());
                        _currentEnergyMeterHandler = newHandler;
                        _infoPerDevice[_commManager.CurrentCommType].Add(_devLayer.SelectedDevice, _currentEnergyMeterHandler);
                    }
                    else
                    {
                        _currentEnergyMeterHandler = _infoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
                    }
                    AddViewModelHandler();
                }
            }
            Utility.Threading.ExecuteAction(InitForm, this);
        }

        /// <summary>
        /// This clears the handlers cached under whatever communication type is current when the
        /// event fires. The next selection therefore creates new handlers.
        /// </summary>
        private void OnCommTypeChanged(object sender, EventArgs e)
        {
            _infoPerDevice[_commManager.CurrentCommType].Clear();
        }

        private void RemoveViewModelHandler()
        {
            if (!(_currentEnergyMeterHandler is null))
            {
                _currentEnergyMeterHandler.ActionDone -= OnActionDone;
            }
            if (!(_accessMechanismReader is null))
            {
                _accessMechanismReader.AccessMechanismReturned -= OnAccessMechanismReturned;
            }
        }

        private void AddViewModelHandler()
        {
            if (!(_currentEnergyMeterHandler is null))
            {
                _currentEnergyMeterHandler.ActionDone += OnActionDone;
            }
        }

        /// <summary>
        /// Status is captured before being reset, because the completion sound depends on whether a
        /// read or a reset was running.
        /// </summary>
        private void OnActionDone(object sender, ResultEventArgs eventArgs)
        {
            var success = eventArgs.Success == FeatureGenerics.ComResult.Success;
            var status = Status;

            PlayCommunicationDoneSound(success, status);
            Status = ReadWriteStatus.StatusIdle;

            // Only CommunicationFailed is reported as Failed. Every other result, including other
            // non-success results, is reported as Succes.
            InvokeCommunicationStatusEvent(eventArgs.Message, eventArgs.Success == FeatureGenerics.ComResult.CommunicationFailed ? ComResult.Failed : ComResult.Succes);

            Utility.Threading.ExecuteAction(InitForm, this);
            StopWaitingForm();
        }

        private void OnAccessMechanismReturned(object sender, EventArgs eventArgs)
        {
            // The handler detaches itself before DoRead, so a later result cannot start a second
            // read.
            _accessMechanismReader.AccessMechanismReturned -= OnAccessMechanismReturned;
            DoRead();
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            RemoveViewModelHandler();
        }

        /// <summary>
        /// Labels have a fixed height, no auto-sizing and an ellipsis, so long text is cut off
        /// inside the fixed-width columns.
        /// </summary>
        private Label CreateLabel(string text, ContentAlignment alignment)
        {
            return new Label
            {
                Height = LABEL_HEIGHT, //px
                Margin = new Padding(LABEL_MARGIN), //px
                Dock = DockStyle.Fill,
                Text = text,
                AutoSize = false,
                AutoEllipsis = true,
                TextAlign = alignment
            };
        }

        /// <summary>
        /// When the view model does not reset energy automatically, row 0 holds a reset button and
        /// two empty labels. The value rows then start at row 1.
        /// </summary>
        private TableLayoutPanel CreateTable()
        {
            var table = new TableLayoutPanel {Dock = DockStyle.Fill};
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, MASTER_TABLE_COL1_ABSOLUTE));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, MASTER_TABLE_COL2_ABSOLUTE));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, MASTER_TABLE_COL3_PERCENT));

            // If add the reset button
            if (!((EnergyMeterViewModelData)_currentEnergyMeterHandler.EnergyMeterViewModel).AutoResetEnergy)
            {
                // Add button and labels
                var resetButton = new ZentevikButton { Text = EnergyMeterStrings.LocalizedText7, Width = 120 }; //px
                resetButton.Click += OnButtonClick;
                // The button row sizes itself to the button, while value rows use a fixed height.
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.Controls.Add(resetButton, 0, 0);
                table.Controls.Add(CreateLabel(string.Empty, ContentAlignment.MiddleLeft), 1, 0);
                table.Controls.Add(CreateLabel(string.Empty, ContentAlignment.MiddleLeft), 2, 0);
            }

            // Loop over the energy meter values
            var energyMeterValues = ((EnergyMeterViewModelData)_currentEnergyMeterHandler.EnergyMeterViewModel).GetValues();
            for (var i = 0; i < energyMeterValues.Count; i++)
            {
                // The value index is shifted by one when the button takes row 0. For example, with
                // the button shown, value 0 goes to row 1 and value 2 to row 3.
                CreateRow(table, energyMeterValues[i], i + (((EnergyMeterViewModelData)_currentEnergyMeterHandler.EnergyMeterViewModel).AutoResetEnergy ? 0 : 1));
            }

            // Add label
            table.Controls.Add(CreateLabel(string.Empty, ContentAlignment.MiddleLeft));

            // A last empty label is placed in the next free cell before the table is returned.
            return table;
        }

        private void CreateRow(TableLayoutPanel table, EnergyMeterValue value, int index)
        {
            // Each value row gets its own fixed 20 px row style.
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, MASTER_TABLE_HEADER_HEIGHT));

            // Add the name
            table.Controls.Add(CreateLabel(value.DisplayName, ContentAlignment.MiddleLeft), 0, index);

            // Get the value
            var valueString = string.Empty;
            var valueData = value.DisplayValue;
            // When there is no value, only the unit, if any, is shown. When there is neither, the
            // value cell is empty.
            if (valueData.HasValue)
            {
                // Get the value with the correct amount of decimals
                valueString = valueData.ToString();
                // Zeros are added in front until the digits outnumber the decimals, and then a
                // point is inserted. For example, "5" with 2 decimals becomes "005" and then
                // "0.05", and "1234" with 2 decimals becomes "12.34".
                if (value.DisplayNumberOfDecimalDigits > 0)
                {
                    // Get the correct string value from the decimal value
                    while (valueString.Length <= value.DisplayNumberOfDecimalDigits)
                    {
                        // Add zero's in front
                        valueString = "0" + valueString;
                    }

                    // Add the decimal symbol
                    valueString = valueString.Insert(valueString.Length - value.DisplayNumberOfDecimalDigits, ".");
                }
            }

            // If there is a unit
            if (!string.IsNullOrEmpty(value.DisplayUnit))
            {
                // Add the unit
                valueString += $" {value.DisplayUnit}";
            }

            // Add the value
            table.Controls.Add(CreateLabel(valueString, ContentAlignment.MiddleRight), 1, index);

            // Add the third empty column
            table.Controls.Add(CreateLabel(string.Empty, ContentAlignment.MiddleRight), 2, index);
        }

        /// <summary>
        /// The button enables ResetEnabled on the view model and then goes through Reset, which
        /// opens the waiting dialog.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            ((EnergyMeterViewModelData)_currentEnergyMeterHandler.EnergyMeterViewModel).ResetEnabled.Value = true;
            Reset();
        }

        /// <summary>
        /// Passed to the waiting form as its action. It reads the selected device's node when
        /// called.
        /// </summary>
        private void ReadSelectedDevice()
        {
            CheckInitAndPerformRead(_devLayer.SelectedDevice.Node);
        }

        /// <summary>
        /// Passed to the waiting form as its action for a reset.
        /// </summary>
        private void ResetSelectedDevice()
        {
            CheckInitAndPerformReset(_devLayer.SelectedDevice.Node);
        }

        /// <summary>
        /// lblMessage and pnlEnergyMeter both sit inside pnlMain, and InitForm shows one and hides
        /// the other. OnClosing is attached to FormClosing here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlEnergyMeter = new System.Windows.Forms.Panel();
            this.lblMessage = new LordeMex.ZentevikLabel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlEnergyMeter
            //
            this.pnlEnergyMeter.AutoScroll = true;
            this.pnlEnergyMeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEnergyMeter.Location = new System.Drawing.Point(0, 0);
            this.pnlEnergyMeter.Name = "pnlEnergyMeter";
            this.pnlEnergyMeter.Size = new System.Drawing.Size(534, 485);
            this.pnlEnergyMeter.TabIndex = 1;
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(0x24, 0x24, 0x24);
            this.lblMessage.Font = new System.Drawing.Font("Frutiger 45 Light", 13.2F);
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(49, 138);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(484, 46);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Write protection is prohibited by the Service Tool settings.";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pnlMain
            //
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add(this.pnlEnergyMeter);
            this.pnlMain.Controls.Add(this.lblMessage);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(534, 485);
            this.pnlMain.TabIndex = 1;
            //
            // EnergyMeterForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0xA5, 0xA5, 0xA5);
            this.ClientSize = new System.Drawing.Size(534, 485);
            this.Controls.Add(this.pnlMain);
            this.Font = new System.Drawing.Font("Frutiger 45 Light", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.Name = "EnergyMeterForm";
            this.Text = "Energy Meter";
            this.FormClosing += OnClosing;
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// lblMessage carries every status and error text that InitForm sets.
        /// </summary>
        private ZentevikLabel lblMessage;
        private Panel pnlMain;
        private Panel pnlEnergyMeter;
        #endregion

        /// <summary>
        /// Queued by CompletedCommand through Utility.Threading.ExecuteAction.
        /// </summary>
        private void CloseWaitingForm()
        {
            _waitingForm.bts(false);
        }
    }
}
