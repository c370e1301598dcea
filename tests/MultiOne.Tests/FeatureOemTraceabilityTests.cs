using FeatureGenerics.ViewModel;
using FeatureOemTraceability;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The OEM traceability part's identification number rule only (GeneralFieldsValidator, through the view model's
	/// Validate): the part has no plug-in class, and its scripts take the bank number and bank index from the
	/// undecoded CodeSource table (each entry stands as its own number), so they cannot reach a real bank.
	/// </summary>
	public class FeatureOemTraceabilityTests
	{
		[Fact]
		public void ATypedIdentificationNumberMustBeANumberAndLosesItsLeadingZeros()
		{
			var model = new OemTraceabilityViewModelData(FeatureSet.OemTraceability.FeatureId, FeatureSet.OemTraceability.ShortName);
			model.UseDeviceUid.Value = false;

			model.IdentificationNumber.Value = "12x4";
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.IdentificationNumber.Status);
			Assert.Equal("12x4", model.IdentificationNumber.Value);

			model.IdentificationNumber.Value = "0071";
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.IdentificationNumber.Status);
			Assert.Equal("71", model.IdentificationNumber.Value);
		}
	}
}
