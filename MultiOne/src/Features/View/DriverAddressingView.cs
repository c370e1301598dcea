using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using FeatureDriverAddressing;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the DMX address, the DMX personality and the grouping (group size and the
    /// address within the group) of a driver.
    /// </summary>
    internal class DriverAddressingView : ViewBase
    {
        /// <summary>
        /// Group size 0 means the driver is not grouped.
        /// </summary>
        private const int NoGrouping = 0;

        private readonly DriverAddressingViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDriverAddressingControl _control;

        internal DriverAddressingView(DriverAddressingViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDriverAddressingControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            _control.DmxAddressChanged += ControlDmxAddressChanged;
            _control.GroupingChanged += ControlGroupingChanged;
            _control.PersonalityChanged += ControlPersonalityChanged;

            InitializeView();
            PutValuesInView();
            InitializePrivileges();
        }

        protected override bool DisposeControls()
        {
            _control.DmxAddressChanged -= ControlDmxAddressChanged;
            _control.GroupingChanged -= ControlGroupingChanged;
            _control.PersonalityChanged -= ControlPersonalityChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // The control raises no events until ResumeEvents, so the fill is not echoed back
            // into the view model.
            _control.SuspendEvents();
            _control.DmxAddress = _viewModel.DmxAddress.Value;
            if (_viewModel.HasPersonality)
            {
                _control.Personality = _viewModel.Personality.Value;
            }
            // Grouping must be set before the size, as the size builds the address list only
            // while grouping is on.
            _control.GroupingEnabled = _viewModel.GroupSize.Value != NoGrouping;
            _control.GroupSize = _viewModel.GroupSize.Value;
            _control.GroupAddress = _viewModel.GroupAddress.Value;
            _control.ResumeEvents();
        }

        /// <summary>
        /// Fills the lists the control chooses from: personalities 1 to the number the driver
        /// has, and group sizes up to the largest the view model allows, 0 standing for none.
        /// </summary>
        private void InitializeView()
        {
            _control.HasPersonality = _viewModel.HasPersonality;
            if (_viewModel.HasPersonality)
            {
                var personalities = new Dictionary<int, string>();
                for (var personality = 1; personality <= _viewModel.NrOfDmxPersonalities; personality++)
                {
                    personalities.Add(personality, personality.ToString(CultureInfo.InvariantCulture));
                }
                _control.InitializePersonality(personalities);
            }

            var groupSizes = new Dictionary<int, string> { { NoGrouping, "-" } };
            for (var groupSize = 1; groupSize <= _viewModel.GroupSize.Max; groupSize++)
            {
                groupSizes.Add(groupSize, groupSize.ToString(CultureInfo.InvariantCulture));
            }
            _control.InitializeGroupSize(groupSizes);
        }

        private void InitializePrivileges()
        {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DriverAddressing,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlDmxAddressChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.DmxAddress.Value = _control.DmxAddress;
        }

        private void ControlPersonalityChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.Personality.Value = _control.Personality;
        }

        /// <summary>
        /// The address list depends on the group size, so it is rebuilt for the chosen size before
        /// the address is read back; switching grouping on starts at group size 1.
        /// </summary>
        private void ControlGroupingChanged(object sender, EventArgs eventArgs)
        {
            var groupSize = _control.GroupingEnabled ? Math.Max(_control.GroupSize, 1) : NoGrouping;
            var groupAddress = _control.GroupAddress;

            _control.SuspendEvents();
            _control.GroupSize = groupSize;
            _control.GroupAddress = groupAddress;
            _control.ResumeEvents();

            _viewModel.GroupSize.Value = groupSize;
            _viewModel.GroupAddress.Value = _control.GroupAddress;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "DriverAddressingView";
            ResumeLayout(false);
        }
    }
}
