using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModelDefaults;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// Holds data of one scene.
    /// </summary>
    public class ActiLumeSceneGroupData : Parameter
    {
        #region Properties

        private readonly Parameter<bool> _enableDaylight = new Parameter<bool>(Fx.Untrans("PropNameEnableDaylight"), StringsViewModel.ActilumeDaylightEnableText);

        /// <summary>
        /// Gets the status of the daylight enable parameter.
        /// </summary>
        public Parameter<bool> EnableDaylight
        {
            get { return _enableDaylight; }
        }

        private readonly Parameter<bool> _overrideDaylight = new Parameter<bool>(Fx.Untrans("PropNameOverrideDaylight"), StringsViewModel.ActilumeDaylightOverrideText);

        /// <summary>
        /// Gets the status of the daylight override parameter.
        /// </summary>
        public Parameter<bool> OverrideDaylight
        {
            get { return _overrideDaylight; }
        }

        private readonly Parameter<int> _dimLevel = new Parameter<int>(Fx.Untrans("PropNameDimLevel"), StringsViewModel.ActilumeDimLevelText) { Unit = StringsViewModel.PercentSign };

        /// <summary>
        /// Gets the status of the dim level parameter.
        /// </summary>
        public Parameter<int> DimLevel
        {
            get { return _dimLevel; }
        }

        /// <summary>
        /// All three fields are registered here, and Equals, Clip, Validate, Serialize and the
        /// event subscriptions all walk this dictionary, so a parameter left out of it is skipped
        /// by all of them.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        /// <summary>
        /// Gets a value indicating whether the model holds valid values.
        /// </summary>
        public override bool IsValid
        {
            // The group is valid only when all three of its parameters are valid.
            get { return DimLevel.IsValid && EnableDaylight.IsValid && OverrideDaylight.IsValid; }
        }

        #endregion

        #region Constructor, Copy and Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeSceneGroupData"/> class.
        /// </summary>
        public ActiLumeSceneGroupData()
            : base(Fx.Untrans("NameSceneGroup"), "")
        {
            InitializeParameterDictionary();

            // The two booleans accept their full range; only the dim level is limited by the scene
            // defaults.
            OverrideDaylight.Min = false;
            OverrideDaylight.Max = true;

            EnableDaylight.Min = false;
            EnableDaylight.Max = true;

            DimLevel.Min = ActiLumeSceneViewModelDefaults.MinDimLevel;
            DimLevel.Max = ActiLumeSceneViewModelDefaults.MaxDimLevel;

            // Subscribing last means that setting the limits above raises no change events from
            // this group.
            SubscribeToParameterValueChangedEvents();
        }

        private ActiLumeSceneGroupData(ActiLumeSceneGroupData data)
            : base(data.Name, "")
        {
            // Cloning each parameter gives the copy its own instances, so its events and values
            // are separate from the source.
            _dimLevel = (Parameter<int>)data.DimLevel.Clone();
            _overrideDaylight = (Parameter<bool>)data.OverrideDaylight.Clone();
            _enableDaylight = (Parameter<bool>)data.EnableDaylight.Clone();
            // The dictionary has to be filled only after the readonly fields are reassigned;
            // otherwise it would hold the field initializers' instances instead of the clones.
            InitializeParameterDictionary();
            SubscribeToParameterValueChangedEvents();
        }

        internal Dictionary<string, Parameter> ParameterDictionary { get { return _parameters; } }

        /// <summary>
        /// Overridden from Parameter.
        /// </summary>
        /// <param name="other">The group data to copy from.</param>
        public override void Copy(Parameter other)
        {
            // This is a direct cast, so a parameter of another type throws InvalidCastException
            // instead of being ignored.
            var copy = (ActiLumeSceneGroupData)other;
            // Unsubscribing first stops each of the three copies from raising its own change
            // event; a single PropertyValue event is raised at the end instead.
            UnsubscribeToParameterValueChangedEvents();
            OverrideDaylight.Copy(copy.OverrideDaylight);
            EnableDaylight.Copy(copy.EnableDaylight);
            DimLevel.Copy(copy.DimLevel);
            SubscribeToParameterValueChangedEvents();
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.PropertyValue);
        }

        /// <summary>
        /// Overridden from Parameter.
        /// </summary>
        /// <param name="other">The group data to compare.</param>
        /// <returns>True if the two data structures are equal.</returns>
        public override bool Equals(Parameter other)
        {
            ActiLumeSceneGroupData dataOther = other as ActiLumeSceneGroupData;

            if (dataOther == null)
                return false;

            bool equal = true;

            foreach (var parameter in _parameters)
            {
                // The other group's dictionary is indexed by key, which relies on both groups
                // registering the same three keys.
                equal &= parameter.Value.Equals(dataOther.ParameterDictionary[parameter.Key]);
            }

            return equal;
        }

        /// <summary>
        /// Overridden from Parameter.
        /// </summary>
        /// <returns>String representation of data model</returns>
        public override string ToString()
        {
            string returnValue = string.Empty;
            returnValue += string.Format(EnableDaylight.Name + Fx.Untrans("LogEquals") + EnableDaylight.Value + Environment.NewLine);
            returnValue += string.Format(OverrideDaylight.Name + Fx.Untrans("LogEquals") + OverrideDaylight.Value + Environment.NewLine);
            returnValue += string.Format(DimLevel.Name + Fx.Untrans("LogEquals") + DimLevel.Value + Environment.NewLine);

            return returnValue;
        }

        /// <summary>
        /// Performs a deep copy of this feature.
        /// </summary>
        /// <returns>The deep copy of this object.</returns>
        public override object Clone()
        {
            return new ActiLumeSceneGroupData(this);
        }

        /// <summary>
        /// Clip data values.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // The combined status and message are recomputed after clipping, so they reflect the
            // clipped values.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Validate data values.
        /// </summary>
        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // The combined status of the group is derived from all of its parameters after each
            // one has validated itself.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Represents group data as a serialized container.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            // Items are added in dictionary enumeration order, which follows the order of
            // registration for a dictionary that never has entries removed: dim level, enable,
            // then override.
            SerializedFeatureItemData container = new SerializedFeatureItemData(ReadableName, "", "", null);

            foreach (Parameter parameter in _parameters.Values)
            {
                container.ItemValues.Add(parameter.Serialize());
            }

            return container;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes parameter dictionary.
        /// </summary>
        private void InitializeParameterDictionary()
        {
            _parameters.Add(Fx.Untrans("PropNameDimLevel"), _dimLevel);
            _parameters.Add(Fx.Untrans("PropNameEnableDaylight"), _enableDaylight);
            _parameters.Add(Fx.Untrans("PropNameOverrideDaylight"), _overrideDaylight);
        }
        /// <summary>
        /// Forwards a child parameter's change upward, keeping the name of the property that
        /// changed.
        /// </summary>
        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void SubscribeToParameterValueChangedEvents()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged += OnParameterChanged;
            }
        }

        private void UnsubscribeToParameterValueChangedEvents()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= OnParameterChanged;
            }
        }
        #endregion
    }
}
