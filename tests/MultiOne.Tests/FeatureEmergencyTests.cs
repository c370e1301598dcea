using System;
using System.Reflection;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The emergency part's validation rule only, on its script directly (internal, made by reflection):
	/// its bank, offsets and commands are numbers from an undecoded table (DataRowHelper.mb: each entry
	/// stands as its own number), and it has no plug-in class that builds.
	/// </summary>
	public class FeatureEmergencyTests
	{
		[Theory]
		[InlineData(-1)]
		[InlineData(4)]
		public void AnEmergencyLevelOutside0To3IsRefusedBeforeAnythingIsSent(int level)
		{
			// No communication manager: a write that got past the check would fail on it, not with ArgumentException.
			Type type = typeof(FeatureEmergency.EmergencyViewModelData).Assembly.GetType("EmergencyCommands");
			object script = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
			MethodInfo write = type.GetMethod("QueueLevelUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			var refused = Assert.Throws<TargetInvocationException>(() => write.Invoke(script, new object[] { level, node }));
			Assert.IsType<ArgumentException>(refused.InnerException);
		}
	}
}
