using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// This class contains data that represents parameters that can be grouped.
    /// </summary>
    public partial class ActiLumeWiredModeGroupData : Parameter
    {
        /// <summary>
        /// Dictionary which keeps the parameter and their names.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        /// <summary>
        /// Occupancy/Vacancy parameter.
        /// </summary>
        private readonly Parameter<int> _occupancyMode = new Parameter<int>(ParameterResources.OccupancyMode);

        /// <summary>
        /// Daylight Override Parameter.
        /// </summary>
        private readonly Parameter<bool> _daylightOverride = new Parameter<bool>(ParameterResources.DaylightOverride);

        /// <summary>
        /// Daylight Switching Parameter.
        /// </summary>
        private readonly Parameter<bool> _daylightSwitching = new Parameter<bool>(ParameterResources.DaylightSwitching);

        /// <summary>
        /// Daylight Regulation Parameter.
        /// </summary>
        private readonly Parameter<bool> _daylightRegulation = new Parameter<bool>(ParameterResources.DaylightRegulation);

        /// <summary>
        /// Parameter that represents daylight regulation offset.
        /// </summary>
        private readonly Parameter<int> _daylightOffset = new Parameter<int>(ParameterResources.DaylightRegulationOffset);

        /// <summary>
        /// Switch-on level parameter.
        /// </summary>
        private readonly Parameter<int> _switchOnLevel = new Parameter<int>(ParameterResources.SwitchOnLevel);

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeWiredModeGroupData"/> class.
        /// </summary>
        /// <param name="name">Name for the instance.</param>
        /// <param name="readableName">Readable name for the instance.</param>
        public ActiLumeWiredModeGroupData(string name, string readableName = "") : base(name, readableName)
        {
            // Registers the six children in _parameters first, because attaching events and every
            // group-wide pass below walk this dictionary; a child left out of it is never
            // validated, clipped, compared, serialized or observed.
            SetDependencies();

            // Occupancy modes are keyed by their stored value, so the allowed range spans the
            // smallest to largest key; Min() and Max() throw if the dictionary is empty.
            Dictionary<int, string> occupancyModes = ViewModelDefaults.ActiLumeWiredModeViewModelDefaults.OccupancyModes;

            _occupancyMode.Min = occupancyModes.Keys.Min();
            _occupancyMode.Max = occupancyModes.Keys.Max();

            // Like occupancy, the offset range is taken from the lowest and highest defined key,
            // so adding an entry to this dictionary widens the range without touching this class.
            Dictionary<int, string> daylightRegulationOffsets = ViewModelDefaults.ActiLumeWiredModeViewModelDefaults.DaylightRegulationOffsets;

            _daylightOffset.Min = daylightRegulationOffsets.Keys.Min();
            _daylightOffset.Max = daylightRegulationOffsets.Keys.Max();

            _switchOnLevel.Min = ViewModelDefaults.ActiLumeWiredModeViewModelDefaults.MinSwitchOnLevel;
            _switchOnLevel.Max = ViewModelDefaults.ActiLumeWiredModeViewModelDefaults.MaxSwitchOnLevel;

            // Subscribes only after the limits are set, so setting Min and Max in the constructor
            // raises nothing through this group.
            AttachChildEvents();
        }

        /// <summary>
        /// Gets Occupancy/Vacancy date parameter.
        /// </summary>
        public Parameter<int> OccupancyMode
        {
            get { return _occupancyMode; }
        }

        /// <summary>
        /// Gets Daylight Override data parameter.
        /// </summary>
        public Parameter<bool> DaylightOverride
        {
            get { return _daylightOverride; }
        }

        /// <summary>
        /// Gets Daylight Switching data parameter.
        /// </summary>
        public Parameter<bool> DaylightSwitching
        {
            get { return _daylightSwitching; }
        }

        /// <summary>
        /// Gets Daylight Regulation data parameter.
        /// </summary>
        public Parameter<bool> DaylightRegulation
        {
            get { return _daylightRegulation; }
        }

        /// <summary>
        /// Gets Daylight Offset data parameter.
        /// </summary>
        public Parameter<int> DaylightOffset 
        {
            get { return _daylightOffset; }
        }

        /// <summary>
        /// Gets switch on level data parameter.
        /// </summary>
        public Parameter<int> SwitchOnLevel
        {
            get { return _switchOnLevel; }
        }

        /// <summary>
        /// Gets the value indicating whether the parameter is valid.
        /// </summary>
        public override bool IsValid 
        {
            get
            {
                // Every child is checked rather than stopping at the first failure, so the group
                // is valid only when all six are; an empty dictionary would count as valid.
                bool isValid = true;
                foreach (Parameter parameter in _parameters.Values)
                {
                    isValid &= parameter.IsValid; // Is each parameter in the Group valid?
                }
                return isValid;
            }
        }

        /// <summary>
        /// Gets the parameter dictionary.
        /// </summary>
        internal Dictionary<string, Parameter> ParameterDictionary
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Copy parameters from an existing instance of <see cref="ActiLumeWiredModeGroupData"/>.
        /// </summary>
        /// <param name="other"><see cref="ActiLumeWiredModeGroupData"/> object from which the values will be copied.</param>
        public override void Copy(Parameter other)
        {
            // The direct cast throws InvalidCastException for any other parameter type, unlike
            // Equals, which returns false for one.
            ActiLumeWiredModeGroupData parameter = (ActiLumeWiredModeGroupData)other;

            // Child events are detached while the six values are copied so the copy raises a
            // single change notification for the whole group instead of one per child.
            UnsubscribeChildEvents();
            _occupancyMode.Copy(parameter.OccupancyMode);
            _daylightOverride.Copy(parameter.DaylightOverride);
            _daylightSwitching.Copy(parameter.DaylightSwitching);
            _daylightRegulation.Copy(parameter.DaylightRegulation);
            _daylightOffset.Copy(parameter.DaylightOffset);
            _switchOnLevel.Copy(parameter.SwitchOnLevel);
            AttachChildEvents();
            InvokeParameterChanged(BindablePropertyName);
        }

        /// <summary>
        /// Checks if the object has the passed value.
        /// </summary>
        /// <param name="other">The value to check against.</param>
        /// <returns>True if the object has the passed value else false.</returns>
        public override bool Equals(Parameter other)
        {
            // Checks the type first; toCompare.ParameterDictionary is then looked up by this
            // instance's keys, which always exist because both instances register the same six
            // names.
            ActiLumeWiredModeGroupData toCompare = other as ActiLumeWiredModeGroupData;
            if (toCompare == null)
            {
                return false;
            }

            bool result = true;

            // Every pair is compared, so the result is true only when all six children match.
            foreach (KeyValuePair<string, Parameter> keyValuePair in _parameters)
            {
                result &= keyValuePair.Value.Equals(toCompare.ParameterDictionary[keyValuePair.Key]);
            }

            return result;
        }

        /// <summary>
        /// Returns a string that represents the current object
        /// </summary>
        /// <returns>Returns a string that represents the current object</returns>
        public override string ToString()
        {
            string s = string.Empty;

            // The text is built by concatenation before it reaches string.Format, so a name or
            // value containing braces is read as a format item and can throw FormatException.
            s += string.Format(OccupancyMode.Name + "\t" + OccupancyMode.Value + Environment.NewLine);
            s += string.Format(DaylightOverride.Name + "\t" + DaylightOverride.Value + Environment.NewLine);
            s += string.Format(DaylightSwitching.Name + "\t" + DaylightSwitching.Value + Environment.NewLine);
            s += string.Format(DaylightRegulation.Name + "\t" + DaylightRegulation.Value + Environment.NewLine);
            s += string.Format(DaylightOffset.Name + "\t" + DaylightOffset.Value + Environment.NewLine);
            s += string.Format(SwitchOnLevel.Name + "\t" + SwitchOnLevel.Value + Environment.NewLine);

            return s;
        }

        /// <summary>
        /// When overridden in a derived class, creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Relies on the copy constructor in the other part of this partial class.
            return new ActiLumeWiredModeGroupData(this);
        }

        /// <summary>
        /// Clip the parameter.
        /// </summary>
        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Runs after every child has clipped, so the combined status and message reflect the
            // clipped values.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Validates the parameter.
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // Combines status only once every child has validated, so the group status cannot lag
            // behind a child's.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serializes the data into an instance of <see cref="SerializedFeatureItemData"/>.
        /// </summary>
        /// <returns>Serialized the parameter.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            SerializedFeatureItemData serializedData = new SerializedFeatureItemData(this.ReadableName);
            // Serialized items follow the dictionary's enumeration order; for a dictionary that
            // only ever receives Add, that is the insertion order in SetDependencies.
            foreach (Parameter parameter in _parameters.Values)
            {
                serializedData.ItemValues.Add(parameter.Serialize());
            }

            return serializedData;
        }

        /// <summary>
        /// Sets the instances for the dependency/property resolver.
        /// </summary>
        private void SetDependencies()
        {
            // Dictionary.Add throws on a duplicate key, so each resource name must be distinct;
            // the same names are the keys Equals uses to match children.
            _parameters.Add(ParameterResources.OccupancyMode, _occupancyMode);
            _parameters.Add(ParameterResources.DaylightRegulationOffset, _daylightOffset);
            _parameters.Add(ParameterResources.DaylightOverride, _daylightOverride);
            _parameters.Add(ParameterResources.DaylightSwitching, _daylightSwitching);
            _parameters.Add(ParameterResources.DaylightRegulation, _daylightRegulation);
            _parameters.Add(ParameterResources.SwitchOnLevel, _switchOnLevel);
        }

        /// <summary>
        /// Event handler for the parameter changed event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">Event data for when parameter has been changed.</param>
        private void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Forwards the child's property name unchanged, so listeners on the group see which
            // child changed.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        /// <summary>
        /// Initialize dependency/property resolver.
        /// </summary>
        private void AttachChildEvents()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                // Adding the handler again without removing it first makes each change fire twice,
                // so every attach must follow an unsubscribe or the first construction.
                parameter.ParameterChanged += ParameterChanged;
            }
        }

        /// <summary>
        /// Remove dependency/property resolver.
        /// </summary>
        private void UnsubscribeChildEvents()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }
        }
    }
}
