using FeatureSelfContainedEmergency;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The self-contained emergency part's validation only: its plug-in and every script/handler file
	/// are left out of its build, and its banks come from the undecoded ParameterCodeTable, so nothing
	/// of it reaches a driver; its view model holds the correction rules.
	/// </summary>
	public class FeatureSelfContainedEmergencyTests
	{
		[Fact]
		public void AustraliaAndAutomaticTestModeForceTheirFixedValuesOnCorrection()
		{
			var model = new SelfContainedEmergencyViewModel(FeatureSet.SelfContainedEmergency.FeatureId, "Emergency", 1);
			model.EmRegion.Value = (byte)RegionSelection.Australia;
			model.EmDurationTestAcceptTime.Value = 60;
			model.EmSelfTestMode.Value = (byte)SelfTestMode.Automatic;
			model.EmFunctionTestInterval.Value = 7;
			model.EmDurationTestInterval.Value = 52;

			model.ValidateAndCorrect();

			Assert.Equal(model.DurationTestAustraliaDefault, model.EmDurationTestAcceptTime.Value);
			Assert.Equal(90, model.EmDurationTestAcceptTime.Value);
			Assert.Equal(28, model.EmFunctionTestInterval.Value);
			Assert.Equal(24, model.EmDurationTestInterval.Value);

			model.EmRegion.Value = (byte)RegionSelection.UnitedStates;
			model.EmDurationTestAcceptTime.Value = 60;
			model.EmSelfTestMode.Value = (byte)SelfTestMode.CommandBased;
			model.EmFunctionTestInterval.Value = 7;
			model.ValidateAndCorrect();
			Assert.Equal(60, model.EmDurationTestAcceptTime.Value);
			Assert.Equal(7, model.EmFunctionTestInterval.Value);
		}
	}
}
