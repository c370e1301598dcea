using System.Threading;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Coded Light Randomize plug-in (part FeatureCodedLightRandomize) as FeaturePluginLoader loads it.
	/// No file gives where the feature's enabled flag lives on a device, so its script writes nothing and
	/// the handler reports the write as failed rather than as done.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCodedLightRandomizeTests
	{
		[Fact]
		public void EnabledWriteIsReportedAsFailed()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.CodedLightRandomize.FeatureId);
			var model = plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var written = new ManualResetEventSlim();
			bool? result = null;
			handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
			handler.Script = plugin.GetScript(FeatureSet.CodedLightRandomize.FeatureId, CommunicationManager.Instance);
			handler.WriteNode = DaliFeatureBus.Driver(1);
			model.FeatureEnabled = true;

			handler.WriteEnabled();

			Assert.True(written.Wait(10000));
			Assert.False(result);
		}
	}
}
