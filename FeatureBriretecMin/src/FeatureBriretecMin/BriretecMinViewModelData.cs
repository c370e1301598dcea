using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureBriretecMin
{
    /// <summary>
    /// Holds the single BriretecMinValue parameter; its limits come from the device properties
    /// (see FeatureBriretecMin.InitializeViewModel).
    /// </summary>
    public class BriretecMinViewModelData : FeatureViewModel
    {
        public BriretecMinViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private BriretecMinViewModelData(BriretecMinViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<int> BriretecMinValue => (Parameter<int>)Parameters[FeatureSet.BriretecMin.BriretecMinValue];

        public override object Clone()
        {
            return new BriretecMinViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is BriretecMinViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            parameterList.Add(FeatureSet.BriretecMin.BriretecMinValue, new Parameter<int>(FeatureSet.BriretecMin.BriretecMinValue, ""));

            Parameters = parameterList;
        }
    }
}
