using System;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dim level and daylight settings of each group in one ActiLume scene, shown in
    /// one <see cref="ZentevikActiLumeSceneControl"/> (groups 1 to 5, the fifth with full
    /// functionality only). Its accessors are named per group, Group{n}DimLevel and so on, and are
    /// reached by that name.
    /// </summary>
    internal class ActiLumeSceneView : ViewBase
    {
        private const int ControlGroups = 5;

        private readonly ActiLumeSceneViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeSceneControl _control;

        internal ActiLumeSceneView(ActiLumeSceneViewModel viewModel, IPrivilegesAdapter privileges)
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
                _control.ValuesChanged -= ControlValuesChanged;
            }

            return true;
        }

        /// <summary>
        /// The control's event is detached while the values are written, so the refresh does not
        /// feed back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.ValuesChanged -= ControlValuesChanged;
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters.Take(ControlGroups))
            {
                var prefix = "Group" + number;
                Set(prefix + "DimLevelStatus", group.DimLevel.Status.ParameterStatusToBorderStatus());
                Set(prefix + "DimLevelStatusMessage", group.DimLevel.StatusMessage);
                Set(prefix + "DimLevel", group.DimLevel.Value);
                Set(prefix + "EnableDaylightStatus", group.EnableDaylight.Status.ParameterStatusToBorderStatus());
                Set(prefix + "EnableDaylightStatusMessage", group.EnableDaylight.StatusMessage);
                Set(prefix + "EnableDaylight", group.EnableDaylight.Value);
                Set(prefix + "OverrideDaylightStatus", group.OverrideDaylight.Status.ParameterStatusToBorderStatus());
                Set(prefix + "OverrideDaylightStatusMessage", group.OverrideDaylight.StatusMessage);
                Set(prefix + "OverrideDaylight", group.OverrideDaylight.Value);
                number++;
            }
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikActiLumeSceneControl(_viewModel.FullFunctionality) { Dock = DockStyle.Fill };
            Controls.Add(_control);

            // PutValuesInView attaches ValuesChanged once the control is filled.
            PutValuesInView();
            _control.Enabled = _privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// All values are read before any is written: each write makes the view model refresh the
        /// control.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            var groups = _viewModel.GroupData.Parameters.Take(ControlGroups).ToList();
            var values = groups.Select((group, index) => new
            {
                Group = group,
                DimLevel = (int)Get("Group" + (index + 1) + "DimLevel"),
                EnableDaylight = (bool)Get("Group" + (index + 1) + "EnableDaylight"),
                OverrideDaylight = (bool)Get("Group" + (index + 1) + "OverrideDaylight"),
            }).ToList();

            foreach (var value in values)
            {
                value.Group.DimLevel.Value = value.DimLevel;
                value.Group.EnableDaylight.Value = value.EnableDaylight;
                value.Group.OverrideDaylight.Value = value.OverrideDaylight;
            }
        }

        private void Set(string property, object value)
        {
            typeof(ZentevikActiLumeSceneControl).GetProperty(property).SetValue(_control, value);
        }

        private object Get(string property)
        {
            return typeof(ZentevikActiLumeSceneControl).GetProperty(property).GetValue(_control);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeSceneView";
            ResumeLayout(false);
        }
    }
}
