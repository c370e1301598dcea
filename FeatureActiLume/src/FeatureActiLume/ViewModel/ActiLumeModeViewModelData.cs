/*
 * Holds the settings of one numbered lighting mode as a dictionary of typed parameters, and
 * builds, bounds, fills, copies and compares them. The constructor builds the dictionary through
 * InitializeParameterDictionary and then sets each timer's and linking value's Min and Max from
 * the key ranges of the default lookup tables. InitializeFromDeviceDefaults then writes per-mode
 * values into those parameters. Clone and Copy rebuild or overwrite the parameters from another
 * instance. EqualsViewModelFromDevice and ExtendedEquals compare instances, and when
 * FullFunctionality is false the configuration comparison leaves most values out.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// A mode-specific view model whose parameter set is fixed: one timer or level entry each, five
    /// groups, sixteen mode links and five group links.
    /// </summary>
    public class ActiLumeModeViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Sets how many mode-based linking entries are created, one per mode.
        /// </summary>
        private const int NUMBER_OF_MODES = 16;
        /// <summary>
        /// Sets how many group data and group-based linking entries are created and how many groups
        /// InitializeFromDeviceDefaults fills.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Mode is fixed here and changed afterwards only by Copy, which takes the source's Mode.
        /// </summary>
        public ActiLumeModeViewModelData(string featureId, string readableName, int mode, bool fullFunctionality, 
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            Mode = mode;
            FullFunctionality = fullFunctionality;

            // The linking range is read here and applied later to every mode-based and group-based
            // linking entry, so all 21 entries share one Min and Max.
            var linkingValues = ActiLumeModeViewModelDefaults.LinkingOptions;
            var minLinkingValue = linkingValues.Keys.Min();
            var maxLinkingValue = linkingValues.Keys.Max();

            // Both validator delegates are set before any values exist, so later validation and
            // correction always go through ActiLumeModeValidator.
            ValidateModelDelegate = ActiLumeModeValidator.Validate;
            CorrectModelDelegate = ActiLumeModeValidator.ValidateModel;

            // Must run before the Min/Max assignments below, because they index Parameters and
            // cast its entries, which do not exist until the dictionary is built.
            InitializeParameterDictionary();

            // Each range is taken from the smallest and largest key of a default table; for keys
            // 1, 5 and 10 this gives Min 1 and Max 10. Keys.Min() and Keys.Max() throw
            // InvalidOperationException if a table is empty.
            var holdTimerValues = ActiLumeModeViewModelDefaults.HoldTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]).Min = holdTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]).Max = holdTimerValues.Keys.Max();

            var backgroundLevels = ActiLumeModeViewModelDefaults.BackgroundLevels;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]).Min = backgroundLevels.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]).Max = backgroundLevels.Keys.Max();

            var smartTimerValues = ActiLumeModeViewModelDefaults.SmartTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]).Min = smartTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]).Max = smartTimerValues.Keys.Max();
            
            var prolongTimeValues = ActiLumeModeViewModelDefaults.ProlongTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]).Min = prolongTimeValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]).Max = prolongTimeValues.Keys.Max();
            
            var graceTimeValues = ActiLumeModeViewModelDefaults.GraceTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]).Min = graceTimeValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]).Max = graceTimeValues.Keys.Max();

            var lightStatusValues = ActiLumeModeViewModelDefaults.LightStatusValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]).Min = lightStatusValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]).Max = lightStatusValues.Keys.Max();

            var retentionTimes = ActiLumeModeViewModelDefaults.RetentionTimes;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]).Min = retentionTimes.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]).Max = retentionTimes.Keys.Max();

            // Applies the shared linking range to each of the sixteen mode-based entries.
            for (var linkingValueIndex = 0;
             linkingValueIndex < ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]).Parameters.Count;
             linkingValueIndex++)
            {
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]).Parameters[linkingValueIndex].Min = minLinkingValue;
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]).Parameters[linkingValueIndex].Max = maxLinkingValue;
            }

            // Applies the same range to each of the five group-based entries.
            for (var linkingValueIndex = 0;
             linkingValueIndex < ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]).Parameters.Count;
             linkingValueIndex++)
            {
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]).Parameters[linkingValueIndex].Min = minLinkingValue;
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]).Parameters[linkingValueIndex].Max = maxLinkingValue;
            }
        }

        /// <summary>
        /// Used only by Clone. It builds fresh parameter objects and then lets base.Copy fill their
        /// values from the source, so the clone shares no parameter instances with it. Calling
        /// base.Copy directly skips the change notifications that the override Copy raises. The
        /// Min/Max ranges are not applied here.
        /// </summary>
        private ActiLumeModeViewModelData(ActiLumeModeViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = ActiLumeModeValidator.Validate;
            CorrectModelDelegate = ActiLumeModeValidator.ValidateModel;
            Mode = model.Mode;
            InitializeParameterDictionary();
            FullFunctionality = model.FullFunctionality;
            base.Copy(model);
        }

        /// <summary>
        /// Selects which row of device defaults InitializeFromDeviceDefaults reads, and takes part
        /// in every equality check below.
        /// </summary>
        public int Mode { get; private set; }

        /// <summary>
        /// Each accessor below looks its entry up by key on every call and casts it with 'as', so
        /// it returns null if the entry has a different type.
        /// </summary>
        public Parameter<int> HoldTimer
        {
            get
            {
                return Parameters[ActiLumeModeParameters.HoldTimer] as Parameter<int>;
            }
        }

        public Parameter<int> ProlongTimer
        {
            get
            {
                return Parameters[ActiLumeModeParameters.ProlongTimer] as Parameter<int>;
            }
        }

        public Parameter<int> SmartTimer
        {
            get
            {
                return Parameters[ActiLumeModeParameters.SmartTimer] as Parameter<int>;
            }
        }

        public Parameter<int> GraceTimer
        {
            get
            {
                return Parameters[ActiLumeModeParameters.GraceTimer] as Parameter<int>;
            }
        }

        public Parameter<int> LightStatus
        {
            get
            {
                return Parameters[ActiLumeModeParameters.LightStatus] as Parameter<int>;
            }
        }

        public Parameter<int> ProlongTimeBackgroundLevel
        {
            get
            {
                return Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel] as Parameter<int>;
            }
        }

        public Parameter<bool> GraceFading
        {
            get
            {
                return Parameters[ActiLumeModeParameters.GraceFading] as Parameter<bool>;
            }
        }

        public Parameter<int> RetentionTime
        {
            get
            {
                return Parameters[ActiLumeModeParameters.RetentionTime] as Parameter<int>;
            }
        } 

        public ContainerParameter<ActiLumeModeGroupData> GroupData
        {
            get
            {
                return Parameters[ActiLumeModeParameters.GroupData] as ContainerParameter<ActiLumeModeGroupData>;
            }
        }

        public ContainerParameter<Parameter<int>> ModeBasedLinkingValues
        {
            get
            {
                return Parameters[ActiLumeModeParameters.ModeBasedLinking] as ContainerParameter<Parameter<int>>;
            }
        }

        public ContainerParameter<Parameter<int>> GroupBasedLinkingValues
        {
            get
            {
                return Parameters[ActiLumeModeParameters.GroupBasedLinking] as ContainerParameter<Parameter<int>>;
            }
        }


        /// <summary>
        /// Returns a separate instance through the private copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new ActiLumeModeViewModelData(this);
        }

        /// <summary>
        /// The four identity checks always run. FeatureEnabled is compared only when compareEnable
        /// is set, and parameter values only when compareConfiguration is set. Because '&amp;='
        /// does not short-circuit, every requested comparison runs even after one fails. Passing
        /// null or another view model type returns false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherViewModel = other as ActiLumeModeViewModelData;
            if (otherViewModel == null)
            {
                return false;
            }

            var otherEnabled = base.HasEnabled == otherViewModel.HasEnabled;
            otherEnabled &= Mode == otherViewModel.Mode;
            otherEnabled &= FullFunctionality == otherViewModel.FullFunctionality;
            otherEnabled &= base.FeatureVersion == otherViewModel.FeatureVersion;

            if (compareEnable)
            {
                // Compared only on request, so a device read can be matched while ignoring whether
                // the feature is switched on.
                otherEnabled &= FeatureEnabled == otherViewModel.FeatureEnabled;    
            }
            
            if (compareConfiguration)
            {
                otherEnabled &= ConfigurationEquals(otherViewModel);
            }

            return otherEnabled;
        }

        /// <summary>
        /// Throws ArgumentException for null and for any other view model type, since the 'as' cast
        /// gives null for both.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var otherViewModel = model as ActiLumeModeViewModelData;
            if (otherViewModel == null)
            {
                throw new ArgumentException(ActiLumeViewModelExceptionStrings.CopyWithNonActiLumeLightingFeatureViewModel);
            }

            // Mode is assigned before the first notification, so anything reacting to
            // InvokeViewModelChanged(false) already sees the new mode.
            Mode = otherViewModel.Mode;
            // The false and true notifications bracket the copy; values copied between them arrive
            // while the first notification is in effect.
            InvokeViewModelChanged(false);
            // FullFunctionality is set on both sides of base.Copy, so the final value is the
            // source's whatever base.Copy does with it.
            FullFunctionality = otherViewModel.FullFunctionality;
            base.Copy(otherViewModel);
            FullFunctionality = otherViewModel.FullFunctionality;
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Treats two instances as the same slot when FullFunctionality and Mode match. Parameter
        /// values are ignored, so two modes with different timers but the same number compare
        /// equal.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherViewModel = other as ActiLumeModeViewModelData;
            if (otherViewModel == null)
            {
                return false;
            }

            if (FullFunctionality == otherViewModel.FullFunctionality)
            {
                return Mode == otherViewModel.Mode;
            }
            return false;
        }

        /// <summary>
        /// Sealed because the constructors call it: a subclass could otherwise override it and run
        /// before its own fields are set. Each call replaces Parameters with new objects, so
        /// references taken from the old dictionary stop tracking the view model.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            var groupData = new ContainerParameter<ActiLumeModeGroupData>(
                ActiLumeModeParameters.GroupData,
                ActiLumeModeViewModelStrings.GroupDataDescription
            );

            // All five group entries share the key GroupModeValue and differ only by their 1-based
            // description, so index order is what identifies a group. For example, index 0 is
            // labelled group 1.
            for (var groupIndex = 0; groupIndex < NUMBER_OF_GROUPS; groupIndex++)
            {
                groupData.Parameters.Add(
                    new ActiLumeModeGroupData(
                        ActiLumeModeParameters.GroupModeValue,
                        string.Format(ActiLumeModeViewModelStrings.LightingFeatureGroupNumber, (groupIndex + 1)))
                );
            }

            var modeBasedLinking = new ContainerParameter<Parameter<int>>(
                    ActiLumeModeParameters.ModeBasedLinking, 
                    ActiLumeModeViewModelStrings.ModeBasedLinkingDescription);
            
            // Builds sixteen link entries labelled mode 1 to mode 16. Their range is set later by
            // the public constructor.
            for (var modeIndex = 0; modeIndex < NUMBER_OF_MODES; modeIndex++)
            {
                modeBasedLinking.Parameters.Add(
                    new Parameter<int>(ActiLumeModeParameters.ModeBasedLinkingValue, 
                        string.Format(ActiLumeModeViewModelStrings.LightingFeatureModeNumber, modeIndex + 1),
                        true, ViewModelDefines.DEFAULT_MIN_VALUE, false));
            }

            var groupBasedLinking = new ContainerParameter<Parameter<int>>(
                ActiLumeModeParameters.GroupBasedLinking, 
                ActiLumeModeViewModelStrings.GroupBasedLinkingDescription);

            // Builds five group link entries, parallel by index to the group data entries.
            for (var groupIndex = 0; groupIndex < NUMBER_OF_GROUPS; groupIndex++)
            {
                groupBasedLinking.Parameters.Add(
                    new Parameter<int>(ActiLumeModeParameters.GroupBasedLinkingValue, 
                        string.Format(ActiLumeModeViewModelStrings.LightingFeatureGroupNumber, groupIndex + 1),
                        true, ViewModelDefines.DEFAULT_MIN_VALUE, false));
            }

            // The dictionary has eleven keys. Hold, prolong, smart and retention timers are in
            // minutes, the grace timer is in seconds, and the background level is a percentage.
            // LightStatus and GraceFading carry no unit.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    ActiLumeModeParameters.HoldTimer,
                    new Parameter<int>(ActiLumeModeParameters.HoldTimer,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {
                    ActiLumeModeParameters.ProlongTimer,
                    new Parameter<int>(ActiLumeModeParameters.ProlongTimer,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {
                    ActiLumeModeParameters.SmartTimer,
                    new Parameter<int>(ActiLumeModeParameters.SmartTimer,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {
                    ActiLumeModeParameters.GraceTimer,
                    new Parameter<int>(ActiLumeModeParameters.GraceTimer,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ActiLumeModeParameters.LightStatus,
                    new Parameter<int>(ActiLumeModeParameters.LightStatus,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                },
                {
                    ActiLumeModeParameters.ProlongTimeBackgroundLevel,
                    new Parameter<int>(ActiLumeModeParameters.ProlongTimeBackgroundLevel, 
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    ActiLumeModeParameters.RetentionTime,
                    new Parameter<int>(ActiLumeModeParameters.RetentionTime,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {
                    ActiLumeModeParameters.GraceFading,
                    new Parameter<bool>(ActiLumeModeParameters.GraceFading,
                        "",
                        true, 
                        ViewModelDefines.DEFAULT_MIN_VALUE, 
                        false)
                },
                {
                    ActiLumeModeParameters.GroupData,
                    groupData
                },
                {
                    ActiLumeModeParameters.ModeBasedLinking,
                    modeBasedLinking
                },
                {
                    ActiLumeModeParameters.GroupBasedLinking,
                    groupBasedLinking
                }
            };
        }

        internal void InitializeFromDeviceDefaults(IActiLumeModeDeviceSpecificDefaults modeDefaults)
        {
            //read holdtimer and groupdata in init method. all values are per mode
            HoldTimer.Value = modeDefaults.GetHoldTimer(this.Mode);

            // The returned array is copied by index from position 0. It must not be longer than
            // the five group link entries, and a shorter array leaves the remaining entries as
            // they were.
            var groupBasedLinkingValues = modeDefaults.GetGroupBasedLinkingValues(Mode);

            for (var linkingValueIndex = 0;
                linkingValueIndex < groupBasedLinkingValues.Length;
                linkingValueIndex++)
            {
                GroupBasedLinkingValues.Parameters[linkingValueIndex].Value =
                    groupBasedLinkingValues[linkingValueIndex];
            }

            // The same rule holds here against the sixteen mode link entries.
            var modeBasedLinkingValues = modeDefaults.GetModeBasedLinkingValues(Mode);
            for (var linkingValueIndex = 0;
                linkingValueIndex < modeBasedLinkingValues.Length;
                linkingValueIndex++)
            {
                ModeBasedLinkingValues.Parameters[linkingValueIndex].Value =
                    modeBasedLinkingValues[linkingValueIndex];
            }

            // Iterates over the fixed group count rather than GroupData's size, and asks the
            // defaults for each group of the current mode.
            for (var groupIndex = 0; groupIndex < NUMBER_OF_GROUPS; groupIndex++)
            {
                GroupData.Parameters[groupIndex].OccupancyMode.Value =
                    modeDefaults.GetOccupancyMode(Mode, groupIndex);
                GroupData.Parameters[groupIndex].DaylightRegulation.Value =
                    modeDefaults.GetDaylightRegulation(Mode, groupIndex);
                GroupData.Parameters[groupIndex].DaylightSwitching.Value =
                    modeDefaults.GetDaylightSwitching(Mode, groupIndex);
                GroupData.Parameters[groupIndex].DaylightOverride.Value =
                    modeDefaults.GetDaylightOverride(Mode, groupIndex);
                GroupData.Parameters[groupIndex].ActivateDaylightRegulation.Value =
                    modeDefaults.GetActivateDaylightRegulation(Mode, groupIndex);
                GroupData.Parameters[groupIndex].DaylightOffset.Value =
                    modeDefaults.GetDaylightRegulationOffset(Mode, groupIndex);
            }

            //properties not directly in GroupData have to be handled differently
            GraceFading.Value = modeDefaults.GetGraceFading(Mode);
            // Each remaining single value is read for this instance's Mode. These writes take no
            // account of FullFunctionality.
            GraceTimer.Value = modeDefaults.GetGraceTimer(Mode);
            SmartTimer.Value = modeDefaults.GetSmartTimer(Mode);
            ProlongTimer.Value = modeDefaults.GetProlongTimer(Mode);
            ProlongTimeBackgroundLevel.Value = modeDefaults.GetBackgroundLevel(Mode);
            LightStatus.Value = modeDefaults.GetLightStatus(Mode);
            RetentionTime.Value = modeDefaults.GetRetentionTime(Mode);
        }

        /// <summary>
        /// Which values are compared depends only on this instance's FullFunctionality. With it
        /// off, only the background level, the reduced group data check and the group links are
        /// compared.
        /// </summary>
        private bool ConfigurationEquals(ActiLumeModeViewModelData otherViewModel)
        {
            var isEqual = true;

            // The background level is compared in every case, with or without full functionality.
            isEqual &= ProlongTimeBackgroundLevel.Equals(otherViewModel.ProlongTimeBackgroundLevel);
            if (FullFunctionality)
            {
                isEqual &= HoldTimer.Equals(otherViewModel.HoldTimer);
                isEqual &= LightStatus.Equals(otherViewModel.LightStatus);
                isEqual &= SmartTimer.Equals(otherViewModel.SmartTimer);
                isEqual &= ProlongTimer.Equals(otherViewModel.ProlongTimer);
                isEqual &= GraceTimer.Equals(otherViewModel.GraceTimer);
                isEqual &= GraceFading.Equals(otherViewModel.GraceFading);

                // Loops over this instance's entry count and indexes the other's list with the
                // same positions, so both must hold the same number of mode links.
                for (var i = 0; i < ModeBasedLinkingValues.Parameters.Count; i++)
                {
                    isEqual &=
                        ModeBasedLinkingValues.Parameters[i].Equals(
                            otherViewModel.ModeBasedLinkingValues.Parameters[i]);
                }
                isEqual &= RetentionTime.Equals(otherViewModel.RetentionTime);
            }

            // Group data and group-based links are compared regardless of FullFunctionality.
            isEqual &= GroupDataEquals(otherViewModel);

            for (var i = 0; i < GroupBasedLinkingValues.Parameters.Count; i++)
            {
                isEqual &=
                    GroupBasedLinkingValues.Parameters[i].Equals(
                        otherViewModel.GroupBasedLinkingValues.Parameters[i]);
            }

            return isEqual;
        }

        /// <summary>
        /// Compares groups pairwise by index and returns false at once when the group counts
        /// differ.
        /// </summary>
        private bool GroupDataEquals(ActiLumeModeViewModelData viewModel)
        {
            if (GroupData.Parameters.Count != viewModel.GroupData.Parameters.Count)
            {
                return false;
            }

            var isEqual = true;
            var numberOfEntries = GroupData.Parameters.Count;

            for (var i = 0; i < numberOfEntries; i++)
            {

                var groupData = GroupData.Parameters[i];
                var otherGroupData = viewModel.GroupData.Parameters[i];

                // Daylight switching and daylight regulation are always compared. Override,
                // occupancy mode and offset are compared only with full functionality.
                isEqual &= groupData.DaylightSwitching.Equals(otherGroupData.DaylightSwitching);
                if (FullFunctionality)
                {
                    isEqual &= groupData.DaylightOverride.Equals(otherGroupData.DaylightOverride);
                    isEqual &= groupData.OccupancyMode.Equals(otherGroupData.OccupancyMode);
                    isEqual &= groupData.DaylightOffset.Equals(otherGroupData.DaylightOffset);
                }

                isEqual &= groupData.DaylightRegulation.Equals(otherGroupData.DaylightRegulation);

                // Activation is compared only when this side's regulation is on. If both have
                // regulation off and different activation values, the groups still count as equal.
                // If only this side has it on, the regulation comparison above has already failed.
                if (groupData.DaylightRegulation.Value)
                {
                    isEqual &= groupData.ActivateDaylightRegulation.Equals(otherGroupData.ActivateDaylightRegulation);
                }
            }

            return isEqual;
        }
    }
}
