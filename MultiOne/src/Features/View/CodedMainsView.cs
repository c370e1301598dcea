/*
 * Hosts the coded mains editor control and keeps it and CodedMainsViewModel in step in both
 * directions. The constructor builds the control and wires its Changed events to handlers that
 * write each edited value into the matching view model parameter. It also fills in the fade time
 * lists, copies every value in and applies privileges. Changes in the other direction arrive in
 * two ways: property-changed notifications, which are passed through Threading.ExecuteAction and
 * routed by property name to one of the Update methods, and FeatureEnabledChanged, which refreshes
 * everything. DisposeControls detaches every handler this class attaches.
 */
using System;
using FeatureCodedMains;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;
using UtilityFeatureSet = Utility.FeatureSet;

namespace MultiOne.Features.View
{
    internal class CodedMainsView : ViewBase
    {
        private readonly CodedMainsViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        /// <summary>
        /// Not readonly because AddControls creates it after the constructor's field assignments.
        /// It stays null until then, which the null checks in PutValuesInView, DisposeControls and
        /// InitializePrivileges allow for.
        /// </summary>
        private ZentevikCodedMainsControl _control;

        internal CodedMainsView(CodedMainsViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            // Subscribed before AddControls runs. If it fires that early, the handler calls
            // PutValuesInView, which returns at once while _control is still null.
            _viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
            AddControls();
        }

        /// <summary>
        /// Unsubscribes the same eight handlers that the constructor and AddControls attach, so
        /// neither the view model nor the control keeps a reference back to this view through them.
        /// The true result is returned unconditionally.
        /// </summary>
        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
            if (_control != null)
            {
                _control.ChangedEnable -= ControlOnChangedEnable;
                _control.ChangedOverride -= ControlOnChangedOverride;
                _control.ChangedFadeTime -= ControlOnChangedFadeTime;
                _control.ChangedFastFadeTime -= ControlOnChangedFastFadeTime;
                _control.ChangedFallbackDetectionTime -= ControlOnChangedFallbackDetectionTime;
                _control.ChangedPowerOnLevel -= ControlOnChangedPowerOnLevel;
                _control.ChangedScenes -= ControlOnChangedScenes;
            }
            return true;
        }

        /// <summary>
        /// Copies every displayed value from the view model into the control. The writes sit
        /// between SuspendEvents and ResumeEvents, so an early return or an exception between the
        /// two would leave the control suspended. The null check covers calls made before
        /// AddControls has created the control.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (null == _control)
            {
                return;
            }
            _control.SuspendEvents();
            UpdateFallbackDetectionTime();
            UpdatePowerOnLevel();
            UpdateComboBoxes();
            UpdateOthers();
            UpdateScenes();
            _control.ResumeEvents();
        }

        /// <summary>
        /// Does nothing until the view is created. After that, the update is handed to
        /// Threading.ExecuteAction together with this view instead of running directly on the
        /// notifier's call.
        /// </summary>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (Created)
            {
                Threading.ExecuteAction(() => UpdateOnPropertyChanged(eventArgs), this);
            }
        }

        /// <summary>
        /// Routes one property name to the Update method that covers it. The checks are independent
        /// ifs, so a name that matches several conditions runs each of them. For example, a
        /// FadeTime change refreshes both fade combo boxes, and any name containing "Scene"
        /// refreshes all thirteen scene values and the scene status. SetUpdateState brackets the
        /// work, and InvokeViewUpdateCompleted is raised after ResumeEvents.
        /// </summary>
        private void UpdateOnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            SetUpdateState(true);
            _control.SuspendEvents();
            if (e.PropertyName == UtilityFeatureSet.CodedMains.Enabled ||
               e.PropertyName == UtilityFeatureSet.CodedMains.Override)
            {
                UpdateOthers();
            }
            if (e.PropertyName == UtilityFeatureSet.CodedMains.FadeTime ||
                e.PropertyName == UtilityFeatureSet.CodedMains.FastFadeTime)
            {
                UpdateComboBoxes();
            }
            if (e.PropertyName == UtilityFeatureSet.CodedMains.FallbackDetectionTime)
            {
                UpdateFallbackDetectionTime();
            }
            if (e.PropertyName == UtilityFeatureSet.CodedMains.PowerOnLevel)
            {
                UpdatePowerOnLevel();
            }
            if (e.PropertyName.Contains("Scene"))
            {
                UpdateScenes();
            }
            _control.ResumeEvents();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        private void AddControls()
        {
            // Keeps a second control from being created and added if this runs again once _control
            // is already in Controls.
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikCodedMainsControl {Dock = System.Windows.Forms.DockStyle.Top};
            _control.ChangedEnable += ControlOnChangedEnable;
            _control.ChangedOverride += ControlOnChangedOverride;
            _control.ChangedFadeTime += ControlOnChangedFadeTime;
            _control.ChangedFastFadeTime += ControlOnChangedFastFadeTime;
            _control.ChangedFallbackDetectionTime += ControlOnChangedFallbackDetectionTime;
            _control.ChangedPowerOnLevel += ControlOnChangedPowerOnLevel;
            _control.ChangedScenes += ControlOnChangedScenes;

            Controls.Add(_control);

            // The fade time option lists come from CodedMainsViewModelDefaults as index and
            // seconds pairs. They are loaded before PutValuesInView writes FadeTime and
            // FastFadeTime, so those values are set on a control that already holds its options.
            _control.SuspendEvents();
            _control.FadeTimeConfigurations(CodedMainsViewModelDefaults.FadeTimeIndex, CodedMainsViewModelDefaults.FadeTimeSeconds);
            _control.FastFadeTimeConfigurations(CodedMainsViewModelDefaults.FastFadeTimesIndex, CodedMainsViewModelDefaults.FastFadeTimesSeconds);
            _control.ResumeEvents();

            // Values go in before privileges are applied, and both rely on _control having just
            // been assigned.
            PutValuesInView();
            InitializePrivileges();
        }

        /// <summary>
        /// Bounds, status and message are written before Value, so the value is set against the new
        /// Min and Max rather than the previous ones; keep this order. UpdatePowerOnLevel follows
        /// the same pattern.
        /// </summary>
        private void UpdateFallbackDetectionTime()
        {
            _control.FallbackDetectionTimeMax = _viewModel.FallbackDetectionTime.Max;
            _control.FallbackDetectionTimeMin = _viewModel.FallbackDetectionTime.Min;
            _control.FallbackDetectionTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FallbackDetectionTime.Status);
            _control.FallbackDetectionTimeStatusMessage = _viewModel.FallbackDetectionTime.StatusMessage;
            _control.FallbackDetectionTime = _viewModel.FallbackDetectionTime.Value;
        }

        private void UpdatePowerOnLevel()
        {
            _control.PowerOnLevelMax = _viewModel.PowerOnLevel.Max;
            _control.PowerOnLevelMin = _viewModel.PowerOnLevel.Min;
            _control.PowerOnLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel.Status);
            _control.PowerOnLevelStatusMessage = _viewModel.PowerOnLevel.StatusMessage;
            _control.PowerOnLevel = _viewModel.PowerOnLevel.Value;
        }

        /// <summary>
        /// The fade times carry no bounds here, because their choices come from the configurations
        /// loaded in AddControls.
        /// </summary>
        private void UpdateComboBoxes()
        {
            _control.FadeTime = _viewModel.FadeTime.Value;
            _control.FadeTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime.Status);
            _control.FadeTimeStatusMessage = _viewModel.FadeTime.StatusMessage;

            _control.FastFadeTime = _viewModel.FastFadeTime.Value;
            _control.FastFadeTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FastFadeTime.Status);
            _control.FastFadeTimeStatusMessage = _viewModel.FastFadeTime.StatusMessage;
        }

        /// <summary>
        /// Refreshes visibility and the enabled state together with Override, which is why both
        /// Enabled and Override changes route here. ShowFastFadeTime reads HasFastFadeTime.Value, a
        /// parameter, whereas HasEnabled and HasOverride are read directly.
        /// </summary>
        private void UpdateOthers()
        {
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.ShowOverride = _viewModel.HasOverride;
            _control.OverrideHandledByInterfaceSelection = _viewModel.OverrideHandledByInterfaceSelection;

            _control.Override = _viewModel.Override.Value;
            _control.OverrideStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Override.Status);
            _control.OverrideStatusMessage = _viewModel.Override.StatusMessage;
            _control.ShowFastFadeTime = _viewModel.HasFastFadeTime.Value;
        }

        private void UpdateScenes()
        {
            // A single range taken from Scene1 is applied to every scene field, so all scenes
            // share Scene1's Max and Min. The status and the message come from the view model as
            // one aggregate for all scenes rather than one per scene.
            _control.InitializeSceneDefaults(_viewModel.Scene1.Max, _viewModel.Scene1.Min);
            _control.ScenesStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
            _control.ScenesStatusMessage = _viewModel.SceneStatusMessage();
            _control.Scene0 = _viewModel.Scene0.Value;
            _control.Scene1 = _viewModel.Scene1.Value;
            _control.Scene2 = _viewModel.Scene2.Value;
            _control.Scene3 = _viewModel.Scene3.Value;
            _control.Scene4 = _viewModel.Scene4.Value;
            _control.Scene5 = _viewModel.Scene5.Value;
            _control.Scene6 = _viewModel.Scene6.Value;
            _control.Scene7 = _viewModel.Scene7.Value;
            _control.Scene8 = _viewModel.Scene8.Value;
            _control.Scene9 = _viewModel.Scene9.Value;
            _control.Scene10 = _viewModel.Scene10.Value;
            _control.Scene11 = _viewModel.Scene11.Value;
            _control.Scene12 = _viewModel.Scene12.Value;
        }

        /// <summary>
        /// Enabling and configuring are checked as separate operations, so a user can be allowed to
        /// switch the feature on or off without being allowed to change its settings, or the
        /// reverse.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedMains, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedMains, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// Triggers a full refresh rather than UpdateOthers alone. Unlike OnPropertyChanged, it
        /// calls PutValuesInView directly without going through Threading.ExecuteAction.
        /// </summary>
        private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
        {
            PutValuesInView();
        }

        /// <summary>
        /// The event names the edited scene field, and only the thirteen names nudScene0 to
        /// nudScene12 are mapped; any other name is ignored. For example, Name "nudScene7" copies
        /// _control.Scene7 into _viewModel.Scene7.Value.
        /// </summary>
        private void ControlOnChangedScenes(object sender, PropertyEventArgs codedMainsEventArgs)
        {
            switch(codedMainsEventArgs.Name)
            {
                case "nudScene0":
                    _viewModel.Scene0.Value = _control.Scene0;
                    break;
                case "nudScene1":
                    _viewModel.Scene1.Value = _control.Scene1;
                    break;
                case "nudScene2":
                    _viewModel.Scene2.Value = _control.Scene2;
                    break;
                case "nudScene3":
                    _viewModel.Scene3.Value = _control.Scene3;
                    break;
                case "nudScene4":
                    _viewModel.Scene4.Value = _control.Scene4;
                    break;
                case "nudScene5":
                    _viewModel.Scene5.Value = _control.Scene5;
                    break;
                case "nudScene6":
                    _viewModel.Scene6.Value = _control.Scene6;
                    break;
                case "nudScene7":
                    _viewModel.Scene7.Value = _control.Scene7;
                    break;
                case "nudScene8":
                    _viewModel.Scene8.Value = _control.Scene8;
                    break;
                case "nudScene9":
                    _viewModel.Scene9.Value = _control.Scene9;
                    break;
                case "nudScene10":
                    _viewModel.Scene10.Value = _control.Scene10;
                    break;
                case "nudScene11":
                    _viewModel.Scene11.Value = _control.Scene11;
                    break;
                case "nudScene12":
                    _viewModel.Scene12.Value = _control.Scene12;
                    break;
                default:
                    break;
            }
        }

        private void ControlOnChangedEnable(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlOnChangedOverride(object sender, EventArgs e)
        {
            _viewModel.Override.Value = _control.Override;
        }

        /// <summary>
        /// The control's value is narrowed to byte to match the parameter type. The fast fade,
        /// fallback detection and power-on handlers below do the same.
        /// </summary>
        private void ControlOnChangedFadeTime(object sender, EventArgs args)
        {
            _viewModel.FadeTime.Value = (byte)_control.FadeTime;
        }

        private void ControlOnChangedFastFadeTime(object sender, EventArgs args)
        {
            _viewModel.FastFadeTime.Value = (byte)_control.FastFadeTime;
        }

        private void ControlOnChangedFallbackDetectionTime(object sender, EventArgs args)
        {
            _viewModel.FallbackDetectionTime.Value = (byte)_control.FallbackDetectionTime;
        }

        private void ControlOnChangedPowerOnLevel(object sender, EventArgs args)
        {
            _viewModel.PowerOnLevel.Value = (byte)_control.PowerOnLevel;
        }

        /// <summary>
        /// Sets only the view's own layout properties, including AutoScroll; the editor control
        /// itself is added later by AddControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CodedMainsView";
            this.Size = new System.Drawing.Size(70, 70);
            this.ResumeLayout(false);

        }
    }
}
