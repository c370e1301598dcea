/*
 * Groups four integer settings (stop and start voltage, stop and start level) into one composite
 * parameter that validates, clips, compares, copies and serializes them as a unit. Each child is
 * kept in its own field and is also registered in a keyed dictionary, which the group-wide
 * operations iterate over. Change events from any child are re-raised as the group's own
 * ParameterChanged. During a bulk Copy the subscriptions are suspended and a single event is
 * raised at the end.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureAmpDim
{
    public class AmpDimValuesParameter : Parameter
    {
        #region XML tokens
        /// <summary>
        /// The keys serve both as child parameter names and as dictionary keys, so Equals can match
        /// children across two instances by key.
        /// </summary>
        private static class ParameterKeys
        {
            public static string GroupKey => "amp- & dim-values";
            public static string StopVoltageKey => "StopVoltage";
            public static string StopLevelKey => "StopLevel";
            public static string StartVoltageKey => "StartVoltage";
            public static string StartLevelKey => "StartLevel";
        }
        #endregion

        #region Parameters (internal)
        /// <summary>
        /// Filled only by SetupAmpDimParameters; IsValid, Equals, Clip, Validate, Serialize and the
        /// event subscriptions all work through this table rather than through the four fields.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _stopVoltage;
        private readonly Parameter<int> _stopLevel;
        private readonly Parameter<int> _startVoltage;
        private readonly Parameter<int> _startLevel;
        #endregion

        public AmpDimValuesParameter() : base(ParameterKeys.GroupKey)
        {
            _stopVoltage = new Parameter<int>(ParameterKeys.StopVoltageKey);
            _stopLevel = new Parameter<int>(ParameterKeys.StopLevelKey);
            _startVoltage = new Parameter<int>(ParameterKeys.StartVoltageKey);
            _startLevel = new Parameter<int>(ParameterKeys.StartLevelKey);
            // Must follow the four assignments above, since it registers the field values. Ranges
            // and defaults are then set from ParameterTable entries before subscribing, so any
            // change events raised by those initial assignments are not forwarded to the group.
            SetupAmpDimParameters();
            _stopVoltage.Min = global::ParameterTable.Get(18);
            _stopVoltage.Max = global::ParameterTable.Get(11);
            _stopVoltage.Value = global::ParameterTable.Get(28);
            _stopLevel.Min = global::ParameterTable.Get(25);
            _stopLevel.Max = global::ParameterTable.Get(6);
            _stopLevel.Value = global::ParameterTable.Get(29);
            _startVoltage.Min = global::ParameterTable.Get(16);
            _startVoltage.Max = global::ParameterTable.Get(17);
            _startVoltage.Value = global::ParameterTable.Get(11);
            _startLevel.Min = global::ParameterTable.Get(7);
            _startLevel.Max = global::ParameterTable.Get(6);
            _startLevel.Value = global::ParameterTable.Get(6);
            SubscribeParameterChanged();
        }

        /// <summary>
        /// Deep copy: each child is cloned, then registered and subscribed on this instance, so the
        /// copy's children and event wiring are independent of the source.
        /// </summary>
        public AmpDimValuesParameter(AmpDimValuesParameter values) : base(values.Name)
        {
            _startVoltage = (Parameter<int>)values.StartVoltage.Clone();
            _stopVoltage = (Parameter<int>)values.StopVoltage.Clone();
            _stopLevel = (Parameter<int>)values.StopLevel.Clone();
            _startLevel = (Parameter<int>)values.StartLevel.Clone();
            SetupAmpDimParameters();
            SubscribeParameterChanged();
        }

        #region Properties (public)
        public Parameter<int> StopVoltage => _stopVoltage;

        public Parameter<int> StopLevel => _stopLevel;

        public Parameter<int> StartVoltage => _startVoltage;

        public Parameter<int> StartLevel => _startLevel;

        public override bool IsValid
        {
            get
            {
                // Uses &= rather than an early return, so every child's IsValid is read; the
                // result is true only if all four are valid.
                bool result = true;
                foreach (Parameter parameter in _parameters.Values)
                {
                    result &= parameter.IsValid;
                }

                return result;
            }
        }
        #endregion

        #region Properties (internal)
        internal Dictionary<string, Parameter> ParameterTable => _parameters;
        #endregion

        public override string ToString()
        {
            // Builds four lines of "Name: Value"; for example, a stop voltage of 12 yields
            // "StopVoltage: 12" followed by a newline.
            string returnString = string.Empty;
            returnString += $"{_stopVoltage.Name}: {_stopVoltage.Value}{System.Environment.NewLine}";
            returnString += $"{_stopLevel.Name}: {_stopLevel.Value}{System.Environment.NewLine}";
            returnString += $"{_startVoltage.Name}: {_startVoltage.Value}{System.Environment.NewLine}";
            returnString += $"{_startLevel.Name}: {_startLevel.Value}{System.Environment.NewLine}";
            return returnString;
        }

        public override void Copy(Parameter other)
        {
            // Throws InvalidCastException when other is a different Parameter type.
            var values = (AmpDimValuesParameter)other;
            // Detaching first keeps the four child Copy calls from each raising a group event; a
            // single Parameters notification is raised after resubscribing.
            UnsubscribeParameterChanged();
            Status = values.Status;
            StatusMessage = values.StatusMessage;
            _startVoltage.Copy(values.StartVoltage);
            _startLevel.Copy(values.StartLevel);
            _stopLevel.Copy(values.StopLevel);
            _stopVoltage.Copy(values.StopVoltage);
            SubscribeParameterChanged();
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Parameters);
        }

        public override object Clone()
        {
            return new AmpDimValuesParameter(this);
        }

        public override bool Equals(Parameter other)
        {
            // Null or any other type compares unequal.
            if (!(other is AmpDimValuesParameter values)) return false;

            bool result = true;
            foreach (KeyValuePair<string, Parameter> entry in _parameters)
            {
                // Both tables are built by SetupAmpDimParameters with the same keys, so this
                // lookup finds the matching child; all four pairs are compared with no
                // short-circuit.
                result &= entry.Value.Equals(values.ParameterTable[entry.Key]);
            }

            return result;
        }

        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Status and message are recomputed from the children after clipping, so the group
            // reflects their post-clip state; _message is filled through the ref argument.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // Combines the children's fresh validation results into the group's status and
            // message.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The group entry carries only ReadableName plus two empty strings; the children's
            // serialized forms go into ItemValues, one per dictionary entry.
            var values = new SerializedFeatureItemData(ReadableName, "", "");
            foreach (Parameter parameter in _parameters.Values)
            {
                values.ItemValues.Add(parameter.Serialize());
            }

            return values;
        }

        #region Private methods
        /// <summary>
        /// Adds all given parameters to the <see cref="_parameters"/>.
        /// </summary>
        private void SetupAmpDimParameters()
        {
            // Dictionary.Add throws on a duplicate key, so this must run only once per instance,
            // which each constructor does.
            _parameters.Add(ParameterKeys.StopVoltageKey, _stopVoltage);
            _parameters.Add(ParameterKeys.StartVoltageKey, _startVoltage);
            _parameters.Add(ParameterKeys.StopLevelKey, _stopLevel);
            _parameters.Add(ParameterKeys.StartLevelKey, _startLevel);
        }
        #endregion

        /// <summary>
        /// Subscribe parameters changed to all parameters.
        /// </summary>
        private void SubscribeParameterChanged()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                // Every child shares the same handler, so subscribing twice would forward each
                // change twice; Copy pairs this with UnsubscribeParameterChanged.
                parameter.ParameterChanged += ParameterChanged;
            }
        }

        /// <summary>
        /// Unsubscribe parameters changed from all parameters.
        /// </summary>
        private void UnsubscribeParameterChanged()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }
        }

        /// <summary>
        /// Invoke parameters changed in <see cref="FeatureAmpDim"/> based on the given parameter with property name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs">They give us the property name that was changed.</param>
        private void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Passes the child's changed-property name through unchanged, so listeners on the
            // group see the same property name the child reported.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }
    }
}
