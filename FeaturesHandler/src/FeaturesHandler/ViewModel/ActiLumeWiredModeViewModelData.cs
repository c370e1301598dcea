/*
 * Holds the editable settings for one mode of a wired ActiLume feature as named parameters in the
 * base class's Parameters dictionary, and gives each parameter its allowed range. The constructor
 * builds the dictionary, then sets the Min/Max limits from the static defaults. Device defaults
 * for the chosen mode are then pushed in through the write-only DeviceSpecificDefaults setter.
 * Clone, Copy and the two equality checks carry the mode number and the linking flags next to the
 * parameter values. The grace, retention and mode-based linking ranges are set only when full
 * functionality is on, and the equality check compares five groups instead of one.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// The typed properties below are casts over entries of the base Parameters dictionary, so they
    /// only work after InitializeParameterDictionary has filled it.
    /// </summary>
    public class ActiLumeWiredModeViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Five is also written as a literal in the group loops of the DeviceSpecificDefaults
        /// setter, EqualsViewModelFromDevice and InitializeParameterDictionary.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Sets how many entries the mode-based linking container gets. It is read inside
        /// InitializeParameterDictionary, so it has to be assigned before that call.
        /// </summary>
        private readonly int _numberOfModes;
        /// <summary>
        /// Index passed to every per-mode getter of the device-specific defaults. It is also
        /// compared in EqualsViewModelFromDevice and ExtendedEquals.
        /// </summary>
        private int _mode;

        /// <summary>
        /// Order matters here: _numberOfModes is set before InitializeParameterDictionary, which
        /// sizes the mode-based linking list, and the ranges are set only after it, because that
        /// call replaces the whole Parameters dictionary.
        /// </summary>
        public ActiLumeWiredModeViewModelData(string featureId, string readableName, int mode, int numberOfModes, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            _mode = mode;
            _numberOfModes = numberOfModes;
            FullFunctionality = fullFunctionality;
            ValidateModelDelegate = ActiLumeWiredModeViewModelFactory.ValidateModel;
            CorrectModelDelegate = ActiLumeWiredModeViewModelFactory.CorrectModel;
            // Builds fresh parameter objects. Any Min, Max or Value set before this line would be
            // thrown away.
            InitializeParameterDictionary();
            var hold = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.HoldTimer];
            hold.Min = ActiLumeWiredModeViewModelDefaults.MinHoldTimer;
            hold.Max = ActiLumeWiredModeViewModelDefaults.MaxHoldTimer;
            var prolong = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.ProlongTimer];
            prolong.Min = ActiLumeWiredModeViewModelDefaults.MinProlongTimer;
            prolong.Max = ActiLumeWiredModeViewModelDefaults.MaxProlongTimer;
            var smart = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.SmartTimer];
            smart.Min = ActiLumeWiredModeViewModelDefaults.MinSmartTimer;
            smart.Max = ActiLumeWiredModeViewModelDefaults.MaxSmartTimer;
            Dictionary<int, string> lightStatusValues = ActiLumeWiredModeViewModelDefaults.LightStatusValues;
            var light = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.LightStatus];
            // The light status range runs from the smallest to the largest key of the value table.
            // For example, keys 0, 1 and 2 give Min 0 and Max 2. Enumerable.Min and Max throw on
            // an empty key set, so the table must not be empty.
            light.Min = lightStatusValues.Keys.Min();
            light.Max = lightStatusValues.Keys.Max();
            var background = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.BackgroundLevel];
            background.Min = ActiLumeWiredModeViewModelDefaults.MinBackgroundLevel;
            background.Max = ActiLumeWiredModeViewModelDefaults.MaxBackgroundLevel;
            var dwell = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.DwellTime];
            dwell.Min = ActiLumeWiredModeViewModelDefaults.MinDwellTime;
            dwell.Max = ActiLumeWiredModeViewModelDefaults.MaxDwellTime;
            var cal = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.CalibratedSetpoint];
            cal.Min = ActiLumeWiredModeViewModelDefaults.MinCalibratedSetpoint;
            cal.Max = ActiLumeWiredModeViewModelDefaults.MaxCalibratedSetpoint;
            var cutoff = (Parameter<byte>)Parameters[ActiLumeWiredModeParameters.DaylightRegulationCutoff];
            cutoff.Min = ActiLumeWiredModeViewModelDefaults.MinDaylightRegulationCutoff;
            cutoff.Max = ActiLumeWiredModeViewModelDefaults.MaxDaylightRegulationCutoff;
            // Starts the cutoff value at 1. The value then has to lie between the cutoff limits
            // set just above.
            cutoff.Value = 1;
            // One range is shared by every linking slot, mode-based or group-based. It runs from
            // the smallest to the largest key of the linking options table.
            int minLinkingOption = ActiLumeWiredModeViewModelDefaults.LinkingOptions.Keys.Min();
            int maxLinkingOption = ActiLumeWiredModeViewModelDefaults.LinkingOptions.Keys.Max();

            IDictionary<int, string> graceTimerValues;
            // Grace timer, retention time and mode-based linking get ranges only with full
            // functionality. Otherwise they keep whatever limits a new Parameter starts with.
            if (fullFunctionality)
            {
                graceTimerValues = ActiLumeWiredModeViewModelDefaults.GraceTimerValues;
                var grace = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.GraceTimer];
                grace.Min = graceTimerValues.Keys.Min();
                grace.Max = graceTimerValues.Keys.Max();
                var retentionTime = (Parameter<int>)Parameters[ActiLumeWiredModeParameters.RetentionTime];
                IDictionary<int, string> retentionTimes = ActiLumeWiredModeViewModelDefaults.RetentionTimes;
                retentionTime.Min = retentionTimes.Keys.Min();
                retentionTime.Max = retentionTimes.Keys.Max();

                // The loop covers every mode-based linking slot, which is _numberOfModes slots as
                // built by InitializeParameterDictionary.
                for (int i = 0; i < ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.ModeBasedLinking]).Parameters.Count; ++i)
                {
                    ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.ModeBasedLinking]).Parameters[i].Min = minLinkingOption;
                    ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.ModeBasedLinking]).Parameters[i].Max = maxLinkingOption;
                }
            }

            // Group-based linking gets its range whether or not full functionality is on.
            // InitializeParameterDictionary always builds exactly two of these slots.
            for (int i = 0; i < ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.GroupBasedLinking]).Parameters.Count; ++i)
            {
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.GroupBasedLinking]).Parameters[i].Min = minLinkingOption;
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.GroupBasedLinking]).Parameters[i].Max = maxLinkingOption;
            }
        }

        /// <summary>
        /// Used by Clone. It rebuilds the parameter set and then copies the values from the source,
        /// so the clone gets its own parameter objects.
        /// </summary>
        private ActiLumeWiredModeViewModelData(ActiLumeWiredModeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The mode is copied before base.Copy because _mode is a plain field, not a dictionary
            // parameter.
            _mode = model.Mode;
            HasGroupBasedLinking = model.HasGroupBasedLinking;
            HasModeBasedLinking = model.HasModeBasedLinking;
            FullFunctionality = model.FullFunctionality;
            ValidateModelDelegate = ActiLumeWiredModeViewModelFactory.ValidateModel;
            CorrectModelDelegate = ActiLumeWiredModeViewModelFactory.CorrectModel;
            InitializeParameterDictionary();

            // This calls the base Copy, not the override below, so the clone does not raise
            // InvokeViewModelChanged.
            base.Copy(model);
        }

        /// <summary>
        /// Write-only: assigning a defaults provider copies every value for the current _mode into
        /// the parameters. Nothing keeps a reference to the provider.
        /// </summary>
        public IActiLumeWiredModeDeviceSpecificDefaults DeviceSpecificDefaults
        {
            set
            {
                HoldTimer.Value = value.GetHoldTimer(_mode);
                ProlongTimer.Value = value.GetProlongTimer(_mode);
                // Derived, not read from the provider: a prolong timer of exactly int.MaxValue
                // marks the infinite setting. For example, int.MaxValue sets the flag to true, and
                // 300 sets it to false.
                ProlongTimeInfinite.Value = ProlongTimer.Value == int.MaxValue;
                SmartTimer.Value = value.GetSmartTimer(_mode);
                LightStatus.Value = value.GetLightStatus(_mode);
                BackgroundLevel.Value = value.GetBackgroundLevel(_mode);
                DwellTime.Value = value.GetDwellTime(_mode);
                CalibratedSetpoint.Value = value.GetCalibratedSetpoint(_mode);
                // The arrays are copied index by index into the existing slots. An array longer
                // than its container (two group slots, _numberOfModes mode slots) runs past the
                // end, and a shorter array leaves the later slots unchanged.
                int[] groupBasedLinkingValues = value.GetGroupBasedLinkingValues(_mode);

                for (int i = 0; i < groupBasedLinkingValues.Length; ++i)
                    GroupBasedLinkingValues.Parameters[i].Value = groupBasedLinkingValues[i];
                
                int[] modeBasedLinkingValues = value.GetModeBasedLinkingValues(_mode);

                for (int i = 0; i < modeBasedLinkingValues.Length; ++i)
                    ModeBasedLinkingValues.Parameters[i].Value = modeBasedLinkingValues[i];

                // Five groups, matching the five entries built in InitializeParameterDictionary.
                // Each group's values are looked up by mode and by group index (0 to 4).
                for (int i = 0; i < 5; i += 1)
                {
                    GroupData.Parameters[i].OccupancyMode.Value = value.GetOccupancyMode(_mode, i);
                    GroupData.Parameters[i].SwitchOnLevel.Value = value.GetSwitchOnLevel(_mode, i);
                    GroupData.Parameters[i].DaylightSwitching.Value = value.GetDaylightSwitching(_mode, i);
                    GroupData.Parameters[i].DaylightOverride.Value = value.GetDaylightOverride(_mode, i);
                    GroupData.Parameters[i].DaylightRegulation.Value = value.GetDaylightRegulation(_mode, i);
                    GroupData.Parameters[i].DaylightOffset.Value = value.GetDaylightRegulationOffset(_mode, i);
                }

                // These three are set for every mode, even though their ranges are set only with
                // full functionality.
                GraceTimer.Value = value.GetGraceTimer(_mode);
                GraceFading.Value = value.GetGraceFading(_mode);
                RetentionTime.Value = value.GetRetentionTime(_mode);
            }
        }

        public int Mode
        {
            get
            {
                return _mode;
            }
        }

        /// <summary>
        /// Copied by Copy and the copy constructor, and compared in both equality checks. It
        /// decides whether group-based linking values are compared.
        /// </summary>
        public bool HasGroupBasedLinking { get; set; }

        /// <summary>
        /// Mode-based linking values are compared only when this is true and full functionality is
        /// on.
        /// </summary>
        public bool HasModeBasedLinking { get; set; }

        /// <summary>
        /// Unlike the two linking flags, this one is not copied or compared anywhere in this class.
        /// </summary>
        public bool HasGroup5 { get; set; }

        public Parameter<int> HoldTimer
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.HoldTimer]; }
        }

        public Parameter<int> ProlongTimer
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.ProlongTimer]; }
        }

        public Parameter<bool> ProlongTimeInfinite
        {
            get { return (Parameter<bool>)Parameters[ActiLumeWiredModeParameters.ProlongTimeInfinite]; }
        }

        public Parameter<int> SmartTimer
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.SmartTimer]; }
        }

        public Parameter<int> LightStatus
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.LightStatus]; }
        }

        public Parameter<int> BackgroundLevel
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.BackgroundLevel]; }
        }

        public Parameter<int> DwellTime
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.DwellTime]; }
        }

        public Parameter<int> CalibratedSetpoint
        {
            get { return (Parameter<int>)Parameters[ActiLumeWiredModeParameters.CalibratedSetpoint]; }
        }

        public Parameter<byte> DaylightRegulationCutoff
        {
            get { return (Parameter<byte>)Parameters[ActiLumeWiredModeParameters.DaylightRegulationCutoff]; }
        }

        public ContainerParameter<ActiLumeWiredModeGroupData> GroupData
        {
            get { return (ContainerParameter<ActiLumeWiredModeGroupData>)Parameters[ActiLumeWiredModeParameters.GroupData]; }
        }

        public ContainerParameter<Parameter<int>> ModeBasedLinkingValues
        {
            get { return (ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.ModeBasedLinking]; }
        }

        public ContainerParameter<Parameter<int>> GroupBasedLinkingValues
        {
            get { return (ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.GroupBasedLinking]; }
        }

        /// <summary>
        /// These three getters look up keys from ActiLumeModeParameters. The dictionary built in
        /// InitializeParameterDictionary uses ActiLumeWiredModeParameters keys.
        /// </summary>
        public Parameter<int> GraceTimer
        {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]; }
        }

        public Parameter<bool> GraceFading
        {
            get { return (Parameter<bool>)Parameters[ActiLumeModeParameters.GraceFading]; }
        }

        public Parameter<int> RetentionTime
        {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]; }
        }

        /// <summary>
        /// Returns a separate instance built by the private copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new ActiLumeWiredModeViewModelData(this);
        }

        /// <summary>
        /// Every check uses non-short-circuit &amp; or &amp;=, so all comparisons run and the
        /// result is their combined outcome. Only a type mismatch or a group count problem returns
        /// early.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherViewModelData = other as ActiLumeWiredModeViewModelData;

            if (otherViewModelData == null)
                return false;

            // Header fields are always compared, even when compareConfiguration is false.
            var result = (HasEnabled == otherViewModelData.HasEnabled) & (FeatureVersion == otherViewModelData.FeatureVersion) & (FeatureIdExtension == otherViewModelData.FeatureIdExtension);

            result &= Mode == otherViewModelData.Mode;
            result &= FullFunctionality == otherViewModelData.FullFunctionality;
            result &= HasGroupBasedLinking == otherViewModelData.HasGroupBasedLinking;
            result &= HasModeBasedLinking == otherViewModelData.HasModeBasedLinking;

            if (compareEnable)
                result &= FeatureEnabled == otherViewModelData.FeatureEnabled;

            // Without compareConfiguration, only the header fields, the mode, the functionality
            // and linking flags, and optionally the enabled state count.
            if (!compareConfiguration)
                return result;

            // The prolong timer is left out of the general comparison so it can be handled next.
            // When the infinite flag is set, the numeric timer value does not matter.
            result &= ParametersAreEqualExcept(new List<string> { ActiLumeWiredModeParameters.ProlongTimer }, otherViewModelData);

            // Only this instance's flag is checked. For example, if this side is infinite, prolong
            // timers of int.MaxValue and 600 still count as equal.
            if (!ProlongTimeInfinite.Value)
                result &= ProlongTimer.Equals(otherViewModelData.ProlongTimer);

            if (FullFunctionality)
            {
                result &= GraceTimer.Equals(otherViewModelData.GraceTimer);
                result &= GraceFading.Equals(otherViewModelData.GraceFading);
                result &= RetentionTime.Equals(otherViewModelData.RetentionTime);
            }

            // A group count mismatch returns false right away, whatever earlier checks found.
            if (GroupData.Parameters.Count != otherViewModelData.GroupData.Parameters.Count)
                return false;

            // Without full functionality only the first group is compared. For example, two models
            // with equal group 0 but different group 3 count as equal when FullFunctionality is
            // false.
            int numberOfGroups = FullFunctionality ? 5 : 1;

            // This guards the index loop below when the containers hold fewer groups than the
            // count to be compared.
            if (GroupData.Parameters.Count < numberOfGroups)
                return false;

            for (int i = 0; i < numberOfGroups; i += 1)
            {
                ActiLumeWiredModeGroupData contrlGroup = GroupData.Parameters[i];
                ActiLumeWiredModeGroupData otherGroup = otherViewModelData.GroupData.Parameters[i];

                result &= contrlGroup.SwitchOnLevel.Equals(otherGroup.SwitchOnLevel);
                result &= contrlGroup.DaylightSwitching.Equals(otherGroup.DaylightSwitching);
                result &= contrlGroup.DaylightOverride.Equals(otherGroup.DaylightOverride);
                result &= contrlGroup.DaylightRegulation.Equals(otherGroup.DaylightRegulation);
                result &= contrlGroup.DaylightOffset.Equals(otherGroup.DaylightOffset);
                result &= contrlGroup.OccupancyMode.Equals(otherGroup.OccupancyMode);
            }

            if (FullFunctionality && HasModeBasedLinking)
            {
                // This uses the same index on the other model's container, so that container must
                // be at least as long as this one.
                for (int i = 0; i < ModeBasedLinkingValues.Parameters.Count; i += 1)
                    result &= ModeBasedLinkingValues.Parameters[i].Equals(otherViewModelData.ModeBasedLinkingValues.Parameters[i]);
            }

            if (HasGroupBasedLinking)
            {
                for (int i = 0; i < GroupBasedLinkingValues.Parameters.Count; i += 1)
                    result &= GroupBasedLinkingValues.Parameters[i].Equals(otherViewModelData.GroupBasedLinkingValues.Parameters[i]);
            }
            return result;
        }

        /// <summary>
        /// Accepts only the same type and throws ArgumentException for anything else. The mode and
        /// linking flags are set first, and then the base copies the parameters. Listeners are
        /// notified last, with false passed to InvokeViewModelChanged.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var modeModel = model as ActiLumeWiredModeViewModelData;

            if (modeModel == null)
                throw new System.ArgumentException(StringsHandlerViewModel.InvalidModelType);

            _mode = modeModel.Mode;
            HasModeBasedLinking = modeModel.HasModeBasedLinking;
            HasGroupBasedLinking = modeModel.HasGroupBasedLinking;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares only the values that live outside the parameter dictionary: the mode and the
        /// two linking flags. Parameter values are not compared here.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherModel = other as ActiLumeWiredModeViewModelData;

            if (otherModel == null)
                return false;

            if (Mode != otherModel.Mode)
                return false;

            if (HasGroupBasedLinking != otherModel.HasGroupBasedLinking)
                return false;

            return HasModeBasedLinking == otherModel.HasModeBasedLinking;
        }

        /// <summary>
        /// The override is sealed because the constructors call it. No subclass can override it and
        /// run before its own fields are set. Each call replaces Parameters with a new dictionary,
        /// so ranges and values set earlier are lost.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            var groupData = new ContainerParameter<ActiLumeWiredModeGroupData>(ActiLumeWiredModeParameters.GroupData, StringsViewModel.GroupData);

            // Group labels are numbered from 1: index 0 is formatted with 1, up to 5.
            for (int i = 0; i < 5; ++i)
                groupData.Parameters.Add(new ActiLumeWiredModeGroupData(ActiLumeWiredModeParameters.GroupModeValue, string.Format(StringsViewModel.GroupFormat, i + 1)));

            var linking = new ContainerParameter<Parameter<int>>(ActiLumeWiredModeParameters.ModeBasedLinking, StringsViewModel.ModeBasedLinking);

            // With _numberOfModes at 0, this container stays empty. In that case the range loop in
            // the constructor and the copy loop in the DeviceSpecificDefaults setter run zero
            // times.
            for (int i = 0; i < _numberOfModes; ++i)
                linking.Parameters.Add(new Parameter<int>(ActiLumeWiredModeParameters.ModeBasedLinkingValue, string.Format(StringsViewModel.ModeFormat, i + 1)));

            var groupLinking = new ContainerParameter<Parameter<int>>(ActiLumeWiredModeParameters.GroupBasedLinking, StringsViewModel.GroupBasedLinking);
            // Both group-based slots share the same key and differ only by their display names.
            groupLinking.Parameters.Add(new Parameter<int>(ActiLumeWiredModeParameters.GroupBasedLinkingValue, StringsViewModel.GroupBasedLinkingFirst));
            groupLinking.Parameters.Add(new Parameter<int>(ActiLumeWiredModeParameters.GroupBasedLinkingValue, StringsViewModel.GroupBasedLinkingSecond));

            // The dictionary keys are the same parameter IDs passed to each parameter's
            // constructor, so the typed getters can look entries up by those IDs.
            Parameters = new Dictionary<string, Parameter>
                {
                    {
                        ActiLumeWiredModeParameters.HoldTimer,
                        new Parameter<int>(ActiLumeWiredModeParameters.HoldTimer, StringsViewModel.HoldTimer)
                        {
                            Unit = StringsViewModel.HoldTimerUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.ProlongTimer,
                        new Parameter<int>(ActiLumeWiredModeParameters.ProlongTimer, StringsViewModel.ProlongTimer)
                        {
                            Unit = StringsViewModel.TimerUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.ProlongTimeInfinite,
                        new Parameter<bool>(ActiLumeWiredModeParameters.ProlongTimeInfinite, StringsViewModel.ProlongTimeInfinite)
                    },
                    {
                        ActiLumeWiredModeParameters.SmartTimer,
                        new Parameter<int>(ActiLumeWiredModeParameters.SmartTimer, StringsViewModel.SmartTimer)
                        {
                            Unit = StringsViewModel.TimerUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.LightStatus,
                        new Parameter<int>(ActiLumeWiredModeParameters.LightStatus, StringsViewModel.LightStatus)
                    },
                    {
                        ActiLumeWiredModeParameters.BackgroundLevel,
                        new Parameter<int>(ActiLumeWiredModeParameters.BackgroundLevel, StringsViewModel.BackgroundLevel)
                        {
                            Unit = StringsViewModel.LevelUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.DwellTime,
                        new Parameter<int>(ActiLumeWiredModeParameters.DwellTime, StringsViewModel.DwellTime)
                        {
                            Unit = StringsViewModel.DelayUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.CalibratedSetpoint,
                        new Parameter<int>(ActiLumeWiredModeParameters.CalibratedSetpoint, StringsViewModel.CalibratedSetpoint) 
                        { 
                            Unit = StringsViewModel.SetpointUnit 
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.DaylightRegulationCutoff,
                        new Parameter<byte>(ActiLumeWiredModeParameters.DaylightRegulationCutoff, StringsViewModel.DaylightRegulationCutoff)
                        {
                            Unit = StringsViewModel.LevelUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.GroupData, groupData
                    },
                    {
                        ActiLumeWiredModeParameters.ModeBasedLinking, linking
                    },
                    {
                        ActiLumeWiredModeParameters.GroupBasedLinking, groupLinking
                    },
                    {
                        ActiLumeWiredModeParameters.GraceTimer,
                        new Parameter<int>(ActiLumeWiredModeParameters.GraceTimer, StringsViewModel.GraceTimer)
                        {
                            Unit = StringsViewModel.DelayUnit
                        }
                    },
                    {
                        ActiLumeWiredModeParameters.GraceFading,
                        new Parameter<bool>(ActiLumeWiredModeParameters.GraceFading, StringsViewModel.GraceFading)
                    },
                    {
                        ActiLumeWiredModeParameters.RetentionTime, new Parameter<int>(ActiLumeWiredModeParameters.RetentionTime, StringsViewModel.RetentionTime){Unit = StringsViewModel.TimerUnit}
                    }
                };
        }        
    }
}
