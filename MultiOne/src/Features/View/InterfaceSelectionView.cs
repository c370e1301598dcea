using System;
using System.Windows.Forms;
using FeatureInterfaceSelection;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Panel for choosing the dim interface and, for DALI, the dimming curve. The interfaces
    /// offered follow the capabilities the view model reports.
    /// </summary>
    internal class InterfaceSelectionView : ViewBase
    {
        private readonly InterfaceSelectionViewModel _viewModel;

        private ZentevikInterfaceSelectionControl _control;

        /// <summary>
        /// PrivilegesWrapper.Feature names no InterfaceSelection entry, so the licence has nothing
        /// to decide for this view and the privileges are not consulted.
        /// </summary>
        internal InterfaceSelectionView(InterfaceSelectionViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;

            InitializeComponent();
            AddControls();
        }

        #region Override methods

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.InterFacesSelectionChanged -= ControlOnInterfacesSelectionChanged;
                _control.InterFacesDimmingCurveChanged -= ControlOnInterfacesDimmingCurveChanged;
            }

            return true;
        }

        /// <summary>
        /// The capabilities are set first, because each one rebuilds the list of interfaces that
        /// the selected id is looked up in.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // The control has no event suspension; its change events are ignored while this flag
            // is set.
            SetUpdateState(true);
            _control.HasAmpDim = _viewModel.HasAmpDim;
            _control.Has1To10V = _viewModel.Has1To10V;
            _control.HasLineSwitch = _viewModel.HasLineSwitch;
            _control.SelectedDimInterfaceStatus = _viewModel.SelectedInterface.Status.ParameterStatusToBorderStatus();
            _control.SelectedDimInterfaceIdStatusMessage = _viewModel.SelectedInterface.StatusMessage;
            _control.SelectedDimInterfaceId = _viewModel.SelectedInterface.Value;
            _control.SelectedDimmingCurveStatus = _viewModel.SelectedDimmingCurve.Status.ParameterStatusToBorderStatus();
            _control.SelectedDimmingCurveStatusMessage = _viewModel.SelectedDimmingCurve.StatusMessage;
            _control.SelectedDimmingCurve = _viewModel.SelectedDimmingCurve.Value;
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        #endregion

        private void AddControls()
        {
            // Guard so a repeated call does not add a second control or subscribe twice.
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikInterfaceSelectionControl { Dock = DockStyle.Top };
            _control.InterFacesSelectionChanged += ControlOnInterfacesSelectionChanged;
            _control.InterFacesDimmingCurveChanged += ControlOnInterfacesDimmingCurveChanged;

            Controls.Add(_control);
            PutValuesInView();
        }

        private void ControlOnInterfacesSelectionChanged(object sender, EventArgs e)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.SelectedInterface.Value = _control.SelectedDimInterfaceId;
        }

        private void ControlOnInterfacesDimmingCurveChanged(object sender, EventArgs e)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.SelectedDimmingCurve.Value = _control.SelectedDimmingCurve;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "InterfaceSelectionView";
            ResumeLayout(false);
        }
    }
}
