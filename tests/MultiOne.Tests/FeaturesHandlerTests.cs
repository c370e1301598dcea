using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DevLayer;
using FeatureDali102;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler.Export;
using FeaturesHandler.Export.Diagnostics;
using FeaturesHandler.FileHandler;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	public class FeaturesHandlerTests
	{
		/// <summary>
		/// The plug-in that FeaturesHandler's FeaturePluginLoader loaded for a feature from the Feature*.dll files beside
		/// FeaturesHandler.dll (the tests' own folder), as the program finds it.
		/// </summary>
		internal static FeatureGenerics.Interfaces.IFeaturePlugin LoadedPlugin(string featureId)
		{
			Type loader = typeof(FeaturesHandler.FileHandler.FeatureFileHandler).Assembly.GetType("FeaturePluginLoader", true);
			var plugin = (FeatureGenerics.Interfaces.IFeaturePlugin)loader.GetMethod("FindPlugin").Invoke(null, new object[] { featureId });
			Assert.NotNull(plugin);
			return plugin;
		}

		/// <summary>Lists, in a domain of its own, the plug-ins FeaturePluginLoader finds beside FeaturesHandler.dll.</summary>
		public class PluginFolder : MarshalByRefObject
		{
			public string[] LoadedFeatureIds()
			{
				Type loader = Assembly.Load("FeaturesHandler").GetType("FeaturePluginLoader", true);
				var plugins = (System.Collections.IEnumerable)loader.GetProperty("Plugins").GetValue(null);
				return plugins.Cast<FeatureGenerics.Interfaces.IFeaturePlugin>().Select(p => p.FeatureId).ToArray();
			}
		}

		[Fact]
		public void OlderConfigurationFileIsUpgradedOnLoadAndItsValuesLoadIntoANewModel()
		{
			var plugin = new FeatureDali102.FeatureDali102();
			var handler = (IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1));
			FeatureData dali102 = handler.GetFeatureData(true);
			dali102.ItemData[FeatureSet.Dali102.MinLevel].FeatureData.Rows[0][0] = (byte)0x30;
			var enabled = new DataTable(FeatureSet.Owp.EnabledFeatures) { Columns = { { FeatureSet.Owp.EnabledFeatures, typeof(string) } } };
			enabled.Rows.Add(FeatureSet.DaliPowerSupply.FeatureId);
			var owp = new FeatureData(FeatureSet.Owp.FeatureId, null, 1);
			owp.ItemData.Add(FeatureSet.Owp.EnabledFeatures, new FeatureItemData { ItemName = FeatureSet.Owp.EnabledFeatures, FeatureData = enabled });
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

			FeatureFileHandler.SaveFeatureFile(path, new SaveData { ToolVersion = "3.12", Features = { dali102, owp } });
			// A file a version 9 tool wrote.
			File.WriteAllText(path, File.ReadAllText(path).Replace(" Version=\"" + SaveData.SAVE_DATA_VERSION + "\"", " Version=\"9\""));
			SaveData read = FeatureFileHandler.OpenFeatureFile(path);
			Assert.Equal(9, read.Version);
			List<string> messages = null;
			var device = new Device(new DeviceNode(ProtocolType.Dali) { Name = "LED driver", Version = "1.2" }, null, null, ApplicationProfile.Professional, true, null);
			FeatureFileHandler.ConvertFeatureData(read, false, device, ref messages);

			Assert.Equal(SaveData.SAVE_DATA_VERSION, read.Version);
			Assert.Empty(messages);
			Assert.Equal(FeatureSet.SrPowerSupply.FeatureId, read.Features[1].ItemData[FeatureSet.Owp.EnabledFeatures].FeatureData.Rows[0][0]);
			var loaded = (Dali102ViewModelData)handler.SetFeatureData(read.Features[0], true, true);
			Assert.Equal(0x30, loaded.MinLevel.Value);

			read.Version = -1;
			Assert.Throws<InvalidOperationException>(() => FeatureFileHandler.ConvertFeatureData(read, false, device, ref messages));
			File.Delete(path);
		}

		[Fact]
		public void PluginLoaderLoadsThePluginOfItsFolderAndSkipsAFileThatIsNone()
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string folder = Path.Combine(Path.GetTempPath(), "h11plugins-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(bin).Where(f => !Path.GetFileName(f).StartsWith("Feature", StringComparison.Ordinal)))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			foreach (string library in new[] { "FeaturesHandler.dll", "FeatureGenerics.dll", "FeatureDali102.dll" })
				File.Copy(Path.Combine(bin, library), Path.Combine(folder, library));
			File.WriteAllText(Path.Combine(folder, "FeatureNotAPlugin.dll"), "not an assembly");
			AppDomain domain = AppDomain.CreateDomain("plugins", null, new AppDomainSetup { ApplicationBase = folder });
			try
			{
				var lister = (PluginFolder)domain.CreateInstanceAndUnwrap(typeof(PluginFolder).Assembly.FullName, typeof(PluginFolder).FullName);
				Assert.Equal(new[] { FeatureSet.Dali102.FeatureId }, lister.LoadedFeatureIds());
			}
			finally
			{
				AppDomain.Unload(domain);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void DiagnosticsExportStartedWithACancelledTokenIsReportedFinished()
		{
			var viewModel = new ExportViewModel();
			var export = new ExportDiagnosticsHandler(viewModel, null, ApplicationProfile.Professional);
			export.AddDevice(new Device(new DeviceNode(ProtocolType.Dali) { Name = "LED driver", Version = "1.2" }, null, null, ApplicationProfile.Professional, true, null));
			viewModel.Devices.Single().Selected = true;
			var finished = new ManualResetEventSlim();
			export.ActionFinished += (s, e) => finished.Set();
			var cancelled = new CancellationTokenSource();
			cancelled.Cancel();

			export.Export(null, cancelled.Token);

			Assert.True(finished.Wait(10000));
			Assert.False(export.IsExporting);
		}

		[Fact]
		public void Dali207MCHandlerWritesTheDali207FeatureBesideAnMCFeatureWithoutAPreRead()
		{
			FeaturesHandler.IFeatureInfo dali207 = FeatureScreenTests.BuildFeatureInfos(FeatureSet.Dali207, 1).Single();
			var mcModel = new FeatureDali207MC.Dali207MCViewModel(FeatureSet.Dali207MC.FeatureId, FeatureSet.Dali207MC.ShortName, 3) { IsPartialWrite = true };
			// The factory cannot build the MC info (no licence feature code for it), so it is built over its view model alone, as in Dali102MCScreenTests.
			var dali207MC = (FeaturesHandler.IFeatureInfo)Activator.CreateInstance(typeof(FeaturesHandler.FeatureInfo), BindingFlags.NonPublic | BindingFlags.Instance, null,
				new object[] { null, FeatureSet.Dali207MC, mcModel, 3, null, false, FeatureType.Custom }, null);
			var handler = new FeaturesHandler.MasterFeatureHandler.Dali207MCMasterFeatureHandler();
			FeaturesHandler.MasterFeatureHandler.MasterFeatureHandlerResultEventArgs done = null;
			handler.ActionDone += (s, e) => done = e;
			handler.AddFeatureInfo(dali207);
			handler.AddFeatureInfo(dali207MC);
			handler.SetDataHandlerFacadeEvents(dali207);
			dali207.Selected = true;
			dali207MC.Selected = false;

			handler.HandleFeatureInfos(ReadWriteStatus.Writing, false, false);

			// The stand-in licence grants no writing, so the write is answered with an error.
			Assert.Equal(FeatureGenerics.CommunicationAction.WritingFeatureToDevice, Assert.Single(done.ResultEventArgs).CommunicationAction);
		}

		[Fact]
		public void RetryHandlerAwaitsTheOutcomeOfEachRetryOfAnOperationThatAnswersLater()
		{
			int calls = 0;
			Action read = () =>
			{
				int call = ++calls;
				var sync = Utility.Retry.RetryHandler.GetSync();
				// Answers later, as a memory bank read's reply does: the first attempt fails, the retry succeeds.
				new Thread(() => { Thread.Sleep(200); sync.Set(call > 1); }).Start();
			};
			var retry = new Utility.Retry.RetryHandler(3);
			retry.Add(read);

			retry.Execute();

			Assert.Equal(2, calls);
		}

		[Fact]
		public void TraceabilitySessionSendsTheUserIdInSevenBitSegments()
		{
			var comm = new FeatureGenericsTests.ReadRecorder();
			var traceability = new FeaturesHandler.TraceabilityFacade(comm);

			traceability.StartSession(0, 0, 0x3ABCD, new SimpleVersion(1, 2, 3, 4), 0x1234, new NetworkNode(ProtocolType.Dali));

			// The first parameter block, from location 4: the user id's segments from bit 28 down, then interface and programmer type.
			Assert.Equal(new byte[] { 0x00, 0x00, 0x0E, 0x57, 0x4D, 0, 0 }, comm.Writes.First(w => w.Item1 == 4).Item2);
		}
	}
}
