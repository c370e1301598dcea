/*
 * Groups a dim-behavior and a dim-level integer parameter into one composite parameter, held in a
 * name-keyed dictionary that drives validity, equality, clipping, validation and serialization
 * across both children. The constructor fills the dictionary, sets each child's range and then
 * subscribes to child change events, so any child change is re-raised as this group's own
 * ParameterChanged. Copy detaches those subscriptions while copying and raises a single Value
 * change afterwards.
 */
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredSceneGroupData : Parameter
    {
        /// <summary>
        /// Keyed by parameter name; Add throws on a duplicate key, so the two parameter names must
        /// differ.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        private readonly Parameter<int> _dimBehavior = new Parameter<int>(ActiLumeWiredSceneViewModelDefaults.DimBehaviorParameterName);
        private readonly Parameter<int> _dimLevel = new Parameter<int>(ActiLumeWiredSceneViewModelDefaults.DimLevelParameterName);

        /// <summary>
        /// Constructor
        /// </summary>
        public ActiLumeWiredSceneGroupData()
            : base(FeatureActiLumeStrings.ActiLumeWiredSceneViewModelData_DefaultGroupNameText, "")
        {
            // The dictionary must be filled before SetupHandlers, which subscribes only to the
            // parameters it holds at that moment.
            this.SetupParameterDictionaryContents();
            Dictionary<int, string> dimBehaviors = ActiLumeWiredSceneViewModelDefaults.DimBehaviors;
            // The range spans the smallest to largest key, so gaps are not excluded: keys 0, 1 and
            // 3 give Min 0 and Max 3, leaving 2 in range; Min() and Max() throw if the dictionary
            // is empty.
            this._dimBehavior.Min = dimBehaviors.Keys.Min();
            this._dimBehavior.Max = dimBehaviors.Keys.Max();
            this._dimLevel.Min = ActiLumeWiredSceneViewModelDefaults.MinDimLevel;
            this._dimLevel.Max = ActiLumeWiredSceneViewModelDefaults.MaxDimLevel;
            this.SetupHandlers();
        }

        /// <summary>
        /// Gets the dim behavior parameter
        /// </summary>
        public Parameter<int> DimBehavior
        {
            get { return this._dimBehavior; }
        }

        /// <summary>
        /// Gets the dim level parameter
        /// </summary>
        public Parameter<int> DimLevel
        {
            get { return this._dimLevel; }
        }

        /// <summary>
        /// See base class
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Every child is checked with no early exit; the group is valid only when each
                // child is.
                bool isValid = true;
                foreach (Parameter parameter in this._parameters.Values)
                {
                    isValid &= parameter.IsValid;
                }
                return isValid;
            }
        }

        internal Dictionary<string, Parameter> ParameterMap
        {
            get { return this._parameters;  }            
        }

        public override void Copy(Parameter other)
        {
            // A direct cast, so a non-group argument throws InvalidCastException instead of
            // returning.
            ActiLumeWiredSceneGroupData otherModel = (ActiLumeWiredSceneGroupData)other;
            // Detaching first keeps the children's change events from being forwarded one by one
            // during the copy; the single Value notification below replaces them.
            this.DisposeHandlers();
            this.DimBehavior.Copy(otherModel.DimBehavior);
            this.DimLevel.Copy(otherModel.DimLevel);
            this.SetupHandlers();
            this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        public override bool Equals(Parameter other)
        {
            // Both groups are built with the same two keys, so the lookup below finds a match for
            // each key.
            ActiLumeWiredSceneGroupData otherModel = other as ActiLumeWiredSceneGroupData;
            if (null == otherModel)
            {
                return false;
            }
            bool equal = true;
            foreach (KeyValuePair<string, Parameter> pair in this._parameters)
            {
                // Non-short-circuit AND: all pairs are compared even after a mismatch.
                equal &= (pair.Value.Equals(otherModel.ParameterMap[pair.Key]));
            }
            return equal;
        }

        public override string ToString()
        {
            string parameterString = "";
            // Builds one line per child, name then value, each ending in a newline.
            parameterString += string.Format(FeatureActiLumeStrings.Parameter_ToString_FormattedValue, DimBehavior.Name, DimBehavior.Value)
                                + Environment.NewLine;
            parameterString += string.Format(FeatureActiLumeStrings.Parameter_ToString_FormattedValue, DimLevel.Name, DimLevel.Value)
                                + Environment.NewLine;

            return parameterString;
        }

        public override object Clone()
        {
            return new ActiLumeWiredSceneGroupData(this);
        }

        public override void Clip()
        {
            foreach (Parameter parameter in this._parameters.Values)
            {
                parameter.Clip();
            }
            // Clip runs on each child first, so the combined status and message reflect the
            // clipped values.
            this._status = ViewModelUtility.GetCombinedStatus(this._parameters.Values.ToList(), ref this._message);
        }

        public override void Validate()
        {
            foreach (Parameter parameter in this._parameters.Values)
            {
                parameter.Validate();
            }
            // Same order as Clip: children validate first, then their results are merged into this
            // group's status.
            this._status = ViewModelUtility.GetCombinedStatus(this._parameters.Values.ToList(), ref this._message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The container carries only the readable name; each child's own serialized item is
            // added in dictionary enumeration order.
            SerializedFeatureItemData serializedContainerParameter = new SerializedFeatureItemData(this.ReadableName, "", "");
            foreach (Parameter parameter in this._parameters.Values)
            {
                serializedContainerParameter.ItemValues.Add(parameter.Serialize());
            }
            return serializedContainerParameter;
        }

        private void SetupParameterDictionaryContents()
        {
            this._parameters.Add(ActiLumeWiredSceneViewModelDefaults.DimBehaviorParameterName, this._dimBehavior);
            this._parameters.Add(ActiLumeWiredSceneViewModelDefaults.DimLevelParameterName, this._dimLevel);
        }

        private void HandleChildParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Re-raises the child's changed property name, so listeners on the group see which
            // aspect changed.
            this.InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void SetupHandlers()
        {
            foreach (Parameter parameter in this._parameters.Values)
            {
                parameter.ParameterChanged += this.HandleChildParameterChanged;
            }
        }

        private void DisposeHandlers()
        {
            foreach (Parameter parameter in this._parameters.Values)
            {
                parameter.ParameterChanged -= this.HandleChildParameterChanged;
            }
        }
    }
}
