namespace FeatureLampSelection
{
	/// <summary>
	/// Keys of the view model's parameters.
	/// </summary>
	internal static class LampSelectionParamKeys
	{
		internal const string SELECTABLE_LAMPS = "SelectableLamps";
		internal const string SELECTED_LAMP_INDEX = "SelectedLampIndex";
	}

	/// <summary>
	/// Column names of the lamp tables, the same the lamp selection script gives its tables, and
	/// the marker appended to the type of a lamp that is not available in its version.
	/// </summary>
	internal static class LampSelectionVariables
	{
		internal const string Id = "Lamp number";
		internal const string AvailableLampsType = "Lamp type";
		internal const string AvailableLampsVersion = "Lamp version";
		internal const string PDCIMNodeVersion = "Lamp version";
		internal const string UnavailableLampMarker = " ({0})";
	}
}
