using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali207
{
    /// <summary>
    /// Holds the DALI 207 LED settings: the fast fade time and the dimming curve, with the limits
    /// the two-channel DALI 207 feature uses for the same values.
    /// </summary>
    public class Dali207ViewModelData : FeatureViewModel
    {
        public Dali207ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            InitializeParameterLimits();
            // The feature has no enable switch; only its settings are shown.
            HasEnabled = false;
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private Dali207ViewModelData(Dali207ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<byte> FastFadeTime => (Parameter<byte>)Parameters[FeatureSet.Dali207.FastFadeTime];

        public Parameter<byte> DimmingCurve => (Parameter<byte>)Parameters[FeatureSet.Dali207.DimmingCurve];

        public override object Clone()
        {
            return new Dali207ViewModelData(this);
        }

        /// <summary>
        /// Only a model of this same type can be copied in, because the parameter keys have to match.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is Dali207ViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            base.Copy(model);

            // Listeners are notified once, after all values have been copied.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// A model of a different type is never treated as equal.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is Dali207ViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Dali207.FastFadeTime, new Parameter<byte>(FeatureSet.Dali207.FastFadeTime, "") },
                { FeatureSet.Dali207.DimmingCurve, new Parameter<byte>(FeatureSet.Dali207.DimmingCurve, "") }
            };
        }

        /// <summary>
        /// The fast fade time accepts 0 to 27 and the dimming curve 0 or 1, both starting at 0, as
        /// in the DALI 207 DC feature.
        /// </summary>
        private void InitializeParameterLimits()
        {
            FastFadeTime.Min = 0;
            FastFadeTime.Max = 27;
            FastFadeTime.Value = 0;

            DimmingCurve.Min = 0;
            DimmingCurve.Max = 1;
            DimmingCurve.Value = 0;
        }
    }
}
