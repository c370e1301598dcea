namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// Readable names of the controls interface selection parameters.
    /// </summary>
    internal static class Strings
    {
        internal static string ControlsInterfaceSelectionFeature_AvailableInterfaces_Readable => "Available interfaces";

        internal static string ControlsInterfaceSelectionFeature_SelectedInterface_Readable => "Selected interface";

        internal static string ControlsInterfaceSelectionFeature_OverrideInterfaces_Readable => "Override interfaces";

        internal static string ControlsInterfaceSelectionFeature_OverrideInterfacesEnabled_Readable => "Override interfaces enabled";
    }
}
