namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// Keys of the view model's parameters; each key reads as its own name.
    /// </summary>
    internal static class ControlsInterfaceSelectionParameters
    {
        internal const string AvailableInterfaces = "AvailableInterfaces";
        internal const string SelectedInterface = "SelectedInterface";
        internal const string OverrideInterfaces = "OverrideInterfaces";
        internal const string OverrideInterfacesEnabled = "OverrideInterfacesEnabled";
    }
}
