using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureDali209
{
    /// <summary>
    /// Holds the DALI 209 colour temperature settings: power-on, system failure and the sixteen
    /// scene colour temperatures, the coolest and warmest limits and the step. A colour
    /// temperature of 0xFFFF (MASK) means "no value" and is kept although it lies above Max.
    /// </summary>
    public class Dali209ViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The DALI "MASK" value of a 16-bit colour temperature.
        /// </summary>
        public const int MASK_VALUE = 0xFFFF;

        public Dali209ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            // The feature has no enable switch; only its settings are shown.
            HasEnabled = false;
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private Dali209ViewModelData(Dali209ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #region Properties

        public Parameter<int> PowerOnCCT => (Parameter<int>)Parameters[FeatureSet.Dali209.PowerOnCCTDali209];

        public Parameter<int> SystemFailureCCT => (Parameter<int>)Parameters[FeatureSet.Dali209.SystemFailureCCT];

        public Parameter<int> CCTCoolest => (Parameter<int>)Parameters[FeatureSet.Dali209.CCTCoolest];

        public Parameter<int> CCTWarmest => (Parameter<int>)Parameters[FeatureSet.Dali209.CCTWarmest];

        public Parameter<int> CCTStep => (Parameter<int>)Parameters[FeatureSet.Dali209.CCTStep];

        public Parameter<int> Scene0 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene0Dali209];

        public Parameter<int> Scene1 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene1Dali209];

        public Parameter<int> Scene2 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene2Dali209];

        public Parameter<int> Scene3 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene3Dali209];

        public Parameter<int> Scene4 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene4Dali209];

        public Parameter<int> Scene5 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene5Dali209];

        public Parameter<int> Scene6 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene6Dali209];

        public Parameter<int> Scene7 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene7Dali209];

        public Parameter<int> Scene8 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene8Dali209];

        public Parameter<int> Scene9 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene9Dali209];

        public Parameter<int> Scene10 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene10Dali209];

        public Parameter<int> Scene11 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene11Dali209];

        public Parameter<int> Scene12 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene12Dali209];

        public Parameter<int> Scene13 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene13Dali209];

        public Parameter<int> Scene14 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene14Dali209];

        public Parameter<int> Scene15 => (Parameter<int>)Parameters[FeatureSet.Dali209.Scene15Dali209];

        #endregion

        public override object Clone()
        {
            return new Dali209ViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is Dali209ViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Every value is a 16-bit word; the colour temperatures are not clipped, so MASK_VALUE
        /// above Max stays valid.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            foreach (var name in new[] { FeatureSet.Dali209.PowerOnCCTDali209, FeatureSet.Dali209.SystemFailureCCT,
                                         FeatureSet.Dali209.CCTCoolest, FeatureSet.Dali209.CCTWarmest,
                                         FeatureSet.Dali209.Scene0Dali209, FeatureSet.Dali209.Scene1Dali209, FeatureSet.Dali209.Scene2Dali209, FeatureSet.Dali209.Scene3Dali209, FeatureSet.Dali209.Scene4Dali209, FeatureSet.Dali209.Scene5Dali209, FeatureSet.Dali209.Scene6Dali209, FeatureSet.Dali209.Scene7Dali209, FeatureSet.Dali209.Scene8Dali209, FeatureSet.Dali209.Scene9Dali209, FeatureSet.Dali209.Scene10Dali209, FeatureSet.Dali209.Scene11Dali209, FeatureSet.Dali209.Scene12Dali209, FeatureSet.Dali209.Scene13Dali209, FeatureSet.Dali209.Scene14Dali209, FeatureSet.Dali209.Scene15Dali209 })
            {
                parameterList.Add(name, new Parameter<int>(name, "", false, MASK_VALUE) { Min = 0, Max = MASK_VALUE - 1, Value = MASK_VALUE });
            }
            parameterList.Add(FeatureSet.Dali209.CCTStep, new Parameter<int>(FeatureSet.Dali209.CCTStep, "") { Min = 0, Max = MASK_VALUE - 1 });

            Parameters = parameterList;
        }
    }
}
