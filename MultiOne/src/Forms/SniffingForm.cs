using System;
using System.Windows.Forms;
using CommLayer;
using CommLayerInterface;

namespace MultiOne.Forms
{
    /// <summary>
    /// Sniffer panel: while shown, listens to the bus through the interface's sniffer (when the
    /// interface has one) and lists each frame, newest first.
    /// </summary>
    internal class SniffingForm : ParentUserForm
    {
        private const int MAX_SNIFFED_FRAMES = 5000;
        private readonly ListView _framesView = new ListView();
        private CommunicationLayer _sniffedLayer;

        internal SniffingForm(FormData formData)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Sniffer";
            _framesView.View = View.Details;
            _framesView.Dock = DockStyle.Fill;
            _framesView.Columns.Add("Timestamp", 160);
            _framesView.Columns.Add("Data", 200);
            _framesView.Columns.Add("Answer", 60);
            _framesView.Columns.Add("Error", 200);
            _framesView.ContextMenuStrip = new ContextMenuStrip();
            _framesView.ContextMenuStrip.Items.Add(Strings.SnifferClear, null, (s, e) => _framesView.Items.Clear());
            Controls.Add(_framesView);
            VisibleChanged += OnVisibleChanged;
        }

        protected override void Dispose(bool disposing)
        {
            StopSniffing();
            VisibleChanged -= OnVisibleChanged;
            base.Dispose(disposing);
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                StartSniffing();
            else
                StopSniffing();
        }

        private void StartSniffing()
        {
            StopSniffing();
            _sniffedLayer = _commManager.GetCurrentCommunicationLayer as CommunicationLayer;
            if (_sniffedLayer == null || _sniffedLayer.GetCommunicationHandler() == null)
            {
                _sniffedLayer = null;
                return;
            }
            _sniffedLayer.SniffingDataEvent += SniffedLayerOnSniffingDataEvent;
            _sniffedLayer.StartSniffing();
        }

        private void StopSniffing()
        {
            if (_sniffedLayer == null)
                return;
            _sniffedLayer.SniffingDataEvent -= SniffedLayerOnSniffingDataEvent;
            if (_sniffedLayer.GetCommunicationHandler() != null)
                _sniffedLayer.StopSniffing();
            _sniffedLayer = null;
        }

        private void SniffedLayerOnSniffingDataEvent(object sender, SniffingDataEventArgs e)
        {
            if (IsDisposed)
                return;
            Utility.Threading.ExecuteAction(() =>
            {
                _framesView.Items.Insert(0, new ListViewItem(new[] { e.TimeStamp, e.Data, e.IsAnswer, e.ErrorCode == 0 ? string.Empty : e.ErrorMessage }));
                if (_framesView.Items.Count > MAX_SNIFFED_FRAMES)
                    _framesView.Items.RemoveAt(_framesView.Items.Count - 1);
            }, this);
        }
    }
}
