using System;
using CommLayer;
using FeatureGenerics.DataHandler;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Fcc part through its plug-in as FeaturePluginLoader loads it. Its script's bank and locations are the
	/// numbers of an undecoded table (its bank number is a DALI bank 0 sub-bank, read-only on the stand-in), so the
	/// rule its data handler applies to a write is tested instead.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureFccTests
	{
		[Fact]
		public void AWriteByAUserWhoMayNeitherWriteNorReadTheEnabledFlagIsRefused()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Fcc.FeatureId);
			var handler = plugin.GetDataHandler(plugin.GetViewModel(1), null, new PrivilegesData { AllowConfigurationWrite = true });
			handler.Script = plugin.GetScript("28052", CommunicationManager.Instance);
			Assert.Equal("FccFeatureScript", handler.Script.GetType().Name);

			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}
	}
}
