/*
 * Holds the settings of one ActiLume mode as a dictionary of typed parameters: several timers,
 * light status, background level, retention time, grace fading, per-group data for five groups and
 * two linking lists. The public constructor builds that dictionary, then bounds each numeric
 * parameter by the smallest and largest key of its lookup table in ActiLumeModeViewModelDefaults.
 * Assigning DeviceSpecificDefaults fills the values for the stored mode from a defaults source.
 * Clone and Copy move state between instances, and the two equality methods use the
 * FullFunctionality flag to decide which parameters take part in a comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export.Feature;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeaturesHandler.ViewModel
{
    public class ActiLumeModeViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// NUMBER_OF_MODES sets how many entries the mode-based linking list gets. NUMBER_OF_GROUPS
        /// sets both how many group entries are created and how many groups the defaults setter and
        /// the full comparison walk.
        /// </summary>
        private const int NUMBER_OF_MODES = 16;
        private const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Passed to every getter of the device defaults, so it selects which mode's values are
        /// loaded. It is set only by the constructors and by Copy.
        /// </summary>
        private int _mode;
        public int Mode
        {
            get { return _mode; }
        }

        /// <summary>
        /// Each accessor looks up and casts the entry that InitializeParameterDictionary stores
        /// under the same key. A change to a key or generic type there must be matched here, or the
        /// cast fails at run time.
        /// </summary>
        public Parameter<int> HoldTimer
        {
            get { return (Parameter<int>) Parameters[ActiLumeModeParameters.HoldTimer]; }
        }

        public Parameter<int> ProlongTimer
        {
            get { return (Parameter<int>) Parameters[ActiLumeModeParameters.ProlongTimer]; }
        }

        public Parameter<int> SmartTimer
        {
            get { return (Parameter<int>) Parameters[ActiLumeModeParameters.SmartTimer]; }
        }

        public Parameter<int> GraceTimer
        {
            get { return (Parameter<int>) Parameters[ActiLumeModeParameters.GraceTimer]; }
        }
        
        public Parameter<int> LightStatus
        {
            get { return (Parameter<int>) Parameters[ActiLumeModeParameters.LightStatus]; }
        }
        
        public Parameter<int> ProlongTimeBackgroundLevel
        {
            get { return (Parameter<int>) Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]; }
        }

        public Parameter<bool> GraceFading
        {
            get { return (Parameter<bool>) Parameters[ActiLumeModeParameters.GraceFading]; }
        }
        
        public Parameter<int> RetentionTime
        {
            get {return (Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]; }
        }

        public ContainerParameter<ActiLumeModeGroupData> GroupData
        {
            get { return (ContainerParameter<ActiLumeModeGroupData>) Parameters[ActiLumeModeParameters.GroupData]; }
        }

        public ContainerParameter<Parameter<int>> ModeBasedLinkingValues
        {
            get { return (ContainerParameter<Parameter<int>>) Parameters[ActiLumeModeParameters.ModeBasedLinking]; }
        }

        public ContainerParameter<Parameter<int>> GroupBasedLinkingValues
        {
            get { return (ContainerParameter<Parameter<int>>) Parameters[ActiLumeModeParameters.GroupBasedLinking]; }
        }
        
        /// <summary>
        /// HasEnabled is forced to false here. The validator delegates are attached before the
        /// dictionary exists, and the dictionary must exist before the range setup below reads from
        /// it.
        /// </summary>
        public ActiLumeModeViewModelData(string featureId, string readableName, int mode, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            _mode = mode;
            FullFunctionality = fullFunctionality;
            ValidateModelDelegate = ActiLumeModeViewModelDataValidator.ValidateModel;
            CorrectModelDelegate = ActiLumeModeViewModelDataValidator.CorrectModel;
            // This call must come before the Min/Max assignments, because they index Parameters by
            // key.
            InitializeParameterDictionary();
            
            // Only the bounds are taken from the keys, not the individual keys. If a table's keys
            // were 0, 5 and 10, Min becomes 0 and Max 10, and a value like 3 still lies in range.
            // Calling Keys.Min() on an empty table throws InvalidOperationException.
            Dictionary<int,string> holdTimerValues = ViewModelDefaults.ActiLumeModeViewModelDefaults.HoldTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]).Min = holdTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]).Max = holdTimerValues.Keys.Max();
            
            Dictionary<int,string> prolongTimerValues = ViewModelDefaults.ActiLumeModeViewModelDefaults.ProlongTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]).Min = prolongTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]).Max = prolongTimerValues.Keys.Max();
            
            Dictionary<int,string> smartTimerValues = ViewModelDefaults.ActiLumeModeViewModelDefaults.SmartTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]).Min = smartTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]).Max = smartTimerValues.Keys.Max();
            
            Dictionary<int,string> graceTimerValues = ViewModelDefaults.ActiLumeModeViewModelDefaults.GraceTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]).Min = graceTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]).Max = graceTimerValues.Keys.Max();
            
            Dictionary<int, string> lightStatusValues = ViewModelDefaults.ActiLumeModeViewModelDefaults.LightStatusValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]).Min = lightStatusValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]).Max = lightStatusValues.Keys.Max();
            
            Dictionary<int, string> backgroundLevels = ViewModelDefaults.ActiLumeModeViewModelDefaults.BackgroundLevels;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]).Min = backgroundLevels.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]).Max = backgroundLevels.Keys.Max();

            Dictionary<int, string> retentionTimes = ViewModelDefaults.ActiLumeModeViewModelDefaults.RetentionTimes;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]).Min = retentionTimes.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]).Max = retentionTimes.Keys.Max();

            // One range, taken from the keys of LinkingOptions, serves both linking lists. The
            // loops apply it to every element: 16 mode-based and 2 group-based entries as built by
            // InitializeParameterDictionary.
            int min = ViewModelDefaults.ActiLumeModeViewModelDefaults.LinkingOptions.Keys.Min();
            int max = ViewModelDefaults.ActiLumeModeViewModelDefaults.LinkingOptions.Keys.Max();
            for (int i = 0; i < ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]).Parameters.Count; i++)
            {
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]).Parameters[i].Min = min;
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]).Parameters[i].Max = max;
            }
            for (int i = 0; i < ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]).Parameters.Count; i++)
            {
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]).Parameters[i].Min = min;
                ((ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]).Parameters[i].Max = max;
            }
        }

        /// <summary>
        /// Used only by Clone. It rebuilds the dictionary and then calls base.Copy directly, so the
        /// override's type check and its InvokeViewModelChanged call are skipped during
        /// construction. Unlike the public constructor, it neither sets HasEnabled nor assigns the
        /// Min/Max ranges itself.
        /// </summary>
        private ActiLumeModeViewModelData(ActiLumeModeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _mode = model.Mode;
            FullFunctionality = model.FullFunctionality;
            ValidateModelDelegate = ActiLumeModeViewModelDataValidator.ValidateModel;
            CorrectModelDelegate = ActiLumeModeViewModelDataValidator.CorrectModel;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Write-only. Assigning it overwrites current values with those the source reports for
        /// _mode. Each linking loop runs for the length of the returned array. A shorter array
        /// leaves the remaining entries unchanged, and a longer one indexes past the end of the
        /// container.
        /// </summary>
        public IActiLumeModeDeviceSpecificDefaults DeviceSpecificDefaults
        {
            set
            {
                HoldTimer.Value = value.GetHoldTimer(_mode);
                ProlongTimer.Value = value.GetProlongTimer(_mode);
                SmartTimer.Value = value.GetSmartTimer(_mode);
                GraceTimer.Value = value.GetGraceTimer(_mode);
                LightStatus.Value = value.GetLightStatus(_mode);
                ProlongTimeBackgroundLevel.Value = value.GetBackgroundLevel(_mode);
                RetentionTime.Value = value.GetRetentionTime(_mode);
                GraceFading.Value = value.GetGraceFading(_mode);
                int[] groupBasedLinkingValues = value.GetGroupBasedLinkingValues(_mode);
                for (int i = 0; i < groupBasedLinkingValues.Length; i++)
                    GroupBasedLinkingValues.Parameters[i].Value = groupBasedLinkingValues[i];

                int[] modeBasedLinkingValues = value.GetModeBasedLinkingValues(_mode);
                for (int i = 0; i < modeBasedLinkingValues.Length; i++)
                    ModeBasedLinkingValues.Parameters[i].Value = modeBasedLinkingValues[i];

                // Group indices run from 0 to NUMBER_OF_GROUPS - 1, and each one is passed to the
                // source together with the mode.
                for (int i = 0; i < NUMBER_OF_GROUPS; i++)
                {
                    GroupData.Parameters[i].OccupancyMode.Value = value.GetOccupancyMode(_mode, i);
                    GroupData.Parameters[i].DaylightOverride.Value = value.GetDaylightOverride(_mode, i);
                    GroupData.Parameters[i].DaylightRegulation.Value = value.GetDaylightRegulation(_mode, i);
                    GroupData.Parameters[i].DaylightSwitching.Value = value.GetDaylightSwitching(_mode, i);
                    GroupData.Parameters[i].ActivateDaylightRegulation.Value = value.GetActivateDaylightRegulation(_mode, i);
                    GroupData.Parameters[i].DaylightOffset.Value = value.GetDaylightRegulationOffset(_mode, i);
                }
            }
        }

        /// <summary>
        /// Any model that is not an ActiLumeModeViewModelData is rejected with ArgumentException
        /// before anything is changed. Mode and FullFunctionality are fields outside the parameter
        /// dictionary, so they are assigned here after base.Copy.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var tmp = model as ActiLumeModeViewModelData;
            if (tmp == null)
                throw new ArgumentException($"{nameof(model)} is not of the right type!");

            base.Copy(tmp);
            _mode = tmp.Mode;
            FullFunctionality = tmp.FullFunctionality;
            // Raised last, so listeners already see the new mode and flag.
            InvokeViewModelChanged(false);
        }

        public override object Clone()
        {
            return new ActiLumeModeViewModelData(this);
        }

        /// <summary>
        /// Results are combined with &amp;= so that every check runs. The header checks always
        /// apply, FeatureEnabled counts only when compareEnable is true, and the parameter values
        /// count only when compareConfiguration is true. Which optional parameters count depends on
        /// this instance's FullFunctionality. Because the flags are compared in the header,
        /// differing flags already yield false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            ActiLumeModeViewModelData tmp = other as ActiLumeModeViewModelData;

            if (tmp == null)
            {
                return false;
            }
            
            bool eq = HasEnabled == tmp.HasEnabled;
            eq &= this.FeatureVersion == tmp.FeatureVersion;
            eq &= FullFunctionality == tmp.FullFunctionality;
            eq &= Mode == tmp.Mode;
            if (compareEnable)
            {
                eq &= FeatureEnabled == tmp.FeatureEnabled;
            }

            if (!compareConfiguration)
                return eq;

            eq &= HoldTimer.Equals(tmp.HoldTimer);
            eq &= SmartTimer.Equals(tmp.SmartTimer);
            eq &= ProlongTimeBackgroundLevel.Equals(tmp.ProlongTimeBackgroundLevel);
            eq &= ProlongTimer.Equals(tmp.ProlongTimer);
            eq &= LightStatus.Equals(tmp.LightStatus);
            
            // Grace timer, grace fading and retention time are ignored unless this instance has
            // full functionality.
            if (FullFunctionality)
            {
                eq &= GraceTimer.Equals(tmp.GraceTimer);
                eq &= GraceFading.Equals(tmp.GraceFading);
                eq &= RetentionTime.Equals(tmp.RetentionTime);
            }
            
            // Differing group counts, or fewer groups than required, return false at once and skip
            // the loop. With full functionality all 5 groups are compared; otherwise only group 0
            // is.
            if (GroupData.Parameters.Count != tmp.GroupData.Parameters.Count)
                return false;
            int numberOfGroups = FullFunctionality ? NUMBER_OF_GROUPS : 1;
            if (GroupData.Parameters.Count < numberOfGroups)
                return false;
            for (int i = 0; i < numberOfGroups; i++)
            {
                var group = GroupData.Parameters[i];
                var tmpGroup = tmp.GroupData.Parameters[i];
                eq &= group.OccupancyMode.Equals(tmpGroup.OccupancyMode);

                eq &= group.DaylightSwitching.Equals(tmpGroup.DaylightSwitching);
                eq &= group.DaylightRegulation.Equals(tmpGroup.DaylightRegulation);
                // ActivateDaylightRegulation is compared only with full functionality. The other
                // group fields are compared in both modes.
                if (FullFunctionality)
                    eq &= group.ActivateDaylightRegulation.Equals(tmpGroup.ActivateDaylightRegulation);

                eq &= group.DaylightOverride.Equals(tmpGroup.DaylightOverride);
                eq &= group.DaylightOffset.Equals(tmpGroup.DaylightOffset);
            }
            // Mode-based linking is compared only with full functionality, while group-based
            // linking is always compared. Both loops use this instance's count to index the
            // other's list, which relies on both lists being built by
            // InitializeParameterDictionary with the same sizes.
            if (FullFunctionality)
                for (int i = 0; i < ModeBasedLinkingValues.Parameters.Count; i++)
                    eq &= ModeBasedLinkingValues.Parameters[i].Equals(tmp.ModeBasedLinkingValues.Parameters[i]);
            for (int i = 0; i < GroupBasedLinkingValues.Parameters.Count; i++)
                eq &= GroupBasedLinkingValues.Parameters[i].Equals(tmp.GroupBasedLinkingValues.Parameters[i]);
            return eq;
        }

        /// <summary>
        /// A coarse identity check: two models match when they share FullFunctionality and Mode,
        /// whatever their parameter values.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            ActiLumeModeViewModelData tmp = other as ActiLumeModeViewModelData;
            if (tmp == null)
                return false;

            if (FullFunctionality != tmp.FullFunctionality)
                return false;

            return Mode == tmp.Mode;
        }

        /// <summary>
        /// Called from both constructors. It assigns a new dictionary rather than adding to the
        /// existing one. HoldTimer, ProlongTimer, SmartTimer and RetentionTime share one unit
        /// string, while GraceTimer and ProlongTimeBackgroundLevel each have their own.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            ContainerParameter<ActiLumeModeGroupData> groupData = new ContainerParameter<ActiLumeModeGroupData>(ActiLumeModeParameters.GroupData, StringsViewModel.cbp);
            for (int i = 0; i < NUMBER_OF_GROUPS; i++)
            {
                // Every group entry shares the key GroupModeValue and is told apart only by its
                // position. The display name is numbered from 1, so index 0 is formatted with 1.
                groupData.Parameters.Add(new ActiLumeModeGroupData(ActiLumeModeParameters.GroupModeValue, string.Format(StringsViewModel.cbq, i + 1)));
            }
            ContainerParameter<Parameter<int>> modeBasedLinking = new ContainerParameter<Parameter<int>>(ActiLumeModeParameters.ModeBasedLinking, StringsViewModel.cbt);
            for (int i = 0; i < NUMBER_OF_MODES; i++)
                modeBasedLinking.Parameters.Add(new Parameter<int>(ActiLumeModeParameters.ModeBasedLinkingValue, string.Format(StringsViewModel.cbu, i + 1)));
            ContainerParameter<Parameter<int>> groupBasedLinking = new ContainerParameter<Parameter<int>>(ActiLumeModeParameters.GroupBasedLinking, StringsViewModel.cbo);
            // The group-based list always has exactly two entries, each with its own display name
            // but the same key.
            groupBasedLinking.Parameters.Add(new Parameter<int>(ActiLumeModeParameters.GroupBasedLinkingValue, StringsViewModel.cbh));
            groupBasedLinking.Parameters.Add(new Parameter<int>(ActiLumeModeParameters.GroupBasedLinkingValue, StringsViewModel.cbz));

            Parameters = new Dictionary<string, Parameter>
            {
                {ActiLumeModeParameters.HoldTimer, new Parameter<int>(ActiLumeModeParameters.HoldTimer, "") {Unit = StringsViewModel.cfh}},
                {ActiLumeModeParameters.ProlongTimer, new Parameter<int>(ActiLumeModeParameters.ProlongTimer, "") {Unit = StringsViewModel.cfh}},
                {ActiLumeModeParameters.SmartTimer, new Parameter<int>(ActiLumeModeParameters.SmartTimer, "") {Unit = StringsViewModel.cfh}},
                {ActiLumeModeParameters.GraceTimer, new Parameter<int>(ActiLumeModeParameters.GraceTimer, "") {Unit = StringsViewModel.cfs}},
                {ActiLumeModeParameters.LightStatus, new Parameter<int>(ActiLumeModeParameters.LightStatus, "")},
                {ActiLumeModeParameters.ProlongTimeBackgroundLevel, new Parameter<int>(ActiLumeModeParameters.ProlongTimeBackgroundLevel, "") {Unit = StringsViewModel.cfq}},
                {ActiLumeModeParameters.RetentionTime, new Parameter<int>(ActiLumeModeParameters.RetentionTime, "") {Unit = StringsViewModel.cfh}},
                {ActiLumeModeParameters.GraceFading, new Parameter<bool>(ActiLumeModeParameters.GraceFading, "")},
                {ActiLumeModeParameters.GroupData, groupData},
                {ActiLumeModeParameters.ModeBasedLinking, modeBasedLinking},
                {ActiLumeModeParameters.GroupBasedLinking, groupBasedLinking}
            };
        }
    }
}
