namespace LordeMex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LordeMex.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Dimming method interface.
        /// </summary>
        internal static string DimmingMethodInterfaceLabel {
            get {
                return ResourceManager.GetString("DimmingMethodInterfaceLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string DisplayMemberStr {
            get {
                return ResourceManager.GetString("DisplayMemberStr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap InternalError {
            get {
                return ImageResource("InternalError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NoStatus {
            get {
                return ImageResource("NoStatus");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lxk {
            get {
                return ImageResource("lxk");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap warning {
            get {
                return ImageResource("warning");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap calendar_new1 {
            get {
                return ImageResource("calendar_new1");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MultipleScenes_48x48x32 {
            get {
                return ImageResource("MultipleScenes_48x48x32");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ZentevikCharts_myActiveButton {
            get {
                return ImageResource("ZentevikCharts_myActiveButton");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DALI.
        /// </summary>
        internal static string PhySiteDimDriverInterfaceDALI {
            get {
                return ResourceManager.GetString("PhySiteDimDriverInterfaceDALI", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap _1118050_app__11_ {
            get {
                return ImageResource("_1118050_app__11_");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReadError {
            get {
                return ImageResource("ReadError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReadPending {
            get {
                return ImageResource("ReadPending");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReadSuccess {
            get {
                return ImageResource("ReadSuccess");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReadWarning {
            get {
                return ImageResource("ReadWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResetError {
            get {
                return ImageResource("ResetError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResetPending {
            get {
                return ImageResource("ResetPending");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResetSuccess {
            get {
                return ImageResource("ResetSuccess");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResetWarning {
            get {
                return ImageResource("ResetWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to %.
        /// </summary>
        internal static string Slider_Default_Unit {
            get {
                return ResourceManager.GetString("Slider_Default_Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The multiply factor must not be 0..
        /// </summary>
        internal static string Slider_MultiplyFactor_ArgEx {
            get {
                return ResourceManager.GetString("Slider_MultiplyFactor_ArgEx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dec.
        /// </summary>
        internal static string STR_DEC {
            get {
                return ResourceManager.GetString("STR_DEC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hex.
        /// </summary>
        internal static string STR_HEX {
            get {
                return ResourceManager.GetString("STR_HEX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        internal static string STR_TEXT {
            get {
                return ResourceManager.GetString("STR_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1-10V.
        /// </summary>
        internal static string TrianaDimDriverInterface1To10 {
            get {
                return ResourceManager.GetString("TrianaDimDriverInterface1To10", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Int.
        /// </summary>
        internal static string TrianaDimDriverInterfaceInt {
            get {
                return ResourceManager.GetString("TrianaDimDriverInterfaceInt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to LS.
        /// </summary>
        internal static string TrianaDimDriverInterfaceLS {
            get {
                return ResourceManager.GetString("TrianaDimDriverInterfaceLS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lum.
        /// </summary>
        internal static string TrianaDimDriverInterfaceLum {
            get {
                return ResourceManager.GetString("TrianaDimDriverInterfaceLum", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU.
        /// </summary>
        internal static string TrianaDimDriverInterfacePSU {
            get {
                return ResourceManager.GetString("TrianaDimDriverInterfacePSU", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Verdana.
        /// </summary>
        internal static string User_Interface_Font {
            get {
                return ResourceManager.GetString("User_Interface_Font", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Key.
        /// </summary>
        internal static string ValueMemberStr {
            get {
                return ResourceManager.GetString("ValueMemberStr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VerifyError {
            get {
                return ImageResource("VerifyError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VerifySuccess {
            get {
                return ImageResource("VerifySuccess");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto.
        /// </summary>
        internal static string WidgetDBDimDriverInterfaceAuto {
            get {
                return ResourceManager.GetString("WidgetDBDimDriverInterfaceAuto", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteAndVerifyPending {
            get {
                return ImageResource("WriteAndVerifyPending");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteAndVerifyReadError {
            get {
                return ImageResource("WriteAndVerifyReadError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteAndVerifysuccess {
            get {
                return ImageResource("WriteAndVerifysuccess");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteAndVerifyWarning {
            get {
                return ImageResource("WriteAndVerifyWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteAndVerifyWriteError {
            get {
                return ImageResource("WriteAndVerifyWriteError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteError {
            get {
                return ImageResource("WriteError");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WritePending {
            get {
                return ImageResource("WritePending");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteSuccess {
            get {
                return ImageResource("WriteSuccess");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Warning {
            get {
                return ImageResource("Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteWarning {
            get {
                return ImageResource("WriteWarning");
            }
        }

        /// <summary>
        ///   The pictures are kept in the .resx as base64 text of PNG files, so the part needs no
        ///   preserialized (non-string) resources.
        /// </summary>
        private static System.Drawing.Bitmap ImageResource(string name) {
            byte[] bytes = global::System.Convert.FromBase64String(ResourceManager.GetString(name, resourceCulture));
            return new System.Drawing.Bitmap(new global::System.IO.MemoryStream(bytes));
        }
    }
}
