using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureLcu2071;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the four LCU2071 colour scene settings, one slider each over the 0 to 15 range
    /// the view model parameters allow. No LordeMex control exists for this feature, so the view
    /// holds the sliders itself.
    /// </summary>
    internal class Lcu2071View : ViewBase
    {
        private readonly Lcu2071ViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no LCU2071 entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Each slider with the scene parameter it edits.
        /// </summary>
        private readonly Dictionary<ZentevikSlider, Parameter<byte>> _sliders = new Dictionary<ZentevikSlider, Parameter<byte>>();

        private TableLayoutPanel _table;

        internal Lcu2071View(Lcu2071ViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            foreach (var slider in _sliders.Keys)
            {
                slider.ValueChangedEvent -= SliderValueChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            foreach (var pair in _sliders)
            {
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
                pair.Key.Value = pair.Value.Value;
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_table))
            {
                return;
            }

            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddSceneRow("Red scene", _viewModel.RedSceneSettings);
            AddSceneRow("Purple scene", _viewModel.PurpleSceneSettings);
            AddSceneRow("Green scene", _viewModel.GreenSceneSettings);
            AddSceneRow("Yellow scene", _viewModel.YellowSceneSettings);
            Controls.Add(_table);

            PutValuesInView();
            foreach (var slider in _sliders.Keys)
            {
                slider.ValueChangedEvent += SliderValueChanged;
            }
        }

        private void AddSceneRow(string text, Parameter<byte> parameter)
        {
            // The range is set before any value, so a stored value is never clipped to the
            // slider's default range.
            var slider = new ZentevikSlider { Dock = DockStyle.Fill, Unit = string.Empty };
            slider.Maximum = parameter.Max;
            slider.Minimum = parameter.Min;
            _sliders.Add(slider, parameter);

            var row = _table.RowCount;
            _table.RowCount = row + 1;
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            _table.Controls.Add(new ZentevikLabel { Dock = DockStyle.Fill, Text = text }, 0, row);
            _table.Controls.Add(slider, 1, row);
        }

        private void SliderValueChanged(object sender, EventArgs e)
        {
            var slider = (ZentevikSlider)sender;
            _sliders[slider].Value = (byte)slider.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "Lcu2071View";
            ResumeLayout(false);
        }
    }
}
