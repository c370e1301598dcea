using System.Data;
using System.Globalization;
using System.Text;

namespace NetworkLayout
{
	/// <summary>
	/// What a device has told about itself. The subclasses add what their network provides and
	/// build the property table shown for the device. Values not read stay null.
	/// </summary>
	public abstract class NodeInfo
	{
		#region Properties

		public byte[] TwelveNumberedCode { get; set; }

		public string DeviceIdentifier { get; set; }

		public int? FirmwareRevision { get; set; }

		public string FirmwareReleaseLevel { get; set; }

		public int? FamilyType { get; set; }

		public DeviceType? DeviceType { get; set; }

		/// <summary>
		/// Set once the properties have been read from the device.
		/// </summary>
		public bool PropertiesRead { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Builds a two-column table (SB_NodesDataTableColumns) of property names and values; the
		/// row order is the display order.
		/// </summary>
		public virtual DataTable GetProperties()
		{
			var data = new DataTable();
			data.Columns.Add(SB_NodesDataTableColumns.COLUMN_NAME_PROPERTY, typeof(string));
			data.Columns.Add(SB_NodesDataTableColumns.COLUMN_NAME_DATA, typeof(string));

			data.Rows.Add(Strings.Devices_ArtNet_Properties_DeviceType, GetDisplayableDeviceType());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_FirmwareVersion, GetDisplayableFirmwareVersion());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_DALI_DeviceIdentifier, GetDisplayableDeviceIdentifier());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_TwelveNumber, GetDisplayableTwelveNumberedCode());
			return data;
		}

		public virtual string GetDisplayableHardwareVersion()
		{
			return Strings.Devices_NotImplemented;
		}

		/// <summary>
		/// The firmware revision, followed by the release level when there is one.
		/// </summary>
		public string GetDisplayableFirmwareVersion()
		{
			if (FirmwareRevision == null)
				return Strings.Devices_NotImplemented;

			string revision = FirmwareRevision.Value.ToString(CultureInfo.InvariantCulture);
			return string.IsNullOrEmpty(FirmwareReleaseLevel) ? revision : revision + " " + FirmwareReleaseLevel;
		}

		public string GetDisplayableDeviceIdentifier()
		{
			return string.IsNullOrEmpty(DeviceIdentifier) ? Strings.Devices_NotImplemented : DeviceIdentifier;
		}

		public string GetDisplayableDeviceType()
		{
			return DeviceType == null ? Strings.Devices_NotImplemented : DeviceType.Value.ToString();
		}

		/// <summary>
		/// The code bytes as two hex digits each, in the order read, so the BCD bytes 0x92 0x90 ...
		/// read "9290...".
		/// </summary>
		public string GetDisplayableTwelveNumberedCode()
		{
			if (TwelveNumberedCode == null)
				return Strings.Devices_NotImplemented;

			var code = new StringBuilder();
			foreach (byte part in TwelveNumberedCode)
				code.Append(part.ToString("X2", CultureInfo.InvariantCulture));
			return code.ToString();
		}

		#endregion
	}
}
