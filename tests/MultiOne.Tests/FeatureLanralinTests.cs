using System;
using System.Reflection;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The LANRALIN part's validation rule only, on its script directly: its banks, addresses,
	/// lengths and script ids are numbers from an undecoded table that returns its own number, and its
	/// view model cannot be built (its Strings resource, named by that table, is not in the assembly).
	/// </summary>
	public class FeatureLanralinTests
	{
		[Theory]
		[InlineData(-1)]
		[InlineData(0x10000)]
		public void AGainValueBelowZeroOrBeyondTwoBytesIsRefusedBeforeAnythingIsSent(int value)
		{
			// No communication manager: a write that got past the check would fail on it, not with ArgumentException.
			FeatureScript script = new FeatureLanralin.FeatureLanralin().GetScript("25991", null);
			MethodInfo write = script.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic);
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			var refused = Assert.Throws<TargetInvocationException>(() => write.Invoke(script, new object[] { value, node }));
			Assert.IsType<ArgumentException>(refused.InnerException);
		}
	}
}
