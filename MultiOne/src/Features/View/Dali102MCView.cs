/*
 * Presents a multi-channel device feature in a Windows Forms view whose view model's
 * FeatureVersion picks one of two controls: version 3 uses a three-channel control, and any other
 * version uses a four-channel one. Values flow from the view model into the control in two ways.
 * PutValuesInView refreshes every channel in full, while OnPropertyChanged refreshes only the
 * parts whose property names changed. Both paths suspend the active control's events around their
 * updates and resume them afterwards. DisposeControls removes the event handlers from whichever
 * control the version selects, so FeatureVersion must stay the same for the whole life of the
 * view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        /// <summary>
        /// Source of FeatureVersion and of every value shown; each method branches on its
        /// FeatureVersion to decide which control field is in use.
        /// </summary>
        private readonly FeatureDali102MC.Dali102MCViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Four-channel control, used whenever FeatureVersion is not 3; PutValuesInView and
        /// DisposeControls do nothing with it while it is null.
        /// </summary>
        private ZentevikDali102MC4Control _controlMC4;
        /// <summary>
        /// Three-channel control, used only when FeatureVersion is exactly 3; the same null
        /// handling applies as for the four-channel control.
        /// </summary>
        private ZentevikDali102MCControl _controlMC3;

        /// <summary>
        /// The fields are assigned before InitializeComponent and AddControls run, so anything
        /// those calls read from _viewModel or _privileges is already in place.
        /// </summary>
        internal Dali102MCView(FeatureDali102MC.Dali102MCViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// Unhooks this view's handlers from the active control so the control no longer calls back
        /// into a disposed view.
        /// </summary>
        protected override bool DisposeControls()
        {
            // The branch is chosen by the same version test used when filling the view; if
            // FeatureVersion changed in between, the control that was never subscribed would be
            // the one unhooked.
            if (_viewModel.FeatureVersion == 3)
            {
                // A null control means nothing was subscribed, so the whole unhook is skipped.
                if (_controlMC3 != null)
                {
                    // Twelve events per channel: four levels, four fade settings, operating mode,
                    // short address, scenes and groups. For field-like events, removing a handler
                    // that was never added has no effect.
                    _controlMC3.ChangedPowerOnLevel -= ControlOnChangedPowerOnLevel;
                    _controlMC3.ChangedSystemFailureLevel -= ControlOnChangedSystemFailureLevel;
                    _controlMC3.ChangedMinLevel -= ControlOnChangedMinLevel;
                    _controlMC3.ChangedMaxLevel -= ControlOnChangedMaxLevel;
                    _controlMC3.ChangedFadeTime -= ControlOnChangedFadeTime;
                    _controlMC3.ChangedFadeRate -= ControlOnChangedFadeRate;
                    _controlMC3.ChangedExtendedFadeTimeBase -= ControlOnChangedExtendedFadeTimeBase;
                    _controlMC3.ChangedExtendedFadeTimeMultiplier -= ControlOnChangedExtendedFadeTimeMultiplier;
                    _controlMC3.ChangedOperatingMode -= OnControlOnChangedOperatingMode;
                    _controlMC3.ChangedShortAddress -= ControlOnChangedShortAddress;
                    _controlMC3.ChangedScenes -= ControlOnChangedScenes;
                    _controlMC3.ChangedGearGroups -= ControlOnChangedGearGroups;

                    // Second channel: the same twelve events with suffix 2, each paired with its
                    // own per-channel handler so channels stay independent.
                    _controlMC3.ChangedPowerOnLevel2 -= ControlOnChangedPowerOnLevel2;
                    _controlMC3.ChangedSystemFailureLevel2 -= ControlOnChangedSystemFailureLevel2;
                    _controlMC3.ChangedMinLevel2 -= ControlOnChangedMinLevel2;
                    _controlMC3.ChangedMaxLevel2 -= ControlOnChangedMaxLevel2;
                    _controlMC3.ChangedFadeTime2 -= ControlOnChangedFadeTime2;
                    _controlMC3.ChangedFadeRate2 -= ControlOnChangedFadeRate2;
                    _controlMC3.ChangedExtendedFadeTimeBase2 -= ControlOnChangedExtendedFadeTimeBase2;
                    _controlMC3.ChangedExtendedFadeTimeMultiplier2 -= ControlOnChangedExtendedFadeTimeMultiplier2;
                    _controlMC3.ChangedOperatingMode2 -= OnControlOnChangedOperatingMode2;
                    _controlMC3.ChangedShortAddress2 -= ControlOnChangedShortAddress2;
                    _controlMC3.ChangedScenes2 -= ControlOnChangedScenes2;
                    _controlMC3.ChangedGearGroups2 -= ControlOnChangedGearGroups2;

                    // Third channel, suffix 3; this is the last channel on the three-channel
                    // control, giving 36 removals in this branch.
                    _controlMC3.ChangedPowerOnLevel3 -= ControlOnChangedPowerOnLevel3;
                    _controlMC3.ChangedSystemFailureLevel3 -= ControlOnChangedSystemFailureLevel3;
                    _controlMC3.ChangedMinLevel3 -= ControlOnChangedMinLevel3;
                    _controlMC3.ChangedMaxLevel3 -= ControlOnChangedMaxLevel3;
                    _controlMC3.ChangedFadeTime3 -= ControlOnChangedFadeTime3;
                    _controlMC3.ChangedFadeRate3 -= ControlOnChangedFadeRate3;
                    _controlMC3.ChangedExtendedFadeTimeBase3 -= ControlOnChangedExtendedFadeTimeBase3;
                    _controlMC3.ChangedExtendedFadeTimeMultiplier3 -= ControlOnChangedExtendedFadeTimeMultiplier3;
                    _controlMC3.ChangedOperatingMode3 -= OnControlOnChangedOperatingMode3;
                    _controlMC3.ChangedShortAddress3 -= ControlOnChangedShortAddress3;
                    _controlMC3.ChangedScenes3 -= ControlOnChangedScenes3;
                    _controlMC3.ChangedGearGroups3 -= ControlOnChangedGearGroups3;
                }
            }
            else
            {
                // Same null guard as the three-channel branch.
                if (_controlMC4 != null)
                {
                    // The first three channels mirror the three-channel branch name for name,
                    // sharing the same handler methods.
                    _controlMC4.ChangedPowerOnLevel -= ControlOnChangedPowerOnLevel;
                    _controlMC4.ChangedSystemFailureLevel -= ControlOnChangedSystemFailureLevel;
                    _controlMC4.ChangedMinLevel -= ControlOnChangedMinLevel;
                    _controlMC4.ChangedMaxLevel -= ControlOnChangedMaxLevel;
                    _controlMC4.ChangedFadeTime -= ControlOnChangedFadeTime;
                    _controlMC4.ChangedFadeRate -= ControlOnChangedFadeRate;
                    _controlMC4.ChangedExtendedFadeTimeBase -= ControlOnChangedExtendedFadeTimeBase;
                    _controlMC4.ChangedExtendedFadeTimeMultiplier -= ControlOnChangedExtendedFadeTimeMultiplier;
                    _controlMC4.ChangedOperatingMode -= OnControlOnChangedOperatingMode;
                    _controlMC4.ChangedShortAddress -= ControlOnChangedShortAddress;
                    _controlMC4.ChangedScenes -= ControlOnChangedScenes;
                    _controlMC4.ChangedGearGroups -= ControlOnChangedGearGroups;

                    _controlMC4.ChangedPowerOnLevel2 -= ControlOnChangedPowerOnLevel2;
                    _controlMC4.ChangedSystemFailureLevel2 -= ControlOnChangedSystemFailureLevel2;
                    _controlMC4.ChangedMinLevel2 -= ControlOnChangedMinLevel2;
                    _controlMC4.ChangedMaxLevel2 -= ControlOnChangedMaxLevel2;
                    _controlMC4.ChangedFadeTime2 -= ControlOnChangedFadeTime2;
                    _controlMC4.ChangedFadeRate2 -= ControlOnChangedFadeRate2;
                    _controlMC4.ChangedExtendedFadeTimeBase2 -= ControlOnChangedExtendedFadeTimeBase2;
                    _controlMC4.ChangedExtendedFadeTimeMultiplier2 -= ControlOnChangedExtendedFadeTimeMultiplier2;
                    _controlMC4.ChangedOperatingMode2 -= OnControlOnChangedOperatingMode2;
                    _controlMC4.ChangedShortAddress2 -= ControlOnChangedShortAddress2;
                    _controlMC4.ChangedScenes2 -= ControlOnChangedScenes2;
                    _controlMC4.ChangedGearGroups2 -= ControlOnChangedGearGroups2;

                    _controlMC4.ChangedPowerOnLevel3 -= ControlOnChangedPowerOnLevel3;
                    _controlMC4.ChangedSystemFailureLevel3 -= ControlOnChangedSystemFailureLevel3;
                    _controlMC4.ChangedMinLevel3 -= ControlOnChangedMinLevel3;
                    _controlMC4.ChangedMaxLevel3 -= ControlOnChangedMaxLevel3;
                    _controlMC4.ChangedFadeTime3 -= ControlOnChangedFadeTime3;
                    _controlMC4.ChangedFadeRate3 -= ControlOnChangedFadeRate3;
                    _controlMC4.ChangedExtendedFadeTimeBase3 -= ControlOnChangedExtendedFadeTimeBase3;
                    _controlMC4.ChangedExtendedFadeTimeMultiplier3 -= ControlOnChangedExtendedFadeTimeMultiplier3;
                    _controlMC4.ChangedOperatingMode3 -= OnControlOnChangedOperatingMode3;
                    _controlMC4.ChangedShortAddress3 -= ControlOnChangedShortAddress3;
                    _controlMC4.ChangedScenes3 -= ControlOnChangedScenes3;
                    _controlMC4.ChangedGearGroups3 -= ControlOnChangedGearGroups3;

                    // Fourth channel exists only on this control, so this branch removes 48
                    // handlers in total.
                    _controlMC4.ChangedPowerOnLevel4 -= ControlOnChangedPowerOnLevel4;
                    _controlMC4.ChangedSystemFailureLevel4 -= ControlOnChangedSystemFailureLevel4;
                    _controlMC4.ChangedMinLevel4 -= ControlOnChangedMinLevel4;
                    _controlMC4.ChangedMaxLevel4 -= ControlOnChangedMaxLevel4;
                    _controlMC4.ChangedFadeTime4 -= ControlOnChangedFadeTime4;
                    _controlMC4.ChangedFadeRate4 -= ControlOnChangedFadeRate4;
                    _controlMC4.ChangedExtendedFadeTimeBase4 -= ControlOnChangedExtendedFadeTimeBase4;
                    _controlMC4.ChangedExtendedFadeTimeMultiplier4 -= ControlOnChangedExtendedFadeTimeMultiplier4;
                    _controlMC4.ChangedOperatingMode4 -= OnControlOnChangedOperatingMode4;
                    _controlMC4.ChangedShortAddress4 -= ControlOnChangedShortAddress4;
                    _controlMC4.ChangedScenes4 -= ControlOnChangedScenes4;
                    _controlMC4.ChangedGearGroups4 -= ControlOnChangedGearGroups4;
                }
            }

            // Returns true in every case, including when the control was null and nothing was
            // removed.
            return true;
        }

        /// <summary>
        /// Copies every channel's values from the view model into the active control in one pass.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // Returning before SuspentEvents keeps suspend and resume paired; an uncreated
                // control simply gets no values yet.
                if (_controlMC3 == null) return;
                // Events are suspended so that values written into the control are not reported
                // back through the Changed handlers as user edits.
                _controlMC3.SuspentEvents();
                // Each channel gets eight refreshes in the same order: power-on, system-failure,
                // max and min level, the fade combo boxes, the other settings, scenes and groups.
                // Three channels here give 24 calls.
                UpdatePowerOnLevel();
                UpdateSystemFailureLevel();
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
                UpdatePowerOnLevel3();
                UpdateSystemFailureLevel3();
                UpdateMaxLevel3();
                UpdateMinLevel3();
                UpdateComboBoxes3();
                UpdateOthers3();
                UpdateScenes3();
                UpdateGroups3();
                // Resumed only after all three channels are filled, so no handler sees a
                // half-updated control.
                _controlMC3.ResumeEvents();
            }
            else
            {
                // Same early return as the three-channel branch, before any suspend.
                if (_controlMC4 == null) return;
                _controlMC4.SuspentEvents();
                UpdatePowerOnLevel();
                UpdateSystemFailureLevel();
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
                UpdatePowerOnLevel3();
                UpdateSystemFailureLevel3();
                UpdateMaxLevel3();
                UpdateMinLevel3();
                UpdateComboBoxes3();
                UpdateOthers3();
                UpdateScenes3();
                UpdateGroups3();
                // The fourth channel's eight refreshes make 32 calls for this control.
                UpdatePowerOnLevel4();
                UpdateSystemFailureLevel4();
                UpdateMaxLevel4();
                UpdateMinLevel4();
                UpdateComboBoxes4();
                UpdateOthers4();
                UpdateScenes4();
                UpdateGroups4();
                _controlMC4.ResumeEvents();
            }

        }

        /// <summary>
        /// Entry point for view model change notifications; the actual work is done in
        /// UpdateOnPropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications that arrive before the view's handle is created are dropped; the full
            // fill in PutValuesInView covers those values later.
            if (Created)
            {
                // The lambda captures e, so the property name is read only when the action runs.
                Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        /// <summary>
        /// Maps one changed property name to the refresh methods of the affected channel parts. The
        /// checks are separate if statements rather than else-if chains, so a single name can
        /// trigger several refreshes.
        /// </summary>
        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Paired with SetUpdateState(false) near the end of the method, so the view reports
            // itself as updating for the whole refresh.
            SetUpdateState(true);
            if (_viewModel.FeatureVersion == 3)
            {
                // The same version test picks the control here and at the resume below, so suspend
                // and resume always act on the same control.
                _controlMC3.SuspentEvents();
            }
            else
            {
                _controlMC4.SuspentEvents();
            }

            // Level properties compare the whole name against the channel's constant, so only the
            // matching channel's refresh runs.
            if (e.PropertyName == FeatureSet.Dali102MC.PowerOnLevel_MC_1)
            {
                UpdatePowerOnLevel();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.SystemFailureLevel_MC_1)
            {
                UpdateSystemFailureLevel();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.MaxLevel_MC_1)
            {
                UpdateMaxLevel();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.MinLevel_MC_1)
            {
                UpdateMinLevel();
            }

            // Short address and operating mode share one refresh, so a change to either redraws
            // both.
            if (e.PropertyName == FeatureSet.Dali102MC.ShortAddress_MC_1 ||
                e.PropertyName == FeatureSet.Dali102MC.OperatingMode_MC_1)
            {
                UpdateOthers();
            }

            // Any of the four fade settings refreshes all of the channel's combo boxes together.
            if (e.PropertyName == FeatureSet.Dali102MC.FadeTime_MC_1 ||
                e.PropertyName == FeatureSet.Dali102MC.FadeRate_MC_1 ||
                e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1 ||
                e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1)
            {
                UpdateComboBoxes();
            }
            // Contains does a case-sensitive substring test. For example, "Group3_MC_1" matches
            // the Group test for every channel, so UpdateGroups, UpdateGroups2, UpdateGroups3 and,
            // on the four-channel control, UpdateGroups4 all run.
            if (e.PropertyName.Contains("Scene"))
            {
                UpdateScenes();
            }
            if (e.PropertyName.Contains("Group"))
            {
                UpdateGroups();
            }
            // Channel 2 follows the same rules as channel 1, using the _MC_2 constants.
            if (e.PropertyName == FeatureSet.Dali102MC.PowerOnLevel_MC_2)
            {
                UpdatePowerOnLevel2();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.SystemFailureLevel_MC_2)
            {
                UpdateSystemFailureLevel2();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.MaxLevel_MC_2)
            {
                UpdateMaxLevel2();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.MinLevel_MC_2)
            {
                UpdateMinLevel2();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.ShortAddress_MC_2 ||
                e.PropertyName == FeatureSet.Dali102MC.OperatingMode_MC_2)
            {
                // For example, a change to OperatingMode_MC_2 runs only UpdateOthers2, leaving the
                // other channels untouched.
                UpdateOthers2();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.FadeTime_MC_2 ||
                e.PropertyName == FeatureSet.Dali102MC.FadeRate_MC_2 ||
                e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2 ||
                e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2)
            {
                UpdateComboBoxes2();
            }

            // The names of a channel's scenes and groups end in the channel ("Scene5_MC_2"), so
            // every channel's scenes and groups are refreshed on any scene or group change.
            if (e.PropertyName.Contains("Scene"))
            {
                UpdateScenes2();
            }
            if (e.PropertyName.Contains("Group"))
            {
                UpdateGroups2();
            }
            // Channel 3 follows the same rules, using the _MC_3 constants.
            if (e.PropertyName == FeatureSet.Dali102MC.PowerOnLevel_MC_3)
            {
                UpdatePowerOnLevel3();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.SystemFailureLevel_MC_3)
            {
                UpdateSystemFailureLevel3();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.MaxLevel_MC_3)
            {
                UpdateMaxLevel3();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.MinLevel_MC_3)
            {
                UpdateMinLevel3();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.ShortAddress_MC_3 ||
                e.PropertyName == FeatureSet.Dali102MC.OperatingMode_MC_3)
            {
                UpdateOthers3();
            }

            if (e.PropertyName == FeatureSet.Dali102MC.FadeTime_MC_3 ||
                e.PropertyName == FeatureSet.Dali102MC.FadeRate_MC_3 ||
                e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3 ||
                e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3)
            {
                UpdateComboBoxes3();
            }

            // Channel 3 also refreshes on every scene or group name, whichever channel it came
            // from.
            if (e.PropertyName.Contains("Scene"))
            {
                UpdateScenes3();
            }
            if (e.PropertyName.Contains("Group"))
            {
                UpdateGroups3();
            }
            // The fourth channel exists only on the four-channel control, so for version 3 any
            // _MC_4 name is ignored.
            if (_viewModel.FeatureVersion != 3)
            {
                // Same exact-name checks as the other channels, using the _MC_4 constants.
                if (e.PropertyName == FeatureSet.Dali102MC.PowerOnLevel_MC_4)
                {
                    UpdatePowerOnLevel4();
                }

                if (e.PropertyName == FeatureSet.Dali102MC.SystemFailureLevel_MC_4)
                {
                    UpdateSystemFailureLevel4();
                }

                if (e.PropertyName == FeatureSet.Dali102MC.MaxLevel_MC_4)
                {
                    UpdateMaxLevel4();
                }

                if (e.PropertyName == FeatureSet.Dali102MC.MinLevel_MC_4)
                {
                    UpdateMinLevel4();
                }

                if (e.PropertyName == FeatureSet.Dali102MC.ShortAddress_MC_4 ||
                    e.PropertyName == FeatureSet.Dali102MC.OperatingMode_MC_4)
                {
                    UpdateOthers4();
                }

                if (e.PropertyName == FeatureSet.Dali102MC.FadeTime_MC_4 ||
                    e.PropertyName == FeatureSet.Dali102MC.FadeRate_MC_4 ||
                    e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4 ||
                    e.PropertyName == FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4)
                {
                    UpdateComboBoxes4();
                }

                // Scene and group refreshes for channel 4 also fire on every channel's scene or
                // group names, as for channels 2 and 3.
                if (e.PropertyName.Contains("Scene"))
                {
                    UpdateScenes4();
                }
                if (e.PropertyName.Contains("Group"))
                {
                    UpdateGroups4();
                }
            }

            // Events are resumed only after all matching refreshes have run, so a name that hits
            // several branches still produces no echoed events.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.ResumeEvents();
            }
            else
            {
                _controlMC4.ResumeEvents();
            }
            // The update state is cleared before completion is announced, so anything reacting to
            // the completion sees the view as no longer updating.
            SetUpdateState(false);
            // Signals completion once for every notification handled, even when the name matched
            // no branch and nothing was refreshed.
            InvokeViewUpdateCompleted();

        }
    }
}
