/*
 * Supplies the fixed string keys of the OemTraceability feature group through read-only instance
 * properties. Each property returns a literal, with no state and no required call order.
 */
namespace Utility
{
    /// <summary>
    /// Fixed names of the OemTraceability feature group; each value key reads as its own member name.
    /// </summary>
    public class OemTraceability : BaseFeatures, IFeatures
    {
        /// <summary>
        /// FeatureId, LongName and ShortName all return the same text, so the group's id and its
        /// two display names cannot be told apart by value.
        /// </summary>
        public string FeatureId
        {
            get { return "OemTraceability"; }
        }

        public string LongName
        {
            get { return "OemTraceability"; }
        }

        public string ShortName
        {
            get { return "OemTraceability"; }
        }

        /// <summary>
        /// The Oem prefix appears only in these two keys; the view model used by the validators
        /// names its fields Gtin and IdentificationNumber, so key and property name differ here.
        /// </summary>
        public string OemGtin
        {
            get { return "OemGtin"; }
        }

        public string OemIdentificationNumber
        {
            get { return "OemIdentificationNumber"; }
        }

        /// <summary>
        /// Changing a literal changes the value every caller receives while the property name stays
        /// the same, so callers still compile but get the new key.
        /// </summary>
        public string FormatIdentifier
        {
            get { return "FormatIdentifier"; }
        }

        public string AdditionalInfo
        {
            get { return "AdditionalInfo"; }
        }

        /// <summary>
        /// These three keys share their names with the UseDeviceUid, UseDynamicDateIndicator and
        /// LuminaireDateOfManufacture fields that the validation rules read.
        /// </summary>
        public string UseDeviceUid
        {
            get { return "UseDeviceUid"; }
        }

        public string UseDynamicDateIndicator
        {
            get { return "UseDynamicDateIndicator"; }
        }

        public string LuminaireDateOfManufacture
        {
            get { return "LuminaireDateOfManufacture"; }
        }

        public string ZenmetixDevicePresent
        {
            get { return "ZenmetixDevicePresent"; }
        }

        public string ServiceTag
        {
            get { return "ServiceTag"; }
        }

        public string PowerMinDimLevel
        {
            get { return "PowerMinDimLevel"; }
        }

        public string NominalLightOutput
        {
            get { return "NominalLightOutput"; }
        }

        public string NominalInputPower
        {
            get { return "NominalInputPower"; }
        }

        public string MinAcMainsVoltage
        {
            get { return "MinAcMainsVoltage"; }
        }

        public string MaxAcMainsVoltage
        {
            get { return "MaxAcMainsVoltage"; }
        }

        public string LuminaireStyle
        {
            get { return "LuminaireStyle"; }
        }

        public string LuminaireManufacturerName
        {
            get { return "LuminaireManufacturerName"; }
        }

        public string LuminaireLightSource
        {
            get { return "LuminaireLightSource"; }
        }

        public string LuminaireIdentification
        {
            get { return "LuminaireIdentification"; }
        }

        public string LuminaireDesignation
        {
            get { return "LuminaireDesignation"; }
        }

        public string LuminaireColorCode
        {
            get { return "LuminaireColorCode"; }
        }

        public string LuminaireColor
        {
            get { return "LuminaireColor"; }
        }

        /// <summary>
        /// These two input power keys are separate from NominalInputPower above, so each needs its
        /// own lookup.
        /// </summary>
        public string InputPowerAtPhysicalMinLevel
        {
            get { return "InputPowerAtPhysicalMinLevel"; }
        }

        public string InputPowerAtNominalInputPower
        {
            get { return "InputPowerAtNominalInputPower"; }
        }

        public string IndependentOccupancySensorPresent
        {
            get { return "IndependentOccupancySensorPresent"; }
        }

        public string DistributionType
        {
            get { return "DistributionType"; }
        }

        /// <summary>
        /// The three power-factor dim-level keys are declared in the order seven, nine, eight; the
        /// returned strings spell the value, not the declaration position.
        /// </summary>
        public string DaliDimLevelPfZeroDotSeven
        {
            get { return "DaliDimLevelPfZeroDotSeven"; }
        }

        public string DaliDimLevelPfZeroDotNine
        {
            get { return "DaliDimLevelPfZeroDotNine"; }
        }

        public string DaliDimLevelPfZeroDotEight
        {
            get { return "DaliDimLevelPfZeroDotEight"; }
        }

        public string Cri
        {
            get { return "Cri"; }
        }

        /// <summary>
        /// Cct and CCTPart209 differ in letter case, so a case-sensitive comparison does not treat
        /// "Cct" as a prefix of "CCTPart209".
        /// </summary>
        public string Cct
        {
            get { return "Cct"; }
        }

        public string CCTPart209
        {
            get { return "CCTPart209"; }
        }
    }
}
