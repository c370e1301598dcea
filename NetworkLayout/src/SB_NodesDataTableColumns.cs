namespace NetworkLayout
{
	/// <summary>
	/// Column names of the property tables built by NodeInfo.GetProperties.
	/// </summary>
	public static class SB_NodesDataTableColumns
	{
		public const string COLUMN_NAME_PROPERTY = "Property";

		public const string COLUMN_NAME_DATA = "Data";
	}
}
