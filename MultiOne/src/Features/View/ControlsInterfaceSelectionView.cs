using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureControlsInterfaceSelection;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the controls interface selection: the dimming interface chosen from the
    /// interfaces the device offers, and the interfaces that may override it.
    /// </summary>
    internal class ControlsInterfaceSelectionView : ViewBase
    {
        private readonly ControlsInterfaceSelectionViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no interface selection entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikControlsInterfaceSelectionControl _control;

        /// <summary>
        /// The texts shown in the list, by index into the available interfaces.
        /// </summary>
        private Dictionary<int, string> _shownInterfaces = new Dictionary<int, string>();

        internal ControlsInterfaceSelectionView(ControlsInterfaceSelectionViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control == null)
            {
                return false;
            }

            _control.InterfacesSelectionChanged -= ControlInterfacesSelectionChanged;
            _control.OverrideInterfacesSelectionChanged -= ControlOverrideInterfacesSelectionChanged;

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Each interface is shown by its long name, or by its feature id when none is known,
            // as the view model's SelectedInterfaceText reads it.
            var interfaces = _viewModel.AvailableInterfaces.Parameters;
            _shownInterfaces = Enumerable.Range(0, interfaces.Count)
                .ToDictionary(i => i, i => FeatureSet.GetLongNameByFeatureId(interfaces[i].Name) ?? interfaces[i].Name);

            // Filled without raising the control's events, so showing the model does not write
            // back into it.
            _control.SuspendEvents();
            _control.SetAvailableInterfaces(_shownInterfaces);
            _control.SetSelectedComboboxSelectedValue(_viewModel.SelectedInterface.Value);
            _control.SelectedDimInterfaceStatus = _viewModel.SelectedInterface.Status.ParameterStatusToBorderStatus();
            _control.SelectedDimInterfaceStatusMessage = _viewModel.SelectedInterface.StatusMessage;
            _control.SetAvailableOverrideInterfaces(_viewModel.HasOverrideFunctionality
                ? _viewModel.OverrideInterfacesWithValues
                : new Dictionary<string, bool>());
            _control.ResumeEvents();
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikControlsInterfaceSelectionControl { Dock = DockStyle.Fill };
            Controls.Add(_control);

            PutValuesInView();

            _control.InterfacesSelectionChanged += ControlInterfacesSelectionChanged;
            _control.OverrideInterfacesSelectionChanged += ControlOverrideInterfacesSelectionChanged;
        }

        /// <summary>
        /// The list reports the chosen entry as text; it is matched back to its index, either by
        /// the shown name or by the entry as the bound list writes it ("[index, name]").
        /// </summary>
        private void ControlInterfacesSelectionChanged(object sender, EventArgs e)
        {
            var text = _control.SelectedDimInterface;
            foreach (var pair in _shownInterfaces)
            {
                if (pair.Value == text || pair.ToString() == text)
                {
                    _viewModel.SelectedInterface.Value = pair.Key;
                    return;
                }
            }
        }

        /// <summary>
        /// Each override flag is set from whether its interface is among the checked ones; the
        /// flags pair with the override interfaces by position.
        /// </summary>
        private void ControlOverrideInterfacesSelectionChanged(object sender, EventArgs e)
        {
            var enabled = _control.OverrideInterfacesEnabled;
            var overrides = _viewModel.OverrideInterfaces.Parameters;
            var flags = _viewModel.OverrideInterfacesEnabled.Parameters;
            for (var i = 0; i < overrides.Count && i < flags.Count; i++)
            {
                flags[i].Value = enabled.Contains(overrides[i].Value);
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ControlsInterfaceSelectionView";
            ResumeLayout(false);
        }
    }
}
