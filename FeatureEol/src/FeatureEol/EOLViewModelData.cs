/*
 * Holds the EOL value as a single integer parameter in hours, limited to 0 to 127500. The copy
 * constructor, Clone and the equality overrides use the validator delegates from
 * EOLModelValidator. InitializeParameterDictionary must run before anything reads EOLValue,
 * because that property casts the dictionary entry.
 */
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureEol
{
    public class EOLViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Same bounds and step as the script's checks, so an accepted value also passes
        /// QueueSetValue.
        /// </summary>
        private const int MAX_EOL_VALUE = 127500;

        private const int STEPSIZE_EOL_VALUE = 500;

        public int StepSize => STEPSIZE_EOL_VALUE;

        /// <summary>
        /// property that access as a named object the "EOLValue" parameter.
        /// </summary>
        public Parameter<int> EOLValue => (Parameter<int>)base.Parameters[ParameterNames.ValueParameterName];

        public EOLViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default(int?))
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            _enabled = false;
            EOLValue.Max = MAX_EOL_VALUE;
            EOLValue.Min = 0;
            // EOLValue is only usable here because InitializeParameterDictionary ran first.
            EOLValue.Value = NumericConstants.lt(17);
            base.ValidateModelDelegate = EOLModelValidator.ValidateModel;
            base.CorrectModelDelegate = EOLModelValidator.CorrectModel;
        }

        /// <summary>
        /// Delegates and a fresh parameter dictionary are set before base.Copy, so the copy fills
        /// its own Parameter objects rather than sharing the source's.
        /// </summary>
        private EOLViewModelData(EOLViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            base.ValidateModelDelegate = EOLModelValidator.ValidateModel;
            base.CorrectModelDelegate = EOLModelValidator.CorrectModel;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new EOLViewModelData(this);
        }

        /// <summary>
        /// Any other view model type returns false without comparing parameters.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            EOLViewModelData eOLViewModelData = other as EOLViewModelData;
            if (eOLViewModelData != null)
            {
                return EqualsWithParams(other, compareEnable, compareConfiguration);
            }
            return false;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged();
        }

        /// <summary>
        /// StepSize is a constant, so any two EOLViewModelData instances compare true here; other
        /// types give false.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            EOLViewModelData eOLViewModelData = other as EOLViewModelData;
            if (eOLViewModelData != null)
            {
                return StepSize == eOLViewModelData.StepSize;
            }
            return false;
        }

        public sealed override void InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> dictionary = new Dictionary<string, Parameter>();
            dictionary.Add(ParameterNames.ValueParameterName, new Parameter<int>(ParameterNames.ValueParameterName, Strings.LocalizedText1, true, (ulong)NumericConstants.lt(18), false)
            {
                Unit = FeatureGenericStrings.ViewModel_Hours
            });
            // Replaces the whole dictionary, which drops any earlier parameter objects.
            base.Parameters = dictionary;
        }

        private static class ParameterNames
        {
            /// <summary>
            /// Used both as the dictionary key and as the parameter's own name.
            /// </summary>
            public static string ValueParameterName => StringLookup.lq(7234);
        }
    }
}
