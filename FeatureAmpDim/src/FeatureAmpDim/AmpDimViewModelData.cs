/*
 * Holds the editable state of the amp-dim feature: one Values parameter in the parameter
 * dictionary, plus a MinvaluesDistance integer kept outside it. Both constructors set the same
 * AmpDimValidator validation and correction delegates. Clone builds a new instance through the
 * private copy constructor, while Copy overwrites an existing one and raises a change
 * notification. Parameter equality and MinvaluesDistance equality are checked in separate methods.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureAmpDim
{
    public class AmpDimViewModelData : FeatureViewModel
    {

        /// <summary>
        /// New instances start disabled, with MinvaluesDistance 0 and a fresh Values parameter.
        /// </summary>
        public AmpDimViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            ValidateModelDelegate = AmpDimValidator.ValidateAmpDimValues;
            CorrectModelDelegate = AmpDimValidator.AdjustAmpDimValues;
            InitializeParameterDictionary();
            _enabled = false;
            MinvaluesDistance = 0;
        }

        /// <summary>
        /// Called only from Clone. The dictionary is rebuilt before base.Copy runs, so the Values
        /// entry exists when the copy starts. Because base.Copy is called directly rather than the
        /// override, no change notification is raised for the clone.
        /// </summary>
        private AmpDimViewModelData(AmpDimViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = AmpDimValidator.ValidateAmpDimValues;
            CorrectModelDelegate = AmpDimValidator.AdjustAmpDimValues;
            MinvaluesDistance = model.MinvaluesDistance;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// A parameter of another type stored under Id.Values makes this cast throw.
        /// </summary>
        public AmpDimValuesParameter Values { get { return (AmpDimValuesParameter)Parameters[Id.Values]; } }

        public int MinvaluesDistance { get; set; }

        public override object Clone()
        {
            return new AmpDimViewModelData(this);
        }

        /// <summary>
        /// Null or another model type compares unequal, and MinvaluesDistance is left to
        /// ExtendedEquals.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            AmpDimViewModelData model = other as AmpDimViewModelData;
            if (model == null)
            {
                return false;
            }
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Null or a wrong type throws before any state changes. The change event fires last, once
        /// MinvaluesDistance and the base state have both been replaced.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            AmpDimViewModelData viewModel = model as AmpDimViewModelData;
            if (viewModel == null)
            {
                throw new ArgumentException("copy constructor invoked with a null model or model of a different type");

            }
            MinvaluesDistance = viewModel.MinvaluesDistance;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            AmpDimViewModelData model = other as AmpDimViewModelData;
            if (model == null)
            {
                return false;
            }
            return MinvaluesDistance == model.MinvaluesDistance;
        }

        /// <summary>
        /// Replaces the whole dictionary, discarding any existing Values parameter.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter> { { Id.Values, new AmpDimValuesParameter() } };
        }
    }
}
