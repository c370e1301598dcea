/*
 * Base class for long-running jobs shown behind a modal WaitingForm. Start stores the owner
 * control and calls the subclass's StartSpecific. Initialize either starts communication
 * initialization through the proxy and waits for its done event, or goes straight to
 * StartMainFunction, which clears devices and runs the subclass's MainFunction. FinalizeJob
 * finalizes communication when needed, and the finalization callback loads devices unless
 * _continueLoadingDevices is set. The device-loaded callback then closes the form, or, on an empty
 * result, asks the user to retry (restart via StartSpecific) or cancel (finalize and close). Each
 * event handler unsubscribes itself as its first step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DatabaseHandler;
using DeviceLayerInterface;
using MultiOne.Forms;
using NetworkLayout;
using Utility;


namespace MultiOne.UserActions {
    internal abstract class WaitingFormUserActionsTemplate {
        /// <summary>
        /// Node passed to initialization, finalization and device loading; its child nodes are
        /// cleared when no devices are found.
        /// </summary>
        private readonly NetworkNode _networkNode;
        private readonly DevLayer.DeviceLayer _deviceLayer;
        /// <summary>
        /// Assigned by ShowWaitingForm and set back to null by CloseWaitingForm once the form is
        /// stopped.
        /// </summary>
        private WaitingForm _waitingForm;
        /// <summary>
        /// When true, FinalizationDone does not start another device load. It is set after a
        /// database error or a cancelled no-devices prompt, and cleared on retry or a non-empty
        /// result.
        /// </summary>
        private bool _continueLoadingDevices;
        /// <summary>
        /// Keeps the no-devices prompt from being raised again while one is open; both answers set
        /// it back to true.
        /// </summary>
        private bool _checkMessageBox=true;
        protected WaitingFormUserActionsTemplate(NetworkNode networkNode, DevLayer.DeviceLayer deviceLayer,
                                     CommInitializationProxy commInitializationProxy) {

            _networkNode = networkNode;
            _deviceLayer = deviceLayer;
            InitializationProxy = commInitializationProxy;
        }

        /// <summary>
        /// Set by the abort handler and cleared at the end of every DevicesLoaded, so an empty
        /// result during an abort shows no retry prompt.
        /// </summary>
        public bool IsAbortInProgress { get; set; }

        protected CommInitializationProxy InitializationProxy { get; private set; }
        protected Control Owner { get; private set; }

        /// <summary>
        /// Owner must be set before StartSpecific, because dialogs and every
        /// Threading.ExecuteAction call use it.
        /// </summary>
        internal void Start(Control owner) {
            Owner = owner;
            StartSpecific();
        }

        protected void LoadDevices() {
            // The handler is attached before LoadDevices is called, so a completion raised during
            // the call is still received.
            _deviceLayer.DevicesLoaded += DevicesLoaded;
            try {
                _deviceLayer.LoadDevices(_networkNode, ApplicationState.ApplicationType);
            }
            catch (DatabaseException) {
                _deviceLayer.DevicesLoaded -= DevicesLoaded;
                ShowErrorDialog(Strings.DatabaseException, Strings.DatabaseError);
                _continueLoadingDevices = true;
                FinalizeJob();
                CloseWaitingForm();
            }
        }

        protected abstract void StartSpecific();
        protected abstract void MainFunction();
        protected abstract void Abort();
        protected abstract string GetNoDevicesMessage();

        protected void AbortLoadDevices(bool isInstantAbort) {
            _deviceLayer.AbortLoadDevices(isInstantAbort);
        }

        protected void ShowErrorDialog(string message, string caption) {
            if (_waitingForm != null) {
                _waitingForm.ShowMessageBox(message, caption);
            }
        }

        protected DialogResult ShowDialog(string message, string caption, MessageBoxButtons messageBoxButtons) {
           return _waitingForm.ShowMessageBox(message, caption, messageBoxButtons);
        }

        /// <summary>
        /// Any result other than OK, such as closing the dialog, yields CommissioningChoice.None.
        /// </summary>
        protected CommissioningChoice ShowDiscoveryConflictForm() {
            using (DiscoveryConflictForm discoveryConflictForm = new DiscoveryConflictForm()) {
                if (discoveryConflictForm.ShowDialog(Owner) == DialogResult.OK) {
                    return discoveryConflictForm.CommissioningChoice;
                }
            }
            return CommissioningChoice.None;
        }

        protected void ShowProgress(string status) {
            Threading.ExecuteAction(() => _waitingForm.CustomTextLine1 = status, Owner);
        }

        protected void ShowProgress(string status, string devicesFoundText) {
            Threading.ExecuteAction(() => ShowProgressOnUi(status, devicesFoundText), Owner);
        }
        
        protected void UpdateWaitingForm(string header, string subheaderLine1, string subheaderLine2, string textLine1,
            string textLine2, bool abortButtonVisible) {
            // Each field is set through its own ExecuteAction call against Owner.
            Threading.ExecuteAction(() => _waitingForm.HeaderText = header, Owner);
            Threading.ExecuteAction(() => _waitingForm.SubheaderTextLine1 = subheaderLine1, Owner);
            Threading.ExecuteAction(() => _waitingForm.SubheaderTextLine2 = subheaderLine2, Owner);
            Threading.ExecuteAction(() => _waitingForm.CustomTextLine1 = textLine1, Owner);
            Threading.ExecuteAction(() => _waitingForm.CustomTextLine2 = textLine2, Owner);
            Threading.ExecuteAction(() => _waitingForm.ShowAbortButton(abortButtonVisible), Owner);
        }

        protected void FinalizeJob() {
            ShowProgress(UserActionsStrings.Finalizing);
            // Finalization is only needed when initialization was; otherwise the form is closed at
            // once and no device load follows.
            if (InitializationProxy.InitializationRequired(_networkNode)) {
                InitializationProxy.CommFinalizationDone += FinalizationDone;
                InitializationProxy.FinalizeCommunication(_networkNode);
            }
            else {
                CloseWaitingForm();
            }
        }

        protected void ShowWaitingForm(Action action, string header, string subheaderLine1, string subheaderLine2, 
            bool showAbortButton) {
            // The using block disposes the form once ShowDialog returns; the action is handed to
            // the form's constructor.
            using (_waitingForm = new WaitingForm(action)) {
                _waitingForm.HeaderText = header;
                _waitingForm.SubheaderTextLine1 = subheaderLine1;
                _waitingForm.SubheaderTextLine2 = subheaderLine2;
                _waitingForm.ShowAbortButton(showAbortButton);
                // The abort handler is wired only when the button is shown.
                if (showAbortButton) {
                    _waitingForm.AbortButtonClicked += WaitingFormAbortButtonClicked;
                }
                Threading.ExecuteAction(() => _waitingForm.ShowDialog(Owner), Owner);
            }
        }

        protected void Initialize(string initializingText) {
            // When initialization is needed, MainFunction runs later from InitializationDone;
            // otherwise it runs here synchronously.
            if (InitializationProxy.InitializationRequired(_networkNode)) {
                ShowProgress(initializingText);
                InitializationProxy.CommInitializationDone += InitializationDone;
                InitializationProxy.InitializeCommunication(_networkNode, ReadWriteStatus.Proper, true);
            }
            else {
                StartMainFunction();
            }
        }

        private void ShowProgressOnUi(string status, string devicesFoundText) {
            if (_waitingForm != null) {
                _waitingForm.CustomTextLine1 = status;
                _waitingForm.CustomTextLine2 = devicesFoundText;
            }
        }

        private void CloseWaitingForm() {
            if (_waitingForm != null) {
                // A form already disposed is left alone and the field keeps its reference.
                if (!_waitingForm.IsDisposed) {
                    _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
                    _waitingForm.Stop();
                    _waitingForm = null;
                }
            }
        }

        private void FinalizationDone(object sender, StatusEventArgs eventArgs) {
            InitializationProxy.CommFinalizationDone -= FinalizationDone;
            // With the flag false, a finalized job goes on to load devices, which ends in
            // DevicesLoaded.
            if (!_continueLoadingDevices) {
                LoadDevices();
            }
        }

        private void InitializationDone(object sender, StatusEventArgs eventArgs) {
            InitializationProxy.CommInitializationDone -= InitializationDone;
            // A cancelled initialization closes the form without running MainFunction.
            if (eventArgs.Cancelled) {
                CloseWaitingForm();
            }
            else {
                Threading.ExecuteAction(() => {
                    if (_waitingForm != null  && !_waitingForm.IsDisposed) {
                        _waitingForm.ShowAbortButton(false);
                    }
                }, Owner);
                StartMainFunction();
            }
        }

        private void StartMainFunction() {
            // Clearing first means only devices from this run are reported.
            _deviceLayer.ClearDevices();
            MainFunction();
        }

        private void DevicesLoaded(object sender, EventArgs e) {
            try {
                _deviceLayer.DevicesLoaded -= DevicesLoaded;
                List<IDevice> devicesFound = _deviceLayer.GetPhysicalDevices();
                // Example: zero devices, no abort and no prompt open, so the prompt is shown.
                // Retry clears nodes and devices, closes the form and calls StartSpecific again.
                // Cancel sets _continueLoadingDevices, so the FinalizationDone that follows does
                // not reload, then finalizes and closes.
                if ((devicesFound.Count == 0) && !IsAbortInProgress&&_checkMessageBox) {
                    _checkMessageBox = false;
                    if (ShowDialog(GetNoDevicesMessage(), UserActionsStrings.NoDevicesFoundTitle, MessageBoxButtons.RetryCancel) == DialogResult.Retry) {
                        _checkMessageBox = true;
                        _continueLoadingDevices = false;
                        _networkNode.ClearNodes();
                        _deviceLayer.ClearDevices();
                        CloseWaitingForm();
                        StartSpecific();
                    }
                    else {
                        _checkMessageBox = true;
                        _continueLoadingDevices = true;
                        _networkNode.ClearNodes();
                        _deviceLayer.ClearDevices();
                        FinalizeJob();
                        CloseWaitingForm();
                    }
                }
                else {
                    _checkMessageBox = true;
                    _continueLoadingDevices = false;
                    CloseWaitingForm();
                }
            }
            catch (Exception ex) {
                // The exception message becomes the dialog text and its stack trace the caption.
                ShowErrorDialog(ex.Message, ex.StackTrace);
            }
            // Cleared on every path, including after an exception.
            IsAbortInProgress = false;
        }

        private void WaitingFormAbortButtonClicked(object sender, EventArgs eventArgs) {
            if (_waitingForm != null && !_waitingForm.IsDisposed) {
                // Detaching and hiding the button keeps a second click from calling Abort again.
                _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
                _waitingForm.ShowAbortButton(false);
                _waitingForm.HeaderText = UserActionsStrings.Aborting;
            }
            // The flag is set before Abort so that a DevicesLoaded raised by the abort skips the
            // no-devices prompt.
            IsAbortInProgress = true;
            Abort();
        }
    }
}
