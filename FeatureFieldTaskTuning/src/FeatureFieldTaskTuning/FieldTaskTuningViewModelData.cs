using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureFieldTaskTuning
{
    /// <summary>
    /// Parameters of the field task tuning feature: the one-byte tuning value its scripts read from
    /// and write to the field task tuning memory bank.
    /// </summary>
    public class FieldTaskTuningViewModelData : FeatureViewModel
    {
        // FieldTaskTuning names no key for the value; the key reads as the memory bank parameter's name.
        private const string FieldTaskTuningValueKey = "FieldTaskTuningValue";

        public FieldTaskTuningViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        private FieldTaskTuningViewModelData(FieldTaskTuningViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            base.Copy(model);
        }

        public Parameter<int> FieldTaskTuningValue => (Parameter<int>)Parameters[FieldTaskTuningValueKey];

        public override object Clone()
        {
            return new FieldTaskTuningViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is FieldTaskTuningViewModelData))
            {
                throw new ArgumentException("The view model to compare is no field task tuning view model.");
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                // No file gives the limits: the full range of the percent the views show it in.
                { FieldTaskTuningValueKey, new Parameter<int>(FieldTaskTuningValueKey, FieldTaskTuningValueKey, 0, 100, true) }
            };
        }
    }
}
