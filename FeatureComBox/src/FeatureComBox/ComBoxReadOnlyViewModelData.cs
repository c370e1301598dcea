/*
 * Holds five read-only text values for a ComBox feature as entries in the inherited Parameters
 * dictionary, and each typed property looks its entry up by key. Every constructor first builds a
 * fresh dictionary. The public constructor then fills empty defaults, while the private one used
 * by Clone fills the values from another instance through the base copy. Copy adds a change
 * notification after the base copy. Device comparison accepts only another instance of this type
 * before comparing parameters.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureComBox
{
    public class ComBoxReadOnlyViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Order matters here: SetDefaultValues reads the parameters through the properties, so the
        /// dictionary must already hold their keys when it runs.
        /// </summary>
        public ComBoxReadOnlyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            SetDefaultValues();
        }

        /// <summary>
        /// Building a new dictionary before base.Copy gives the clone its own Parameter objects
        /// rather than the source's. Calling base.Copy instead of the override skips the
        /// InvokeViewModelChanged call that this class's Copy makes.
        /// </summary>
        private ComBoxReadOnlyViewModelData(ComBoxReadOnlyViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// This is the single source for the dictionary keys, so the property getters and
        /// InitializeParameterDictionary stay in step; a key changed in only one place would break
        /// the lookup.
        /// </summary>
        private static class ParameterKeys
        {
            public static string CtcIdKey { get { return "CtcId"; } }
            public static string CommercialDesignation10NcKey { get { return "CommercialDesignation10Nc"; } }
            public static string CommercialDesignationLlcKey { get { return "CommercialDesignationLlc"; } }
            public static string SwVersionKey { get { return "SwVersion"; } }
            public static string ModemHwSwVersionKey { get { return "ModemHwSwVersion"; } }
        }

        public Parameter<string> CtcId
        {
            // The cast holds because InitializeParameterDictionary stores every entry as a
            // Parameter<string>.
            get { return (Parameter<string>)Parameters[ParameterKeys.CtcIdKey]; }
        }

        public Parameter<string> CommercialDesignation10Nc
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.CommercialDesignation10NcKey]; }
        }

        public Parameter<string> CommercialDesignationLlc
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.CommercialDesignationLlcKey]; }
        }

        public Parameter<string> SwVersion
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.SwVersionKey]; }
        }

        public Parameter<string> ModemHwSwVersion
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.ModemHwSwVersionKey]; }
        }

        public override object Clone()
        {
            return new ComBoxReadOnlyViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            // This runs after base.Copy, so the notification follows the copied values.
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null other also fails this type check, so null returns false without reaching
            // EqualsWithParams.
            if (!(other is ComBoxReadOnlyViewModelData))
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            // Each call assigns a new dictionary, which replaces any earlier entries and their
            // values. All five entries use the same flags and 19UL argument and differ only in key
            // and display string.
            Parameters = new Dictionary<string, Parameter>()
            {
                { ParameterKeys.CtcIdKey, new Parameter<string>(ParameterKeys.CtcIdKey, Strings.CtcId, true, 19UL, checkMaskMinus1 : false)},
                { ParameterKeys.CommercialDesignation10NcKey, new Parameter<string>(ParameterKeys.CommercialDesignation10NcKey, Strings.CommercialDesignation10Nc, true, 19UL, checkMaskMinus1 : false)},
                { ParameterKeys.CommercialDesignationLlcKey, new Parameter<string>(ParameterKeys.CommercialDesignationLlcKey, Strings.CommercialDesignationLlc, true, 19UL, checkMaskMinus1 : false)},
                { ParameterKeys.SwVersionKey, new Parameter<string>(ParameterKeys.SwVersionKey, Strings.SwVersion, true, 19UL, checkMaskMinus1 : false)},
                { ParameterKeys.ModemHwSwVersionKey, new Parameter<string>(ParameterKeys.ModemHwSwVersionKey, Strings.ModemHwSwVersion, true, 19UL, checkMaskMinus1 : false)},
            };
        }

        private void SetDefaultValues()
        {
            // Every value starts as an empty string rather than null, and HasEnabled is cleared.
            HasEnabled = false;
            CtcId.Value = string.Empty;
            CommercialDesignation10Nc.Value = string.Empty;
            CommercialDesignationLlc.Value = string.Empty;
            SwVersion.Value = string.Empty;
            ModemHwSwVersion.Value = string.Empty;
        }

    }
}
