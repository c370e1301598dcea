using System;
using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    ///     Container class for ActiLume Wireless Mode data
    /// </summary>
    public partial class ActiLumeWirelessModeGroupData : Parameter
    {
        /// <summary>
        ///     Dictionary of parameters contained by this group
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters;

        /// <summary>
        ///     Occupancy mode parameter
        /// </summary>
        private readonly Parameter<int> _occupancyMode;

        /// <summary>
        ///     Constructor
        /// </summary>
        public ActiLumeWirelessModeGroupData() : base(ActiLumeStringsGeneral.ModeGroupName, string.Empty)
        {
            // General
            Dictionary<int,string> occupancyModes;

            // Create
            _parameters = new Dictionary<string, Parameter>();
            // The name given here is also the dictionary key in PrepareViews, so Equals can look
            // up the same parameter on another group by it.
            _occupancyMode = new Parameter<int>(ActiLumeStringsGeneral.OccupancyModeName);

            // Prepare views
            PrepareViews();

            // Set the settings on the Parameters
            occupancyModes = ActiLumeWirelessModeViewModelDefaults.OccupancyModes;
            // Value starts at the lowest defined mode so a new group is inside its own range; Min
            // and Max come from the same key set, so keys 0 to 2 give a range of 0..2.
            _occupancyMode.Value = occupancyModes.Keys.Min();
            _occupancyMode.Min = occupancyModes.Keys.Min();
            _occupancyMode.Max = occupancyModes.Keys.Max();

            // Register to change events
            RegisterToParameterChanged();
        }

        /// <summary>
        ///     Property OccupancyMode
        /// </summary>
        public Parameter<int> OccupancyMode => _occupancyMode;

        /// <summary>
        ///     Overrides Parameter.IsValid
        /// </summary>
        public override bool IsValid
        {
            // Valid only if every contained parameter is valid; an empty dictionary would report
            // valid.
            get
            {
                bool valid;

                // Determine Validity
                valid = true;
                foreach (Parameter param in _parameters.Values)
                {
                    valid = valid && param.IsValid;
                }

                return (valid);
            }
        }

        /// <summary>
        ///     Value Internal of parameters contained by this group
        /// </summary>
        internal Dictionary<string, Parameter> Parameters => _parameters;

        /// <summary>
        ///     Copy ActiLumeWirelessModeGroupData
        /// </summary>
        /// <param name="other">Object to be copied</param>
        public override void Copy(Parameter other)
        {
            // The direct cast throws InvalidCastException for any other parameter type instead of
            // returning silently.
            ActiLumeWirelessModeGroupData otherGroup = (ActiLumeWirelessModeGroupData) other;

            // Unregister
            UnregisterFromParameterChanged();

            // Copy typed data
            _occupancyMode.Copy(otherGroup.OccupancyMode);

            // Register
            RegisterToParameterChanged();

            // Notify
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        /// <summary>
        ///     Equal function for ActiLumeWirelessModeGroupData
        /// </summary>
        /// <param name="other">Object to compare to</param>
        public override bool Equals(Parameter other)
        {
            // A null or differently typed parameter compares as unequal rather than throwing.
            ActiLumeWirelessModeGroupData otherGroup = other as ActiLumeWirelessModeGroupData;
            bool retVal;

            // Determine equality
            if (otherGroup != null)
            {
                retVal = true;
                foreach (KeyValuePair<string, Parameter> pair in _parameters)
                {
                    // The indexer throws KeyNotFoundException if the other group lacks a key,
                    // which cannot happen while both groups are built by the same constructor.
                    retVal = retVal && pair.Value.Equals(otherGroup.Parameters[pair.Key]);
                }
            }
            else
            {
                retVal = false;
            }

            return (retVal);
        }

        /// <summary>
        ///     Value ToString representation of this ActiLumeWirelessModeGroupData for debugging.
        /// </summary>
        /// <returns>The ToString representation</returns>
        public override string ToString()
        {
            string description;

            description = string.Empty;

            description = description +
                          string.Format(OccupancyMode.Name + ": " + "{0}" + "{1}",
                              OccupancyMode.Value, Environment.NewLine);

            return description;
        }

        /// <summary>
        ///     Deep clone this object
        /// </summary>
        /// <returns>the cloned object</returns>
        public override object Clone()
        {
            // Relies on a copy constructor taking the source group, which is not in this file.
            return new ActiLumeWirelessModeGroupData(this);
        }

        /// <summary>
        ///     Clip the contained Parameters to the validated ranges.
        /// </summary>
        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Status and message are recomputed after clipping, because clipping can change a
            // child's validity.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        ///     Validate the contained parameters and update the status
        /// </summary>
        public override void Validate()
        {
            // Validate the single parameters
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // Validate combined parameters
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        ///     Serialize
        /// </summary>
        /// <returns>serialized item</returns>
        public override SerializedFeatureItemData Serialize()
        {
            SerializedFeatureItemData group;

            // create group item
            group = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);

            // Child items are added in dictionary enumeration order, which here is the insertion
            // order from PrepareViews.
            foreach (Parameter parameter in _parameters.Values)
            {
                // serialize children and add
                group.ItemValues.Add(parameter.Serialize());
            }

            return group;
        }

        /// <summary>
        ///     Forward changed events on children
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">arguments</param>
        private void OnChildParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Re-raised with the child's changed property, so listeners on the group see child
            // edits as group changes.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        /// <summary>
        ///     Register to changed events
        /// </summary>
        private void RegisterToParameterChanged()
        {
            // Must run after PrepareViews, otherwise the dictionary is empty and nothing gets
            // subscribed.
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged += OnChildParameterChanged;
            }
        }

        /// <summary>
        ///     Unregister from changed events
        /// </summary>
        private void UnregisterFromParameterChanged()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                // Unsubscribing during Copy stops the child from raising an event of its own; Copy
                // then raises one event for the whole group.
                parameter.ParameterChanged -= OnChildParameterChanged;
            }
        }

        /// <summary>
        ///     Add the contained parameters to the dictionary
        /// </summary>
        private void PrepareViews()
        {
            _parameters.Add(ActiLumeStringsGeneral.OccupancyModeName, _occupancyMode);
        }
    }
}
