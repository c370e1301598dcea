using System;
using System.Windows.Forms;
using CommLayerInterface;
using Traceability;

namespace MultiOne.Forms
{
    /// <summary>
    /// Traceability panel: reads the configuration log of the selected device and lists one row per
    /// session record (date, interface, order number, programming software).
    /// </summary>
    internal class TraceabilityForm : ParentUserForm
    {
        private readonly TraceabilityController _traceabilityController;
        private readonly DataGridView _recordsView = new DataGridView();

        internal TraceabilityForm(FormData formData, ITraceabilityController traceabilityController)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Traceability";
            // Only the full controller reads the log; the null controller leaves the panel empty.
            _traceabilityController = traceabilityController as TraceabilityController;
            _recordsView.Dock = DockStyle.Fill;
            _recordsView.ReadOnly = true;
            _recordsView.AllowUserToAddRows = false;
            _recordsView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _recordsView.Columns.Add("Date", Strings.TraceabilityDatagridViewHeaderDate);
            _recordsView.Columns.Add("Interface", Strings.TraceabilityDatagridViewHeaderInterface);
            _recordsView.Columns.Add("OrderNumber", Strings.TraceabilityDatagridViewHeaderOrderNumber);
            _recordsView.Columns.Add("Software", Strings.TraceabilityDatagridViewHeaderSoftware);
            Controls.Add(_recordsView);

            if (_traceabilityController != null)
            {
                _traceabilityController.LogRead += TraceabilityControllerOnLogRead;
            }
        }

        public override bool CanRead()
        {
            return _traceabilityController != null && _devLayer.SelectedDevice != null && Status != ReadWriteStatus.Reading;
        }

        public override void Read()
        {
            Status = ReadWriteStatus.Reading;
            _traceabilityController.ReadTraceabilityLog(_devLayer.SelectedDevice);
        }

        protected override void Dispose(bool disposing)
        {
            if (_traceabilityController != null)
            {
                _traceabilityController.LogRead -= TraceabilityControllerOnLogRead;
            }
            base.Dispose(disposing);
        }

        private void TraceabilityControllerOnLogRead(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(ShowRecords, this);
        }

        private void ShowRecords()
        {
            _recordsView.Rows.Clear();
            foreach (TraceabilityFormRecord record in _traceabilityController.TraceabilityData.TraceabilityRecords)
            {
                if (record is TraceabilityKnownRecord known)
                {
                    _recordsView.Rows.Add(known.SessionTimeStamp, known.InterfaceType, known.OrderInformation?.OrderId,
                        known.ProgrammerType + " " + known.ProgrammerVersionNumber);
                }
                else if (record is TraceabilityUnknownRecord unknown)
                {
                    _recordsView.Rows.Add(Strings.TraceabilityUnknownTimeStamp, unknown.InterfaceType, string.Empty, unknown.ProgrammerType);
                }
            }
            Status = ReadWriteStatus.Idle;
            InvokeCommunicationStatusEvent(string.Empty, ComResult.Succes);
        }
    }
}
