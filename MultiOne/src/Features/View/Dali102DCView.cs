/*
 * Connects a Dali102DCViewModel to one ZentevikDali102DCControl in both directions, for two
 * channels of parameters that mirror each other, with channel-two members ending in 2 or _2. The
 * constructor builds the control in AddControls, which subscribes twenty-four change handlers,
 * loads the fade choice lists, fills every field through PutValuesInView and sets the editing
 * privilege. Once the view is Created, each view model PropertyChanged is routed by property name
 * in UpdateOnPropertyChanged to the Update methods that rewrite the matching control fields,
 * between SuspentEvents and ResumeEvents. In the other direction, each control change handler
 * copies one control value into the matching view model parameter. DisposeControls detaches the
 * same twenty-four handlers that AddControls attached.
 */
using System;
using System.ComponentModel;
using System.Linq;

using System.Windows.Forms;

namespace MultiOne.Features.View
{
    using FeatureDali102DC;
    using LordeMex.Features;

    using PrivilegesWrapper;

    /// <summary>
    /// A ViewBase for the Dali102DC feature that keeps no values of its own: every value shown
    /// lives in _viewModel, and _control only displays them and takes input. Channel one uses
    /// unsuffixed control members and unsuffixed view model properties, whose PropertyChanged names
    /// are the _1 constants of Utility.FeatureSet.Dali102DC; channel two uses 2 on the control and
    /// _2 on the view model.
    /// </summary>
    internal class Dali102DCView : ViewBase
    {

        /// <summary>
        /// Source and target for every value: the Update methods read each parameter's Value, Min,
        /// Max, Status and StatusMessage, and the change handlers write Value back. The same
        /// instance is also passed to the base constructor.
        /// </summary>
        private readonly Dali102DCViewModel _viewModel;

        /// <summary>
        /// Queried once, in InitializePrivileges, to decide whether the control allows
        /// configuration edits; nothing in this class queries it again afterwards.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Not readonly because it is assigned in AddControls rather than in the constructor body,
        /// and C# lets a readonly field be assigned only in a constructor or initializer. It is
        /// null until AddControls runs, which is why PutValuesInView, DisposeControls and
        /// InitializePrivileges test it.
        /// </summary>
        ZentevikDali102DCControl _control;

        /// <summary>
        /// Both fields are stored before AddControls, because AddControls ends with
        /// PutValuesInView, which reads _viewModel, and InitializePrivileges, which reads
        /// _privileges. InitializeComponent runs first, so the view's scaling, scrolling and size
        /// are set before the control is docked into it.
        /// </summary>
        internal Dali102DCView(Dali102DCViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// Detaches the twenty-four handlers that AddControls attached, one for one, so the control
        /// no longer calls into this view or writes into the view model. With no control it
        /// detaches nothing.
        /// </summary>
        protected override bool DisposeControls()
        {
            if(_control != null)
            {
                _control.ChangedPowerOnLevel -= ControlOnChangedPowerOnLevel;
                _control.ChangedSystemFailureLevel -= ControlOnChangedSystemFailureLevel;
                _control.ChangedMinLevel -= ControlOnChangedMinLevel;
                _control.ChangedMaxLevel -= ControlOnChangedMaxLevel;
                _control.ChangedFadeTime -= ControlOnChangedFadeTime;
                _control.ChangedFadeRate -= ControlOnChangedFadeRate;
                _control.ChangedExtendedFadeTimeBase -= ControlOnChangedExtendedFadeTimeBase;
                _control.ChangedExtendedFadeTimeMultiplier -= ControlOnChangedExtendedFadeTimeMultiplier;
                _control.ChangedOperatingMode -= OnControlOnChangedOperatingMode;
                _control.ChangedShortAddress -= ControlOnChangedShortAddress;
                _control.ChangedScenes -= ControlOnChangedScenes;
                _control.ChangedGearGroups -= ControlOnChangedGearGroups;
                _control.ChangedPowerOnLevel2 -= ControlOnChangedPowerOnLevel2;
                _control.ChangedSystemFailureLevel2 -= ControlOnChangedSystemFailureLevel2;
                _control.ChangedMinLevel2 -= ControlOnChangedMinLevel2;
                _control.ChangedMaxLevel2 -= ControlOnChangedMaxLevel2;
                _control.ChangedFadeTime2 -= ControlOnChangedFadeTime2;
                _control.ChangedFadeRate2 -= ControlOnChangedFadeRate2;
                _control.ChangedExtendedFadeTimeBase2 -= ControlOnChangedExtendedFadeTimeBase2;
                _control.ChangedExtendedFadeTimeMultiplier2 -= ControlOnChangedExtendedFadeTimeMultiplier2;
                _control.ChangedOperatingMode2 -= OnControlOnChangedOperatingMode2;
                _control.ChangedShortAddress2 -= ControlOnChangedShortAddress2;
                _control.ChangedScenes2 -= ControlOnChangedScenes2;
                _control.ChangedGearGroups2 -= ControlOnChangedGearGroups2;
            }
            // Returns true whether or not a control existed.
            return true;
        }

        /// <summary>
        /// Writes every field of both channels from the view model in one pass, and AddControls
        /// uses it for the first fill. It returns without work while _control is null. The Changed
        /// handlers push control values into the view model, so the writes sit between
        /// SuspentEvents and ResumeEvents. If the control raised those events for programmatic
        /// writes, a refresh would write each value straight back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if(_control == null)
            {
                return;
            }
            _control.SuspentEvents();
            UpdatePowerOnLevel();
            UpdateSystemFailureLevel();
            // UpdateMaxLevel and UpdateMinLevel both rewrite the shared MaxLevelMinInner and
            // MinLevelMaxInner bounds from the same view model values. After the pair runs, both
            // inner bounds match the view model, whichever method runs last.
            UpdateMaxLevel();
            UpdateMinLevel();
            UpdateComboBoxes();
            UpdateOthers();
            UpdateScenes();
            UpdateGroups();
            UpdatePowerOnLevel2();
            UpdateSystemFailureLevel2();
            UpdateMaxLevel2();
            UpdateMinLevel2();
            UpdateComboBoxes2();
            UpdateOthers2();
            UpdateScenes2();
            UpdateGroups2();
            _control.ResumeEvents();
        }

        /// <summary>
        /// Reacts only once the control's Created flag is true, and changes raised before that are
        /// dropped. On the constructor path this loses nothing, because AddControls already fills
        /// the whole control from the view model. The refresh is handed to
        /// Utility.Threading.ExecuteAction together with this view.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Created)
            {
                Utility.Threading.ExecuteAction(() =>
                    UpdateOnPropertyChanged(e)
                    , this
                );
            }
        }

        /// <summary>
        /// Refreshes only the groups of fields affected by one property name. The tests are
        /// separate ifs, not else-ifs, so one name can start several refreshes. For example, any
        /// name containing "Group" refreshes the groups of both channels. PropertyName must be
        /// non-null, because Contains is called on it, and _control must already be set by
        /// AddControls in the constructor. SetUpdateState(true) and SetUpdateState(false) bracket
        /// the whole pass.
        /// </summary>
        void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            SetUpdateState(true);
            _control.SuspentEvents();

            // Each single-level refresh rewrites that field's range, status, message and value.
            // The min and max refreshes also rewrite the shared inner bounds.
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.PowerOnLevel_1)
            {
                UpdatePowerOnLevel();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.SystemFailureLevel_1)
            {
                UpdateSystemFailureLevel();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.MaxLevel_1)
            {
                UpdateMaxLevel();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.MinLevel_1)
            {
                UpdateMinLevel();
            }
            // Short address and operating mode share one refresh, so a change to either one
            // rewrites both.
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.ShortAddress_1   ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.OperatingMode_1)
            {
                UpdateOthers();
            }
            // The four fade settings share UpdateComboBoxes, so a change to any one of them
            // rewrites all four, each with its status and message.
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.FadeTime_1                  ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.FadeRate_1                  ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.ExtendedFadeTimeBase_1      ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1)
            {
                UpdateComboBoxes();
            }
            // A substring test rather than an exact match, so no list of the sixteen scene names
            // is needed: any name containing "Scene" matches.
            if (e.PropertyName.Contains("Scene"))
            {
                UpdateScenes();
            }
            // The same kind of substring test for groups: any name containing "Group", from either
            // channel, also reaches the channel-two group refresh further down.
            if (e.PropertyName.Contains("Group"))
            {
                UpdateGroups();
            }
            // From here the checks mirror the ones above, using the _2 property names and the
            // 2-suffixed Update methods.
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.PowerOnLevel_2)
            {
                UpdatePowerOnLevel2();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.SystemFailureLevel_2)
            {
                UpdateSystemFailureLevel2();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.MaxLevel_2)
            {
                UpdateMaxLevel2();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.MinLevel_2)
            {
                UpdateMinLevel2();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.ShortAddress_2   ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.OperatingMode_2)
            {
                UpdateOthers2();
            }
            if (e.PropertyName == Utility.FeatureSet.Dali102DC.FadeTime_2                  ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.FadeRate_2                  ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.ExtendedFadeTimeBase_2      ||
                e.PropertyName == Utility.FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2)
            {
                UpdateComboBoxes2();
            }
            // Scene properties of either channel reach this branch as well as the one above, so both
            // channels' scenes are refreshed.
            if (e.PropertyName.Contains("Scene"))
            {
                UpdateScenes2();
            }
            if (e.PropertyName.Contains("Group"))
            {
                UpdateGroups2();
            }
            // Events are resumed before SetUpdateState(false) and InvokeViewUpdateCompleted, so
            // completion is signalled only after the control's events are back on.
            _control.ResumeEvents();
            SetUpdateState(false);
            // Signalled on every pass, even when the property name matched no branch and nothing
            // was refreshed.
            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// Builds the control once and wires it up. The early return, taken when the current
        /// control is already among Controls, keeps a repeated call from adding a second control or
        /// attaching every handler twice. Double handlers would make each edit write the view model
        /// twice. The steps run in a fixed order: handlers, adding to Controls, choice lists,
        /// values, then privileges.
        /// </summary>
        void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            // Docked to the top, the control spans the view's width. With AutoScroll set in
            // InitializeComponent, the view scrolls when the control is taller than the view.
            _control = new ZentevikDali102DCControl
            {
                Dock = DockStyle.Top,
            };

            // One handler per control event, twelve for each channel. DisposeControls removes this
            // same set, so any handler added here must also be removed there.
            _control.ChangedPowerOnLevel += ControlOnChangedPowerOnLevel;
            _control.ChangedSystemFailureLevel += ControlOnChangedSystemFailureLevel;
            _control.ChangedMinLevel += ControlOnChangedMinLevel;
            _control.ChangedMaxLevel += ControlOnChangedMaxLevel;
            _control.ChangedFadeTime += ControlOnChangedFadeTime;
            _control.ChangedFadeRate += ControlOnChangedFadeRate;
            _control.ChangedExtendedFadeTimeBase += ControlOnChangedExtendedFadeTimeBase;
            _control.ChangedExtendedFadeTimeMultiplier += ControlOnChangedExtendedFadeTimeMultiplier;
            _control.ChangedOperatingMode += OnControlOnChangedOperatingMode;
            _control.ChangedShortAddress += ControlOnChangedShortAddress;
            _control.ChangedScenes += ControlOnChangedScenes;
            _control.ChangedGearGroups += ControlOnChangedGearGroups;
            _control.ChangedPowerOnLevel2 += ControlOnChangedPowerOnLevel2;
            _control.ChangedSystemFailureLevel2 += ControlOnChangedSystemFailureLevel2;
            _control.ChangedMinLevel2 += ControlOnChangedMinLevel2;
            _control.ChangedMaxLevel2 += ControlOnChangedMaxLevel2;
            _control.ChangedFadeTime2 += ControlOnChangedFadeTime2;
            _control.ChangedFadeRate2 += ControlOnChangedFadeRate2;
            _control.ChangedExtendedFadeTimeBase2 += ControlOnChangedExtendedFadeTimeBase2;
            _control.ChangedExtendedFadeTimeMultiplier2 += ControlOnChangedExtendedFadeTimeMultiplier2;
            _control.ChangedOperatingMode2 += OnControlOnChangedOperatingMode2;
            _control.ChangedShortAddress2 += ControlOnChangedShortAddress2;
            _control.ChangedScenes2 += ControlOnChangedScenes2;
            _control.ChangedGearGroups2 += ControlOnChangedGearGroups2;

            // Added to Controls before it is configured, so the Contains guard above sees it on
            // any later call.
            Controls.Add(_control);
            // The choice lists are loaded between SuspentEvents and ResumeEvents, as in
            // PutValuesInView, so that loading them is not passed on to the fade handlers as a
            // user change. They go in before PutValuesInView, so the fade values are set against
            // lists that are already filled.
            _control.SuspentEvents();
            // Fade time and extended fade time base both take DefaultConfigurations, while fade
            // rate and the multiplier each take their own set. Channel two receives the same four
            // sets as channel one.
            _control.FadeTimeConfigurations(Dali102DCViewModelDefaults.DefaultConfigurations);
            _control.FadeRateConfigurations(Dali102DCViewModelDefaults.FadeRateConfigurations);
            _control.ExtendedFadeTimeBaseConfigurations(Dali102DCViewModelDefaults.DefaultConfigurations);
            _control.ExtendedFadeTimeMuliplierConfigurations(Dali102DCViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations);
            _control.FadeTime2Configurations(Dali102DCViewModelDefaults.DefaultConfigurations);
            _control.FadeRate2Configurations(Dali102DCViewModelDefaults.FadeRateConfigurations);
            _control.ExtendedFadeTimeBase2Configurations(Dali102DCViewModelDefaults.DefaultConfigurations);
            _control.ExtendedFadeTimeMuliplier2Configurations(Dali102DCViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations);
            _control.ResumeEvents();
            // The first full fill from the view model, after the lists exist. Privileges come
            // last, so ConfiguringAllowed is set on a populated control.
            PutValuesInView();
            InitializePrivileges();
        }

        /// <summary>
        /// Range, status and message are written before the value, so the value lands against the
        /// current Min and Max. The other level refreshes keep the same order.
        /// </summary>
        void UpdatePowerOnLevel()
        {
            _control.PowerOnLevelMax = _viewModel.PowerOnLevel.Max;
            _control.PowerOnLevelMin = _viewModel.PowerOnLevel.Min;
            _control.PowerOnLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel.Status);
            _control.PowerOnLevelStatusMessage = _viewModel.PowerOnLevel.StatusMessage;
            _control.PowerOnLevel = _viewModel.PowerOnLevel.Value;

        }

        /// <summary>
        /// Channel-two copy of UpdatePowerOnLevel, reading PowerOnLevel_2 and writing the
        /// 2-suffixed control members.
        /// </summary>
        void UpdatePowerOnLevel2()
        {
            _control.PowerOnLevelMax2 = _viewModel.PowerOnLevel_2.Max;
            _control.PowerOnLevelMin2 = _viewModel.PowerOnLevel_2.Min;
            _control.PowerOnLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel_2.Status);
            _control.PowerOnLevelStatusMessage2 = _viewModel.PowerOnLevel_2.StatusMessage;
            _control.PowerOnLevel2 = _viewModel.PowerOnLevel_2.Value;
        }

        /// <summary>
        /// Same order as UpdatePowerOnLevel, for the system failure level.
        /// </summary>
        void UpdateSystemFailureLevel()
        {
            _control.SystemFailureLevelMax = _viewModel.SystemFailureLevel.Max;
            _control.SystemFailureLevelMin = _viewModel.SystemFailureLevel.Min;
            _control.SystemFailureLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel.Status);
            _control.SystemFailureLevelStatusMessage = _viewModel.SystemFailureLevel.StatusMessage;
            _control.SystemFailureLevel = _viewModel.SystemFailureLevel.Value;
        }

        /// <summary>
        /// Channel-two copy, reading SystemFailureLevel_2.
        /// </summary>
        void UpdateSystemFailureLevel2()
        {
            _control.SystemFailureLevelMax2 = _viewModel.SystemFailureLevel_2.Max;
            _control.SystemFailureLevelMin2 = _viewModel.SystemFailureLevel_2.Min;
            _control.SystemFailureLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel_2.Status);
            _control.SystemFailureLevelStatusMessage2 = _viewModel.SystemFailureLevel_2.StatusMessage;
            _control.SystemFailureLevel2 = _viewModel.SystemFailureLevel_2.Value;
        }

        /// <summary>
        /// Besides its own range, writes two cross bounds: MaxLevelMinInner takes the current
        /// minimum level, and MinLevelMaxInner takes the current maximum level. With MinLevel 10
        /// and MaxLevel 200, the max field gets an inner lower bound of 10 and the min field an
        /// inner upper bound of 200.
        /// </summary>
        void UpdateMaxLevel()
        {
            _control.MaxLevelMax = _viewModel.MaxLevel.Max;
            _control.MaxLevelMin = _viewModel.MaxLevel.Min;
            _control.MaxLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel.Status);
            _control.MaxLevelStatusMessage = _viewModel.MaxLevel.StatusMessage;
            _control.MaxLevelMinInner = _viewModel.MinLevel.Value;
            // MinLevelMaxInner takes MaxLevel.Value here, before MaxLevel itself is written to the
            // control on the next line.
            _control.MinLevelMaxInner = _viewModel.MaxLevel.Value;
            _control.MaxLevel = _viewModel.MaxLevel.Value;
        }

        /// <summary>
        /// Channel-two version, cross-linking MinLevel_2 and MaxLevel_2 in the same way.
        /// </summary>
        void UpdateMaxLevel2()
        {
            _control.MaxLevelMax2 = _viewModel.MaxLevel_2.Max;
            _control.MaxLevelMin2 = _viewModel.MaxLevel_2.Min;
            _control.MaxLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel_2.Status);
            _control.MaxLevelStatusMessage2 = _viewModel.MaxLevel_2.StatusMessage;
            _control.MaxLevelMinInner2 = _viewModel.MinLevel_2.Value;
            _control.MinLevelMaxInner2 = _viewModel.MaxLevel_2.Value;
            _control.MaxLevel2 = _viewModel.MaxLevel_2.Value;
        }

        /// <summary>
        /// Mirror of UpdateMaxLevel: the same two inner bounds are written from the same view model
        /// values, before MinLevel itself.
        /// </summary>
        void UpdateMinLevel()
        {
            _control.MinLevelMax = _viewModel.MinLevel.Max;
            _control.MinLevelMin = _viewModel.MinLevel.Min;
            _control.MinLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel.Status);
            _control.MinLevelStatusMessage = _viewModel.MinLevel.StatusMessage;
            _control.MinLevelMaxInner = _viewModel.MaxLevel.Value;
            _control.MaxLevelMinInner = _viewModel.MinLevel.Value;
            _control.MinLevel = _viewModel.MinLevel.Value;
        }

        /// <summary>
        /// Channel-two mirror, using MinLevel_2 and MaxLevel_2 for the inner bounds.
        /// </summary>
        void UpdateMinLevel2()
        {
            _control.MinLevelMax2 = _viewModel.MinLevel_2.Max;
            _control.MinLevelMin2 = _viewModel.MinLevel_2.Min;
            _control.MinLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel_2.Status);
            _control.MinLevelStatusMessage2 = _viewModel.MinLevel_2.StatusMessage;
            _control.MinLevelMaxInner2 = _viewModel.MaxLevel_2.Value;
            _control.MaxLevelMinInner2 = _viewModel.MinLevel_2.Value;
            _control.MinLevel2 = _viewModel.MinLevel_2.Value;
        }

        /// <summary>
        /// Writes the four fade settings of channel one, each as value, then border status, then
        /// message. Unlike the level refreshes, it writes no Min or Max. The choices on offer are
        /// the lists loaded in AddControls.
        /// </summary>
        void UpdateComboBoxes()
        {
            _control.FadeTime = _viewModel.FadeTime.Value;
            _control.FadeTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime.Status);
            _control.FadeTimeStatusMessage = _viewModel.FadeTime.StatusMessage;
            _control.FadeRate = _viewModel.FadeRate.Value;
            _control.FadeRateStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate.Status);
            _control.FadeRateStatusMessage = _viewModel.FadeRate.StatusMessage;
            _control.ExtendedFadeTimeBase = _viewModel.ExtendedFadeTimeBase.Value;
            _control.ExtendedFadeTimeBaseStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase.Status);
            _control.ExtendedFadeTimeBaseStatusMessage = _viewModel.ExtendedFadeTimeBase.StatusMessage;
            _control.ExtendedFadeTimeMultiplier = _viewModel.ExtendedFadeTimeMultiplier.Value;
            _control.ExtendedFadeTimeMultiplierStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier.Status);
            _control.ExtendedFadeTimeMultiplierStatusMessage = _viewModel.ExtendedFadeTimeMultiplier.StatusMessage;
        }

        /// <summary>
        /// Channel-two copy of UpdateComboBoxes, over the _2 fade parameters.
        /// </summary>
        void UpdateComboBoxes2()
        {
            _control.FadeTime2 = _viewModel.FadeTime_2.Value;
            _control.FadeTimeStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime_2.Status);
            _control.FadeTimeStatusMessage2 = _viewModel.FadeTime_2.StatusMessage;
            _control.FadeRate2 = _viewModel.FadeRate_2.Value;
            _control.FadeRateStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate_2.Status);
            _control.FadeRateStatusMessage2 = _viewModel.FadeRate_2.StatusMessage;
            _control.ExtendedFadeTimeBase2 = _viewModel.ExtendedFadeTimeBase_2.Value;
            _control.ExtendedFadeTimeBaseStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase_2.Status);
            _control.ExtendedFadeTimeBaseStatusMessage2 = _viewModel.ExtendedFadeTimeBase_2.StatusMessage;
            _control.ExtendedFadeTimeMultiplier2 = _viewModel.ExtendedFadeTimeMultiplier_2.Value;
            _control.ExtendedFadeTimeMultiplierStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier_2.Status);
            _control.ExtendedFadeTimeMultiplierStatusMessage2 = _viewModel.ExtendedFadeTimeMultiplier_2.StatusMessage;
        }

        /// <summary>
        /// Writes operating mode and short address with their maxima, statuses and messages;
        /// neither gets a minimum. Here the value is written before its Max, the reverse of the
        /// order in the level refreshes.
        /// </summary>
        void UpdateOthers()
        {
            _control.OperatingMode = _viewModel.OperatingMode.Value;
            // The control takes the maximum as a decimal, the type a numeric up-down control uses
            // for its limits.
            _control.OperatingModeMax = _viewModel.OperatingMode.Max;
            _control.OperatingModeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode.Status);
            _control.OperatingModeStatusMessage = _viewModel.OperatingMode.StatusMessage;
            _control.ShortAddress = _viewModel.ShortAddress.Value;
            _control.ShortAddressMax = _viewModel.ShortAddress.Max;
            _control.ShortAddressStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress.Status);
            _control.ShortAddressStatusMessage = _viewModel.ShortAddress.StatusMessage;
        }

        /// <summary>
        /// Channel-two version of UpdateOthers, over OperatingMode_2 and ShortAddress_2.
        /// </summary>
        void UpdateOthers2()
        {
            _control.OperatingMode2 = _viewModel.OperatingMode_2.Value;
            _control.OperatingModeMax2 = _viewModel.OperatingMode_2.Max;
            _control.OperatingModeStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode_2.Status);
            _control.OperatingModeStatusMessage2 = _viewModel.OperatingMode_2.StatusMessage;
            _control.ShortAddress2 = _viewModel.ShortAddress_2.Value;
            _control.ShortAddressMax2 = _viewModel.ShortAddress_2.Max;
            _control.ShortAddressStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress_2.Status);
            _control.ShortAddressStatusMessage2 = _viewModel.ShortAddress_2.StatusMessage;
        }

        /// <summary>
        /// Sixteen group flags share one status and one message, GearGroupsStatus and
        /// GearGroupsStatusMessage, so the border marks the groups as a whole rather than each box.
        /// </summary>
        void UpdateGroups()
        {
            _control.GroupStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus);
            _control.GroupStatusMessage = _viewModel.GearGroupsStatusMessage;
            _control.Group0 = _viewModel.GearGroup0;
            _control.Group1 = _viewModel.GearGroup1;
            _control.Group2 = _viewModel.GearGroup2;
            _control.Group3 = _viewModel.GearGroup3;
            _control.Group4 = _viewModel.GearGroup4;
            _control.Group5 = _viewModel.GearGroup5;
            _control.Group6 = _viewModel.GearGroup6;
            _control.Group7 = _viewModel.GearGroup7;
            _control.Group8 = _viewModel.GearGroup8;
            _control.Group9 = _viewModel.GearGroup9;
            _control.Group10 = _viewModel.GearGroup10;
            _control.Group11 = _viewModel.GearGroup11;
            _control.Group12 = _viewModel.GearGroup12;
            _control.Group13 = _viewModel.GearGroup13;
            _control.Group14 = _viewModel.GearGroup14;
            _control.Group15 = _viewModel.GearGroup15;
        }

        /// <summary>
        /// Channel-two version, using GearGroupsStatus2, GearGroupsStatusMessage2 and the _2 flags.
        /// </summary>
        void UpdateGroups2()
        {
            _control.GroupStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus2);
            _control.GroupStatusMessage2 = _viewModel.GearGroupsStatusMessage2;
            _control.Group0_2 = _viewModel.GearGroup0_2;
            _control.Group1_2 = _viewModel.GearGroup1_2;
            _control.Group2_2 = _viewModel.GearGroup2_2;
            _control.Group3_2 = _viewModel.GearGroup3_2;
            _control.Group4_2 = _viewModel.GearGroup4_2;
            _control.Group5_2 = _viewModel.GearGroup5_2;
            _control.Group6_2 = _viewModel.GearGroup6_2;
            _control.Group7_2 = _viewModel.GearGroup7_2;
            _control.Group8_2 = _viewModel.GearGroup8_2;
            _control.Group9_2 = _viewModel.GearGroup9_2;
            _control.Group10_2 = _viewModel.GearGroup10_2;
            _control.Group11_2 = _viewModel.GearGroup11_2;
            _control.Group12_2 = _viewModel.GearGroup12_2;
            _control.Group13_2 = _viewModel.GearGroup13_2;
            _control.Group14_2 = _viewModel.GearGroup14_2;
            _control.Group15_2 = _viewModel.GearGroup15_2;
        }

        /// <summary>
        /// Passes scene 0's Max and Min to InitializeSceneDefaults before writing any scene value;
        /// the Max and Min of scenes 1 to 15 are not read here. The sixteen values are then written
        /// in index order.
        /// </summary>
        void UpdateScenes()
        {
            _control.InitializeSceneDefaults(_viewModel.Scene0.Max, _viewModel.Scene0.Min);
            // One combined status and message stands for all the channel's scenes, not a status for each one.
            _control.ScenesStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus("_1"));
            // The message uses the same "_1" suffix as the status, so both describe the same
            // channel.
            _control.ScenesStatusMessage = _viewModel.SceneStatusMessage("_1");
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
            _control.Scene13 = _viewModel.Scene13.Value;
            _control.Scene14 = _viewModel.Scene14.Value;
            _control.Scene15 = _viewModel.Scene15.Value;
        }

        /// <summary>
        /// Channel-two version: the limits come from Scene0_2, and the values come from the _2
        /// scenes.
        /// </summary>
        void UpdateScenes2()
        {
            _control.InitializeSceneDefaults(_viewModel.Scene0_2.Max, _viewModel.Scene0_2.Min);
            // The status and message come from the second channel's own scenes.
            _control.ScenesStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus("_2"));
            _control.ScenesStatusMessage2 = _viewModel.SceneStatusMessage("_2");
            _control.Scene0_2 = _viewModel.Scene0_2.Value;
            _control.Scene1_2 = _viewModel.Scene1_2.Value;
            _control.Scene2_2 = _viewModel.Scene2_2.Value;
            _control.Scene3_2 = _viewModel.Scene3_2.Value;
            _control.Scene4_2 = _viewModel.Scene4_2.Value;
            _control.Scene5_2 = _viewModel.Scene5_2.Value;
            _control.Scene6_2 = _viewModel.Scene6_2.Value;
            _control.Scene7_2 = _viewModel.Scene7_2.Value;
            _control.Scene8_2 = _viewModel.Scene8_2.Value;
            _control.Scene9_2 = _viewModel.Scene9_2.Value;
            _control.Scene10_2 = _viewModel.Scene10_2.Value;
            _control.Scene11_2 = _viewModel.Scene11_2.Value;
            _control.Scene12_2 = _viewModel.Scene12_2.Value;
            _control.Scene13_2 = _viewModel.Scene13_2.Value;
            _control.Scene14_2 = _viewModel.Scene14_2.Value;
            _control.Scene15_2 = _viewModel.Scene15_2.Value;
        }

        /// <summary>
        /// Sets ConfiguringAllowed from whether the privileges adapter allows ConfigurationModify
        /// on Feature.Dali102DC. It does nothing without a control. It runs once, at the end of
        /// AddControls, so the flag reflects the privileges at that moment.
        /// </summary>
        void InitializePrivileges()
        {
            if(_control == null) return;
            _control.ConfiguringAllowed =  _privileges.OperationAllowedOnFeature(Feature.Dali102DC, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// Pushes one toggled group into the view model, choosing the group by the event's Name.
        /// For example, "chkGroup3" copies _control.Group3 into GearGroup3. The new value is read
        /// back from the control, not from the event, and a name that matches no case changes
        /// nothing. Group flags are set on the view model directly, while scenes and levels set a
        /// parameter's Value.
        /// </summary>
        void ControlOnChangedGearGroups(object sender, PropertyEventArgs dali102EventArgs)
        {
            switch (dali102EventArgs.Name)
            {
                case "chkGroup0":
                    _viewModel.GearGroup0 = _control.Group0;
                    break;
                case "chkGroup1":
                    _viewModel.GearGroup1 = _control.Group1;
                    break;
                case "chkGroup2":
                    _viewModel.GearGroup2 = _control.Group2;
                    break;
                case "chkGroup3":
                    _viewModel.GearGroup3 = _control.Group3;
                    break;
                case "chkGroup4":
                    _viewModel.GearGroup4 = _control.Group4;
                    break;
                case "chkGroup5":
                    _viewModel.GearGroup5 = _control.Group5;
                    break;
                case "chkGroup6":
                    _viewModel.GearGroup6 = _control.Group6;
                    break;
                case "chkGroup7":
                    _viewModel.GearGroup7 = _control.Group7;
                    break;
                case "chkGroup8":
                    _viewModel.GearGroup8 = _control.Group8;
                    break;
                case "chkGroup9":
                    _viewModel.GearGroup9 = _control.Group9;
                    break;
                case "chkGroup10":
                    _viewModel.GearGroup10 = _control.Group10;
                    break;
                case "chkGroup11":
                    _viewModel.GearGroup11 = _control.Group11;
                    break;
                case "chkGroup12":
                    _viewModel.GearGroup12 = _control.Group12;
                    break;
                case "chkGroup13":
                    _viewModel.GearGroup13 = _control.Group13;
                    break;
                case "chkGroup14":
                    _viewModel.GearGroup14 = _control.Group14;
                    break;
                case "chkGroup15":
                    _viewModel.GearGroup15 = _control.Group15;
                    break;
            }
        }

        /// <summary>
        /// Channel-two version: only names ending in "_2" match, so a channel-one name reaching
        /// this handler changes nothing.
        /// </summary>
        void ControlOnChangedGearGroups2(object sender, PropertyEventArgs dali102DCEventArgs)
        {
            switch (dali102DCEventArgs.Name)
            {
                case "chkGroup0_2":
                    _viewModel.GearGroup0_2 = _control.Group0_2;
                    break;
                case "chkGroup1_2":
                    _viewModel.GearGroup1_2 = _control.Group1_2;
                    break;
                case "chkGroup2_2":
                    _viewModel.GearGroup2_2 = _control.Group2_2;
                    break;
                case "chkGroup3_2":
                    _viewModel.GearGroup3_2 = _control.Group3_2;
                    break;
                case "chkGroup4_2":
                    _viewModel.GearGroup4_2 = _control.Group4_2;
                    break;
                case "chkGroup5_2":
                    _viewModel.GearGroup5_2 = _control.Group5_2;
                    break;
                case "chkGroup6_2":
                    _viewModel.GearGroup6_2 = _control.Group6_2;
                    break;
                case "chkGroup7_2":
                    _viewModel.GearGroup7_2 = _control.Group7_2;
                    break;
                case "chkGroup8_2":
                    _viewModel.GearGroup8_2 = _control.Group8_2;
                    break;
                case "chkGroup9_2":
                    _viewModel.GearGroup9_2 = _control.Group9_2;
                    break;
                case "chkGroup10_2":
                    _viewModel.GearGroup10_2 = _control.Group10_2;
                    break;
                case "chkGroup11_2":
                    _viewModel.GearGroup11_2 = _control.Group11_2;
                    break;
                case "chkGroup12_2":
                    _viewModel.GearGroup12_2 = _control.Group12_2;
                    break;
                case "chkGroup13_2":
                    _viewModel.GearGroup13_2 = _control.Group13_2;
                    break;
                case "chkGroup14_2":
                    _viewModel.GearGroup14_2 = _control.Group14_2;
                    break;
                case "chkGroup15_2":
                    _viewModel.GearGroup15_2 = _control.Group15_2;
                    break;
            }
        }

        /// <summary>
        /// Copies one scene from the control into the matching view model parameter's Value, chosen
        /// by the event's Name. For example, "nudScene7" sets Scene7.Value from _control.Scene7.
        /// Names that match no case are ignored.
        /// </summary>
        void ControlOnChangedScenes(object sender, PropertyEventArgs dali102DCEventArgs)
        {
            switch (dali102DCEventArgs.Name)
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
                case "nudScene13":
                    _viewModel.Scene13.Value = _control.Scene13;
                    break;
                case "nudScene14":
                    _viewModel.Scene14.Value = _control.Scene14;
                    break;
                case "nudScene15":
                    _viewModel.Scene15.Value = _control.Scene15;
                    break;
            }
        }

        /// <summary>
        /// The same for channel two, with names such as "nudScene7_2".
        /// </summary>
        void ControlOnChangedScenes2(object sender, PropertyEventArgs dali102DCEventArgs)
        {
            switch (dali102DCEventArgs.Name)
            {
                case "nudScene0_2":
                    _viewModel.Scene0_2.Value = _control.Scene0_2;
                    break;
                case "nudScene1_2":
                    _viewModel.Scene1_2.Value = _control.Scene1_2;
                    break;
                case "nudScene2_2":
                    _viewModel.Scene2_2.Value = _control.Scene2_2;
                    break;
                case "nudScene3_2":
                    _viewModel.Scene3_2.Value = _control.Scene3_2;
                    break;
                case "nudScene4_2":
                    _viewModel.Scene4_2.Value = _control.Scene4_2;
                    break;
                case "nudScene5_2":
                    _viewModel.Scene5_2.Value = _control.Scene5_2;
                    break;
                case "nudScene6_2":
                    _viewModel.Scene6_2.Value = _control.Scene6_2;
                    break;
                case "nudScene7_2":
                    _viewModel.Scene7_2.Value = _control.Scene7_2;
                    break;
                case "nudScene8_2":
                    _viewModel.Scene8_2.Value = _control.Scene8_2;
                    break;
                case "nudScene9_2":
                    _viewModel.Scene9_2.Value = _control.Scene9_2;
                    break;
                case "nudScene10_2":
                    _viewModel.Scene10_2.Value = _control.Scene10_2;
                    break;
                case "nudScene11_2":
                    _viewModel.Scene11_2.Value = _control.Scene11_2;
                    break;
                case "nudScene12_2":
                    _viewModel.Scene12_2.Value = _control.Scene12_2;
                    break;
                case "nudScene13_2":
                    _viewModel.Scene13_2.Value = _control.Scene13_2;
                    break;
                case "nudScene14_2":
                    _viewModel.Scene14_2.Value = _control.Scene14_2;
                    break;
                case "nudScene15_2":
                    _viewModel.Scene15_2.Value = _control.Scene15_2;
                    break;
            }
        }

        /// <summary>
        /// Copies the short address without a cast, unlike the level and fade handlers below, which
        /// cast to byte.
        /// </summary>
        void ControlOnChangedShortAddress(object sender, EventArgs args)
        {
            _viewModel.ShortAddress.Value = _control.ShortAddress;
        }

        void ControlOnChangedShortAddress2(object sender, EventArgs args)
        {
            _viewModel.ShortAddress_2.Value = _control.ShortAddress2;
        }

        /// <summary>
        /// Operating mode is also copied without a cast. If the view model then raises
        /// PropertyChanged with OperatingMode_1, UpdateOnPropertyChanged rewrites both operating
        /// mode and short address on the control.
        /// </summary>
        void OnControlOnChangedOperatingMode(object sender, EventArgs args)
        {
            _viewModel.OperatingMode.Value = _control.OperatingMode;
        }

        void OnControlOnChangedOperatingMode2(object sender, EventArgs args)
        {
            _viewModel.OperatingMode_2.Value = _control.OperatingMode2;
        }

        /// <summary>
        /// The control's value is cast to byte before it is stored, because the view model
        /// parameter takes a byte Value. The fade and level handlers below all follow this pattern.
        /// </summary>
        void ControlOnChangedExtendedFadeTimeMultiplier(object sender, EventArgs args)
        {
            _viewModel.ExtendedFadeTimeMultiplier.Value = (byte)_control.ExtendedFadeTimeMultiplier;
        }

        void ControlOnChangedExtendedFadeTimeMultiplier2(object sender, EventArgs args)
        {
            _viewModel.ExtendedFadeTimeMultiplier_2.Value = (byte)_control.ExtendedFadeTimeMultiplier2;
        }

        void ControlOnChangedExtendedFadeTimeBase(object sender, EventArgs args)
        {
            _viewModel.ExtendedFadeTimeBase.Value = (byte)_control.ExtendedFadeTimeBase;
        }

        void ControlOnChangedExtendedFadeTimeBase2(object sender, EventArgs args)
        {
            _viewModel.ExtendedFadeTimeBase_2.Value = (byte)_control.ExtendedFadeTimeBase2;
        }

        void ControlOnChangedFadeRate(object sender, EventArgs args)
        {
            _viewModel.FadeRate.Value = (byte)_control.FadeRate;
        }

        void ControlOnChangedFadeRate2(object sender, EventArgs args)
        {
            _viewModel.FadeRate_2.Value = (byte)_control.FadeRate2;
        }

        /// <summary>
        /// Fade time is cast to byte like the other fade settings and read from the control
        /// property, not from the event args.
        /// </summary>
        void ControlOnChangedFadeTime(object sender, EventArgs args)
        {
            _viewModel.FadeTime.Value = (byte)_control.FadeTime;
        }

        void ControlOnChangedFadeTime2(object sender, EventArgs args)
        {
            _viewModel.FadeTime_2.Value = (byte)_control.FadeTime2;
        }

        /// <summary>
        /// The edit goes straight into the view model. The inner bounds on the control change only
        /// if a MaxLevel_1 change comes back through UpdateOnPropertyChanged and runs
        /// UpdateMaxLevel.
        /// </summary>
        void ControlOnChangedMaxLevel(object sender, EventArgs args)
        {
            _viewModel.MaxLevel.Value = (byte)_control.MaxLevel;
        }

        void ControlOnChangedMaxLevel2(object sender, EventArgs args)
        {
            _viewModel.MaxLevel_2.Value = (byte)_control.MaxLevel2;
        }

        /// <summary>
        /// As with the max level, the inner bounds are refreshed only through UpdateMinLevel when a
        /// MinLevel_1 change comes back.
        /// </summary>
        void ControlOnChangedMinLevel(object sender, EventArgs args)
        {
            _viewModel.MinLevel.Value = (byte)_control.MinLevel;
        }

        void ControlOnChangedMinLevel2(object sender, EventArgs args)
        {
            _viewModel.MinLevel_2.Value = (byte)_control.MinLevel2;
        }

        void ControlOnChangedSystemFailureLevel(object sender, EventArgs args)
        {
            _viewModel.SystemFailureLevel.Value = (byte)_control.SystemFailureLevel;
        }

        void ControlOnChangedSystemFailureLevel2(object sender, EventArgs args)
        {
            _viewModel.SystemFailureLevel_2.Value = (byte)_control.SystemFailureLevel2;
        }

        /// <summary>
        /// The last of the level handlers; like the others, it reads the current control property
        /// rather than the event args.
        /// </summary>
        void ControlOnChangedPowerOnLevel(object sender, EventArgs args)
        {
            _viewModel.PowerOnLevel.Value = (byte)_control.PowerOnLevel;
        }

        void ControlOnChangedPowerOnLevel2(object sender, EventArgs args)
        {
            _viewModel.PowerOnLevel_2.Value = (byte)_control.PowerOnLevel2;
        }

        /// <summary>
        /// Layout settings for the host view: font-based scaling against a 6 by 13 base, scrolling
        /// when content overflows, no margin and a 70 by 70 starting size. SuspendLayout and
        /// ResumeLayout(false) batch these settings without forcing an immediate layout pass.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Dali102DCView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Dali102DCView";
            this.Size = new System.Drawing.Size(70, 70);
            this.ResumeLayout(false);

        }
    }
}
