using System.Reflection;
using System.Threading;
using CommLayer;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The second script of the occupancy/daylight plug-in that FeaturesHandler's FeaturePluginLoader loads: the occupancy mode
	/// at location 9 and the eco level at location 13 of bank 4.32 (0x420). The view model cannot be made (its
	/// Strings resource name is an undecoded ResourceLookup entry), so the script's internal reads and writes are
	/// called by reflection; the settings row's banks are an undecoded table.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureOccupancyDaylightTests
	{
		private const string Gear = "{ \"shortAddress\": 44, \"randomAddress\": \"0x440052\", \"memoryBanks\": { \"4.32\": \"0D 00 FF "
			+ "00 00 00 00 00 00 01 00 00 00 05\" } }";

		private static void Call(IFeatureScript script, string method, params object[] args)
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, args);
		}

		[Fact]
		public void OccupancyModeAndEcoLevelAreReadFromTheirLocationsAndChangedOnesWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.OccupancyDaylight.FeatureId);
				var script = plugin.GetScript("OccupancyDaylightSetOccupancyModeAndEcoLevelScript", CommunicationManager.Instance);
				var node = DaliFeatureBus.Driver(44);
				var done = new CountdownEvent(2);
				int failed = 0;
				script.FeatureReceived += (s, e) => { if (!e.Result) Interlocked.Increment(ref failed); done.Signal(); };
				script.FeatureWritten += (s, e) => { if (!e.Result) Interlocked.Increment(ref failed); done.Signal(); };

				Call(script, "QueueOccupancyRead", node);
				Call(script, "QueueEcoLevelRead", node);
				Assert.True(done.Wait(10000));
				Assert.Equal(0, failed);
				Assert.Equal((byte)1, script.GetData(FeatureSet.OccupancyDaylight.OccupancyMode).Rows[0][0]);
				Assert.Equal((byte)5, script.GetData(FeatureSet.OccupancyDaylight.EcoLevel).Rows[0][0]);

				done.Reset(2);
				Call(script, "QueueOccupancyWrite", (byte)2, node);
				Call(script, "QueueEcoLevelWrite", (byte)7, node);
				Assert.True(done.Wait(10000));
				Assert.Equal(0, failed);
				Assert.Equal(new byte[] { 0xFF }, DaliFeatureBus.ReadBank(node, 0x420, 2, 1));
				Assert.Equal(new byte[] { 0x02 }, DaliFeatureBus.ReadBank(node, 0x420, 9, 1));
				Assert.Equal(new byte[] { 0x07 }, DaliFeatureBus.ReadBank(node, 0x420, 13, 1));
			}
		}
	}
}
