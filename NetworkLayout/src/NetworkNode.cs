using System;
using System.Collections.Generic;

namespace NetworkLayout
{
	/// <summary>
	/// A node of the network tree: the network root, a network or group below it, or a device
	/// (see <see cref="DeviceNode"/>). A node lists its child nodes and, apart from them, the group
	/// nodes defined on it. One node may stand in several lists (a device under its network and in
	/// its groups), so a node keeps no parent.
	/// </summary>
	public class NetworkNode
	{
		#region Fields

		private readonly List<NetworkNode> _nodes = new List<NetworkNode>();
		private readonly List<NetworkNode> _groups = new List<NetworkNode>();
		private string _name;
		private NetworkAddress _address;
		private MemorybankType _memorybankType;
		private bool _eventsSuspended;
		private bool _changedWhileSuspended;

		#endregion

		#region Constructors

		public NetworkNode(ProtocolType type)
		{
			Type = type;
			// A node without an address of its own shows an empty address.
			Address = new NullAddress();
			SupportStatus = SupportStatus.Supported;
		}

		/// <summary>
		/// Copies the settings of the given node, not its child nodes and groups.
		/// </summary>
		public NetworkNode(NetworkNode node)
			: this(node.Type)
		{
			_name = node.Name;
			Address = node.Address;
			NodeInfo = node.NodeInfo;
			if (node.IsMemorybankTypeKnown)
				MemorybankType = node.MemorybankType;
			SupportsMemoryBanks = node.SupportsMemoryBanks;
			SupportsSubMemoryBanks = node.SupportsSubMemoryBanks;
			SupportStatus = node.SupportStatus;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the name, the address, the child nodes or the groups of this node change, and
		/// when a child node or group raises it. Held back between SuspendEvents and ResumeEvents.
		/// </summary>
		public event EventHandler NodeChanged;

		#endregion

		#region Properties

		public ProtocolType Type { get; private set; }

		public string Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
				{
					_name = value;
					OnNodeChanged();
				}
			}
		}

		public NetworkAddress Address
		{
			get { return _address; }
			set
			{
				if (_address == value)
					return;

				// The node follows changes made on the address object itself, e.g. a new short
				// address assigned to a DaliAddress.
				if (_address != null)
					_address.AddressChanged -= AddressOnAddressChanged;
				_address = value;
				if (_address != null)
					_address.AddressChanged += AddressOnAddressChanged;
				OnNodeChanged();
			}
		}

		public NodeInfo NodeInfo { get; set; }

		public MemorybankType MemorybankType
		{
			get { return _memorybankType; }
			set
			{
				_memorybankType = value;
				IsMemorybankTypeKnown = true;
			}
		}

		/// <summary>
		/// Whether MemorybankType has been set on this node.
		/// </summary>
		public bool IsMemorybankTypeKnown { get; private set; }

		public bool SupportsMemoryBanks { get; set; }

		public bool SupportsSubMemoryBanks { get; set; }

		public SupportStatus SupportStatus { get; set; }

		/// <summary>
		/// A copy of the child nodes, so callers may change the node while they walk the list.
		/// </summary>
		public IEnumerable<NetworkNode> Nodes
		{
			get { lock (_nodes) return _nodes.ToArray(); }
		}

		public bool HasNodes
		{
			get { lock (_nodes) return _nodes.Count > 0; }
		}

		/// <summary>
		/// A copy of the group nodes, so callers may change the groups while they walk the list.
		/// </summary>
		public IEnumerable<NetworkNode> Groups
		{
			get { lock (_groups) return _groups.ToArray(); }
		}

		public bool HasGroups
		{
			get { lock (_groups) return _groups.Count > 0; }
		}

		#endregion

		#region Methods

		public void AddNode(NetworkNode node)
		{
			Add(_nodes, node);
		}

		public void RemoveNode(NetworkNode node)
		{
			Remove(_nodes, node);
		}

		public void ClearNodes()
		{
			Clear(_nodes);
		}

		public void AddGroup(NetworkNode group)
		{
			Add(_groups, group);
		}

		public void RemoveGroup(NetworkNode group)
		{
			Remove(_groups, group);
		}

		public void ClearGroups()
		{
			Clear(_groups);
		}

		/// <summary>
		/// Holds NodeChanged back until ResumeEvents, so a batch of changes is reported once.
		/// </summary>
		public void SuspendEvents()
		{
			_eventsSuspended = true;
		}

		/// <summary>
		/// Ends SuspendEvents and raises NodeChanged once if anything changed meanwhile.
		/// </summary>
		public void ResumeEvents()
		{
			_eventsSuspended = false;
			if (_changedWhileSuspended)
			{
				_changedWhileSuspended = false;
				OnNodeChanged();
			}
		}

		/// <summary>
		/// Whether the given node stands for the same network element: same protocol type and equal
		/// address, also when it is another instance (e.g. the same device found again by a scan).
		/// </summary>
		public bool IsEqual(NetworkNode node)
		{
			return node != null && node.Type == Type && Equals(node.Address, Address);
		}

		public override string ToString()
		{
			return Name;
		}

		protected void OnNodeChanged()
		{
			if (_eventsSuspended)
			{
				_changedWhileSuspended = true;
				return;
			}

			EventHandler handler = NodeChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private void Add(List<NetworkNode> list, NetworkNode node)
		{
			lock (list)
				list.Add(node);
			node.NodeChanged += ChildOnNodeChanged;
			OnNodeChanged();
		}

		private void Remove(List<NetworkNode> list, NetworkNode node)
		{
			bool removed;
			lock (list)
				removed = list.Remove(node);
			if (!removed)
				return;

			node.NodeChanged -= ChildOnNodeChanged;
			OnNodeChanged();
		}

		private void Clear(List<NetworkNode> list)
		{
			NetworkNode[] removed;
			lock (list)
			{
				removed = list.ToArray();
				list.Clear();
			}
			if (removed.Length == 0)
				return;

			foreach (NetworkNode node in removed)
				node.NodeChanged -= ChildOnNodeChanged;
			OnNodeChanged();
		}

		private void ChildOnNodeChanged(object sender, EventArgs e)
		{
			OnNodeChanged();
		}

		private void AddressOnAddressChanged(object sender, EventArgs e)
		{
			OnNodeChanged();
		}

		#endregion
	}
}
