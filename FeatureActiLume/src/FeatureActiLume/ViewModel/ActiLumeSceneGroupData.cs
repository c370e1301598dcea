/*
 * Holds the settings of one ActiLume group scene: an integer dim level and two daylight flags,
 * each kept as a child parameter. The three children are also registered in a dictionary keyed by
 * their name strings, and equality, clipping, validation and serialization all walk that
 * dictionary. Each child's change event is re-raised as this object's own change, so listeners
 * only watch the group. Copy detaches those handlers, copies the three values, reattaches them and
 * then raises a single Value change.
 */
namespace FeatureActiLume.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DeviceLayerInterface;
    using FeatureActiLume.ViewModelDefaults;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;

    /// <inheritdoc/>
    public partial class ActiLumeSceneGroupData : Parameter
    {
        #region Fields

        /// <summary>
        /// The dim level is named, and keyed in the dictionary, with the EnvironmentalManagement
        /// string.
        /// </summary>
        private readonly Parameter<int> _dimLevel = new Parameter<int>(FeatureActiLumeStrings.EnvironmentalManagement);

        private readonly Parameter<bool> _enableDaylight = new Parameter<bool>(FeatureActiLumeStrings.EnableDaylight);
        private readonly Parameter<bool> _overrideDaylight = new Parameter<bool>(FeatureActiLumeStrings.DaylightOverride);
        /// <summary>
        /// Keyed by the same strings used as the parameters' names; Equals finds the other
        /// instance's entries by these keys.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters;
        #endregion

        #region Construction
        /// <inheritdoc/>
        public ActiLumeSceneGroupData()
            : base(FeatureActiLumeStrings.SceneGroup, string.Empty)
        {
            // The dictionary must exist before AddParameterCollection fills it, and events are
            // hooked only after it is filled, because SubscribeEvents enumerates it.
            this._parameters = new Dictionary<string, Parameter>();

            this.AddParameterCollection();

            this._dimLevel.Min = ActiLumeSceneViewModelDefaults.MinDimLevel;
            this._dimLevel.Max = ActiLumeSceneViewModelDefaults.MaxDimLevel;
            // Giving each flag the range false to true covers both boolean values.
            this._enableDaylight.Min = false;
            this._enableDaylight.Max = true;
            this._overrideDaylight.Min = false;
            this._overrideDaylight.Max = true;

            this.SubscribeEvents();
        }
        #endregion

        #region Properties

        /// <summary>
        /// A <see cref="Parameter{T}"/> for the dimming level of an ActiLume group scene
        /// </summary>
        public Parameter<int> DimLevel
        {
            get
            {
                return this._dimLevel;
            }
        }
        /// <summary>
        /// A <see cref="Parameter{T}"/> for the enable daylight of an ActiLume group scene
        /// </summary>
        public Parameter<bool> EnableDaylight
        {
            get
            {
                return this._enableDaylight;
            }
        }

        /// <summary>
        /// A <see cref="Parameter{T}"/> enabling/disabling daylight control
        /// </summary>
        public Parameter<bool> OverrideDaylight
        {
            get
            {
                return this._overrideDaylight;
            }
        }
        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override bool IsValid
        {
            get
            {
               // The group is valid only when all three children are valid.
               return this._dimLevel.IsValid && this._enableDaylight.IsValid && this._overrideDaylight.IsValid;
            }
        }

        internal Dictionary<string, Parameter> Parameters
        {
            get
            {
                return this._parameters;
            }
        }

        /// <inheritdoc/>
        public override void Copy(Parameter other)
        {
            // A hard cast: if other is a different type, an InvalidCastException is thrown before
            // any value is copied.
            ActiLumeSceneGroupData otherViewModel = (ActiLumeSceneGroupData)other;

            // Detaches the forwarding handlers so change events that the children raise while
            // copying are not passed on; one combined notification follows once they are
            // reattached.
            this.RemoveParameterCollection();

            //copy all the parameters
            this._dimLevel.Copy(otherViewModel.DimLevel);
            this._enableDaylight.Copy(otherViewModel.EnableDaylight);
            this._overrideDaylight.Copy(otherViewModel.OverrideDaylight);

            this.SubscribeEvents();
            this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        /// <inheritdoc/>
        public override bool Equals(Parameter other)
        {
            ActiLumeSceneGroupData otherViewModel = other as ActiLumeSceneGroupData;
            if (otherViewModel == null)
            {
                return false;
            }

            bool isEqual = true;
            // Combines the result for every non-null entry by AND, so one differing child makes
            // the groups unequal; a key missing from the other dictionary makes the indexer throw
            // KeyNotFoundException.
            foreach (var kv in this._parameters)
            {
                if (kv.Value != null)
                {
                    isEqual &= kv.Value.Equals(otherViewModel.Parameters[kv.Key]);
                }
            }

            return isEqual;
        }
        /// <inheritdoc/>
        public override string ToString()
        {
            string result = string.Empty;
            // Builds one "Name: Value" line per child, for example a dim level of 80 gives its
            // name, then ": 80", then a newline.
            result += (this.DimLevel).Name
                   + ": " + this.DimLevel.Value + Environment.NewLine;

            result += this.EnableDaylight.Name + ": "
                           + this.EnableDaylight.Value + Environment.NewLine;
            result += this.OverrideDaylight.Name + ": " + this.OverrideDaylight.Value + Environment.NewLine;
            return result;
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            ActiLumeSceneGroupData clone = new ActiLumeSceneGroupData(this);

            return clone;
        }

        /// <inheritdoc/>
        public override void Clip()
        {
            if (this._parameters != null)
            {
                foreach (var parameter in this._parameters.Values)
               {
                   parameter?.Clip();
               }
            }

           // After clipping, the group's status and message are recomputed from all children.
           this._status = ViewModelUtility.GetCombinedStatus(this._parameters.Values.ToList(), ref this._message);
        }

        /// <inheritdoc/>
        public override void Validate()
        {
            if (this._parameters != null)
            {
                foreach (var parameter in this._parameters.Values)
                {
                    parameter?.Validate();
                }
            }

            // As in Clip, the status is rebuilt only after every child has validated itself.
            this._status = ViewModelUtility.GetCombinedStatus(this._parameters.Values.ToList(), ref this._message);
        }
        /// <inheritdoc/>
        public override SerializedFeatureItemData Serialize()
        {
            // One item named by ReadableName holds each child's serialized data, added in the
            // dictionary's enumeration order.
            SerializedFeatureItemData featureData = new SerializedFeatureItemData(this.ReadableName, string.Empty, string.Empty, null);
            foreach (Parameter parameter in this._parameters.Values)
            {
                featureData.ItemValues.Add(parameter.Serialize());
            }

            return featureData;
        }
        #endregion

        #region Private Functions
        private void AddParameterCollection()
        {
            // Dictionary.Add throws on a repeated key, so the three name strings must differ.
            this._parameters.Add(FeatureActiLumeStrings.EnvironmentalManagement, this._dimLevel);
            this._parameters.Add(FeatureActiLumeStrings.EnableDaylight, this._enableDaylight);
            this._parameters.Add(FeatureActiLumeStrings.DaylightOverride, this._overrideDaylight);
        }
        /// <summary>
        /// Handler attached to each child; it re-raises the change using the child's
        /// PropertyThatChanged.
        /// </summary>
        private void SubscribeEvents(object sender, ParameterChangedEventArgs eventArgs)
        {
            this.InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        /// <summary>
        /// Each call adds one more handler per child, so it is paired with
        /// RemoveParameterCollection to keep exactly one per child.
        /// </summary>
        private void SubscribeEvents()
        {
            foreach (Parameter parameter in this._parameters.Values)
            {
                parameter.ParameterChanged += this.SubscribeEvents;
            }
        }

        /// <summary>
        /// Only detaches the forwarding handlers; the dictionary entries are kept.
        /// </summary>
        private void RemoveParameterCollection()
        {
            foreach (Parameter parameter in this._parameters.Values)
            {
                parameter.ParameterChanged -= this.SubscribeEvents;
            }
        }
        #endregion
    }
}
