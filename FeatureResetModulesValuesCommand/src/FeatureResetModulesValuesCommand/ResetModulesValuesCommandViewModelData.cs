/*
 * Holds the feature's two parameters, a lamp-up time in hours and a reset flag, in the framework's
 * parameter dictionary, and supplies cloning, copying and comparison against device data. The
 * public constructor builds the dictionary and then applies the defaults. The private copy
 * constructor builds the dictionary and fills it from another model instead. The typed properties
 * cast dictionary entries found by the keys in ParameterNames, so InitializeParameterDictionary
 * must run before any of them is read.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureResetModulesValuesCommand
{
    public class ResetModulesValuesCommandViewModelData : FeatureViewModel
    {
		#region CONSTRUCTORS
        public ResetModulesValuesCommandViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            InitializeDefaultConfiguration();
        }

        /// <summary>
        /// Used by Clone; the defaults are skipped because the values are then copied from the
        /// source model.
        /// </summary>
        private ResetModulesValuesCommandViewModelData(ResetModulesValuesCommandViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }
		#endregion

		#region PROPERTIES
        public Parameter<int> SetLampUpTime
        {
            get { return (Parameter<int>)Parameters[ParameterNames.SetLampUpTimeParameterName]; }
        }

        public Parameter<bool> ResetEnabled
        {
            get { return (Parameter<bool>)Parameters[ParameterNames.ResetEnabledParameterName]; }
        }
		#endregion

		#region VIEW MODEL IMPLEMENTATION
        public override object Clone()
        {
            return new ResetModulesValuesCommandViewModelData(this);
        }        
        
        /// <summary>
        /// A null argument or one of another type returns false. A local reset flag that is true
        /// while the device reports false is cleared before comparing, so that case does not count
        /// as a difference. This changes this model's own value, not only the result.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherTmp = other as ResetModulesValuesCommandViewModelData;
            if (otherTmp == null)
                return false;

            if (ResetEnabled.Value && !otherTmp.ResetEnabled.Value)
            {
                ResetEnabled.Value = false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Throws ArgumentException unless the source is of this type, then copies and raises a
        /// change notification.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var tmpModel = model as ResetModulesValuesCommandViewModelData;

            if(tmpModel == null)
                throw new ArgumentException("Incorrect model to copy from");

            base.Copy(model);

            InvokeViewModelChanged(false);
        }
		#endregion

		#region IParameterVerificationService
        /// <summary>
        /// Both parameters carry the ADVANCED protection level. The lamp-up time has localized text
        /// as its label and hours as its unit, while the reset flag has an empty label.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            var dict = new Dictionary<string, Parameter>();

            dict.Add(ParameterNames.SetLampUpTimeParameterName, new Parameter<int>(ParameterNames.SetLampUpTimeParameterName, Strings.LocalizedText, true, (ulong)PasswordProtectionLevel.ADVANCED, false) { Unit = FeatureGenericStrings.ViewModel_Hours, });
            dict.Add(ParameterNames.ResetEnabledParameterName, new Parameter<bool>(ParameterNames.ResetEnabledParameterName, "", true, (ulong)PasswordProtectionLevel.ADVANCED, false));

            Parameters = dict;
        }
		#endregion

		#region PRIVATE METHODS

        /// <summary>
        /// The lamp-up time is limited to 0 to 24 hours. It starts at 0 and the reset flag starts
        /// false, and HasEnabled is turned off.
        /// </summary>
        private void InitializeDefaultConfiguration()
        {
            this.HasEnabled = false;
            ((Parameter<int>) Parameters[ParameterNames.SetLampUpTimeParameterName]).Max = 24;
            ((Parameter<int>) Parameters[ParameterNames.SetLampUpTimeParameterName]).Min = 0;
            ((Parameter<int>) Parameters[ParameterNames.SetLampUpTimeParameterName]).Value = 0;
            ((Parameter<bool>) Parameters[ParameterNames.ResetEnabledParameterName]).Value = false;
        }

        /// <summary>
        /// Dictionary keys shared by the typed properties, the dictionary builder and the defaults.
        /// </summary>
        private static class ParameterNames
        {
            public static string SetLampUpTimeParameterName { get { return "SetLampUpTime"; } }
            public static string ResetEnabledParameterName { get { return "ResetEnabled"; } }
        }
		#endregion
    }
}
