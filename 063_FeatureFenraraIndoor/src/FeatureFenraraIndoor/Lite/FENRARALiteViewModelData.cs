namespace FeatureFenraraIndoor.Lite
{
    using System.Collections.Generic;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Data of the FENRARA Lite feature. It has no parameters; only the enabled state is kept.
    /// </summary>
    public class FENRARALiteViewModelData : FeatureViewModel
    {
        public FENRARALiteViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        public override object Clone()
        {
            var clone = new FENRARALiteViewModelData(FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
            clone.Copy(this);
            return clone;
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is FENRARALiteViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>();
        }
    }
}
