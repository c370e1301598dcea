using System;
using System.Reflection;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The AMP DIM part's validation rule only, on its script directly: its banks (15, 19) and script
	/// id are numbers from an undecoded table that returns its own number, and its view model cannot
	/// be built (AmpDimValuesParameter never creates its four values).
	/// </summary>
	public class FeatureAmpDimTests
	{
		[Theory]
		[InlineData(500, 300, 11, 3)]
		[InlineData(500, 300, 8, -1)]
		[InlineData(65026, 300, 8, 3)]
		public void WritingALevelOutside0To10OrAVoltageAbove65025IsRefusedBeforeAnythingIsSent(int startVoltage, int stopVoltage, int startLevel, int stopLevel)
		{
			// No communication manager: a write that got past the check would fail on it, not with ArgumentException.
			FeatureScript script = new FeatureAmpDim.FeatureAmpDim().GetScript("30159", null);
			MethodInfo write = script.GetType().GetMethod("ProcessNodeWithLevels", BindingFlags.Instance | BindingFlags.NonPublic);
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			var refused = Assert.Throws<TargetInvocationException>(() => write.Invoke(script, new object[] { startVoltage, stopVoltage, startLevel, stopLevel, node }));
			Assert.IsType<ArgumentException>(refused.InnerException);
		}
	}
}
