using System;
using System.Windows.Forms;
using FeatureQuickLampStart;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for quick lamp start, which has only its enabled switch.
    /// </summary>
    internal class QuickLampStartView : ViewBase
    {
        private readonly QuickLampStartViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikCheckBox _enable;

        internal QuickLampStartView(QuickLampStartViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();

            _enable = new ZentevikCheckBox { Dock = DockStyle.Top, Text = _viewModel.ReadableName };
            Controls.Add(_enable);

            // The licence's feature list (PrivilegesWrapper.Feature) names no quick lamp start
            // entry, so _privileges has no operation to check here and the switch keeps its
            // default. Values are put in before the handlers are attached, so filling the switch
            // does not echo back into the view model.
            PutValuesInView();

            _enable.CheckChangedEvent += EnableChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _enable.CheckChangedEvent -= EnableChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _enable.Visible = _viewModel.HasEnabled;
            _enable.Checked = _viewModel.FeatureEnabled;
        }

        private void EnableChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _enable.Checked;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "QuickLampStartView";
            ResumeLayout(false);
        }
    }
}
