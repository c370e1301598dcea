using System;
using System.Windows.Forms;
using global::Scheduler;
using MultiOne.Forms;
using Traceability;

namespace MultiOne.Scheduler
{
    /// <summary>
    /// Scheduler panel: loads a schedule file and runs, pauses, resumes or stops it on the selected
    /// node, listing each executed item; OnScheduleStateChanged tells the menus the run state.
    /// </summary>
    internal class SchedulerForm : ParentUserForm
    {
        private readonly ScheduleExecutor _executor;
        private readonly ListView _executedView = new ListView();

        internal SchedulerForm(FormData formData, ITraceabilityController traceabilityController)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Scheduler";
            _executor = new ScheduleExecutor(_commManager, _devLayer, traceabilityController);
            _executor.ScheduleStateChanged += ExecutorOnScheduleStateChanged;
            _executor.ScheduleItemExecuted += ExecutorOnScheduleItemExecuted;
            _executor.ScheduleErrorMessage += ExecutorOnScheduleErrorMessage;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.Add(NewButton("Load", LoadSchedule));
            buttons.Controls.Add(NewButton("Start", (s, e) => _executor.Start(_commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode)));
            buttons.Controls.Add(NewButton("Pause", (s, e) => _executor.Pause()));
            buttons.Controls.Add(NewButton("Resume", (s, e) => _executor.Resume()));
            buttons.Controls.Add(NewButton("Stop", (s, e) => _executor.Stop()));
            _executedView.View = View.Details;
            _executedView.Dock = DockStyle.Fill;
            _executedView.Columns.Add("Type", 120);
            _executedView.Columns.Add("Command", 200);
            _executedView.Columns.Add("Result", 100);
            _executedView.Columns.Add("Data", 150);
            Controls.Add(_executedView);
            Controls.Add(buttons);
        }

        internal event EventHandler OnScheduleStateChanged;

        internal ScheduleExecutorState ScheduleState => _executor.State;

        protected override void Dispose(bool disposing)
        {
            _executor.ScheduleStateChanged -= ExecutorOnScheduleStateChanged;
            _executor.ScheduleItemExecuted -= ExecutorOnScheduleItemExecuted;
            _executor.ScheduleErrorMessage -= ExecutorOnScheduleErrorMessage;
            base.Dispose(disposing);
        }

        private static Button NewButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private void LoadSchedule(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog { Filter = "Schedule (*.xml)|*.xml" })
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    _executor.Schedule = new ScheduleFileHandler(new XmlScheduleFileAccessor()).Load(ofd.FileName, false, _executor.CommandsDictionary());
                    _executedView.Items.Clear();
                }
            }
        }

        private void ExecutorOnScheduleStateChanged(object sender, EventArgs e)
        {
            OnScheduleStateChanged?.Invoke(this, e);
        }

        private void ExecutorOnScheduleItemExecuted(object sender, ScheduleItemExecutedEventArgs e)
        {
            string data = e.Data != null ? BitConverter.ToString(e.Data) : string.Empty;
            Utility.Threading.ExecuteAction(() => _executedView.Items.Insert(0,
                new ListViewItem(new[] { e.CmdType, e.CmdName, e.Result.ToString(), data })), this);
        }

        private void ExecutorOnScheduleErrorMessage(object sender, ScheduleStoppedEventArgs e)
        {
            Utility.Threading.ExecuteAction(() => MessageBox.Show(this, e.Message, Text), this);
        }

        /// <summary>
        /// Reads and writes plain XML schedule files; encrypted schedule files are not handled here.
        /// </summary>
        private class XmlScheduleFileAccessor : FileHandler.INonStaticFileAccessor
        {
            public object Load(string path, Type type)
            {
                using (var reader = System.IO.File.OpenRead(path))
                    return new System.Xml.Serialization.XmlSerializer(type).Deserialize(reader);
            }

            public void SaveObjectToXml(string path, object obj, Type type)
            {
                using (var writer = System.IO.File.Create(path))
                    new System.Xml.Serialization.XmlSerializer(type).Serialize(writer, obj);
            }

            public void SerializeObjectAndEncrypt(object obj, string path)
            {
                throw new NotSupportedException();
            }
        }
    }
}
