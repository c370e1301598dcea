namespace MultiOne.Features.View {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ViewStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ViewStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MultiOne.Features.View.ViewStrings", typeof(ViewStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityAdditionalInfo.
        /// </summary>
        internal static string OemTraceabilityAdditionalInfo {
            get {
                return ResourceManager.GetString("OemTraceabilityAdditionalInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityCct.
        /// </summary>
        internal static string OemTraceabilityCct {
            get {
                return ResourceManager.GetString("OemTraceabilityCct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityCri.
        /// </summary>
        internal static string OemTraceabilityCri {
            get {
                return ResourceManager.GetString("OemTraceabilityCri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityCustomerStockingNumber.
        /// </summary>
        internal static string OemTraceabilityCustomerStockingNumber {
            get {
                return ResourceManager.GetString("OemTraceabilityCustomerStockingNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityDaliDimLevelAtZeroDotEight.
        /// </summary>
        internal static string OemTraceabilityDaliDimLevelAtZeroDotEight {
            get {
                return ResourceManager.GetString("OemTraceabilityDaliDimLevelAtZeroDotEight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityDaliDimLevelAtZeroDotNine.
        /// </summary>
        internal static string OemTraceabilityDaliDimLevelAtZeroDotNine {
            get {
                return ResourceManager.GetString("OemTraceabilityDaliDimLevelAtZeroDotNine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityDaliDimLevelAtZeroDotSeven.
        /// </summary>
        internal static string OemTraceabilityDaliDimLevelAtZeroDotSeven {
            get {
                return ResourceManager.GetString("OemTraceabilityDaliDimLevelAtZeroDotSeven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityDistributionType.
        /// </summary>
        internal static string OemTraceabilityDistributionType {
            get {
                return ResourceManager.GetString("OemTraceabilityDistributionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityFreeUseCharacters.
        /// </summary>
        internal static string OemTraceabilityFreeUseCharacters {
            get {
                return ResourceManager.GetString("OemTraceabilityFreeUseCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityIndependentOccupancySensorPresent.
        /// </summary>
        internal static string OemTraceabilityIndependentOccupancySensorPresent {
            get {
                return ResourceManager.GetString("OemTraceabilityIndependentOccupancySensorPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityInputPowerAtNominalInputPower.
        /// </summary>
        internal static string OemTraceabilityInputPowerAtNominalInputPower {
            get {
                return ResourceManager.GetString("OemTraceabilityInputPowerAtNominalInputPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityInputPowerAtPhysicalMinLevel.
        /// </summary>
        internal static string OemTraceabilityInputPowerAtPhysicalMinLevel {
            get {
                return ResourceManager.GetString("OemTraceabilityInputPowerAtPhysicalMinLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLampCurrentAt100_ArcPower.
        /// </summary>
        internal static string OemTraceabilityLampCurrentAt100_ArcPower {
            get {
                return ResourceManager.GetString("OemTraceabilityLampCurrentAt100_ArcPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLightDistribution.
        /// </summary>
        internal static string OemTraceabilityLightDistribution {
            get {
                return ResourceManager.GetString("OemTraceabilityLightDistribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLightDistributionType.
        /// </summary>
        internal static string OemTraceabilityLightDistributionType {
            get {
                return ResourceManager.GetString("OemTraceabilityLightDistributionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireColor.
        /// </summary>
        internal static string OemTraceabilityLuminaireColor {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireColorCode.
        /// </summary>
        internal static string OemTraceabilityLuminaireColorCode {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireColorCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireConfiguration.
        /// </summary>
        internal static string OemTraceabilityLuminaireConfiguration {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireDateOfManufacture.
        /// </summary>
        internal static string OemTraceabilityLuminaireDateOfManufacture {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireDateOfManufacture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireDateOfManufactureDynamicDate.
        /// </summary>
        internal static string OemTraceabilityLuminaireDateOfManufactureDynamicDate {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireDateOfManufactureDynamicDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireDesignation.
        /// </summary>
        internal static string OemTraceabilityLuminaireDesignation {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireDesignation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireIdentification.
        /// </summary>
        internal static string OemTraceabilityLuminaireIdentification {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireIdentification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireLightSource.
        /// </summary>
        internal static string OemTraceabilityLuminaireLightSource {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireLightSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireManufacturerName.
        /// </summary>
        internal static string OemTraceabilityLuminaireManufacturerName {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireManufacturerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityLuminaireStyle.
        /// </summary>
        internal static string OemTraceabilityLuminaireStyle {
            get {
                return ResourceManager.GetString("OemTraceabilityLuminaireStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityMaxAcMainsVoltage.
        /// </summary>
        internal static string OemTraceabilityMaxAcMainsVoltage {
            get {
                return ResourceManager.GetString("OemTraceabilityMaxAcMainsVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityMinAcMainsVoltage.
        /// </summary>
        internal static string OemTraceabilityMinAcMainsVoltage {
            get {
                return ResourceManager.GetString("OemTraceabilityMinAcMainsVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityNominalInputPower.
        /// </summary>
        internal static string OemTraceabilityNominalInputPower {
            get {
                return ResourceManager.GetString("OemTraceabilityNominalInputPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityNominalLightOutput.
        /// </summary>
        internal static string OemTraceabilityNominalLightOutput {
            get {
                return ResourceManager.GetString("OemTraceabilityNominalLightOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityNominalMaxAcMainsVoltage.
        /// </summary>
        internal static string OemTraceabilityNominalMaxAcMainsVoltage {
            get {
                return ResourceManager.GetString("OemTraceabilityNominalMaxAcMainsVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityNominalMinAcMainsVoltage.
        /// </summary>
        internal static string OemTraceabilityNominalMinAcMainsVoltage {
            get {
                return ResourceManager.GetString("OemTraceabilityNominalMinAcMainsVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityOemName.
        /// </summary>
        internal static string OemTraceabilityOemName {
            get {
                return ResourceManager.GetString("OemTraceabilityOemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityPart209Implemented.
        /// </summary>
        internal static string OemTraceabilityPart209Implemented {
            get {
                return ResourceManager.GetString("OemTraceabilityPart209Implemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityPowerAtMinimumDimlevel.
        /// </summary>
        internal static string OemTraceabilityPowerAtMinimumDimlevel {
            get {
                return ResourceManager.GetString("OemTraceabilityPowerAtMinimumDimlevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityServiceTag.
        /// </summary>
        internal static string OemTraceabilityServiceTag {
            get {
                return ResourceManager.GetString("OemTraceabilityServiceTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OemTraceabilityZenmetixDevicePresent.
        /// </summary>
        internal static string OemTraceabilityZenmetixDevicePresent {
            get {
                return ResourceManager.GetString("OemTraceabilityZenmetixDevicePresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SrPsuAutoDisable.
        /// </summary>
        internal static string SrPsuAutoDisable {
            get {
                return ResourceManager.GetString("SrPsuAutoDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SrPsuCurrentSelect.
        /// </summary>
        internal static string SrPsuCurrentSelect {
            get {
                return ResourceManager.GetString("SrPsuCurrentSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SrPsuHeartbeat.
        /// </summary>
        internal static string SrPsuHeartbeat {
            get {
                return ResourceManager.GetString("SrPsuHeartbeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SrPsuLastGasp.
        /// </summary>
        internal static string SrPsuLastGasp {
            get {
                return ResourceManager.GetString("SrPsuLastGasp", resourceCulture);
            }
        }
    }
}
