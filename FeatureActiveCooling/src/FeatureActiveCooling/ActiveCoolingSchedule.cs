using System;
using System.Collections.Generic;
using System.Linq;

using FeatureGenerics.ViewModel;
using ViewModelUtility = FeatureGenerics.ViewModel.ViewModelUtility;

namespace FeatureActiveCooling
{
    /// <inheritdoc />
    /// <summary>
    /// Class to handle active cooling schedule parameters.
    /// </summary>
    public class ActiveCoolingSchedule : Parameter
    {
        /// <summary>
        /// The fan minimum level.
        /// </summary>
        private readonly Parameter<int> _fanMinLevel;

        /// <summary>
        /// The fan start level.
        /// </summary>
        private readonly Parameter<int> _fanStartLevel;

        /// <summary>
        /// The fan maximum level.
        /// </summary>
        private readonly Parameter<int> _fanMaxLevel;

        /// <summary>
        /// The R fan start temperature.
        /// </summary>
        private readonly Parameter<int> _rFanStartTemperature;

        /// <summary>
        /// The R fan maximum temperature.
        /// </summary>
        private readonly Parameter<int> _rFanMaxTemperature;

        /// <summary>
        /// The _parameters
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveCoolingSchedule"/> class.
        /// </summary>
        public ActiveCoolingSchedule() : base(MessageResources.p22236, string.Empty)
        {
            _fanMinLevel = new Parameter<int>(MessageResources.p21811);
            _fanStartLevel = new Parameter<int>(MessageResources.p21875);
            _fanMaxLevel = new Parameter<int>(MessageResources.p21767);
            _rFanStartTemperature = new Parameter<int>(MessageResources.p21784);
            _rFanMaxTemperature = new Parameter<int>(MessageResources.p21771);
            // Parameters must be added before events are wired, because wiring only walks the
            // dictionary.
            AddParameters();
            WireParameterEvents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveCoolingSchedule"/> class.
        /// </summary>
        /// <param name="schedule">The schedule to copy.</param>
        public ActiveCoolingSchedule(ActiveCoolingSchedule schedule) : base(schedule.Name, string.Empty)
        {
            // Each child is cloned so that this copy shares no parameter objects with the source
            // schedule.
            _fanMinLevel = (Parameter<int>) schedule.FanMinLevel.Clone();
            _fanStartLevel = (Parameter<int>)schedule.FanStartLevel.Clone();
            _fanMaxLevel = (Parameter<int>) schedule.FanMaxLevel.Clone();
            _rFanStartTemperature = (Parameter<int>) schedule.RFanStartTemperature.Clone();
            _rFanMaxTemperature = (Parameter<int>) schedule.RFanMaxTemperature.Clone();
            // This must come after the field assignments, because the dictionary stores the field
            // references as they are at call time.
            AddParameters();
            WireParameterEvents();
            // Status and message are taken from the source as they are, not recomputed from the
            // cloned children.
            _status = schedule.Status;
            _message = schedule.StatusMessage;
        }

        /// <summary>
        /// Gets the FanMinLevel.
        /// </summary>
        public Parameter<int> FanMinLevel => _fanMinLevel;

        /// <summary>
        /// Gets the FanStartLevel.
        /// </summary>
        public Parameter<int> FanStartLevel => _fanStartLevel;

        /// <summary>
        /// Gets the FanMaxLevel.
        /// </summary>
        public Parameter<int> FanMaxLevel => _fanMaxLevel;

        /// <summary>
        /// Gets the RFanStartTemperature.
        /// </summary>
        public Parameter<int> RFanStartTemperature => _rFanStartTemperature;

        /// <summary>
        /// Gets the RFanMaxTemperature.
        /// </summary>
        public Parameter<int> RFanMaxTemperature => _rFanMaxTemperature;

        /// <summary>
        /// Gets a value indicating whether the parameter is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // This starts true, so an empty dictionary counts as valid; &= still reads every
                // child's IsValid.
                var valid = true;
                foreach (var parameter in _parameters.Values)
                {
                    valid &= parameter.IsValid;
                }

                return valid;
            }
        }

        /// <summary>
        /// Gets the parameters dictionary.
        /// </summary>
        internal Dictionary<string, Parameter> Parameters => _parameters;

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var allText = string.Empty;

            // Lines are written in this fixed order, not in dictionary order, so reordering
            // AddParameters does not change this text.
            allText += $"{RFanMaxTemperature.Name}{MessageResources.p21814}{RFanMaxTemperature.Value}{Environment.NewLine}";
            allText += $"{FanMinLevel.Name}{MessageResources.p21814}{FanMinLevel.Value}{Environment.NewLine}";
            allText += $"{FanMaxLevel.Name}{MessageResources.p21814}{FanMaxLevel.Value}{Environment.NewLine}";
            allText += $"{RFanStartTemperature.Name}{MessageResources.p21814}{RFanStartTemperature.Value}{Environment.NewLine}";
            allText += $"{FanStartLevel.Name}{MessageResources.p21814}{FanStartLevel.Value}{Environment.NewLine}";
            return allText;
        }

        /// <summary>
        /// Gets a value indicating whether the specified <see cref="Parameter" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Parameter" /> to compare with the current instance.</param>
        /// <returns>True if the specified <see cref="Parameter" /> is equal to this instance.</returns>
        public override bool Equals(Parameter other)
        {
            // The pattern match returns false for null and for any other Parameter type.
            if (!(other is ActiveCoolingSchedule parameter))
            {
                return false;
            }

            var isEqual = true;
            foreach (var param in _parameters)
            {
                // The indexer throws KeyNotFoundException if the other schedule lacks a key; both
                // sides get the same keys from AddParameters. &= compares every child without
                // stopping early.
                isEqual &= param.Value.Equals(parameter.Parameters[param.Key]);
            }

            return isEqual;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of the current instance.</returns>
        public override object Clone()
        {
            // create a new item and copy over any fields as necessary
            return new ActiveCoolingSchedule(this);
        }

        /// <summary>
        /// Copies the specified <see cref="Parameter" /> to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Parameter" /> to copy.</param>
        public override void Copy(Parameter other)
        {
            // The cast throws InvalidCastException for any other Parameter type; a null argument
            // fails on the first member access below.
            var parameter = (ActiveCoolingSchedule)other;

            // Handlers are detached so the five child copies below do not each raise
            // ParameterChanged; one event is raised at the end instead.
            RemoveParameterEvents();
            _fanMinLevel.Copy(parameter.FanMinLevel);
            _fanStartLevel.Copy(parameter.FanStartLevel);
            _fanMaxLevel.Copy(parameter.FanMaxLevel);
            _rFanStartTemperature.Copy(parameter.RFanStartTemperature);
            _rFanMaxTemperature.Copy(parameter.RFanMaxTemperature);
            // Re-wiring pairs with the removal above; skipping either would leave handlers missing
            // or subscribed twice.
            WireParameterEvents();

            // A single Value notification covers all five copied values.
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        /// <summary>
        /// Clips the value of the parameter.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            // Status is combined after clipping, so it reflects the clipped values; _message is
            // updated through ref.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Validates the value of this instance.
        /// </summary>
        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }
            // Status is combined after every child has validated, so one failing child sets the
            // combined status.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized object for this instance.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            var serializedFeatureItem = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);

            // Item values follow the enumeration order of _parameters, not the order used by
            // ToString.
            foreach (var parameter in _parameters.Values)
            {
                serializedFeatureItem.ItemValues.Add(parameter.Serialize());
            }

            return serializedFeatureItem;
        }

        /// <summary>
        /// Adds the parameters.
        /// </summary>
        private void AddParameters()
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so the five resource
            // keys must differ and this must run only once per instance.
            _parameters.Add(MessageResources.p21811, _fanMinLevel);
            _parameters.Add(MessageResources.p21875, _fanStartLevel);
            _parameters.Add(MessageResources.p21767, _fanMaxLevel);
            _parameters.Add(MessageResources.p21784, _rFanStartTemperature);
            _parameters.Add(MessageResources.p21771, _rFanMaxTemperature);
        }


        /// <summary>
        /// Wires the parameter events.
        /// </summary>
        private void WireParameterEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                // Each += adds another subscription, so calling this twice without
                // RemoveParameterEvents raises the event twice per change.
                parameter.ParameterChanged += ParameterChanged;
            }
        }

        /// <summary>
        /// Removes the parameter events.
        /// </summary>
        private void RemoveParameterEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }
        }

        /// <summary>
        /// Called when [parameter changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="ParameterChangedEventArgs"/> instance containing the event data.</param>
        private void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // The child's changed property name is forwarded unchanged, so listeners cannot tell
            // which child raised it.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }
    }
}
