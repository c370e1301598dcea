using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureFenraraIndoor.Outdoor
{
    /// <summary>
    /// Schedule Parameter for the schedules on the FENRARA feature.
    /// </summary>
    public class FENRARAOutdoorSchedule : Parameter
    {
        /// <summary>
        /// Keyed by the FENRARAOutdoorParameters names and holding the same three instances as the
        /// fields below, so iterating this map reaches every child.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _tempStartDim;
        private readonly Parameter<int> _tempStopDim;
        private readonly Parameter<int> _dimLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="FENRARAOutdoorSchedule" /> class.
        /// </summary>
        public FENRARAOutdoorSchedule() : base(Strings.LocalizedText24, string.Empty)
        {
            _tempStartDim = new Parameter<int>(FENRARAOutdoorParameters.TempStartDim);
            _tempStopDim = new Parameter<int>(FENRARAOutdoorParameters.TempStopDim);
            _dimLevel = new Parameter<int>(FENRARAOutdoorParameters.DimLevel);

            AddParameters();
            RegisterParameterChanged();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FENRARAOutdoorSchedule"/> class.
        /// </summary>
        /// <param name="schedule">The schedule all the parameters are copied from.</param>
        public FENRARAOutdoorSchedule(FENRARAOutdoorSchedule schedule) : base(schedule.Name, string.Empty)
        {
            // The map is still empty at this point, so this unregisters nothing; subscriptions are
            // only made after AddParameters.
            UnRegisterParameterChanged();

            // Each child is cloned so that edits to the copy never reach the source schedule's
            // parameters.
            _tempStartDim = (Parameter<int>)schedule.TempStartDim.Clone();

            _tempStopDim = (Parameter<int>)schedule.TempStopDim.Clone();

            //Dim Level
            _dimLevel = (Parameter<int>)schedule.DimLevel.Clone();

            // Must follow the clones: the map stores the field references, and Dictionary.Add
            // throws on a duplicate key, so it may run only once per instance.
            AddParameters();
            // Children's change events are forwarded through OnParameterChanged so listeners on
            // the schedule see edits to any child.
            RegisterParameterChanged();
        }

        /// <summary>
        /// Gets the temperature at which dimming starts.
        /// </summary>
        /// <value>
        /// The temperature at which dimming starts.
        /// </value>
        public Parameter<int> TempStartDim
        {
            get { return _tempStartDim; }
        }

        /// <summary>
        /// Gets the temperature at which dimming stops.
        /// </summary>
        /// <value>
        /// The temperature at which dimming stops.
        /// </value>
        public Parameter<int> TempStopDim
        {
            get { return _tempStopDim; }
        }

        /// <summary>
        /// Gets the dim level.
        /// </summary>
        /// <value>
        /// The dim level in percent.
        /// </value>
        public Parameter<int> DimLevel
        {
            get { return _dimLevel; }
        }

        /// <summary>
        /// Gets a value indicating whether this schedule is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this schedule is valid; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValid
        {
            get
            {
                // Starts true and ANDs in every child, so one invalid child makes the schedule
                // invalid and an empty map counts as valid.
                var isValid = true;
                foreach (var parameter in _parameters.Values)
                { 
                    isValid &= parameter.IsValid;   
                }
                return isValid;
            }
        }

        /// <summary>
        /// Gets the collection of parameters.
        /// </summary>
        /// <value>
        /// The collection of parameters.
        /// </value>
        internal Dictionary<string, Parameter> ParameterMap
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(Parameter other)
        {
            // Any other type, or null, compares unequal without throwing.
            var compare = other as FENRARAOutdoorSchedule;

            if (compare == null)
            {
                return false;
            }

            bool isEqual = true;

            // Looks up each key of this map in the other schedule's map; both are filled by
            // AddParameters with the same keys.
            foreach (var parameter in _parameters)
            {
                isEqual &= parameter.Value.Equals(compare.ParameterMap[parameter.Key]);
            }

            return isEqual;
        }

        /// <summary>
        /// Copies the values.
        /// </summary>
        /// <param name="schedule">The schedule.</param>
        public void CopyValues(FENRARAOutdoorSchedule schedule)
        {
            // Detached so the three assignments do not raise three separate change events.
            UnRegisterParameterChanged();

            _dimLevel.Value = schedule.DimLevel.Value;
            _tempStartDim.Value = schedule.TempStartDim.Value;
            _tempStopDim.Value = schedule.TempStopDim.Value;

            RegisterParameterChanged();
            // A single Value change is raised once all three values are in place.
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var fullString = string.Empty;
            if(DimLevel != null)
            {
                // Output order is dim level, stop temperature, then start temperature, one "Name:
                // Value" line each, e.g. "Name: 40" followed by a newline.
                fullString += string.Format("{0}: {1}{2}", DimLevel.Name, DimLevel.Value, Environment.NewLine);
            }

            if (TempStopDim != null)
            {
                fullString += string.Format("{0}: {1}{2}", TempStopDim.Name, TempStopDim.Value, Environment.NewLine);
            }
            
            if (TempStartDim != null)
            {
                fullString += string.Format("{0}: {1}{2}", TempStartDim.Name, TempStartDim.Value, Environment.NewLine);
            }
            
            return fullString;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            return new FENRARAOutdoorSchedule(this);
        }

        /// <summary>
        /// Copies the values from the provided parameter.
        /// </summary>
        /// <param name="other">The schedule parameter that we want to copy the values from.</param>
        public override void Copy(Parameter other)
        {
            // The direct cast throws InvalidCastException when other is not an FENRARAOutdoorSchedule.
            var schedule = (FENRARAOutdoorSchedule) other;

            Status = schedule.Status;
            StatusMessage = schedule.StatusMessage;

            // Unlike CopyValues, no change event is raised after re-registering.
            this.UnRegisterParameterChanged();

            this._dimLevel.Copy(schedule.DimLevel);
            this._tempStartDim.Copy(schedule.TempStartDim);
            this._tempStopDim.Copy(schedule.TempStopDim);

            this.RegisterParameterChanged();
        }

        /// <summary>
        /// Clip the value of the parameter.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            
            // After each child is clipped, the schedule's own status and message are recomputed
            // from the children's combined state.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Validates the range, value type etc. of the parameter.
        /// </summary>
        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // Same combining as in Clip, so the schedule status reflects the latest child
            // validation.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The SerializedParameter instance.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            // Each child is serialized as one item value, in the map's enumeration order.
            var serializedParameter = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);
            foreach (var parameter in _parameters.Values)
            {
                serializedParameter.ItemValues.Add(parameter.Serialize());
            }
            return serializedParameter;
        }

        private void RegisterParameterChanged()
        {
            foreach (var parameter in _parameters.Values)
            {
                // Pairs with UnRegisterParameterChanged; calling this twice without unregistering
                // would attach the handler twice and double every forwarded event.
                parameter.ParameterChanged += OnParameterChanged;
            }
        }

        private void UnRegisterParameterChanged()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= OnParameterChanged;
            }
        }
        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Passes along the name of the child property that changed rather than a generic value
            // change.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        /// <summary>
        /// Keys come from localized strings, so the two dictionaries being compared must be built
        /// with the same culture.
        /// </summary>
        private void AddParameters()
        {
            // Also determines the order used by Serialize and the loops over the map.
            _parameters.Add(FENRARAOutdoorParameters.DimLevel, _dimLevel);
            _parameters.Add(FENRARAOutdoorParameters.TempStartDim, _tempStartDim);
            _parameters.Add(FENRARAOutdoorParameters.TempStopDim, _tempStopDim);
        }
    }
}
