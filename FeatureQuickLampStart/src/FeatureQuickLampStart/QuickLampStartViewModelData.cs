using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureQuickLampStart
{
    /// <summary>
    /// The quick lamp start feature holds no settings of its own (its feature group names none);
    /// only the enabled state is kept.
    /// </summary>
    public class QuickLampStartViewModelData : FeatureViewModel
    {
        public QuickLampStartViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private QuickLampStartViewModelData(QuickLampStartViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new QuickLampStartViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise the enabled states are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is QuickLampStartViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override sealed void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>();
        }
    }
}
