using System;
using System.Windows.Forms;
using FeatureFieldTaskTuning;
using LordeMex;
using MultiOne.Forms.Summary.Views;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the field task tuning level: one slider in percent, bound to the view model's
    /// tuning value. No LordeMex control exists for this feature alone (ZentevikFttOsDh shows it
    /// together with occupancy/daylight), so the view holds the slider itself.
    /// </summary>
    internal class FieldTaskTuningView : ViewBase
    {
        private readonly FieldTaskTuningViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no field task tuning entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikLabel _label;
        private ZentevikSlider _slider;
        private ZentevikStatusDecorator _sliderStatusDecorator;

        internal FieldTaskTuningView(FieldTaskTuningViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_slider != null)
            {
                _slider.ValueChangedEvent -= SliderValueChanged;
                _sliderStatusDecorator.Dispose();
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_slider == null)
            {
                return;
            }

            // Status first, so the value is shown with its current status.
            _slider.WidgetStatus = _viewModel.FieldTaskTuningValue.Status.ParameterStatusToBorderStatus();
            _sliderStatusDecorator.StatusMessage = _viewModel.FieldTaskTuningValue.StatusMessage;
            _slider.Value = _viewModel.FieldTaskTuningValue.Value;
        }

        private void AddControls()
        {
            if (Controls.Contains(_slider))
            {
                return;
            }

            _slider = new ZentevikSlider { Dock = DockStyle.Top };
            _label = new ZentevikLabel { Dock = DockStyle.Top, Text = SummaryStrings.FieldTaskLevel };
            // Docked top in reverse order: the label ends up above the slider.
            Controls.Add(_slider);
            Controls.Add(_label);
            _sliderStatusDecorator = new ZentevikStatusDecorator(_slider);

            PutValuesInView();
            _slider.ValueChangedEvent += SliderValueChanged;
        }

        private void SliderValueChanged(object sender, EventArgs e)
        {
            _viewModel.FieldTaskTuningValue.Value = _slider.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FieldTaskTuningView";
            ResumeLayout(false);
        }
    }
}
