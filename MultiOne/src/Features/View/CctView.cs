/*
 * Shows a CCT choice as a ZentevikCctControl that fills the whole view. The constructor builds the
 * control, loads the view model's CctList into it as invariant-culture strings, selects the entry
 * that matches CctValue, and sets whether editing is allowed from the privileges adapter. Later
 * PropertyChanged and ViewModelReplaced events reapply the selection, the status message and the
 * mode. The control's SelectionChanged event writes the chosen entry back to CctValue. Dispose
 * detaches every handler attached here.
 */
namespace MultiOne.Features.View
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using FeatureCct;

    using LordeMex.Features;

    internal class CctView : UserControl
    {
        private readonly CctViewModel _viewModel;
        private readonly PrivilegesWrapper.IPrivilegesAdapter _privileges;

        private ZentevikCctControl _control;

        internal CctView(CctViewModel viewModel, PrivilegesWrapper.IPrivilegesAdapter privileges)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
            _viewModel.PropertyChanged += OnViewModelReplaced;
            _viewModel.ViewModelReplaced += OnViewModelReplaced;
        }

        protected override void Dispose(bool disposing)
        {
            _viewModel.PropertyChanged -= OnViewModelReplaced;
            _viewModel.ViewModelReplaced -= OnViewModelReplaced;

            if (_control != null)
            {
               _control.SelectionChanged -= SelectionChanged;
            }

            base.Dispose(disposing);
        }

        private void AddControls()
        {
            // On the first call _control is still null, so Contains is false and the control is
            // built once. Init must run before PutValuesInView, because the selection is looked up
            // in the Values that Init fills.
            if (!Controls.Contains(_control))
            {
                _control = new ZentevikCctControl { CctMode = LordeMex.Features.CctMode.Simple };

                _control.Dock = DockStyle.Fill;
                _control.Location = new Point(0, 0);
                _control.Name = "_cctControl";
                _control.SelectedIndex = -1;
                _control.SelectedIndexStatus = LordeMex.BorderStatus.Undefined;
                _control.Size = new Size(531, 232);
                _control.TabIndex = 0;
                _control.ValueStatusMessage = null;
                _control.SelectionChanged += SelectionChanged;
                // Replaces the Simple mode set in the initializer with the view model's mode; an
                // unmapped mode throws here and stops construction.
                _control.CctMode = GetZentevikCctControlCctMode(_viewModel.CctModeValue);
                Controls.Add(_control);

                Init();
                PutValuesInView();
                InitializePrivileges();
            }
        }

        /// <summary>
        /// Maps the feature's mode enum onto the control's enum value of the same name; any value
        /// other than Simple or DimmingSimple throws ArgumentException.
        /// </summary>
        private LordeMex.Features.CctMode GetZentevikCctControlCctMode(global::FeatureCct.CctMode cctMode)
        {
            switch (cctMode)
            {
                case global::FeatureCct.CctMode.Simple: return LordeMex.Features.CctMode.Simple;
                case global::FeatureCct.CctMode.DimmingSimple: return LordeMex.Features.CctMode.DimmingSimple;
                default: throw new ArgumentException("Unknown CCT Mode");
            }
        }

        private void OnViewModelReplaced(object sender, EventArgs eventArgs)
        {
            PutValuesInView();
        }

        private void Init()
        {
            if (_control != null)
            {
                // Invariant-culture strings compare equal to the CctValue text that
                // PutValuesInView builds the same way.
                _control.Values = _viewModel.CctList.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToList();
            }
        }

        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(PrivilegesWrapper.Feature.Cct, PrivilegesWrapper.FeatureOperation.ConfigurationModify);
            }
        }

        private void PutValuesInView()
        {
            if (_control != null)
            {
                // FindIndex gives -1 when the current value is not in the list, so nothing is
                // selected; for example, CctValue 3000 with Values {"2700", "4000"} gives -1.
                _control.SelectedIndex = _control.Values.FindIndex(item => item == _viewModel.CctValue.Value.ToString(CultureInfo.InvariantCulture));
             _control.ValueStatusMessage = _viewModel.CctValue.StatusMessage;
             _control.CctMode = GetZentevikCctControlCctMode(_viewModel.CctModeValue);
            }
        }

        private void SelectionChanged(object sender, EventArgs e)
        {
         // The selected text came from CctList in Init, so it parses back into the short that
         // CctValue stores.
         _viewModel.CctValue.Value = Convert.ToInt16(_control.Values[_control.SelectedIndex]);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CctView";
            this.Size = new Size(531, 232);
            this.ResumeLayout(false);
        }
    }
}
