using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using FeatureCctMultiChannel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CCT multichannel part through its plug-in, against the DALI stand-in: its version 1 script
	/// reads and writes memory bank 193.5 (0xC105) from location 4.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureCctMultiChannelTests
	{
		// Bank 193.5: last location 52, lock byte FF; min 2700, max 6500, CCT 4000, efficacies 117 and 100,
		// 2 curves (3000 K 60/40 %, 5000 K 30/70 %), then 8 empty curve slots.
		private const string Bus = @"{ ""interface"": { ""deviceId"": 1, ""serialNumber"": ""DB2-019"", ""deviceState"": ""Application"", ""build"": ""2.4.1"", ""supplyCurrent"": 120 },
  ""randomSeed"": 19, ""controlGear"": [ { ""shortAddress"": 0, ""randomAddress"": ""0x190001"", ""deviceType"": 8, ""versionNumber"": 8,
    ""memoryBanks"": { ""0"": ""1A 00 5E 07 ED FA FF 37 A8 01 02 00 00 00 00 00 12 34 56 01 00 08 08 FF 00 01 00"",
      ""193.5"": ""34 00 FF 00 0A 8C 19 64 0F A0 75 64 02 0B B8 3C 28 13 88 1E 46 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00"" } } ] }";

		private static ICommunicationManager ManagerOnOwnBus()
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.WriteAllText(busFile, Bus);
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			handler.ShowSettingsWindow();
			handler.Connect();
			return CommunicationManager.Instance;
		}

		[Fact]
		public void ReadFillsTheViewModelFromBank193Dot5AndAChangeIsWrittenBackAsItsBytes()
		{
			ICommunicationManager manager = ManagerOnOwnBus();
			IFeaturePlugin plugin = new FeatureCctMultiChannel.FeatureCctMultiChannel();
			var model = (CctMultiChannelViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var done = new AutoResetEvent(false);
			bool result = false;
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
			handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
			handler.Script = plugin.GetScript(CctMultiChannelScriptV1.GET_CCT_SCRIPT_DATA_VERSION_1, manager);
			handler.ReadNode = handler.WriteNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			handler.TempModel = (CctMultiChannelViewModelData)model.Clone();

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.True(result);
			var read = (CctMultiChannelViewModelData)handler.TempModel;
			Assert.Equal(new[] { 2700, 6500, 4000, 117, 100, 2 }, new[] { read.MinCctValue.Value, read.MaxCctValue.Value, read.CctValue.Value, read.WarmEfficacy.Value, read.ColdEfficacy.Value, read.NumberOfActiveCurves.Value });
			Assert.Equal(new[] { 5000, 30, 70 }, new[] { read.CctCurves.Parameters[1].CctCurveValueParameter.Value, read.CctCurves.Parameters[1].WarmPercentageParameter.Value, read.CctCurves.Parameters[1].ColdPercentageParameter.Value });

			model.Copy(read);
			model.CctValue.Value = 3500;
			model.CctCurves.Parameters[0].WarmPercentageParameter.Value = 20;
			handler.WriteConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.True(result);

			CommunicationMessage stored = null;
			manager.DataContainerRead(handler.WriteNode, 0xC105, 2, 19, m => { stored = m; done.Set(); });
			Assert.True(done.WaitOne(10000));
			Assert.Equal(new byte[] { 0xFF, 0x00, 0x0A, 0x8C, 0x19, 0x64, 0x0D, 0xAC, 0x75, 0x64, 0x02, 0x0B, 0xB8, 0x14, 0x28, 0x13, 0x88, 0x1E, 0x46 }, stored.Data);
		}

		/// <remarks>
		/// The plug-in's own view model overflows the stack when its rule finds a fault, so the rule is
		/// checked on a copy of it (as a loaded file gives); a file's version conversion takes its
		/// numbers from the undecoded ConstantProvider table, so only the curve count check before it is
		/// reached.
		/// </remarks>
		[Fact]
		public void CurvesOverAHundredPercentAreInvalidAndAFileWithTooManyCurvesIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCctMultiChannel.FeatureCctMultiChannel();
			var model = (CctMultiChannelViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);
			model.NumberOfActiveCurves.Value = 2;
			model.CctCurves.Parameters[1].CctCurveValueParameter.Value = 3000;
			model.Validate();
			Assert.True(model.IsValid);
			FeatureData file = handler.GetFeatureData(true);
			Assert.Equal(2, file.ItemData[FeatureSet.CctMultiChannel.NumberOfCctCurves].FeatureData.Rows[0][FeatureSet.CctMultiChannel.NumberOfCctCurves]);

			var copy = (CctMultiChannelViewModelData)model.Clone();
			copy.CctCurves.Parameters[1].WarmPercentageParameter.Value = 60;
			copy.CctCurves.Parameters[1].ColdPercentageParameter.Value = 50;
			copy.Validate();
			Assert.False(copy.IsValid);
			Assert.Equal(ParameterStatus.Invalid, copy.CctCurves.Parameters[1].ColdPercentageParameter.Status);
			Assert.Empty(errors);

			file.ItemData[FeatureSet.CctMultiChannel.NumberOfCctCurves].FeatureData.Rows[0][FeatureSet.CctMultiChannel.NumberOfCctCurves] = 11;
			Assert.Null(handler.SetFeatureData(file, true, true));
			Assert.Single(errors);
		}

		[Fact]
		public void ACctValueAboveTheMaximumShowsItsMessageOnTheCctValue()
		{
			IFeaturePlugin plugin = new FeatureCctMultiChannel.FeatureCctMultiChannel();
			var model = (CctMultiChannelViewModel)plugin.GetViewModel(1);
			model.MinCctValue.Value = 2700;
			model.MaxCctValue.Value = 6500;
			model.CctValue.Value = 7000;

			model.Validate();

			Assert.False(model.IsValid);
			Assert.NotEmpty(model.CctValue.StatusMessage);
		}
	}
}
