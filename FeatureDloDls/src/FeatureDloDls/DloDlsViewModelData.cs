using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDloDls
{
    /// <summary>
    /// Parameters of the DloDls feature: the override and the switching setting.
    /// </summary>
    public class DloDlsViewModelData : FeatureViewModel
    {
        public DloDlsViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        private DloDlsViewModelData(DloDlsViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            base.Copy(model);
        }

        public Parameter<bool> Override => (Parameter<bool>)Parameters[FeatureSet.DloDls.Override];

        public Parameter<bool> Switching => (Parameter<bool>)Parameters[FeatureSet.DloDls.Switching];

        public override object Clone()
        {
            return new DloDlsViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is DloDlsViewModelData))
            {
                throw new ArgumentException("The view model to compare is no DloDls view model.");
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.DloDls.Override, new Parameter<bool>(FeatureSet.DloDls.Override, FeatureSet.DloDls.Override) },
                { FeatureSet.DloDls.Switching, new Parameter<bool>(FeatureSet.DloDls.Switching, FeatureSet.DloDls.Switching) }
            };
        }
    }
}
