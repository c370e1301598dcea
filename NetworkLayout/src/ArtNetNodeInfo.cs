using System.Data;
using System.Globalization;

namespace NetworkLayout
{
	/// <summary>
	/// The ArtNet node info.
	/// </summary>
	public class ArtNetNodeInfo: NodeInfo
	{
		#region Properties

		/// <summary>
		/// Gets or sets the IP address of the controller
		/// </summary>
		/// <value>The controller ip address.</value>
		public string ControllerIpAddress { get; set; }

		/// <summary>
		/// Gets or sets the port of the controller.
		/// </summary>
		/// <value>The controller port.</value>
		public byte ControllerPort { get; set; }

		/// <summary>
		/// Gets or sets the universe.
		/// </summary>
		/// <value>The universe.</value>
		public int Universe { get; set; }

		/// <summary>
		/// Gets or sets the device revision.
		/// </summary>
		/// <value>The revision.</value>
		public int? Revision { get; set; }

		/// <summary>
		/// Gets or sets the DMXPatchNumber.
		/// </summary>
		/// <value>The patch number.</value>
		public byte? PatchNumber { get; set; }

		/// <summary>
		/// Gets or sets the DMX Address.
		/// </summary>
		/// <value>The DMX address.</value>
		public int? DmxAddress { get; set; }

		#endregion

		#region Overrides of NodeInfo

		/// <summary>
		/// Builds a two-column property/value table. Rows appear in the order they are added, so
		/// reordering these lines reorders the display.
		/// </summary>
		public override DataTable GetProperties()
		{
			var data = new DataTable();
			data.Columns.Add(SB_NodesDataTableColumns.COLUMN_NAME_PROPERTY, typeof(string));
			data.Columns.Add(SB_NodesDataTableColumns.COLUMN_NAME_DATA, typeof(string));

			// The three nullable values go through helpers, so a missing value shows the
			// not-implemented text instead of an empty cell.
			data.Rows.Add(Strings.Devices_ArtNet_Properties_FirmwareRevision, getDisplayableFirmwareRevision());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_DmxPatchNumber, getDisplayablePatchNumber());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_DmxAddress, getDisplayableDmxAddress());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_DeviceType	, GetDisplayableDeviceType());
			data.Rows.Add(Strings.Devices_ArtNet_Properties_TwelveNumber, GetDisplayableTwelveNumberedCode());
			// Port, IP address and universe are added as stored, without the invariant-culture
			// formatting that the helpers apply.
			data.Rows.Add(Strings.Devices_ArtNet_Properties_ControllerPort, ControllerPort);
			data.Rows.Add(Strings.Devices_ArtNet_Properties_ControllerIp, ControllerIpAddress);
			data.Rows.Add(Strings.Devices_ArtNet_Properties_DmxUniverse, Universe);

			return data;
		}


		/// <summary>
		/// Gets the displayable firmware revision.
		/// </summary>
		/// <returns>The displayable firmware revision.</returns>
		private object getDisplayableFirmwareRevision()
		{
			// Invariant culture keeps the digits independent of regional settings, so revision 12
			// always reads "12".
			if (Revision != null)
				return Revision.Value.ToString(CultureInfo.InvariantCulture);

			return Strings.Devices_NotImplemented;
		}

		/// <summary>
		/// Gets the displayable patch number.
		/// </summary>
		/// <returns>The displayable patch number.</returns>
		private object getDisplayablePatchNumber()
		{
			if (PatchNumber != null)
				return PatchNumber.Value.ToString(CultureInfo.InvariantCulture);

			return Strings.Devices_NotImplemented;
		}

		/// <summary>
		/// Gets the displayable DMX address.
		/// </summary>
		/// <returns>The displayable DMX address.</returns>
		private object getDisplayableDmxAddress()
		{
			if (DmxAddress != null)
				return DmxAddress.Value.ToString(CultureInfo.InvariantCulture);

			return Strings.Devices_NotImplemented;
		}

		#endregion
	}
}
