using System.Data;
using System.Linq;
using CommLayer;
using FeatureCodedLightPwm;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The coded light PWM plug-in (part FeatureCodedLightPwm) as FeaturePluginLoader loads it. Its script
	/// takes its banks and offsets only from the undecoded ConstantTable, so the rule its data handler
	/// applies to what the script received is tested instead: duty cycles go to the model by channel.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCodedLightPwmTests
	{
		[Fact]
		public void ReceivedDutyCyclesFillTheModelByChannelAndOtherChannelsAreIgnored()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.CodedLightPwm.FeatureId);
			var model = (CodedLightPwmViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.TempModel = (CodedLightPwmViewModelData)model.Clone();
			handler.Script = plugin.GetScript("CodedLightPwmViewModel", CommunicationManager.Instance);
			DataTable received = handler.Script.GetData(FeatureSet.CodedLightPwm.PwmDutyCycleValues);
			received.Rows.Add((byte)20, (ushort)500);
			received.Rows.Add((byte)25, (ushort)900);
			received.Rows.Add((byte)100, (ushort)1000);
			ushort dutyCycle30 = model.DutyCycle30Percent.Value;

			handler.HandleFeatureDataReceived(FeatureSet.CodedLightPwm.PwmDutyCycleValues);

			var read = (CodedLightPwmViewModelData)handler.TempModel;
			Assert.Equal(500, read.DutyCycle20Percent.Value);
			Assert.Equal(1000, read.DutyCycle100Percent.Value);
			Assert.Equal(dutyCycle30, read.DutyCycle30Percent.Value);
		}

		[Fact]
		public void SavedOffsetsLoadAgainEachIntoItsOwnColumn()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.CodedLightPwm.FeatureId);
			var model = (CodedLightPwmViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			// The offset limits come from the undecoded ConstantTable (minimum 33 above maximum 32), so
			// they are first set to the outer bounds of the literal limits the Offset class states.
			foreach (var offsets in model.Parameters.Values.OfType<ContainerParameter<Offset>>())
				foreach (Offset offset in offsets.Parameters)
					foreach (var limits in new[] { offset.MinusOne, offset.MinusH, offset.Zero, offset.PlusH, offset.PlusOne })
					{
						limits.Min = -64;
						limits.Max = 64;
					}
			model.Offset10Percent.Parameters[0].MinusOne.Value = -10;
			model.Offset10Percent.Parameters[0].MinusH.Value = -5;
			model.Validate();

			FeatureData saved = handler.GetFeatureData(true);
			var loaded = (CodedLightPwmViewModelData)handler.SetFeatureData(saved, true, true);

			Assert.Equal(-10, loaded.Offset10Percent.Parameters[0].MinusOne.Value);
			Assert.Equal(-5, loaded.Offset10Percent.Parameters[0].MinusH.Value);
		}
	}
}
