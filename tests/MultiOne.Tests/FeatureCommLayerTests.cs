using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCommLayerTests
	{
		private const string Gear = "{ \"shortAddress\": 30, \"randomAddress\": \"0x30A0B0\", \"memoryBanks\": { \"95\": \"20 00 FF 00 C8 FE 00 14\" } }";

		[Fact]
		public void TrackingSixFeaturesReportsCompletionOnceEveryFeatureIsAnswered()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				ICommunicationLayer layer = CommunicationManager.Instance.SwitchToProtocol(CommType.Dali);
				var progress = new List<double>();
				EventHandler<ProgressStatusEventArgs> received = (s, e) => progress.Add(e.Progress);
				layer.ProgressReceiver += received;
				try
				{
					// One read a feature, each answered before the next starts, as the features screen reads six features.
					layer.TrackStart(6);
					for (int feature = 0; feature < 6; feature++)
					{
						DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(30), 0x5F00, 0, 1);
					}

					Assert.Equal(100.0, progress[progress.Count - 1], 6);
				}
				finally
				{
					layer.ProgressReceiver -= received;
					layer.TrackStop();
				}
			}
		}
	}
}
