namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// Readable names of the controls interface selection parameters, and the texts its data handler
    /// and scripts use.
    /// </summary>
    internal static class Strings
    {
        internal static string ControlsInterfaceSelectionFeature_AvailableInterfaces_Readable => "Available interfaces";

        internal static string ControlsInterfaceSelectionFeature_SelectedInterface_Readable => "Selected interface";

        internal static string ControlsInterfaceSelectionFeature_OverrideInterfaces_Readable => "Override interfaces";

        internal static string ControlsInterfaceSelectionFeature_OverrideInterfacesEnabled_Readable => "Override interfaces enabled";

        // No file gives the texts below; each is its member name.

        internal static string DALI2600Parameter => "DALI2600Parameter";

        internal static string DALI1800Parameter => "DALI1800Parameter";

        internal static string UndefinedParameter => "UndefinedParameter";

        internal static string TouchParameter => "TouchParameter";

        internal static string AccessoryDALI600Parameter => "AccessoryDALI600Parameter";

        internal static string BACnetMSTPParameter => "BACnetMSTPParameter";

        internal static string SDIDmxRdmMIB16Parameter => "SDIDmxRdmMIB16Parameter";

        internal static string AutomaticParameter => "AutomaticParameter";

        internal static string ControlsInterfaceSelectionTitle => "ControlsInterfaceSelectionTitle";

        internal static string DataNotValidMsg => "DataNotValidMsg";

        internal static string ControlsInterfaceSelectionEmptyListofInterfacesParameter => "ControlsInterfaceSelectionEmptyListofInterfacesParameter";

        internal static string ControlsInterfaceSelectionSelectedInterfaceNotOnTheListOfAllowed => "ControlsInterfaceSelectionSelectedInterfaceNotOnTheListOfAllowed";

        internal static string AvailableInterfacesIsEmpty => "AvailableInterfacesIsEmpty";

        internal static string ValueIsNotInAvailableInterfaces => "ValueIsNotInAvailableInterfaces";

        internal static string te => "te";

        internal static string td => "td";
    }
}
