namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// Script id of the DiiA luminaire maintenance plug-in.
    /// </summary>
    public static class DiagnosticsDiiALuminaireMaintenancePlugin
    {
        // No file gives this id: it is the class name followed by the member name.
        public const string DriverScriptId = "DiagnosticsDiiALuminaireMaintenanceDriverScriptId";
    }
}
