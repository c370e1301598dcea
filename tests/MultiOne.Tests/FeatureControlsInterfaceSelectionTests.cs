using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using FeatureControlsInterfaceSelection;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The controls interface selection plug-in (part FeatureControlsInterfaceSelection) as
	/// FeaturePluginLoader loads it, against the DALI stand-in: its InterfaceSelectionControls script keeps
	/// each interface's enabled flag in the interface's own bank (coded mains 0x2400 location 4, its
	/// override flag, inverted, at 5; line switch 0x6405 location 13; Dynadim 0x6403 location 4, its general
	/// byte at 7), and the view model's rule on the interfaces a device reports.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureControlsInterfaceSelectionTests
	{
		private const string Gear = "{ \"shortAddress\": 28, \"randomAddress\": \"0x286405\", \"memoryBanks\": { "
			+ "\"36\": \"05 00 FF 00 00 01\", \"100.5\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 01\", \"100.3\": \"07 00 FF 00 00 00 00 07\" } }";

		/// <summary>A model offering the interfaces by their feature ids, as the device reports them.</summary>
		internal static void Offer(ControlsInterfaceSelectionViewModelData model, params string[] names)
		{
			var available = new ContainerParameter<Parameter<string>>("AvailableInterfaces");
			foreach (string name in names)
				available.Parameters.Add(new Parameter<string>(name, name) { Value = name });
			model.AvailableInterfaces = available;
		}

		[Fact]
		public void TheEnabledInterfaceIsReadFromItsBankAndAChangedSelectionIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.ControlsInterfaceSelection.FeatureId);
				var model = (ControlsInterfaceSelectionViewModel)plugin.GetViewModel(1);
				Offer(model, FeatureSet.CodedMains.FeatureId, FeatureSet.LineSwitch.FeatureId, FeatureSet.Dynadim.FeatureId);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(28);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var done = new Semaphore(0, 20);
				bool result = true;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result &= e.Result; done.Release(); };
				handler.FeatureDataWritten += (s, e) => { result &= e.Result; done.Release(); };
				handler.Script = plugin.GetScript("InterfaceSelectionControls", CommunicationManager.Instance);

				handler.ReadConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(1, ((ControlsInterfaceSelectionViewModelData)handler.TempModel).SelectedInterface.Value);

				model.SelectedInterface.Value = 2;
				handler.WriteConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0, 1 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(28), 0x2400, 4, 2));
				Assert.Equal(new byte[] { 0 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(28), 0x6405, 13, 1));
				Assert.Equal(new byte[] { 1, 0, 0, 0x07 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(28), 0x6403, 4, 4));
			}
		}

		[Fact]
		public void TheEnabledInterfaceIsReadWhenTheDeviceOffersNoDynadim()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.ControlsInterfaceSelection.FeatureId);
				var model = (ControlsInterfaceSelectionViewModel)plugin.GetViewModel(1);
				Offer(model, FeatureSet.CodedMains.FeatureId, FeatureSet.LineSwitch.FeatureId);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				handler.ReadNode = DaliFeatureBus.Driver(28);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; read.Set(); };
				handler.Script = plugin.GetScript("InterfaceSelectionControls", CommunicationManager.Instance);

				handler.ReadConfiguration();
				Assert.True(read.Wait(10000));
				Assert.True(result);
				Assert.Equal(1, ((ControlsInterfaceSelectionViewModelData)handler.TempModel).SelectedInterface.Value);
			}
		}

		[Fact]
		public void OnlyADimmingInterfaceTakesOthersAsOverridesAnyOtherCombinationClearsTheSelection()
		{
			var model = new ControlsInterfaceSelectionViewModel("ControlsInterfaceSelection", "Controls interface");
			Offer(model, "LineSwitch", "Dynadim", "CodedMains");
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

	/// <summary>
	/// The controls interface selection screen as the features form builds it, through the plug-in. It is
	/// built but not shown: once shown, Mono keeps painting its combo box for good.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureControlsInterfaceSelectionScreenTests
	{
		[Fact]
		public void TheScreenShowsTheSelectedInterface()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.ControlsInterfaceSelection, 1);
			FeatureScreenTests.ShowScreen<ZentevikControlsInterfaceSelectionControl>(FeatureSet.ControlsInterfaceSelection, infos, model =>
			{
				var selection = (ControlsInterfaceSelectionViewModel)model;
				FeatureControlsInterfaceSelectionTests.Offer(selection, FeatureSet.LineSwitch.FeatureId, FeatureSet.Dynadim.FeatureId);
				selection.SelectedInterface.Value = 1;
			}, (model, control) => Assert.Contains(FeatureSet.GetLongNameByFeatureId(FeatureSet.Dynadim.FeatureId), control.SelectedDimInterface), shown: false);
		}
	}
}
