using System.Data;

namespace NetworkLayout
{
	/// <summary>
	/// Contains information about a device. This data should be available for all networks.
	/// </summary>
	public class DaliNodeInfo: NodeInfo
	{
		#region Constants

		/// <summary>
		/// The Device Type is not implemented in all devices. The device does not have to return this information and can still communicate properly.
		/// </summary>
		private const int NOT_IMPLEMENTED = 0xFF;

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the type of the sub family.
		/// </summary>
		/// <value>The type of the sub family.</value>
		public int? SubFamilyType { get; set; }
		
		/// <summary>
		/// Gets or sets the supported dali version major.
		/// </summary>
		/// <value>The supported dali version major.</value>
		public int? SupportedDaliVersionMajor { get; set; }

		/// <summary>
		/// Gets or sets the supported dali version minor.
		/// </summary>
		/// <value>The supported dali version minor.</value>
		public int? SupportedDaliVersionMinor { get; set; }

		/// <summary>
		/// Gets or sets the hardware version major.
		/// </summary>
		/// <value>The hardware version major.</value>
		public int? HardwareVersionMajor { get; set; }

		/// <summary>
		/// Gets or sets the hardware version minor.
		/// </summary>
		/// <value>The hardware version minor.</value>
		public int? HardwareVersionMinor { get; set; }

		#endregion

		#region Overrides of NodeInfo

		/// <summary>
		/// Uses the same two-column property/value layout as the other node infos, and row order
		/// here is display order.
		/// </summary>
		public override DataTable GetProperties()
		{
			var data = new DataTable();
			data.Columns.Add(SB_NodesDataTableColumns.COLUMN_NAME_PROPERTY, typeof(string));
			data.Columns.Add(SB_NodesDataTableColumns.COLUMN_NAME_DATA, typeof(string));

			data.Rows.Add(Strings.Devices_ArtNet_Properties_DALI_SupportedVersion, getSupportedDaliVersion());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_HardwareVersion, GetDisplayableHardwareVersion());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_FirmwareVersion, GetDisplayableFirmwareVersion());
			
			// Exactly one identifier row is shown: the twelve-numbered code when present,
			// otherwise the device identifier.
			if (TwelveNumberedCode != null)
				data.Rows.Add(Strings.Devices_ArtNet_Properties_TwelveNumber, GetDisplayableTwelveNumberedCode());
			else
				data.Rows.Add(Strings.Devices_ArtNet_Properties_DALI_DeviceIdentifier, GetDisplayableDeviceIdentifier());
			
			return data;
		}

		public override string GetDisplayableHardwareVersion()
		{
			// Both parts are required. Major 2 and minor 1 give "2.1", and a missing part shows
			// the not-implemented text.
			if (HardwareVersionMajor != null && HardwareVersionMinor != null)
				return HardwareVersionMajor + "." + HardwareVersionMinor;

			return Strings.Devices_NotImplemented;
		}
		
		private string getSupportedDaliVersion()
		{
			// A missing value and the 255 marker produce different texts.
			if (SupportedDaliVersionMajor == null)
				return Strings.Devices_NotImplemented;

			//"not implemented" == 255
			if(SupportedDaliVersionMajor.Value == NOT_IMPLEMENTED)
				return Strings.Devices_VersionNotImplemented;

			// Only majors above 1 show the minor part. Major 2 with minor 0 gives "2.0", while
			// major 1 gives "1" and the minor is ignored.
			if (SupportedDaliVersionMajor.Value > 1)
				return SupportedDaliVersionMajor + "." + SupportedDaliVersionMinor;

			return SupportedDaliVersionMajor.ToString();
		}
		#endregion
	}
}
