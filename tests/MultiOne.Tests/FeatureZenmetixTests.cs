using System;
using FeatureZenmetix;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Zenmetix part's model check only: its script id, bank, offsets, the settings-file versions it converts and
	/// its model limits all come from undecoded tables (ConstantLookup, StringLookup: each entry stands as its own
	/// number), so no bank, file version or level is used here.
	/// </summary>
	public class FeatureZenmetixTests
	{
		[Fact]
		public void TheValidatorTakesTheZenmetixModelAndRefusesAnyOther()
		{
			var plugin = new FeatureZenmetix.FeatureZenmetix();

			ZenmetixModelValidator.ValidateModel(plugin.GetViewModel(1));
			Assert.Throws<ArgumentException>(() => ZenmetixModelValidator.ValidateModel(new FeatureLumiStep.FeatureLumiStep().GetViewModel(1)));
		}

		[Fact]
		public void ANewModelTakesItsDefaultPolarityAsValid()
		{
			var model = (ZenmetixViewModel)new FeatureZenmetix.FeatureZenmetix().GetViewModel(1);

			model.Validate();

			Assert.Equal(FeatureGenerics.ViewModel.ParameterStatus.Valid, model.Polarity.Status);
		}
	}
}
