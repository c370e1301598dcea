using System;
using CommLayer;
using FeatureEol;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The end-of-life part's validation only: its scripts take every bank, offset and length from the
	/// undecoded NumericConstants table (each entry stands as its own number), so they cannot reach a real bank.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureEolTests
	{
		[Fact]
		public void AValueOffThe500StepIsInvalidAndTheScriptRefusesItAndOneBeyondTheRangeBeforeQueuingAWrite()
		{
			var plugin = new FeatureEol.FeatureEol();
			var model = (EOLViewModelData)plugin.GetViewModel(1);
			var handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript("FeatureEol.SetEolValueScript", CommunicationManager.Instance);
			handler.WriteNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			model.EOLValue.Value = 1000;
			model.Validate();
			Assert.NotEqual(ParameterStatus.Invalid, model.EOLValue.Status);

			model.EOLValue.Value = 750;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.EOLValue.Status);
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());

			model.EOLValue.Value = 128000;
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}
	}
}
