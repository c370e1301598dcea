using System.Linq;

using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightRandomize
{
    /// <summary>
    /// Data representation of Coded Light Randomize feature in GUI.
    /// </summary>
    public class CodedLightRandomizeViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CodedLightRandomizeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _enabled = true;
        }

        private CodedLightRandomizeViewModelData(CodedLightRandomizeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            Copy(model);
        }

        /// <summary>
        /// A clone copy constructor for the view model. 
        /// </summary>
        public override object Clone()
        {
            return new CodedLightRandomizeViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherCodedLightRandomizeVM = other as CodedLightRandomizeViewModelData;
            if (otherCodedLightRandomizeVM == null)
                return false;

            return EqualsWithParams(otherCodedLightRandomizeVM, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initializes defaults parameters for Model parameter dictionary from model properties.
        /// </summary>
        public override void InitializeParameterDictionary()
        {
            // Does nothing, since no parameters.
        }
    }
}
