using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureDaliPowerSupply
{
    /// <summary>
    /// The DALI power supply feature holds only its enabled flag; it has no parameters.
    /// </summary>
    public class DaliPowerSupplyViewModelData : FeatureViewModel
    {
        public DaliPowerSupplyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        private DaliPowerSupplyViewModelData(DaliPowerSupplyViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new DaliPowerSupplyViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is DaliPowerSupplyViewModelData))
                return false;
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override sealed void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>();
        }
    }
}
