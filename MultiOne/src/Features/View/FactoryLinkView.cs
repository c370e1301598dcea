using System;
using System.Linq;
using System.Windows.Forms;
using FeatureEcoFactoryLink;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for choosing the luminaire (and its version) from the list the view model got from
    /// the EcoFactoryLink cloud.
    /// </summary>
    internal class FactoryLinkView : ViewBase
    {
        private readonly FactoryLinkViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikFactoryLinkControl _control;

        internal FactoryLinkView(FactoryLinkViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.SelectionChanged -= ControlSelectionChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvents();
            // Each entry shows the luminaire with its version, in the order of the view model list,
            // so the selected index maps straight back to GetLuminaireVersionByIndex.
            _control.Luminaires = _viewModel.Luminaires.Select(x => $"{x.Item1} {x.Item2}").ToList();
            _control.SelectedIndex = _viewModel.GetSelectedLuminaireIndex();
            _control.LuminaireStatus = _viewModel.Luminaire.Status.ParameterStatusToBorderStatus();
            _control.LuminaireStatusMessage = _viewModel.Luminaire.StatusMessage;
            _control.SetDataFailure(_viewModel.DataFailure);
            _control.ResumeEvents();
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikFactoryLinkControl { Dock = DockStyle.Top };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();
            _control.SelectionChanged += ControlSelectionChanged;
        }

        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.FactoryLink,
                    FeatureOperation.ConfigurationModify);
            }
        }

        private void ControlSelectionChanged(object sender, EventArgs e)
        {
            var luminaire = _viewModel.GetLuminaireVersionByIndex(_control.SelectedIndex);
            _viewModel.Luminaire.Value = luminaire.Item1;
            _viewModel.LuminaireVersion.Value = luminaire.Item2;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FactoryLinkView";
            ResumeLayout(false);
        }
    }
}
