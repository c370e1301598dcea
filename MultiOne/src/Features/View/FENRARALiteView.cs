using System;
using System.Windows.Forms;
using FeatureFenraraIndoor.Lite;
using LordeMex;
using MultiOne.Forms.Summary.Views;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for FENRARA Lite. The feature has no parameters, so the only setting is its enabled
    /// state, shown as one check box.
    /// </summary>
    internal class FENRARALiteView : ViewBase
    {
        private readonly FENRARALiteViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no FENRARA Lite entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _control;

        internal FENRARALiteView(FENRARALiteViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();

            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;

            if (_control != null)
            {
                _control.CheckChangedEvent -= ControlCheckChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control != null)
            {
                _control.Checked = _viewModel.FeatureEnabled;
            }
        }

        private void AddControls()
        {
            if (!Controls.Contains(_control))
            {
                _control = new ZentevikCheckBox
                {
                    Dock = DockStyle.Top,
                    LabelText = SummaryStrings.Enabled,
                    Enabled = _viewModel.HasEnabled
                };
                Controls.Add(_control);

                // Filled before the handler is attached, so the initial value is not written back.
                PutValuesInView();
                _control.CheckChangedEvent += ControlCheckChanged;
            }
        }

        private void ControlCheckChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.Checked;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FENRARALiteView";
            ResumeLayout(false);
        }
    }
}
