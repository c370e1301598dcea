using System.Collections.Generic;

namespace NetworkLayout
{
	/// <summary>
	/// A device in the network tree, with what has been read from it.
	/// </summary>
	public class DeviceNode : NetworkNode
	{
		public DeviceNode(ProtocolType type)
			: base(type)
		{
			DeviceType = new List<DeviceType>();
		}

		/// <summary>
		/// The types the device reports; a device may report several.
		/// </summary>
		public List<DeviceType> DeviceType { get; private set; }

		/// <summary>
		/// The family type from the node info, or null when the node info has none.
		/// </summary>
		public int? FamilyType
		{
			get { return NodeInfo == null ? null : NodeInfo.FamilyType; }
		}

		public string Version { get; set; }

		public bool NameRead { get; set; }

		public bool VersionRead { get; set; }

		/// <summary>
		/// Whether the device has been identified, i.e. both its name and its version are read.
		/// </summary>
		public bool IsIdentificationDone
		{
			get { return NameRead && VersionRead; }
		}

		public bool IsCommissioned { get; set; }

		public bool IsVirtualDevice { get; set; }

		public bool IsInUpdateMode { get; set; }

		public NetworkState State { get; set; }

		/// <summary>
		/// The name, followed by the address when the device has one, e.g. "Dali Light (5)".
		/// </summary>
		public override string ToString()
		{
			string address = Address == null ? string.Empty : Address.ToString();
			if (string.IsNullOrEmpty(address))
				return Name;

			return Name + " (" + address + ")";
		}
	}
}
