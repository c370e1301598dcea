using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureStartFadeUpTime;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The start fade-up time part's rules: its scripts take bank, offset and length from the undecoded
	/// ConfigValues table (each entry stands as its own number), so no stand-in driver holds what they
	/// read; the plug-in's updater, the script's range check reached through the data handler and the
	/// model's range are tested instead.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureStartFadeUpTimeTests
	{
		[Fact]
		public void DeviceLimitsAndUnitSetTheModelAndAFadeTimeAboveTheNvMaximumIsRefusedBeforeItIsQueued()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.StartUpFadeTime.FeatureId);
			var model = (AdjustableStartupTimeViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceProperties { MinimumAstValue = 10, MaximumAstValue = 2000, AstUnit = 0 }, model);
			Assert.Equal(10, model.AstValue.Min);
			Assert.Equal(2000, model.AstValue.Max);
			Assert.Equal(1000, model.AstValue.Value);
			plugin.InitializeViewModel(new DeviceProperties { AstUnit = 1 }, model);
			Assert.Equal(0, model.AstValue.Value);

			var handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript("BankNineWriteHandler", CommunicationManager.Instance);
			model.AstValue.Value = ushort.MaxValue + 1;
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}

		[Fact]
		public void FadeTimeIsValidFromZeroToTheNvMaximumAndInvalidOutside()
		{
			var model = new AdjustableStartupTimeViewModel(FeatureSet.StartUpFadeTime.FeatureId, FeatureSet.StartUpFadeTime.ShortName);

			model.AstValue.Value = ushort.MaxValue;
			model.Validate();
			Assert.True(model.IsValid);

			model.AstValue.Value = ushort.MaxValue + 1;
			model.Validate();
			Assert.False(model.IsValid);

			model.AstValue.Value = -1;
			model.Validate();
			Assert.False(model.IsValid);
		}
	}
}
