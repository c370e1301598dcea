using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	public class NetworkLayoutTests
	{
		[Fact]
		public void SelectingAnotherNodeRaisesSelectedNodeChangedOnce()
		{
			var layout = new NetworkLayout.NetworkLayout(ProtocolType.Dali);
			int raised = 0;
			layout.SelectedNodeChanged += (s, e) => raised++;

			layout.SelectedNode = layout.Root;
			Assert.Equal(0, raised);

			var device = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(5) };
			layout.Root.AddNode(device);
			layout.SelectedNode = device;
			Assert.Equal(1, raised);
			Assert.Same(device, layout.SelectedNode);
		}
	}
}
