using System;
using System.Drawing;
using System.Windows.Forms;
using FeatureCloDualChannel;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Dialog of the CLO dual channel screen that asks which new schedule to build: an empty one,
    /// the default one, or a custom linear one from a number of scenes, a start and end dim level
    /// and the working hours of the last scene. Its limits come from the view model.
    /// </summary>
    internal class ZentevikCloDualChannelSelectSchedule : Form
    {
        /// <summary>Kinds of schedule the dialog offers.</summary>
        internal enum CloScheduleType
        {
            Empty,
            Default,
            Custom
        }

        /// <summary>A schedule holds at most sixteen scenes, as the view model does.</summary>
        private const int MAX_NR_OF_SCENES = 16;

        private readonly RadioButton _rbEmpty = new RadioButton { Text = "Empty schedule", AutoSize = true };
        private readonly RadioButton _rbDefault = new RadioButton { Text = "Default schedule", AutoSize = true, Checked = true };
        private readonly RadioButton _rbCustom = new RadioButton { Text = "Custom schedule", AutoSize = true };
        private readonly NumericUpDown _numScenes = new NumericUpDown();
        private readonly NumericUpDown _numInitialLevel = new NumericUpDown();
        private readonly NumericUpDown _numEndLevel = new NumericUpDown();
        private readonly NumericUpDown _numMaxBurningHours = new NumericUpDown();

        internal ZentevikCloDualChannelSelectSchedule(CloDualChannelViewModel viewModel)
        {
            _numScenes.Minimum = 1;
            _numScenes.Maximum = MAX_NR_OF_SCENES;
            _numScenes.Value = MAX_NR_OF_SCENES;
            _numInitialLevel.Maximum = viewModel.MaxDimLevel;
            _numInitialLevel.Value = viewModel.MaxDimLevel;
            _numEndLevel.Maximum = viewModel.MaxDimLevel;
            _numEndLevel.Value = viewModel.MaxDimLevel;
            // Hours go in steps of the view model's step value, as the scenes' working hours do.
            _numMaxBurningHours.Maximum = viewModel.MaxBurningHours;
            _numMaxBurningHours.Increment = Math.Max(1, viewModel.StepValue);
            _numMaxBurningHours.Value = viewModel.MaxBurningHours;
            InitializeComponent();
            _rbCustom.CheckedChanged += (sender, e) => SetCustomEnabled();
            SetCustomEnabled();
        }

        internal CloScheduleType ScheduleType =>
            _rbEmpty.Checked ? CloScheduleType.Empty : _rbCustom.Checked ? CloScheduleType.Custom : CloScheduleType.Default;

        internal int CustomNumberOfScenes => (int)_numScenes.Value;

        internal int CustomInitialLevel => (int)_numInitialLevel.Value;

        internal int CustomEndLevel => (int)_numEndLevel.Value;

        internal int CustomMaxBurningHours => (int)_numMaxBurningHours.Value;

        /// <summary>The custom values can be edited only while a custom schedule is chosen.</summary>
        private void SetCustomEnabled()
        {
            _numScenes.Enabled = _numInitialLevel.Enabled = _numEndLevel.Enabled = _numMaxBurningHours.Enabled = _rbCustom.Checked;
        }

        private void InitializeComponent()
        {
            var layout = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(_rbEmpty, 0, 0);
            layout.SetColumnSpan(_rbEmpty, 2);
            layout.Controls.Add(_rbDefault, 0, 1);
            layout.SetColumnSpan(_rbDefault, 2);
            layout.Controls.Add(_rbCustom, 0, 2);
            layout.SetColumnSpan(_rbCustom, 2);
            AddRow(layout, 3, "Number of scenes:", _numScenes);
            AddRow(layout, 4, "Initial level (%):", _numInitialLevel);
            AddRow(layout, 5, "End level (%):", _numEndLevel);
            AddRow(layout, 6, "Max. burning hours:", _numMaxBurningHours);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 7);
            layout.SetColumnSpan(buttons, 2);

            SuspendLayout();
            AcceptButton = ok;
            CancelButton = cancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "ZentevikCloDualChannelSelectSchedule";
            Text = "New schedule";
            Controls.Add(layout);
            ResumeLayout(false);
            PerformLayout();
        }

        private static void AddRow(TableLayoutPanel layout, int row, string caption, NumericUpDown input)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(input, 1, row);
        }
    }
}
