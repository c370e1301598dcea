/*
 * Hosts a plugin user control inside a feature form and runs one read cycle for the selected
 * device. Read starts device communication, behind a modal waiting dialog when the device asks for
 * user action. On success, or a not-responding status, the plugin reads, and when it reports done,
 * communication is finalized. Each handler subscribes just before its step and unsubscribes on
 * entry, so one cycle attaches it once. Status holds ReadParent during the cycle and
 * DoNotForwardToSubFeatures otherwise; initialization failures show a message and end the cycle
 * through the finalization handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Logging;
using CommLayerInterface;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using PluginInterface;
using PluginManager;
using Utility;
using LordeMex;
using static MultiOne.Forms.FeaturesForm.FeaturesFormStrings;

namespace MultiOne.Forms
{
    public class PluginForm : ParentUserForm
    {
        /// <summary>
        /// Plugin side of the hosted control; CanRead and the actual read are delegated to it.
        /// </summary>
        private readonly IPluginOperation _plugin;
        /// <summary>
        /// Captured once per Read so every later handler subscribes and unsubscribes on the same
        /// device, even if the layer's selection changes meanwhile.
        /// </summary>
        private IDevice _selectedDevice;
        /// <summary>
        /// Non-null only while the waiting dialog is in use; this decides which message box
        /// overload reports a failure.
        /// </summary>
        private WaitingForm _waitingForm;
        public PluginForm(FormData formData, UserControl userControl) : 
        base(
            formData.DeviceLayer,
            formData.CommManager,
            formData.PreferencesManager.Preferences,
            formData.FocusDelegate,
            null)
        {
            InitializeComponent();
            
            _plugin = userControl as IPluginOperation;
            this.Controls.Add(userControl);

            // overwrite status to parent read/write and do not forward to hosted feature in next read/write operations to avoid output error messages box popup
            // the error message popup should only come once for the main startup read of each feature
            this.Status = ReadWriteStatus.DoNotForwardToSubFeatures;
        }
        public override bool CanRead()
        {
            this.CheckDisposedStatus();
            return _plugin.CanRead();
        }
        public override void Read()
        {
            this.CheckDisposedStatus();

            _selectedDevice = _devLayer.SelectedDevice;
            // Without a selected device nothing happens and Status stays unchanged.
            if (_selectedDevice == null)
            {
                return;
            }

            // Indicate a read operation.
            this.Status = ReadWriteStatus.ReadParent;

            string headerText;
            string customText;
            if (_selectedDevice.InitializationRequiresUserAction(out headerText, out customText))
            {
                // Subscribing before the call matters if the device raises the completion event
                // while InitializeCommunication is still running.
                _selectedDevice.CommInitializationDone += this.DeviceCommInitializationDone;
                // ShowDialog blocks here until the dialog closes; the initialization runs as the
                // dialog's action.
                this.ShowWaitingForm(
                    () => _selectedDevice.InitializeCommunication(this.Status),
                    headerText,
                    customText);
            }
            else if (_selectedDevice.InitializationRequired())
            {
                _selectedDevice.CommInitializationDone += this.DeviceCommInitializationDone;
                _selectedDevice.InitializeCommunication(this.Status);
            }
            else
            {
                // Pretend initialization has (sort of) been successful.
                this.DeviceCommInitializationDone(this, new StatusEventArgs(true, false));
            }
        }
        
        private void CheckDisposedStatus()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }
        
        private void DeviceCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            _selectedDevice.CommInitializationDone -= this.DeviceCommInitializationDone;
            // Continues when initialization succeeded and also when the finalize status is
            // DeviceNotResponding, so the plugin still reads in that case; any other failure ends
            // the cycle.
            if (eventArgs.Result ||
                eventArgs is InitializeFinalizeStatusEventArgs
                    && ((InitializeFinalizeStatusEventArgs)eventArgs).StatusResult == StatusResultValue.DeviceNotResponding)
            {
                // Plugin initialization done.

                _plugin.ReadDone += this.PluginOnReadDone;
                _plugin.Read();
            }
            else
            {
                HandleInitializationFailure(NoDeviceDetectedMessage, NoDeviceFoundTitle);
            }
        }
        private void HandleInitializationFailure(string message, string title)
        {
            if (_waitingForm != null)
            {
                // Invoke runs the message box on the dialog's thread, with the dialog as its
                // owner.
                _waitingForm.Invoke(
                    new Action(
                        () =>
                        {
                            ZentevikMessageBox.Show(_waitingForm, message, title);
                        }));
                
                this.CloseWaitingForm();
            }
            else
            {
                ZentevikMessageBox.Show(message, title);
            }
            
            // Calls the finalization handler directly to close the dialog and reset Status,
            // without calling FinalizeCommunication on the device.
            DeviceOnCommFinalizationDone(this, new StatusEventArgs(false, false));
        }
        private void PluginOnReadDone(object sender, EventArgs eventArgs)
        {
            // Unsubscribed first so a later read cycle does not run this handler twice.
            _plugin.ReadDone -= this.PluginOnReadDone;
            
            _selectedDevice.CommFinalizationDone += this.DeviceOnCommFinalizationDone;
            _selectedDevice.FinalizeCommunication();
        }
        private void DeviceOnCommFinalizationDone(object sender, StatusEventArgs eventArgs)
        {
            _selectedDevice.CommFinalizationDone -= this.DeviceOnCommFinalizationDone;
            
            this.CloseWaitingForm();

            // Returns to the idle state set in the constructor.
            this.Status = ReadWriteStatus.DoNotForwardToSubFeatures;
        }

        private void ShowWaitingForm(Action actionHandler, string header, string text)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.HeaderText = header;
                _waitingForm.CustomTextLine1 = text;
                _waitingForm.ShowDialog(this);
            }
        }

        private void CloseWaitingForm()
        {
            if (_waitingForm != null)
            {
                _waitingForm.Stop();
                // Clearing the field makes repeated calls do nothing and sends later failure
                // messages to the ownerless message box.
                _waitingForm = null;
            }
        }

        private void InitializeComponent()
        {
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "PluginForm";
        }
    }
}
