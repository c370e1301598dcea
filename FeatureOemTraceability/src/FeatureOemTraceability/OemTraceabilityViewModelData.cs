/*
 * Holds the OEM traceability feature's settings as typed Parameter objects stored under string
 * keys, and keeps the limits of some of them in step with the chosen content format and the
 * feature version. Construction builds the parameter dictionary, fills limits and defaults,
 * assigns the validate and correct delegates from OemTraceabilityRules, and hooks
 * UpdateFormatIdentifierDependencies to the FormatIdentifier parameter. When that hook runs, the
 * current format selects one CorrectModelFormat method, which sets AdditionalInfo.Max by
 * FeatureVersion and resets the Cct and NominalLightOutput ceilings while events are suspended.
 * Clone and Copy carry three plain properties alongside base.Copy, and EqualsViewModelFromDevice
 * compares two models in stages, where later stages run only while earlier ones match.
 */
using FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureOemTraceability
{
    /// <summary>
    /// The view model for the OEM traceability feature. Every typed property below is a lookup into
    /// the base Parameters dictionary, so InitializeParameterDictionary must have run before any of
    /// them is read.
    /// </summary>
    public class OemTraceabilityViewModelData : FeatureViewModel
    {
        #region Constants

        /// <summary>
        /// Character limits for AdditionalInfo, indexed by content format and feature version. They
        /// are strings because they are assigned to AdditionalInfo.Max, which is a
        /// Parameter&lt;string&gt;. The VERSION_5 values repeat VERSION_3, and the VERSION_6 values
        /// repeat VERSION_4.
        /// </summary>
        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1 = "42";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_1 = "11";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_2 = "81";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_2 = "50";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_3 = "101";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_3 = "70";
        /// <summary>
        /// Format 3 allows no AdditionalInfo text at this version and at version 5, because the
        /// limit is "0".
        /// </summary>
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_3 = "0";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_3 = "20";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_4 = "236";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_4 = "205";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_4 = "135";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_4 = "155";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_5 = "101";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_5 = "70";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_5 = "0";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_5 = "20";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_6 = "236";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_6 = "205";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_6 = "135";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_6 = "155";

        private const int CCT_DEFAULT_MAX_VALUE = 10000;
        private const int CCT_FORMAT_3_MAX_VALUE = 17000;
        private const int CCT_PART_209_MASK = 0xFFFE;

        private const int NOMINAL_LIGHT_OUTPUT_DEFAULT_MAX_VALUE = 0x00FFFFFF;
        private const int NOMINAL_LIGHT_OUTPUT_FORMAT_3_VALUE = 0x00FFFFFF;

        /// <summary>
        /// The fallback used by the FormatIdentifier setter when the requested format is not in
        /// SupportedContentFormat.
        /// </summary>
        private const ushort DEFAULT_FORMAT_IDENTIFIER = 0;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Order matters. The dictionary must exist before SetDefaultValues reads parameters
        /// through the typed properties, and the update hook is attached again after the delegates
        /// are assigned. That hook is assigned with "=", so the repeated call still leaves a single
        /// handler.
        /// </summary>
        public OemTraceabilityViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            SetDefaultValues();
            // The validate and correct steps are plain delegate assignments, so any later
            // assignment replaces these rather than adding to them.
            ValidateModelDelegate = OemTraceabilityRules.ValidateGtinByFormat;
            CorrectModelDelegate = OemTraceabilityRules.ApplyIdentificationRules;
            AttachFormatIdentifierUpdate();
        }

        /// <summary>
        /// Copy constructor used by Clone. Unlike the public constructor it skips SetDefaultValues.
        /// The limits and values come from base.Copy at the end, after the new parameter dictionary
        /// exists.
        /// </summary>
        private OemTraceabilityViewModelData(OemTraceabilityViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = OemTraceabilityRules.ValidateGtinByFormat;
            CorrectModelDelegate = OemTraceabilityRules.ApplyIdentificationRules;
            // Assigns the reference, so the clone and its source share one SupportedContentFormat
            // dictionary; adding a format to either is seen by both.
            SupportedContentFormat = model.SupportedContentFormat;
            AdditionalInfoLength = model.AdditionalInfoLength;
            HasUseDeviceUid = model.HasUseDeviceUid;
            // Builds fresh Parameter objects for the clone. The hook must be attached after this,
            // because it lives on the FormatIdentifier parameter object that this call replaces.
            InitializeParameterDictionary();
            AttachFormatIdentifierUpdate();
            // Runs last so that it writes into the clone's own newly built parameters rather than
            // into objects that are about to be discarded.
            base.Copy(model);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Maps each allowed format identifier to its label. SetDefaultValues starts it with one
        /// entry. FormatIdentifier's limits and its setter both read from it, so it must never be
        /// empty when they run.
        /// </summary>
        public Dictionary<ushort, string> SupportedContentFormat { get; set; }
        /// <summary>
        /// Parsed in SetDefaultValues from the same table entry that gives AdditionalInfo its
        /// starting Max.
        /// </summary>
        public int AdditionalInfoLength { get; set; }
        public bool HasUseDeviceUid { get; set; }

        /// <summary>
        /// Each property re-reads the dictionary on every access, so after
        /// InitializeParameterDictionary swaps in a new dictionary they return the new objects. A
        /// missing key throws KeyNotFoundException, and a parameter of another type throws
        /// InvalidCastException.
        /// </summary>
        public Parameter<string> Gtin => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.OemGtin];
        public Parameter<string> IdentificationNumber => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.OemIdentificationNumber];
        public Parameter<ushort> FormatIdentifier
        {
            get => (Parameter<ushort>)Parameters[Utility.FeatureSet.OemTraceability.FormatIdentifier];
            // Only value.Value is used, and the stored Parameter object stays the same. A format
            // not in SupportedContentFormat is replaced by DEFAULT_FORMAT_IDENTIFIER. Because
            // First needs 0 to be a key, setting an unsupported format when 0 is absent throws
            // InvalidOperationException.
            set => ((Parameter<ushort>)Parameters[Utility.FeatureSet.OemTraceability.FormatIdentifier]).Value = (SupportedContentFormat.ContainsKey(value.Value) ? value.Value : SupportedContentFormat.Keys.First(f => f.Equals(DEFAULT_FORMAT_IDENTIFIER)));
        }
        public Parameter<string> AdditionalInfo => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.AdditionalInfo];

        public Parameter<string> LuminaireColor => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireColor];
        public Parameter<bool> UseDeviceUid => (Parameter<bool>)Parameters[Utility.FeatureSet.OemTraceability.UseDeviceUid];
        public Parameter<string> LuminaireDateOfManufacture => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireDateOfManufacture];

        public Parameter<bool> UseDynamicDateIndicator => (Parameter<bool>)Parameters[Utility.FeatureSet.OemTraceability.UseDynamicDateIndicator];
        public Parameter<string> LuminaireManufacturerName => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireManufacturerName];
        public Parameter<string> LuminaireStyle => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireStyle];
        public Parameter<int> NominalInputPower => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.NominalInputPower];
        public Parameter<int> MinAcMainsVoltage => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.MinAcMainsVoltage];

        public Parameter<int> MaxAcMainsVoltage => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.MaxAcMainsVoltage];
        public Parameter<int> PowerMinDimLevel => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.PowerMinDimLevel];
        public Parameter<int> InputPowerAtNominalInputPower => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.InputPowerAtNominalInputPower];
        public Parameter<int> InputPowerAtPhysicalMinLevel => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.InputPowerAtPhysicalMinLevel];
        public Parameter<int> DaliDimLevelPfZeroDotNine => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotNine];

        public Parameter<int> DaliDimLevelPfZeroDotEight => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotEight];
        public Parameter<int> DaliDimLevelPfZeroDotSeven => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotSeven];
        public Parameter<int> LuminaireLightSource => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireLightSource];
        public Parameter<int> LuminaireColorCode => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireColorCode];
        public Parameter<int> NominalLightOutput => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.NominalLightOutput];

        public Parameter<int> Cct => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.Cct];
        public Parameter<int> Cri => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.Cri];
        public Parameter<int> DistributionType => (Parameter<int>)Parameters[Utility.FeatureSet.OemTraceability.DistributionType];

        public Parameter<bool> IndependentOccupancySensorPresent => (Parameter<bool>)Parameters[Utility.FeatureSet.OemTraceability.IndependentOccupancySensorPresent];
        public Parameter<bool> ZenmetixDevicePresent => (Parameter<bool>)Parameters[Utility.FeatureSet.OemTraceability.ZenmetixDevicePresent];
        public Parameter<string> ServiceTag => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.ServiceTag];
        public Parameter<string> LuminaireDesignation => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireDesignation];
        public Parameter<string> LuminaireIdentification => (Parameter<string>)Parameters[Utility.FeatureSet.OemTraceability.LuminaireIdentification];

        // Fields of the content formats 4, 5 and 200 that the view shows. FeatureSet holds no
        // keys for them, so each is keyed by its own name.
        private const string LightDistributionKey = "LightDistribution";
        /// <summary>
        /// These keys double as the parameter names in InitializeParameterDictionary, so each key
        /// string and its Parameter name must stay identical.
        /// </summary>
        private const string OemNameKey = "OemName";
        private const string CustomerStockingNumberKey = "CustomerStockingNumber";
        private const string LampCurrentAt100ArcPowerKey = "LampCurrentAt100ArcPower";
        private const string FreeUseCharactersKey = "FreeUseCharacters";

        /// <summary>
        /// No text length for these fields is given in this tree; 255 stands as their limit.
        /// </summary>
        private const string FormatTextMaxLength = "255";

        /// <summary>
        /// 65535 marks an unset 16-bit value in the view; like the other 16-bit values of this
        /// model, the field starts unset and the mask value is its maximum.
        /// </summary>
        private const int LampCurrentMaskValue = 65535;

        /// <summary>
        /// These are read the same way as the FeatureSet-keyed properties above, but the lookup key
        /// is the class's own constant.
        /// </summary>
        public Parameter<string> LightDistribution => (Parameter<string>)Parameters[LightDistributionKey];
        public Parameter<string> OemName => (Parameter<string>)Parameters[OemNameKey];
        public Parameter<string> CustomerStockingNumber => (Parameter<string>)Parameters[CustomerStockingNumberKey];
        public Parameter<int> LampCurrentAt100ArcPower => (Parameter<int>)Parameters[LampCurrentAt100ArcPowerKey];
        public Parameter<string> FreeUseCharacters => (Parameter<string>)Parameters[FreeUseCharactersKey];

        #endregion

        #region Public Methods
        public override object Clone()
        {
            // Goes through the private copy constructor, so the clone gets its own parameter
            // objects filled by base.Copy. It shares SupportedContentFormat with the source.
            return new OemTraceabilityViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // Only another OemTraceabilityViewModelData can be copied from. Any other
            // FeatureViewModel, including null, fails the pattern match and throws
            // ArgumentException.
            if (!(model is OemTraceabilityViewModelData deviceModel))
            {
                throw new ArgumentException(FormatStringTable.qg(36207));
            }
            // These three plain properties are not parameters, so base.Copy does not carry them.
            // They are set first, so SupportedContentFormat already holds the source's formats
            // while base.Copy runs.
            SupportedContentFormat = deviceModel.SupportedContentFormat;
            AdditionalInfoLength = deviceModel.AdditionalInfoLength;
            HasUseDeviceUid = deviceModel.HasUseDeviceUid;
            base.Copy(model);
            // Raised once after the whole copy, with false passed, rather than once per parameter.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Returns false at once for a model of another type. For example, with the same
        /// FeatureVersion and HasEnabled, compareEnable false and compareConfiguration false, the
        /// result is true even if every parameter differs.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is OemTraceabilityViewModelData model))
            {
                return false;
            }

            // FeatureVersion and HasEnabled are always compared, whatever the flags say.
            var result = base.FeatureVersion == model.FeatureVersion;
            result &= base.HasEnabled == model.HasEnabled;

            if (compareEnable)
            {
                result &= FeatureEnabled == model.FeatureEnabled;
            }

            // With compareConfiguration false, neither HasUseDeviceUid nor any parameter is
            // checked.
            if (!compareConfiguration)
            {
                return result;
            }

            // Each later stage runs only while result is still true, so a mismatch at an earlier
            // stage skips the parameter comparison.
            if (result)
            {
                result &= HasUseDeviceUid == model.HasUseDeviceUid;
            }

            if (result)
            {
                var parametersToCompare = new List<string>();

                // Only this model's UseDynamicDateIndicator is checked, not the other model's.
                // When it is set, LuminaireDateOfManufacture is put in the exception list passed
                // to ParametersAreEqualExcept.
                if (UseDynamicDateIndicator.Value)
                {
                    parametersToCompare.Add(Utility.FeatureSet.OemTraceability.LuminaireDateOfManufacture);
                }

                // With an empty list, the comparison falls back to EqualsWithParams with the same
                // two flags. For example, with the dynamic date indicator off, two models that
                // differ only in LuminaireDateOfManufacture are compared by EqualsWithParams.
                result &= parametersToCompare.Any() ? ParametersAreEqualExcept(parametersToCompare, model) : EqualsWithParams(model, compareEnable, compareConfiguration);
            }

            return result;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Replaces the whole Parameters dictionary with new objects each time it is called, so any
        /// hook or reference held on an old parameter is lost. Callers then re-attach the
        /// FormatIdentifier hook.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each entry's key is also passed as that Parameter's name. Most entries share the
            // same constructor arguments. The exceptions are OemIdentificationNumber, which passes
            // ulong.MaxValue, Cct, whose last argument uses CodeSource.qj(3), and Cri and
            // DistributionType, which pass CodeSource.qj(17). Units are set through object
            // initializers.
            var configParameters = new Dictionary<string, Parameter>
            {
                { Utility.FeatureSet.OemTraceability.OemGtin, new Parameter<string> (Utility.FeatureSet.OemTraceability.OemGtin, Strings.ParameterHintOemGtin, CodeSource.qj(2) != default(int), (ulong)CodeSource.wt(0), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.UseDeviceUid, new Parameter<bool> (Utility.FeatureSet.OemTraceability.UseDeviceUid, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.LuminaireDateOfManufacture, new Parameter<string> (Utility.FeatureSet.OemTraceability.LuminaireDateOfManufacture, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_YYWW} },
                { Utility.FeatureSet.OemTraceability.UseDynamicDateIndicator, new Parameter<bool> (Utility.FeatureSet.OemTraceability.UseDynamicDateIndicator, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.LuminaireManufacturerName, new Parameter<string> (Utility.FeatureSet.OemTraceability.LuminaireManufacturerName, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int))  },
                { Utility.FeatureSet.OemTraceability.LuminaireStyle, new Parameter<string> (Utility.FeatureSet.OemTraceability.LuminaireStyle, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int))  },
                { Utility.FeatureSet.OemTraceability.OemIdentificationNumber, new Parameter<string> (Utility.FeatureSet.OemTraceability.OemIdentificationNumber, Strings.ParameterHintOemIdNumber, CodeSource.qj(2) != default(int), ulong.MaxValue , CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.FormatIdentifier, new Parameter<ushort> (Utility.FeatureSet.OemTraceability.FormatIdentifier, Strings.ParameterHintOemFormatIdentifier, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int))  },
                { Utility.FeatureSet.OemTraceability.AdditionalInfo, new Parameter<string> (Utility.FeatureSet.OemTraceability.AdditionalInfo, Strings.ParameterHintOemAdditionalInfo, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int))  },
                { Utility.FeatureSet.OemTraceability.LuminaireColor, new Parameter<string> (Utility.FeatureSet.OemTraceability.LuminaireColor, Strings.ParameterHintOemLuminaireColor, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int))  },
                { Utility.FeatureSet.OemTraceability.NominalInputPower, new Parameter<int> (Utility.FeatureSet.OemTraceability.NominalInputPower, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Watts } },
                { Utility.FeatureSet.OemTraceability.MinAcMainsVoltage, new Parameter<int> (Utility.FeatureSet.OemTraceability.MinAcMainsVoltage, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Volts } },
                { Utility.FeatureSet.OemTraceability.MaxAcMainsVoltage, new Parameter<int> (Utility.FeatureSet.OemTraceability.MaxAcMainsVoltage, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Volts } },
                { Utility.FeatureSet.OemTraceability.PowerMinDimLevel, new Parameter<int> (Utility.FeatureSet.OemTraceability.PowerMinDimLevel, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Watts } },
                { Utility.FeatureSet.OemTraceability.InputPowerAtNominalInputPower, new Parameter<int> (Utility.FeatureSet.OemTraceability.InputPowerAtNominalInputPower, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage } },
                { Utility.FeatureSet.OemTraceability.InputPowerAtPhysicalMinLevel, new Parameter<int> (Utility.FeatureSet.OemTraceability.InputPowerAtPhysicalMinLevel, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage } },
                { Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotNine, new Parameter<int> (Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotNine, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotEight, new Parameter<int> (Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotEight, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotSeven, new Parameter<int> (Utility.FeatureSet.OemTraceability.DaliDimLevelPfZeroDotSeven, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.LuminaireLightSource, new Parameter<int> (Utility.FeatureSet.OemTraceability.LuminaireLightSource, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.LuminaireColorCode, new Parameter<int> (Utility.FeatureSet.OemTraceability.LuminaireColorCode, Strings.ParameterHintOemLuminaireColor, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.NominalLightOutput, new Parameter<int> (Utility.FeatureSet.OemTraceability.NominalLightOutput, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Lumens } },
                { Utility.FeatureSet.OemTraceability.Cct, new Parameter<int> (Utility.FeatureSet.OemTraceability.Cct, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(3) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Kelvin } },
                { Utility.FeatureSet.OemTraceability.Cri, new Parameter<int> (Utility.FeatureSet.OemTraceability.Cri, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(17), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.DistributionType, new Parameter<int> (Utility.FeatureSet.OemTraceability.DistributionType, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(17), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.IndependentOccupancySensorPresent, new Parameter<bool> (Utility.FeatureSet.OemTraceability.IndependentOccupancySensorPresent, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.ZenmetixDevicePresent, new Parameter<bool> (Utility.FeatureSet.OemTraceability.ZenmetixDevicePresent, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.ServiceTag, new Parameter<string> (Utility.FeatureSet.OemTraceability.ServiceTag, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.LuminaireDesignation, new Parameter<string> (Utility.FeatureSet.OemTraceability.LuminaireDesignation, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { Utility.FeatureSet.OemTraceability.LuminaireIdentification, new Parameter<string> (Utility.FeatureSet.OemTraceability.LuminaireIdentification, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { LightDistributionKey, new Parameter<string> (LightDistributionKey, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { OemNameKey, new Parameter<string> (OemNameKey, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { CustomerStockingNumberKey, new Parameter<string> (CustomerStockingNumberKey, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
                { LampCurrentAt100ArcPowerKey, new Parameter<int> (LampCurrentAt100ArcPowerKey, string.Empty, CodeSource.qj(2) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_MilliAmpere } },
                { FreeUseCharactersKey, new Parameter<string> (FreeUseCharactersKey, string.Empty, CodeSource.qj(3) != default(int), (ulong)CodeSource.qj(31), CodeSource.qj(2) != default(int)) },
            };

            // Assigned only after the full set is built, so the typed properties never see a
            // half-filled dictionary.
            Parameters = configParameters;
        }

        /// <summary>
        /// Sets the limits and starting values of every parameter, then attaches the format hook.
        /// It runs only from the public constructor; clones take their values from base.Copy
        /// instead.
        /// </summary>
        private void SetDefaultValues()
        {
            // Starts with a single supported format. FormatIdentifier's Min, Max and Value below
            // are taken from these keys, so with one key all three are equal.
            SupportedContentFormat = new Dictionary<ushort, string> { {(ushort)CodeSource.qj(2), FormatStringTable.qg(36268) }};

            // int.Parse throws FormatException if the table entry is not an integer. The same
            // entry becomes AdditionalInfo.Max further down.
            AdditionalInfoLength = int.Parse(FormatStringTable.qg(36258));

            // For the text parameters, Min and Max are strings of type T. Most text fields share
            // the table entry 36263 as their Min.
            Gtin.Max = FormatStringTable.qg(36224);
            Gtin.Min = FormatStringTable.qg(36229);

            // Gtin and IdentificationNumber are the only text parameters given a non-empty
            // starting value from the table; the other text fields start as "".
            Gtin.Value = FormatStringTable.qg(36237);

            UseDeviceUid.Min = CodeSource.qj(2) != default(int);
            UseDeviceUid.Max = CodeSource.qj(3) != default(int);
            UseDeviceUid.Value = CodeSource.qj(2) != default(int);

            LuminaireDateOfManufacture.Max = FormatStringTable.qg(36266);
            LuminaireDateOfManufacture.Min = FormatStringTable.qg(36263);
            LuminaireDateOfManufacture.Value = "";

            UseDynamicDateIndicator.Min = CodeSource.qj(2) != default(int);
            UseDynamicDateIndicator.Max = CodeSource.qj(3) != default(int);
            UseDynamicDateIndicator.Value = CodeSource.qj(2) != default(int);

            LuminaireManufacturerName.Max = FormatStringTable.qg(36315);
            LuminaireManufacturerName.Min = FormatStringTable.qg(36263);
            LuminaireManufacturerName.Value = "";

            LuminaireStyle.Max = FormatStringTable.qg(36235);
            LuminaireStyle.Min = FormatStringTable.qg(36263);
            LuminaireStyle.Value = "";

            IdentificationNumber.Max = FormatStringTable.qg(36323);
            IdentificationNumber.Min = FormatStringTable.qg(36263);
            IdentificationNumber.Value = FormatStringTable.qg(36324);

            // Must come after SupportedContentFormat is filled, because Max() and Min() on an
            // empty key set throw InvalidOperationException.
            FormatIdentifier.Max = SupportedContentFormat.Keys.Max();
            FormatIdentifier.Min = SupportedContentFormat.Keys.Min();
            // Writes the parameter directly and bypasses this class's FormatIdentifier setter. The
            // hook is not attached until the end of this method, so it is not attached while this
            // value is written.
            FormatIdentifier.Value = SupportedContentFormat.Keys.Min();

            // Uses the same table entry as AdditionalInfoLength above. The format hook later
            // overwrites it with a per-format, per-version limit.
            AdditionalInfo.Max = FormatStringTable.qg(36258);
            AdditionalInfo.Min = FormatStringTable.qg(36263);
            AdditionalInfo.Value = "";

            LuminaireColor.Max = FormatStringTable.qg(36265);
            LuminaireColor.Min = FormatStringTable.qg(36263);
            LuminaireColor.Value = "";

            // Several numeric parameters start at their Max value rather than their Min, for
            // example NominalInputPower and both AC mains voltages below.
            NominalInputPower.Min = CodeSource.qj(2);
            NominalInputPower.Max = CodeSource.qj(31);
            NominalInputPower.Value = CodeSource.qj(31);
            MinAcMainsVoltage.Min = CodeSource.qj(44);
            MinAcMainsVoltage.Max = CodeSource.qj(43);
            MinAcMainsVoltage.Value = CodeSource.qj(31);
            MaxAcMainsVoltage.Min = CodeSource.qj(44);
            MaxAcMainsVoltage.Max = CodeSource.qj(43);
            MaxAcMainsVoltage.Value = CodeSource.qj(31);
            PowerMinDimLevel.Min = CodeSource.qj(2);
            PowerMinDimLevel.Max = CodeSource.qj(31);
            PowerMinDimLevel.Value = CodeSource.qj(31);
            InputPowerAtNominalInputPower.Min = CodeSource.qj(2);
            InputPowerAtNominalInputPower.Max = CodeSource.qj(45);
            InputPowerAtNominalInputPower.Value = CodeSource.qj(2);

            InputPowerAtPhysicalMinLevel.Min = CodeSource.qj(2);
            InputPowerAtPhysicalMinLevel.Max = CodeSource.qj(45);
            InputPowerAtPhysicalMinLevel.Value = CodeSource.qj(2);

            DaliDimLevelPfZeroDotNine.Min = CodeSource.qj(2);
            DaliDimLevelPfZeroDotNine.Max = CodeSource.qj(46);
            DaliDimLevelPfZeroDotNine.Value = CodeSource.qj(2);
            DaliDimLevelPfZeroDotEight.Min = CodeSource.qj(2);
            DaliDimLevelPfZeroDotEight.Max = CodeSource.qj(46);
            DaliDimLevelPfZeroDotEight.Value = CodeSource.qj(2);
            DaliDimLevelPfZeroDotSeven.Min = CodeSource.qj(2);
            DaliDimLevelPfZeroDotSeven.Max = CodeSource.qj(46);
            DaliDimLevelPfZeroDotSeven.Value = CodeSource.qj(2);
            LuminaireLightSource.Min = CodeSource.qj(2);
            LuminaireLightSource.Max = CodeSource.qj(5);
            LuminaireLightSource.Value = CodeSource.qj(2);

            LuminaireColorCode.Min = CodeSource.qj(2);
            LuminaireColorCode.Max = CodeSource.qj(5);
            LuminaireColorCode.Value = CodeSource.qj(2);
            NominalLightOutput.Min = CodeSource.qj(2);
            NominalLightOutput.Max = CodeSource.qj(47);
            NominalLightOutput.Value = CodeSource.qj(47);

            // Cct starts with CodeSource.qj(48) as its ceiling, which is the same ceiling that
            // formats 0, 1 and 200 restore in their CorrectModelFormat methods.
            Cct.Min = CodeSource.qj(2);
            Cct.Max = CodeSource.qj(48);
            Cct.Value = CodeSource.qj(31);

            Cri.Min = CodeSource.qj(2);
            Cri.Max = CodeSource.qj(45);
            Cri.Value = CodeSource.qj(17);

            DistributionType.Min = CodeSource.qj(2);
            DistributionType.Max = CodeSource.qj(46);
            DistributionType.Value = CodeSource.qj(17);

            IndependentOccupancySensorPresent.Value = CodeSource.qj(2) != default(int);

            ZenmetixDevicePresent.Value = CodeSource.qj(2) != default(int);

            ServiceTag.Max = FormatStringTable.qg(36350);
            ServiceTag.Min = FormatStringTable.qg(36263);
            ServiceTag.Value = "";

            LuminaireDesignation.Max = FormatStringTable.qg(36230);
            LuminaireDesignation.Min = FormatStringTable.qg(36263);
            LuminaireDesignation.Value = "";

            LuminaireIdentification.Max = FormatStringTable.qg(36349);
            LuminaireIdentification.Min = FormatStringTable.qg(36263);
            LuminaireIdentification.Value = "";

            // The text fields of formats 4, 5 and 200 share the minimum of the other text fields.
            foreach (var text in new[] { LightDistribution, OemName, CustomerStockingNumber, FreeUseCharacters })
            {
                // FormatTextMaxLength is shared by all four text fields of formats 4, 5 and 200.
                text.Max = FormatTextMaxLength;
                text.Min = FormatStringTable.qg(36263);
                text.Value = "";
            }

            // The range is 0 to LampCurrentMaskValue, and the value starts at that upper end.
            LampCurrentAt100ArcPower.Min = 0;
            LampCurrentAt100ArcPower.Max = LampCurrentMaskValue;
            LampCurrentAt100ArcPower.Value = LampCurrentMaskValue;

            HasUseDeviceUid = CodeSource.qj(2) != default(int);

            // Attached last, after every default is in place.
            AttachFormatIdentifierUpdate();
        }

        private void AttachFormatIdentifierUpdate()
        {
            // A plain delegate assignment, so attaching again replaces the handler instead of
            // stacking a second call.
            FormatIdentifier.UpdateBoundaries = UpdateFormatIdentifierDependencies;
        }

        /// <summary>
        /// Format 0 sets the AdditionalInfo length limit and resets the Cct and NominalLightOutput
        /// ceilings to their common values.
        /// </summary>
        private void CorrectModelFormat0()
        {
            // The offset from FeatureVersion selects the limit. Cases 0 to 4 map to the _VERSION_1
            // to _VERSION_5 constants, and every other result, larger or negative, falls to
            // _VERSION_6. For example, a difference of 2 gives AdditionalInfo.Max = "101".
            switch (FeatureVersion - CodeSource.qj(3))
            {
                case 0:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1;
                    break;
                case 1:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_2;
                    break;
                case 2:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_3;
                    break;
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_4;
                    break;
                case 4:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_5;
                    break;
                default:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_6;
                    break;
            }
            // Restoring both ceilings here means a change from format 3 back to format 0 drops
            // format 3's Cct ceiling.
            Cct.Max = CodeSource.qj(48);
            NominalLightOutput.Max = CodeSource.qj(47);
        }

        private void CorrectModelFormat1()
        {
            // This uses the same version offset as format 0. For example, a difference of 3
            // selects ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_4, which gives a limit of "205".
            switch (FeatureVersion - CodeSource.qj(3))
            {
                case 0:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_1;
                    break;
                case 1:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_2;
                    break;
                case 2:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_3;
                    break;
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_4;
                    break;
                case 4:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_5;
                    break;
                default:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_6;
                    break;
            }
            // Formats 0, 1 and 200 reset both ceilings, so switching away from format 3 does not
            // keep its wider Cct limit.
            Cct.Max = CodeSource.qj(48);
            NominalLightOutput.Max = CodeSource.qj(47);
        }

        private void CorrectModelFormat3()
        {
            // Format 3 offsets FeatureVersion by CodeSource.qj(5), not CodeSource.qj(3), and its
            // first case maps to the _VERSION_3 constant, because no _VERSION_1 or _VERSION_2
            // limits exist for it. Every result other than 0, 1 or 2 takes the _VERSION_6 limit of
            // "135".
            switch (FeatureVersion - CodeSource.qj(5))
            {
                case 0:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_3;
                    break;
                case 1:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_4;
                    break;
                case 2:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_5;
                    break;
                default:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_6;
                    break;
            }
            // Format 3 is the only branch that sets Cct.Max from CodeSource.qj(49);
            // NominalLightOutput keeps the shared ceiling.
            Cct.Max = CodeSource.qj(49);
            NominalLightOutput.Max = CodeSource.qj(47);
        }

        private void CorrectModelFormat200()
        {
            // This uses the same offset as format 3, but here case 3 is listed explicitly, and the
            // default takes its limit from the string table instead of a named constant.
            switch (FeatureVersion - CodeSource.qj(5))
            {
                case 0:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_3;
                    break;
                case 1:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_4;
                    break;
                case 2:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_5;
                    break;
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_6;
                    break;
                default:
                    AdditionalInfo.Max = FormatStringTable.qg(36389);
                    break;
            }
            // Restores the shared ceilings, as formats 0 and 1 do.
            Cct.Max = CodeSource.qj(48);
            NominalLightOutput.Max = CodeSource.qj(47);
        }

        /// <summary>
        /// Runs when the FormatIdentifier parameter calls UpdateBoundaries. It selects the
        /// correction method by format and rewrites limits without raising change events in
        /// between.
        /// </summary>
        private void UpdateFormatIdentifierDependencies()
        {
            // Suspending events keeps the three limit changes from raising a separate event each.
            // It must be matched by the ResumeEvents call at the end.
            SuspendEvents();

            // Format 0 is matched against a literal, while the other formats are matched against
            // CodeSource.qj values. Only these four formats have dedicated handling.
            if (FormatIdentifier.Value == 0)
            {
                CorrectModelFormat0();
            }
            else if (FormatIdentifier.Value == CodeSource.qj(3))
            {
                CorrectModelFormat1();
            }
            else if (FormatIdentifier.Value == CodeSource.qj(5))
            {
                CorrectModelFormat3();
            }
            else if (FormatIdentifier.Value == CodeSource.qj(38))
            {
                CorrectModelFormat200();
            }
            else
            {
                // For any other format, only AdditionalInfo.Max changes, so Cct and
                // NominalLightOutput keep whatever ceilings the previous format set.
                AdditionalInfo.Max = FormatStringTable.qg(36391);
            }

            // Resumes events only after every limit for the new format is in place.
            ResumeEvents();
        }
        #endregion Private Methods
    }
}
