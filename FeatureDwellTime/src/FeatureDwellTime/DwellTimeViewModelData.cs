using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDwellTime
{
    /// <summary>
    /// Parameters of the dwell time feature: whether dwell time is active, and whether it is enabled.
    /// </summary>
    public class DwellTimeViewModelData : FeatureViewModel
    {
        // DwellTimeFeatures names no key for the enabled setting; the key reads as its member name.
        private const string EnabledKey = "Enabled";

        public DwellTimeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        private DwellTimeViewModelData(DwellTimeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            base.Copy(model);
        }

        public Parameter<bool> Active => (Parameter<bool>)Parameters[FeatureSet.DwellTime.Active];

        public Parameter<bool> Enabled => (Parameter<bool>)Parameters[EnabledKey];

        public override object Clone()
        {
            return new DwellTimeViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is DwellTimeViewModelData))
            {
                throw new ArgumentException("The view model to compare is no dwell time view model.");
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.DwellTime.Active, new Parameter<bool>(FeatureSet.DwellTime.Active, FeatureSet.DwellTime.Active) },
                { EnabledKey, new Parameter<bool>(EnabledKey, EnabledKey) }
            };
        }
    }
}
