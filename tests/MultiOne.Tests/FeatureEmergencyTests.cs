using System;
using System.Linq;
using System.Reflection;
using FeatureEmergency;
using FeaturesHandler;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The emergency plug-in, and its scripts' validation rule on a script directly (internal, made by
	/// reflection): their bank, offsets and commands are numbers from an undecoded table
	/// (DataRowHelper.mb: each entry stands as its own number), so the values go to and from project files.
	/// The emergency screen is not built here: ZentevikEmergencyControl's designer puts its slider in the
	/// last of three columns with a span of three, which Mono's TableLayout refuses (ArgumentException).
	/// </summary>
	public class FeatureEmergencyTests
	{
		[Fact]
		public void EmergencyLevelSavedToAProjectFileLoadsBack()
		{
			IFeatureInfo info = FeatureScreenTests.BuildFeatureInfos(FeatureSet.Emergency, 1).Single();
			((EmergencyViewModel)info.ViewModel).EmergencyLevel.Value = 2;
			info.ViewModel.Validate();

			Assert.Equal(2, ((EmergencyViewModelData)FeatureComBoxTests.SavedAndLoaded(info)).EmergencyLevel.Value);
		}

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
