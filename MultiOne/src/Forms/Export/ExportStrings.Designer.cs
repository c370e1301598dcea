namespace MultiOne.Forms.Export {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ExportStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExportStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MultiOne.Forms.Export.ExportStrings", typeof(ExportStrings).Assembly);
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
        
        internal static string AbortExportDialogTitle {
            get {
                return ResourceManager.GetString("AbortExportDialogTitle", resourceCulture);
            }
        }
        
        internal static string AbortExportText {
            get {
                return ResourceManager.GetString("AbortExportText", resourceCulture);
            }
        }
        
        internal static string AddressText {
            get {
                return ResourceManager.GetString("AddressText", resourceCulture);
            }
        }
        
        internal static string ButtonSaveText {
            get {
                return ResourceManager.GetString("ButtonSaveText", resourceCulture);
            }
        }
        
        internal static string ButtonTextAbort {
            get {
                return ResourceManager.GetString("ButtonTextAbort", resourceCulture);
            }
        }
        
        internal static string ButtonTextBack {
            get {
                return ResourceManager.GetString("ButtonTextBack", resourceCulture);
            }
        }
        
        internal static string ButtonTextCancel {
            get {
                return ResourceManager.GetString("ButtonTextCancel", resourceCulture);
            }
        }
        
        internal static string ButtonTextClose {
            get {
                return ResourceManager.GetString("ButtonTextClose", resourceCulture);
            }
        }
        
        internal static string ButtonTextNext {
            get {
                return ResourceManager.GetString("ButtonTextNext", resourceCulture);
            }
        }
        
        internal static string ButtonTextStartExport {
            get {
                return ResourceManager.GetString("ButtonTextStartExport", resourceCulture);
            }
        }
        
        internal static string CheckAvailableDevicesText {
            get {
                return ResourceManager.GetString("CheckAvailableDevicesText", resourceCulture);
            }
        }
        
        internal static string CheckboxColumn {
            get {
                return ResourceManager.GetString("CheckboxColumn", resourceCulture);
            }
        }
        
        internal static string CloseExportDialogTitle {
            get {
                return ResourceManager.GetString("CloseExportDialogTitle", resourceCulture);
            }
        }
        
        internal static string CloseExportText {
            get {
                return ResourceManager.GetString("CloseExportText", resourceCulture);
            }
        }
        
        internal static string DateText {
            get {
                return ResourceManager.GetString("DateText", resourceCulture);
            }
        }
        
        internal static string DeviceNameText {
            get {
                return ResourceManager.GetString("DeviceNameText", resourceCulture);
            }
        }
        
        internal static string DevicesFoundText {
            get {
                return ResourceManager.GetString("DevicesFoundText", resourceCulture);
            }
        }
        
        internal static string DevicesSelectedText {
            get {
                return ResourceManager.GetString("DevicesSelectedText", resourceCulture);
            }
        }
        
        internal static string DeviceText {
            get {
                return ResourceManager.GetString("DeviceText", resourceCulture);
            }
        }
        
        internal static string ExportFormats {
            get {
                return ResourceManager.GetString("ExportFormats", resourceCulture);
            }
        }
        
        internal static string FailedText {
            get {
                return ResourceManager.GetString("FailedText", resourceCulture);
            }
        }
        
        internal static string FileSaveFailure {
            get {
                return ResourceManager.GetString("FileSaveFailure", resourceCulture);
            }
        }
        
        internal static string FileSaveFailureTitle {
            get {
                return ResourceManager.GetString("FileSaveFailureTitle", resourceCulture);
            }
        }
        
        internal static string FinishedAllSuccessfullString {
            get {
                return ResourceManager.GetString("FinishedAllSuccessfullString", resourceCulture);
            }
        }
        
        internal static string FinishedFailedResultString {
            get {
                return ResourceManager.GetString("FinishedFailedResultString", resourceCulture);
            }
        }
        
        internal static string FormTitleExportFinished {
            get {
                return ResourceManager.GetString("FormTitleExportFinished", resourceCulture);
            }
        }
        
        internal static string FormTitleExporting {
            get {
                return ResourceManager.GetString("FormTitleExporting", resourceCulture);
            }
        }
        
        internal static string FormTitleSelectDevices {
            get {
                return ResourceManager.GetString("FormTitleSelectDevices", resourceCulture);
            }
        }
        
        internal static string FormTitleTextExport {
            get {
                return ResourceManager.GetString("FormTitleTextExport", resourceCulture);
            }
        }
        
        internal static string MultiOneText {
            get {
                return ResourceManager.GetString("MultiOneText", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string NotSupported {
            get {
                return ResourceManager.GetString("NotSupported", resourceCulture);
            }
        }
        
        internal static string OkText {
            get {
                return ResourceManager.GetString("OkText", resourceCulture);
            }
        }
        
        internal static string ResultText {
            get {
                return ResourceManager.GetString("ResultText", resourceCulture);
            }
        }
        
        internal static string StartExportDialogTitle {
            get {
                return ResourceManager.GetString("StartExportDialogTitle", resourceCulture);
            }
        }
        
        internal static string StartExportText {
            get {
                return ResourceManager.GetString("StartExportText", resourceCulture);
            }
        }
        
        internal static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }
        
        internal static string UidText {
            get {
                return ResourceManager.GetString("UidText", resourceCulture);
            }
        }
        
        internal static string VersionText {
            get {
                return ResourceManager.GetString("VersionText", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
