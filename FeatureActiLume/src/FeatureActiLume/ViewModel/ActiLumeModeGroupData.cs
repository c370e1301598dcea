/*
 * Groups six child parameters of one ActiLume mode group (occupancy mode, daylight offset and four
 * daylight flags) into one composite parameter. The constructor registers each child in the
 * Parameters dictionary, sets the integer ranges from the default tables and then hooks every
 * child's change event, so a change to any child is re-raised by the group. Validity, equality,
 * clipping, validation and serialization all walk that dictionary, so a child that is not in it is
 * ignored by them.
 */
using System;
using System.Linq;
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeModeGroupData : Parameter
    {
        #region Constructor

        public ActiLumeModeGroupData(string valueName, string readableValueName = "")
            : base(valueName, readableValueName)
        {
            // Must run before SubscribeEvents, which only hooks children already present in
            // Parameters.
            SetValidationConditions();

            // The allowed range spans the smallest to the largest key of the defaults table; for
            // example, keys 0, 1 and 3 give Min 0 and Max 3, and an empty table makes Min() throw.
            var occupancyModes = ActiLumeModeViewModelDefaults.OccupancyModes;
            OccupancyMode.Min = occupancyModes.Keys.Min();
            OccupancyMode.Max = occupancyModes.Keys.Max();

            var daylightRegulationOffsets = ActiLumeModeViewModelDefaults.DaylightRegulationOffsets;
            DaylightOffset.Min = daylightRegulationOffsets.Keys.Min();
            DaylightOffset.Max = daylightRegulationOffsets.Keys.Max();

            SubscribeEvents();
        }

        #endregion

        #region Properties

        public Parameter<int> OccupancyMode { get; } = new Parameter<int>(ActiLumeModeParameters.GroupModeValue);
        public Parameter<int> DaylightOffset { get; } = new Parameter<int>(ActiLumeModeParameters.GroupData) { Unit = FeatureGenericStrings.ViewModel_Percentage };
        public Parameter<bool> DaylightOverride { get; } = new Parameter<bool>(ActiLumeModeParameters.DaylightOverride);
        public Parameter<bool> DaylightSwitching { get; } = new Parameter<bool>(ActiLumeModeParameters.DaylightSwitching);
        public Parameter<bool> DaylightRegulation { get; } = new Parameter<bool>(ActiLumeModeParameters.DaylightRegulation);
        public Parameter<bool> ActivateDaylightRegulation { get; } = new Parameter<bool>(ActiLumeModeParameters.ModeBasedLinking);
        /// <summary>
        /// Uses &amp;= rather than returning early, so every child's IsValid is read; an empty
        /// dictionary would count as valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                var valid = true;
                foreach (var param in Parameters.Values)
                {
                    valid &= param.IsValid;
                }
                return valid;
            }
        }

        internal Dictionary<string, Parameter> Parameters { get; } = new Dictionary<string, Parameter>();

        #endregion

        #region Public Methods

        /// <summary>
        /// The cast throws InvalidCastException when other is not a group. Handlers are detached
        /// while the six children are copied so the group does not forward a change for each child,
        /// and a single Value change is raised afterwards instead.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var modeData = (ActiLumeModeGroupData) other;

            UnsubscribeEvents();

            OccupancyMode.Copy(modeData.OccupancyMode);
            DaylightOverride.Copy(modeData.DaylightOverride);
            DaylightOffset.Copy(modeData.DaylightOffset);
            ActivateDaylightRegulation.Copy(modeData.ActivateDaylightRegulation);
            DaylightSwitching.Copy(modeData.DaylightSwitching);
            DaylightRegulation.Copy(modeData.DaylightRegulation);

            SubscribeEvents();

            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        /// <summary>
        /// Children are matched by dictionary key, and all of them are compared even after a
        /// mismatch; any argument that is not a group, including null, yields false.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var result = true;
            if (other is ActiLumeModeGroupData otherParameter)
            {
                foreach (var param in Parameters)
                {
                    result &= param.Value.Equals(otherParameter.Parameters[param.Key]);
                }
                return result;
            }

            return false;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            var result = string.Empty;

            result += $"{OccupancyMode.Name}:{Environment.NewLine}{OccupancyMode.Value}{Environment.NewLine}";
            result += $"{DaylightOffset.Name}:{Environment.NewLine}{DaylightOffset.Value}{Environment.NewLine}";
            result += $"{DaylightOverride.Name}:{Environment.NewLine}{DaylightOverride.Value}{Environment.NewLine}";
            result += $"{DaylightSwitching.Name}:{Environment.NewLine}{DaylightSwitching.Value}{Environment.NewLine}";
            result += $"{DaylightRegulation.Name}:{Environment.NewLine}{DaylightRegulation.Value}{Environment.NewLine}";
            result += $"{ActivateDaylightRegulation.Name}:{Environment.NewLine}{ActivateDaylightRegulation.Value}{Environment.NewLine}";

            return result;
        }

        public override object Clone()
        {
            return new ActiLumeModeGroupData(this);
        }

        /// <summary>
        /// After each child is clipped, the group's status and message are recomputed from the
        /// children's combined status.
        /// </summary>
        public override void Clip()
        {
            foreach (var param in Parameters.Values)
            {
                param.Clip();
            }
            _status =  ViewModelUtility.GetCombinedStatus(Parameters.Values.ToList(), ref _message);
        }

        /// <inheritdoc/>
        public override void Validate()
        {
            foreach (var param in Parameters.Values)
            {
                param.Validate();
            }
            // Same recombination as in Clip, so the group status reflects the children after
            // validation.
            _status = ViewModelUtility.GetCombinedStatus(Parameters.Values.ToList(), ref _message);
        }

        /// <inheritdoc/>
        public override SerializedFeatureItemData Serialize()
        {
            // The group serializes as one item named by its readable name, with its other two
            // fields empty, holding one entry per child in dictionary enumeration order.
            var result = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty);
            foreach (var param in Parameters.Values)
            {
                result.ItemValues.Add(param.Serialize());
            }

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Passes the child's changed property name on unchanged, so listeners on the group can see
        /// which aspect changed.
        /// </summary>
        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void SubscribeEvents()
        {
            foreach (var param in Parameters.Values)
            {
                param.ParameterChanged += OnParameterChanged;
            }
        }

        private void UnsubscribeEvents()
        {
            foreach (var param in Parameters.Values)
            {
                param.ParameterChanged -= OnParameterChanged;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this must run once per instance and every
        /// key must differ; these keys are what Equals uses to pair the children of two groups.
        /// </summary>
        private void SetValidationConditions()
        {
            Parameters.Add(ActiLumeModeParameters.GroupModeValue, OccupancyMode);

            Parameters.Add(ActiLumeModeParameters.GroupData, DaylightOffset);

            Parameters.Add(ActiLumeModeParameters.DaylightOverride, DaylightOverride);

            Parameters.Add(ActiLumeModeParameters.DaylightSwitching, DaylightSwitching);

            Parameters.Add(ActiLumeModeParameters.DaylightRegulation, DaylightRegulation);

            Parameters.Add(ActiLumeModeParameters.ModeBasedLinkingValue, ActivateDaylightRegulation);
        }

        #endregion
    }
}
