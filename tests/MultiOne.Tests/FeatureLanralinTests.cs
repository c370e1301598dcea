using System;
using System.Reflection;
using System.Threading;
using CommLayer;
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
	[Collection(nameof(DaliFeatureBus))]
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

		[Fact]
		public void AValueStoredHighByteFirstAsTheOffValueReadsAsDisabled()
		{
			// Bank 7 (0x0007, on the stand-in 0.7): last location 0x0A, lock byte FF, enable byte 2 at 8, value 2 (the off value) at 9 as the script writes it, high byte first.
			using (new DaliFeatureBus.Scope("{ \"shortAddress\": 5, \"randomAddress\": \"0x050013\", \"memoryBanks\": { \"0.7\": \"0A 00 FF 00 00 00 00 00 02 00 02\" } }"))
			{
				FeatureScript script = new FeatureLanralin.FeatureLanralin().GetScript("26074", CommunicationManager.Instance);
				var read = new ManualResetEventSlim();
				bool result = false;
				script.FeatureReceived += (s, e) => { result = e.Result; read.Set(); };

				script.GetType().GetMethod("GetPwmEnabled", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, new object[] { DaliFeatureBus.Driver(5) });
				Assert.True(read.Wait(10000));
				Assert.True(result);
				Assert.False((bool)script.GetData(Utility.FeatureSet.Lanralin.Enabled).Rows[0][0]);
			}
		}
	}
}
