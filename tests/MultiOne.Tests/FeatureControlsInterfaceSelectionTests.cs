using System.Collections.Generic;
using FeatureControlsInterfaceSelection;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The controls interface selection part's rule on its view model only: its script, data handler and
	/// plug-in files do not build (left out in its csproj), so nothing reads or writes a bank.
	/// </summary>
	public class FeatureControlsInterfaceSelectionTests
	{
		[Fact]
		public void OnlyADimmingInterfaceTakesOthersAsOverridesAnyOtherCombinationClearsTheSelection()
		{
			var model = new ControlsInterfaceSelectionViewModel("ControlsInterfaceSelection", "Controls interface");
			var available = new ContainerParameter<Parameter<string>>("AvailableInterfaces");
			foreach (string name in new[] { "LineSwitch", "Dynadim", "CodedMains" })
				available.Parameters.Add(new Parameter<string>(name, name) { Value = name });
			model.AvailableInterfaces = available;
			model.OverrideInterfaces.Parameters.Add(new Parameter<string>("CodedMains", "CodedMains") { Value = "CodedMains" });
			model.OverrideInterfaces.Parameters.Add(new Parameter<string>("LineSwitch", "LineSwitch") { Value = "LineSwitch" });

			Assert.True(model.SetSelectedInterfaces(new List<string> { "CodedMains", "Dynadim" }));
			Assert.Equal(1, model.SelectedInterface.Value);
			Assert.Equal(new Dictionary<string, bool> { { "CodedMains", true }, { "LineSwitch", false } }, model.OverrideInterfacesFeaturesWithValues);
			model.Validate();
			Assert.True(model.IsValid);

			Assert.False(model.SetSelectedInterfaces(new List<string> { "LineSwitch", "AmpDim" }));
			Assert.Equal(-1, model.SelectedInterface.Value);
			model.Validate();
			Assert.False(model.IsValid);

			Assert.False(model.SetSelectedInterfaces(new List<string> { "Dynadim", "AmpDim" }));
			Assert.Equal(-1, model.SelectedInterface.Value);
			Assert.Empty(model.OverrideInterfaces.Parameters);
		}
	}
}
