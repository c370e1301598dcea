/*
 * Keeps a root NetworkNode, built for the given protocol type and named "Network", which starts as
 * the selection; setting a different selected node raises SelectedNodeChanged.
 */
using System;

namespace NetworkLayout {
	public class NetworkLayout
	{
		private readonly NetworkNode _network;
		private NetworkNode _selectedNode;
		public NetworkLayout(ProtocolType type)
		{
			_network = new NetworkNode(type);

			_selectedNode = _network;

			_network.Name = "Network";
		}
		public event EventHandler SelectedNodeChanged;
		public NetworkNode SelectedNode
		{
			get { return _selectedNode; }
			set
			{				
				// Re-assigning the current node is ignored, so no event fires.
				if (_selectedNode != value)
				{
					_selectedNode = value;

					OnSelectedNodeChanged();
				}
			}
		}
		public NetworkNode Root
		{
			get { return _network; }
		}
		private void OnSelectedNodeChanged()
		{
			// Copied to a local so the null check and the call use the same delegate.
			EventHandler handler = SelectedNodeChanged;
			if (handler == null)
			{
				return;
			}			

			handler(this, new EventArgs());
		}
	}
}
