using System;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dim behaviour and dim level of each group in one wired ActiLume scene, shown
    /// in one <see cref="ZentevikActiLumeWiredSceneControl"/> (groups 1 to 5, the fifth with full
    /// functionality only). Its accessors are named per group, Group{n}DimLevel and so on, and are
    /// reached by that name.
    /// </summary>
    internal class ActiLumeWiredSceneView : ViewBase
    {
        private const int ControlGroups = 5;

        private readonly ActiLumeWiredSceneViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeWiredSceneControl _control;

        internal ActiLumeWiredSceneView(ActiLumeWiredSceneViewModel viewModel, IPrivilegesAdapter privileges)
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
                Set(prefix + "DimBehaviorStatus", group.DimBehavior.Status.ParameterStatusToBorderStatus());
                Set(prefix + "DimBehaviorStatusMessage", group.DimBehavior.StatusMessage);
                Set(prefix + "DimBehavior", group.DimBehavior.Value);
                Set(prefix + "DimLevelStatus", group.DimLevel.Status.ParameterStatusToBorderStatus());
                Set(prefix + "DimLevelStatusMessage", group.DimLevel.StatusMessage);
                Set(prefix + "DimLevel", group.DimLevel.Value);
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

            _control = new ZentevikActiLumeWiredSceneControl(_viewModel.FullFunctionality) { Dock = DockStyle.Fill };
            _control.SetDimBehaviors(ActiLumeWiredSceneViewModelDefaults.DimBehaviors, ActiLumeWiredSceneViewModelDefaults.ManualDimLevelValue);
            Controls.Add(_control);

            // PutValuesInView attaches ValuesChanged once the control is filled.
            PutValuesInView();
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify);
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
                DimBehavior = (int)Get("Group" + (index + 1) + "DimBehavior"),
                DimLevel = (int)Get("Group" + (index + 1) + "DimLevel"),
            }).ToList();

            foreach (var value in values)
            {
                value.Group.DimBehavior.Value = value.DimBehavior;
                value.Group.DimLevel.Value = value.DimLevel;
            }
        }

        private void Set(string property, object value)
        {
            typeof(ZentevikActiLumeWiredSceneControl).GetProperty(property).SetValue(_control, value);
        }

        private object Get(string property)
        {
            return typeof(ZentevikActiLumeWiredSceneControl).GetProperty(property).GetValue(_control);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeWiredSceneView";
            ResumeLayout(false);
        }
    }
}
