/*
 * Gives strongly typed access to the ExportDiagnosticsHandlerStrings resources embedded in this
 * assembly, and exposes the save-export dialog filter text.
 */
namespace FeaturesHandler.Export.Diagnostics
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class ExportDiagnosticsHandlerStrings
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal ExportDiagnosticsHandlerStrings()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManagerInstance
		{
			get
			{
				// The ResourceManager is created on first use and cached for later reads.
				if ((resourceMan == null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeaturesHandler.Export.Diagnostics.ExportDiagnosticsHandlerStrings", typeof(ExportDiagnosticsHandlerStrings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Stays null unless set, and GetString with a null culture uses the current UI culture.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo ResourceCulture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string LocalizedText
		{
			get
			{
				// Looks up the SaveExportDialogFilter key with the culture set above, and the
				// result is null when the key is missing.
				return ResourceManagerInstance.GetString("SaveExportDialogFilter", resourceCulture);
			}
		}
	}
}
