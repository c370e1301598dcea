/*
 * A view model for one numbered mode of a wired ActiLume feature, holding its timers, light
 * settings, five per-group data sets and two kinds of linking values in the base class's
 * Parameters dictionary. Construction fills that dictionary, sets each value range from the
 * defaults class, and applies the mode's device defaults through ApplyDeviceDefaults. Clone and
 * Copy rebuild or overwrite the dictionary from another instance of the same type.
 * EqualsViewModelFromDevice and ExtendedEquals compare two instances, and the configuration
 * comparison leaves out parts that the mode, the linking flags and FullFunctionality switch off.
 */
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    public class ActiLumeWiredModeViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Fixed count of group data sets. InitializeParameterDictionary creates this many groups
        /// and ApplyDeviceDefaults fills this many, so the two stay in step only while both use
        /// this constant.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Sets how many mode-based linking entries InitializeParameterDictionary creates. It is
        /// read only at construction, and Copy does not change it.
        /// </summary>
        private readonly int _numberOfModes;

        /// <summary>
        /// Mode index passed to every device-default getter in ApplyDeviceDefaults. Copy replaces
        /// it with the source's mode.
        /// </summary>
        private int _mode;

        public ActiLumeWiredModeViewModelData(string featureId, string readableName, int mode, int numberOfModes, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The feature has no enable switch of its own, so the enable state is kept off.
            HasEnabled = false;

            _mode             = mode;
            // Must be set before InitializeParameterDictionary below, because that method reads it
            // to size the mode-based linking container.
            _numberOfModes    = numberOfModes;
            FullFunctionality = fullFunctionality;
            ValidateModelDelegate = ActiLumeWiredModeValidator.Validate;
            CorrectModelDelegate  = ActiLumeWiredModeValidator.ValidateModel;

            // Every typed property below looks up Parameters, so the dictionary must exist before
            // any range is set. Calling this later would throw on the first lookup.
            InitializeParameterDictionary();

            // Set ranges
            HoldTimer.Min   = ActiLumeWiredModeViewModelDefaults.MinHoldTimer;
            HoldTimer.Max   = ActiLumeWiredModeViewModelDefaults.MaxHoldTimer;
            ProlongTimer.Min = ActiLumeWiredModeViewModelDefaults.MinProlongTimer;
            ProlongTimer.Max = ActiLumeWiredModeViewModelDefaults.MaxProlongTimer;
            SmartTimer.Min = ActiLumeWiredModeViewModelDefaults.MinSmartTimer;
            SmartTimer.Max = ActiLumeWiredModeViewModelDefaults.MaxSmartTimer;

            Dictionary<int, string> lightStatusValues = ActiLumeWiredModeViewModelDefaults.LightStatusValues;
            // The range runs from the smallest to the largest key of the option table. For keys
            // {0, 1, 2} that gives Min 0 and Max 2. Keys.Min() and Keys.Max() throw
            // InvalidOperationException if the table is empty.
            LightStatus.Min = lightStatusValues.Keys.Min();
            LightStatus.Max = lightStatusValues.Keys.Max();
            BackgroundLevel.Min = ActiLumeWiredModeViewModelDefaults.MinBackgroundLevel;
            BackgroundLevel.Max = ActiLumeWiredModeViewModelDefaults.MaxBackgroundLevel;
            DwellTime.Min       = ActiLumeWiredModeViewModelDefaults.MinDwellTime;
            DwellTime.Max       = ActiLumeWiredModeViewModelDefaults.MaxDwellTime;
            CalibratedSetpoint.Min = ActiLumeWiredModeViewModelDefaults.MinCalibratedSetpoint;
            CalibratedSetpoint.Max = ActiLumeWiredModeViewModelDefaults.MaxCalibratedSetpoint;
            DaylightRegulationCutoff.Min = ActiLumeWiredModeViewModelDefaults.MinDaylightRegulationCutoff;
            DaylightRegulationCutoff.Max = ActiLumeWiredModeViewModelDefaults.MaxDaylightRegulationCutoff;
            // The cutoff starts at 1, not at the type default of 0. Device defaults applied later
            // do not set this value.
            DaylightRegulationCutoff.Value = 1;

            // Both linking containers share one range, taken from the keys of this option table.
            Dictionary<int, string> linkingValues = ActiLumeWiredModeViewModelDefaults.LinkingOptions;

            int minValue = linkingValues.Keys.Min();
            int maxValue = linkingValues.Keys.Max();

            // Grace timer, retention time and mode-based linking only get ranges with full
            // functionality. Otherwise their Min and Max stay at whatever Parameter gives them by
            // default.
            if (fullFunctionality)
            {
                Dictionary<int, string> graceTimerValues = ActiLumeWiredModeViewModelDefaults.GraceTimerValues;

                GraceTimer.Min = graceTimerValues.Keys.Min();
                GraceTimer.Max = graceTimerValues.Keys.Max();

                Dictionary<int, string> retentionTimes   = ActiLumeWiredModeViewModelDefaults.RetentionTimes;

                RetentionTime.Min = retentionTimes.Keys.Min();
                RetentionTime.Max = retentionTimes.Keys.Max();

                for (int id = 0; id < ModeBasedLinkingValues.Parameters.Count; id++)
                {
                    ModeBasedLinkingValues.Parameters[id].Min = minValue;
                    ModeBasedLinkingValues.Parameters[id].Max = maxValue;
                }
            }

            // Group-based linking always has two entries, and every one gets the shared linking
            // range whatever the functionality level.
            for (int id = 0; id < GroupBasedLinkingValues.Parameters.Count; id++)
            {
                GroupBasedLinkingValues.Parameters[id].Min = minValue;
                GroupBasedLinkingValues.Parameters[id].Max = maxValue;
            }
        }

        /// <summary>
        /// Used only by Clone. Mode, mode count, linking flags and functionality level are copied
        /// first so that InitializeParameterDictionary builds containers of the same size.
        /// base.Copy then moves the parameter contents over.
        /// </summary>
        private ActiLumeWiredModeViewModelData(ActiLumeWiredModeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _mode = model.Mode;
            _numberOfModes = model._numberOfModes;
            HasGroupBasedLinking = model.HasGroupBasedLinking;
            HasModeBasedLinking = model.HasModeBasedLinking;
            FullFunctionality = model.FullFunctionality;
            ValidateModelDelegate = ActiLumeWiredModeValidator.Validate;
            CorrectModelDelegate  = ActiLumeWiredModeValidator.ValidateModel;

            // Gives the clone its own parameter objects. base.Copy can then fill these instead of
            // working on the source's instances.
            InitializeParameterDictionary();

            base.Copy(model);
        }

        public FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.IActiLumeWiredModeDeviceSpecificDefaults DeviceRealDefaults { get; set; }

        public int Mode => _mode;

        public bool HasGroupBasedLinking { get; set; }

        public bool HasModeBasedLinking { get; set; }

        public bool HasGroup5 { get; set; }

        /// <summary>
        /// Each typed property casts an entry of the Parameters dictionary. A missing key throws
        /// KeyNotFoundException, and an entry of another type throws InvalidCastException. Values
        /// stay valid only until InitializeParameterDictionary replaces the dictionary.
        /// </summary>
        public Parameter<int> HoldTimer => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.HoldTimer];

        public Parameter<int> ProlongTimer => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.ProlongTimer];

        public Parameter<bool> ProlongTimeInfinite => (Parameter<bool>)Parameters[ActiLumeWiredModeParameters.ProlongTimeInfinite];

        public Parameter<int> SmartTimer => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.SmartTimer];

        public Parameter<int> LightStatus => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.LightStatus];

        public Parameter<int> BackgroundLevel => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.BackgroundLevel];

        public Parameter<int> DwellTime => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.DwellTime];

        public Parameter<int> CalibratedSetpoint => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.CalibratedSetpoint];

        /// <summary>
        /// Stored as a byte, unlike the other levels, so values above 255 cannot be held.
        /// </summary>
        public Parameter<byte> DaylightRegulationCutoff => (Parameter<byte>)Parameters[ActiLumeWiredModeParameters.DaylightRegulationCutoff];

        public ContainerParameter<ActiLumeWiredModeGroupData> GroupData => (ContainerParameter<ActiLumeWiredModeGroupData>)Parameters[ActiLumeWiredModeParameters.GroupData];

        public ContainerParameter<Parameter<int>> ModeBasedLinkingValues => (ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.ModeBasedLinking];

        public ContainerParameter<Parameter<int>> GroupBasedLinkingValues => (ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.GroupBasedLinking];
        
        public Parameter<int> GraceTimer => (Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer];

        public Parameter<bool> GraceFading => (Parameter<bool>)Parameters[ActiLumeModeParameters.GraceFading];

        public Parameter<int> RetentionTime => (Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime];

        public override object Clone()
        {
            // Goes through the private copy constructor, so the clone keeps the source's mode
            // count and functionality level, which Copy does not transfer.
            return new ActiLumeWiredModeViewModelData(this);
        }

        /// <summary>
        /// The identity fields are always compared. The enable state and the configuration are
        /// compared only when their flags are set. With &amp;= every check runs, so one mismatch
        /// anywhere gives false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other view model type, including null, is never equal.
            if (!(other is ActiLumeWiredModeViewModelData model))
            {
                return false;
            }

            bool equal = true;

            equal &= HasEnabled == model.HasEnabled;
            equal &= FeatureVersion == model.FeatureVersion;
            equal &= HasModeBasedLinking == model.HasModeBasedLinking;
            equal &= HasGroupBasedLinking == model.HasGroupBasedLinking;
            equal &= FullFunctionality == model.FullFunctionality;
            equal &= Mode == model.Mode;

            equal &= FeatureIdExtension == model.FeatureIdExtension;

            if (compareEnable)
            {
                equal &= FeatureEnabled == model.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                equal &= ModeBasedConfigEqual(model);
            }

            return equal;
        }

        /// <summary>
        /// Overwrites this instance with the values of another of the same type and then raises
        /// ViewModelChanged. The mode count and FullFunctionality are not taken over, so both
        /// instances are expected to already have matching container sizes.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is ActiLumeWiredModeViewModelData viewModel))
            {
                // The type check throws instead of returning, so callers must pass the same model
                // type.
                throw new ArgumentException(@"Not same model type");
            }

            _mode = viewModel.Mode;
            HasModeBasedLinking = viewModel.HasModeBasedLinking;
            HasGroupBasedLinking = viewModel.HasGroupBasedLinking;
            base.Copy(viewModel);

            // Raised after base.Copy so that listeners see the copied values. The false argument
            // is passed through to the base event as it stands.
            InvokeViewModelChanged(false);
        }

        
        /// <summary>
        /// Looser than EqualsViewModelFromDevice. It checks only the mode and the two linking flags
        /// and ignores all parameter values.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            if (!(other is ActiLumeWiredModeViewModelData viewModel))
            {
                return false;
            }

            return Mode == viewModel.Mode && HasGroupBasedLinking == viewModel.HasGroupBasedLinking &&
                   HasModeBasedLinking == viewModel.HasModeBasedLinking;
        }

        /// <summary>
        /// Replaces the whole Parameters dictionary with new, empty parameters, so values set
        /// earlier are lost. It is sealed so no subclass can change what the constructors build. It
        /// depends on _numberOfModes being set already.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            ContainerParameter<ActiLumeWiredModeGroupData> groupDataSets = new ContainerParameter<ActiLumeWiredModeGroupData>(ActiLumeWiredModeParameters.GroupData, Strings.ActiLumeWiredModeViewModelData_GroupData);

            for (int groupId = 0; groupId < NUMBER_OF_GROUPS; groupId++)
            {
                // Display labels are numbered from 1, while the list index stays 0-based. For
                // example, index 0 shows as group 1.
                groupDataSets.Parameters.Add(new ActiLumeWiredModeGroupData(ActiLumeWiredModeParameters.GroupModeValue, string.Format(Strings.ActiLumeWiredModeViewModelData_GroupMode, groupId + 1)));
            }

            ContainerParameter<Parameter<int>> modeBasedParameters = new ContainerParameter<Parameter<int>>(ActiLumeWiredModeParameters.ModeBasedLinking, Strings.ActiLumeWiredModeViewModelData_ModeBasedLinking);

            // With a mode count of 0 or less the container stays empty, and the range and default
            // loops over it do nothing.
            for (int modeId = 0; modeId < _numberOfModes; modeId++)
            {
                modeBasedParameters.Parameters.Add(new Parameter<int>(ActiLumeWiredModeParameters.ModeBasedLinkingValue, string.Format(Strings.ActiLumeWiredModeViewModelData_ModeConfig, modeId + 1)));
            }

            ContainerParameter<Parameter<int>> groupBasedLinkingParameters = new ContainerParameter<Parameter<int>>(ActiLumeWiredModeParameters.GroupBasedLinking, Strings.ActiLumeWiredModeViewModelData_GroupBasedLinking);

            // Exactly two group-based linking entries are created. Default arrays passed to
            // ApplyDeviceDefaults may therefore hold at most two values.
            groupBasedLinkingParameters.Parameters.Add(new Parameter<int>(ActiLumeWiredModeParameters.GroupBasedLinkingValue, Strings.ActiLumeWiredModeViewModelData_GroupBasedLinkingValue1));
            groupBasedLinkingParameters.Parameters.Add(new Parameter<int>(ActiLumeWiredModeParameters.GroupBasedLinkingValue, Strings.ActiLumeWiredModeViewModelData_GroupBasedLinkingValue2));

            Parameters = new Dictionary<string, Parameter>
            {
                { ActiLumeWiredModeParameters.HoldTimer,              new Parameter<int>(ActiLumeWiredModeParameters.HoldTimer, Strings.ActiLumeWiredModeViewModelData_HoldTimer) { Unit = FeatureGenericStrings.ViewModel_HalfMinutes } },
                { ActiLumeWiredModeParameters.ProlongTimer,           new Parameter<int>(ActiLumeWiredModeParameters.ProlongTimer, Strings.ActiLumeWiredModeViewModelData_ProlongTimer) { Unit = FeatureGenericStrings.ViewModel_Minutes } },
                { ActiLumeWiredModeParameters.ProlongTimeInfinite,    new Parameter<bool>(ActiLumeWiredModeParameters.ProlongTimeInfinite, Strings.ActiLumeWiredModeViewModelData_ProlongTimeInfinite) },
                { ActiLumeWiredModeParameters.SmartTimer,             new Parameter<int>(ActiLumeWiredModeParameters.SmartTimer, Strings.ActiLumeWiredModeViewModelData_SmartTimer) { Unit = FeatureGenericStrings.ViewModel_Minutes } },
                { ActiLumeWiredModeParameters.LightStatus,            new Parameter<int>(ActiLumeWiredModeParameters.LightStatus, Strings.ActiLumeWiredModeViewModelData_LightStatus) },
                { ActiLumeWiredModeParameters.BackgroundLevel,        new Parameter<int>(ActiLumeWiredModeParameters.BackgroundLevel, Strings.ActiLumeWiredModeViewModelData_BackgroundLevel) { Unit = FeatureGenericStrings.ViewModel_Percentage } },
                { ActiLumeWiredModeParameters.DwellTime,              new Parameter<int>(ActiLumeWiredModeParameters.DwellTime, Strings.ActiLumeWiredModeViewModelData_DwellTime) { Unit = FeatureGenericStrings.ViewModel_Seconds } },
                { ActiLumeWiredModeParameters.CalibratedSetpoint,     new Parameter<int>(ActiLumeWiredModeParameters.CalibratedSetpoint, Strings.ActiLumeWiredModeViewModelData_CalibratedSetpoint) { Unit = FeatureGenericStrings.ViewModel_Lux } },
                { ActiLumeWiredModeParameters.DaylightRegulationCutoff, new Parameter<byte>(ActiLumeWiredModeParameters.DaylightRegulationCutoff, Strings.ActiLumeWiredModeViewModelData_DaylightRegulationCutoff) { Unit = FeatureGenericStrings.ViewModel_Percentage } },
                { ActiLumeWiredModeParameters.GroupData,              groupDataSets },                                       
                { ActiLumeWiredModeParameters.ModeBasedLinking,       modeBasedParameters },
                { ActiLumeWiredModeParameters.GroupBasedLinking,      groupBasedLinkingParameters },
                { ActiLumeWiredModeParameters.GraceTimer,             new Parameter<int>(ActiLumeWiredModeParameters.GraceTimer, Strings.ActiLumeWiredModeViewModelData_GraceTimer) { Unit = FeatureGenericStrings.ViewModel_Seconds } },
                { ActiLumeWiredModeParameters.GraceFading,            new Parameter<bool>(ActiLumeWiredModeParameters.GraceFading, Strings.ActiLumeWiredModeViewModelData_GraceFading) },
                { ActiLumeWiredModeParameters.RetentionTime,          new Parameter<int>(ActiLumeWiredModeParameters.RetentionTime, Strings.ActiLumeWiredModeViewModelData_RetentionTime) { Unit = FeatureGenericStrings.ViewModel_Minutes } }};
        }

        /// <summary>
        /// Loads the per-mode defaults of a device into the existing parameters. The values are
        /// written without checks against the ranges set in the constructor.
        /// </summary>
        internal void ApplyDeviceDefaults(FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.IActiLumeWiredModeDeviceSpecificDefaults deviceDefaults)
        {
            HoldTimer.Value = deviceDefaults.GetHoldTimer(_mode);
            SmartTimer.Value = deviceDefaults.GetSmartTimer(_mode);
            LightStatus.Value = deviceDefaults.GetLightStatus(_mode);
            BackgroundLevel.Value = deviceDefaults.GetBackgroundLevel(_mode);
            DwellTime.Value = deviceDefaults.GetDwellTime(_mode);
            CalibratedSetpoint.Value = deviceDefaults.GetCalibratedSetpoint(_mode);
            ProlongTimer.Value = deviceDefaults.GetProlongTimer(_mode);
            // Derived, not read. Infinite is true exactly when the loaded prolong timer equals the
            // shared infinity marker, so this line must stay after the ProlongTimer assignment.
            ProlongTimeInfinite.Value = ProlongTimer.Value == NetworkLayout.FeatureDefaultValues.FeatureDefaultValues.INFINITY_VALUE;
            GraceTimer.Value = deviceDefaults.GetGraceTimer(_mode);
            GraceFading.Value = deviceDefaults.GetGraceFading(_mode);
            RetentionTime.Value = deviceDefaults.GetRetentionTime(_mode);

            int[] values;

            values = deviceDefaults.GetGroupBasedLinkingValues(_mode);

            // Values are written by position. A shorter array leaves later entries unchanged, and
            // a longer array than the container throws ArgumentOutOfRangeException.
            for (int id = 0; id < values.Length; id++)
            {
                GroupBasedLinkingValues.Parameters[id].Value = values[id];
            }

            values = deviceDefaults.GetModeBasedLinkingValues(_mode);

            for (int id = 0; id < values.Length; id++)
            {
                ModeBasedLinkingValues.Parameters[id].Value = values[id];
            }

            // All five groups are filled, with the 0-based group index passed as the second
            // argument to each getter.
            for (int id = 0; id < NUMBER_OF_GROUPS; id++)
            {
                GroupData.Parameters[id].OccupancyMode.Value = deviceDefaults.GetOccupancyMode(_mode, id);
                GroupData.Parameters[id].DaylightOffset.Value = deviceDefaults.GetDaylightRegulationOffset(_mode, id);
                GroupData.Parameters[id].DaylightOverride.Value = deviceDefaults.GetDaylightOverride(_mode, id);
                GroupData.Parameters[id].SwitchOnLevel.Value = deviceDefaults.GetSwitchOnLevel(_mode, id);
                GroupData.Parameters[id].DaylightRegulation.Value = deviceDefaults.GetDaylightRegulation(_mode, id);
                GroupData.Parameters[id].DaylightSwitching.Value = deviceDefaults.GetDaylightSwitching(_mode, id);
            }
        }

        /// <summary>
        /// Compares the configuration values of two instances of this mode, applying the same
        /// feature switches as the rest of the model.
        /// </summary>
        private bool ModeBasedConfigEqual(ActiLumeWiredModeViewModelData viewModel)
        {
            bool equal = true;

            // ProlongTimer is handled seperately between modes
            equal &= ParametersAreEqualExcept(new List<string>() { ActiLumeWiredModeParameters.ProlongTimer }, viewModel);

            // Only this instance's flag decides. When the prolong time is infinite, the stored
            // timer numbers may differ without making the models unequal.
            if (!ProlongTimeInfinite.Value)
            {
                equal &= ProlongTimer.Equals(viewModel.ProlongTimer);
            }

            equal &= GroupDataEqual(viewModel);

            // Grace, retention and mode-based linking values only count with full functionality.
            // Mode-based linking counts only when it is also enabled.
            if (FullFunctionality)
            {
                equal &= GraceTimer.Equals(viewModel.GraceTimer);
                equal &= GraceFading.Equals(viewModel.GraceFading);
                equal &= RetentionTime.Equals(viewModel.RetentionTime);

                if (HasModeBasedLinking)
                {
                    // The loop runs over this instance's entries and indexes the other's by
                    // position. The other model must have at least as many entries or the lookup
                    // throws.
                    for (int i = 0; i < ModeBasedLinkingValues.Parameters.Count; i++)
                    {
                        equal &= ModeBasedLinkingValues.Parameters[i].Equals(viewModel.ModeBasedLinkingValues.Parameters[i]);
                    }
                }
            }

            // The group-based linking values are compared by position in the same way, but only
            // when group-based linking is enabled, whatever the functionality level.
            if (HasGroupBasedLinking)
            {
                for (int i = 0; i < GroupBasedLinkingValues.Parameters.Count; i++)
                {
                    equal &= GroupBasedLinkingValues.Parameters[i].Equals(viewModel.GroupBasedLinkingValues.Parameters[i]);
                }
            }

            return equal;
        }

        /// <summary>
        /// Compares the group data sets field by field, returning false early if the group counts
        /// do not match.
        /// </summary>
        private bool GroupDataEqual(ActiLumeWiredModeViewModelData viewModel)
        {
            bool equal = true;

            int thisNumberOfGroups = GroupData.Parameters.Count;
            int viewModelNumberOfGroups = viewModel.GroupData.Parameters.Count;

            if (thisNumberOfGroups != viewModelNumberOfGroups)
            {
                return false;
            }

            // Without full functionality only the first groups count. For example, 5 − 2 = 3, so
            // indexes 0 to 2 are compared and groups 4 and 5 are ignored.
            int groupsToCompare = FullFunctionality ? NUMBER_OF_GROUPS : (NUMBER_OF_GROUPS - 2);

            // Guards the indexing below. A model built with fewer groups than are compared is
            // treated as unequal instead of throwing.
            if (GroupData.Parameters.Count < groupsToCompare)
            {
                return false;
            }

            for (int id = 0; id < groupsToCompare; id++)
            {
                ActiLumeWiredModeGroupData group = GroupData.Parameters[id];
                ActiLumeWiredModeGroupData viewModelGroup = viewModel.GroupData.Parameters[id];

                // Six fields are compared for each group. These are the same six that
                // ApplyDeviceDefaults fills, so a new group field has to be added in both places.
                equal &= group.DaylightSwitching.Equals(viewModelGroup.DaylightSwitching);
                equal &= group.DaylightOffset.Equals(viewModelGroup.DaylightOffset);
                equal &= group.OccupancyMode.Equals(viewModelGroup.OccupancyMode);
                equal &= group.DaylightOverride.Equals(viewModelGroup.DaylightOverride);
                equal &= group.SwitchOnLevel.Equals(viewModelGroup.SwitchOnLevel);
                equal &= group.DaylightRegulation.Equals(viewModelGroup.DaylightRegulation);
            }

            return equal;
        }
    }

}
