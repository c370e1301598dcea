/*
 * Holds CloHid feature state as a view model whose only parameter is a boolean Reset, next to the
 * enabled flag inherited from FeatureViewModel. Each constructor builds the parameter dictionary
 * first, and Clone goes through a private constructor that copies another instance's values into a
 * fresh dictionary.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureClo
{
    public class CloHidViewModelData : FeatureViewModel
    {
        #region Ctor.
        public CloHidViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            _enabled = false;
            // Reset can be read only after InitializeParameterDictionary has created its entry,
            // which is why that call comes first.
            Reset.Value = false;
        }

        private CloHidViewModelData(CloHidViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // Calls base.Copy rather than the override, so cloning raises no view-model-changed
            // event.
            base.Copy(model);
        }
        #endregion

        #region Reset parameter.
        private static class ParameterNames
        {
            public static string ResetParameterName { get { return Utility.FeatureSet.CloHid.Reset; } }
        }

        public Parameter<bool> Reset => (Parameter<bool>)Parameters[ParameterNames.ResetParameterName];
        #endregion

        #region Public methods.
        public override object Clone()
        {
            return new CloHidViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as CloHidViewModelData;
            if (null == model) return false;
            // Reset's value takes no part in the comparison; only HasEnabled, FeatureVersion and,
            // when compareEnable is set, FeatureEnabled decide equality.
            var equals = HasEnabled == model.HasEnabled && FeatureVersion == model.FeatureVersion;
            if (compareEnable) equals &= FeatureEnabled == model.FeatureEnabled;
            return equals;
        }


        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(true);
        }

        public sealed override void InitializeParameterDictionary()
        {
            // Assigns a new dictionary, so calling this again discards earlier parameter values;
            // Reset starts as false.
            Parameters = new Dictionary<string, Parameter>
            {
                { ParameterNames.ResetParameterName, new Parameter<bool>(ParameterNames.ResetParameterName, Strings.CloHidResetReadableName, false, Bits.ALLOWED, true) }
            };
        }
        #endregion
    }
}
