/*
 * Groups six settings of one ActiLume mode group (occupancy mode, a daylight offset in lux and
 * four daylight switches) into a single composite Parameter. The children are held both in named
 * fields and in a dictionary keyed by their StringsViewModel names. Validation, clipping,
 * equality, serialization and event wiring all loop over that dictionary. Each child's
 * ParameterChanged is re-raised as this group's own change, so the dictionary must be filled
 * before events are subscribed. Copy detaches the handlers while copying, so listeners see one
 * Value change instead of one per child.
 */
namespace FeaturesHandler.ViewModel
{
    using FeatureGenerics.ViewModel;
    using FeaturesHandler.ViewModelDefaults;
    using System.Collections.Generic;
    using System.Linq;
    using System;

    public class ActiLumeModeGroupData : Parameter
    {
        /// <summary>
        /// Holds the same objects as the fields below, so anything done to a field's parameter is
        /// also seen by every loop over this dictionary.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        private readonly Parameter<int> _occupancyMode = new Parameter<int>(StringsViewModel.OccupancyMode);
        private readonly Parameter<int> _daylightOffset = new Parameter<int>(StringsViewModel.DaylightOffset) { Unit = StringsViewModel.Lux };
        private readonly Parameter<bool> _daylightOverride = new Parameter<bool>(StringsViewModel.EnableDaylightOverride);
        private readonly Parameter<bool> _daylightSwitching = new Parameter<bool>(StringsViewModel.DaylightSwitching);
        private readonly Parameter<bool> _daylightRegulation = new Parameter<bool>(StringsViewModel.DaylightRegulation);
        private readonly Parameter<bool> _activateDaylightRegulation = new Parameter<bool>(StringsViewModel.ActivateDaylightRegulation);


        public ActiLumeModeGroupData(string valueName, string readableValueName = "")
            : base(valueName, readableValueName)
        {
            // Bounds are the smallest and largest key of the default table; for example, keys 0, 1
            // and 2 give Min 0 and Max 2. Keys.Min() throws InvalidOperationException if the table
            // is empty.
            _occupancyMode.Min = ActiLumeModeViewModelDefaults.OccupancyModes.Keys.Min();
            _occupancyMode.Max = ActiLumeModeViewModelDefaults.OccupancyModes.Keys.Max();

            _daylightOffset.Min = ActiLumeModeViewModelDefaults.DaylightRegulationOffsets.Keys.Min();
            _daylightOffset.Max = ActiLumeModeViewModelDefaults.DaylightRegulationOffsets.Keys.Max();

            // Must run before SubscribeEvents, which reaches the children only through the
            // dictionary; in the reverse order no child would be wired.
            InitializeParameterDictionary();

            SubscribeEvents();
        }

        /// <summary>
        /// The field initializers still run, but each field is then replaced by whatever the source
        /// child's Clone returns, and the handlers subscribed below attach to those replacements.
        /// </summary>
        public ActiLumeModeGroupData(ActiLumeModeGroupData data)
            : base(data.Name, data.ReadableName)
        {
            _occupancyMode = (Parameter<int>)data.OccupancyMode.Clone();
            _daylightOffset = (Parameter<int>)data.DaylightOffset.Clone();
            _daylightOverride = (Parameter<bool>)data.DaylightOverride.Clone();
            _daylightSwitching = (Parameter<bool>)data.DaylightSwitching.Clone();
            _daylightRegulation = (Parameter<bool>)data.DaylightRegulation.Clone();
            _activateDaylightRegulation = (Parameter<bool>)data.ActivateDaylightRegulation.Clone();

            InitializeParameterDictionary();

            SubscribeEvents();
        }

        #region PublicProperties

        public Parameter<int> OccupancyMode
        {
            get { return _occupancyMode; }
        }

        public Parameter<int> DaylightOffset
        {
            get { return _daylightOffset; }
        }

        public Parameter<bool> DaylightOverride
        {
            get { return _daylightOverride; }
        }

        public Parameter<bool> DaylightSwitching
        {
            get { return _daylightSwitching; }
        }

        public Parameter<bool> DaylightRegulation
        {
            get { return _daylightRegulation; }
        }

        public Parameter<bool> ActivateDaylightRegulation
        {
            get { return _activateDaylightRegulation; }
        }

        /// <summary>
        /// Uses &amp;= rather than a short-circuit, so every child's IsValid is read; any single
        /// false child, such as true, false, true, makes the whole result false.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool isValid = true;
                foreach (Parameter parameter in _parameters.Values)
                {
                    isValid &= parameter.IsValid;
                }
                return isValid;
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; Equals reads another instance's children
        /// through it by key.
        /// </summary>
        internal Dictionary<string, Parameter> TestParameters
        {
            get { return _parameters; }
        }
        #endregion

        public override void Copy(Parameter other)
        {
            // Throws InvalidCastException if other is not an ActiLumeModeGroupData.
            ActiLumeModeGroupData o = (ActiLumeModeGroupData)other;
            // Handlers are detached first so that each child's Copy is not forwarded as a separate
            // group change; the single Value notification at the end stands in for them.
            UnsubscribeEvents();

            OccupancyMode.Copy(o.OccupancyMode);

            DaylightOffset.Copy(o.DaylightOffset);

            DaylightOverride.Copy(o.DaylightOverride);

            DaylightSwitching.Copy(o.DaylightSwitching);

            ActivateDaylightRegulation.Copy(o.ActivateDaylightRegulation);

            DaylightRegulation.Copy(o.DaylightRegulation);

            // Re-attached before notifying, so later edits to the children propagate again.
            SubscribeEvents();

            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        public override bool Equals(Parameter other)
        {
            // A null argument or a different Parameter type gives false rather than an exception.
            ActiLumeModeGroupData data = other as ActiLumeModeGroupData;

            if (data == null)
            {
                return false;
            }

            bool isEqual = true;
            // Both dictionaries were filled by InitializeParameterDictionary with the same keys,
            // so the indexer lookup on the other instance finds every key.
            foreach (KeyValuePair<string, Parameter> parameterTuple in _parameters)
            {
                isEqual &= parameterTuple.Value.Equals(data.TestParameters[parameterTuple.Key]);
            }

            return isEqual;
        }

        /// <summary>
        /// Builds one "Name : Value" line per child, each ending in Environment.NewLine, in fixed
        /// field order rather than dictionary order.
        /// </summary>
        public override string ToString()
        {
            string aString = String.Empty;
            aString = aString + String.Format(OccupancyMode.Name + " : " + OccupancyMode.Value + Environment.NewLine, new object[] { });
            aString = aString + String.Format(DaylightOffset.Name + " : " + DaylightOffset.Value + Environment.NewLine, new object[] { });
            aString = aString + String.Format(DaylightOverride.Name + " : " + DaylightOverride.Value + Environment.NewLine, new object[] { });
            aString = aString + String.Format(DaylightSwitching.Name + " : " + DaylightSwitching.Value + Environment.NewLine, new object[] { });
            aString = aString + String.Format(DaylightRegulation.Name + " : " + DaylightRegulation.Value + Environment.NewLine, new object[] { });
            aString = aString + String.Format(ActivateDaylightRegulation.Name + " : " + ActivateDaylightRegulation.Value + Environment.NewLine, new object[] { });
            return aString;
        }

        public override object Clone()
        {
            return new ActiLumeModeGroupData(this);
        }

        /// <summary>
        /// Clips each child into its range, then recomputes this group's _status and _message from
        /// all children through ViewModelUtility.GetCombinedStatus.
        /// </summary>
        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Same shape as Clip, but it only validates the children before combining their status.
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The group item is named by ReadableName with two empty strings, and each child adds
            // one serialized entry in dictionary enumeration order.
            SerializedFeatureItemData featureItemData = new SerializedFeatureItemData(ReadableName, "", "");

            foreach (Parameter parameter in _parameters.Values)
            {
                featureItemData.ItemValues.Add(parameter.Serialize());
            }

            return featureItemData;
        }

        /// <summary>
        /// Forwards the child's changed property name unchanged, so listeners of the group cannot
        /// tell which child fired.
        /// </summary>
        void ParameterChild_ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void SubscribeEvents()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged += ParameterChild_ParameterChanged;
            }
        }

        private void UnsubscribeEvents()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChild_ParameterChanged;
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two of these StringsViewModel keys were equal
        /// or if this method ran twice on the same instance.
        /// </summary>
        private void InitializeParameterDictionary()
        {
            _parameters.Add(StringsViewModel.OccupancyMode, _occupancyMode); //0
            _parameters.Add(StringsViewModel.DaylightOffset, _daylightOffset); //1
            _parameters.Add(StringsViewModel.EnableDaylightOverride, _daylightOverride); //2
            _parameters.Add(StringsViewModel.DaylightSwitching, _daylightSwitching); //3
            _parameters.Add(StringsViewModel.DaylightRegulation, _daylightRegulation); //4
            _parameters.Add(StringsViewModel.ActivateDaylightRegulation, _activateDaylightRegulation); //5
        }
    }
}
