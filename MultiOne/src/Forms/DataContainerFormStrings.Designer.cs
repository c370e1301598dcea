namespace MultiOne.Forms {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DataContainerFormStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DataContainerFormStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MultiOne.Forms.DataContainerFormStrings", typeof(DataContainerFormStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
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
        ///   Looks up a localized string similar to Conversion factor: {0}.
        /// </summary>
        internal static string ConversionFactorTooltipString {
            get {
                return ResourceManager.GetString("ConversionFactorTooltipString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion offset: {0}.
        /// </summary>
        internal static string ConversionOffsetTooltipString {
            get {
                return ResourceManager.GetString("ConversionOffsetTooltipString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data container {0} holds fields with the same name..
        /// </summary>
        internal static string ErrorDuplicateFielsInDataContainer {
            get {
                return ResourceManager.GetString("ErrorDuplicateFielsInDataContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value list of a data container field holds an incorrect item..
        /// </summary>
        internal static string ErrorIncorrectItemInDataContainerValueList {
            get {
                return ResourceManager.GetString("ErrorIncorrectItemInDataContainerValueList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected file is not a correct memory bank file..
        /// </summary>
        internal static string ErrorIncorrectMemoryBankFile {
            get {
                return ResourceManager.GetString("ErrorIncorrectMemoryBankFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string ErrorString {
            get {
                return ResourceManager.GetString("ErrorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected data received for data container {0}, field {1}..
        /// </summary>
        internal static string ErrorUnexpectedDataReceived {
            get {
                return ResourceManager.GetString("ErrorUnexpectedDataReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please check the connection settings..
        /// </summary>
        internal static string InfoCheckConnectionSettings {
            get {
                return ResourceManager.GetString("InfoCheckConnectionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication failed.
        /// </summary>
        internal static string InfoCommunicationFailed {
            get {
                return ResourceManager.GetString("InfoCommunicationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple devices answered.
        /// </summary>
        internal static string InfoMultipleDevices {
            get {
                return ResourceManager.GetString("InfoMultipleDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Done with warnings.
        /// </summary>
        internal static string InfoSomeWarnings {
            get {
                return ResourceManager.GetString("InfoSomeWarnings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        internal static string InfoStatusOk {
            get {
                return ResourceManager.GetString("InfoStatusOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min: {0}, Max: {1}.
        /// </summary>
        internal static string MinMaxTooltipString {
            get {
                return ResourceManager.GetString("MinMaxTooltipString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No MB file present.
        /// </summary>
        internal static string NoMbFilePresentText {
            get {
                return ResourceManager.GetString("NoMbFilePresentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset: {0}, Type: {1}.
        /// </summary>
        internal static string OffsetTypeTooltipString {
            get {
                return ResourceManager.GetString("OffsetTypeTooltipString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These fields have incorrect values and were not written:{0}.
        /// </summary>
        internal static string SkippedToWriteControls {
            get {
                return ResourceManager.GetString("SkippedToWriteControls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default MB0 file.
        /// </summary>
        internal static string StatusDefaultMB0 {
            get {
                return ResourceManager.GetString("StatusDefaultMB0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MB file from the database.
        /// </summary>
        internal static string StatusMbFileFromDataBase {
            get {
                return ResourceManager.GetString("StatusMbFileFromDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown MB file.
        /// </summary>
        internal static string StatusUnknownMbFile {
            get {
                return ResourceManager.GetString("StatusUnknownMbFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value error.
        /// </summary>
        internal static string ValueError {
            get {
                return ResourceManager.GetString("ValueError", resourceCulture);
            }
        }
    }
}
