/*
 * Defines a feature view model that re-wires its events around copying, plus default tables
 * mapping numeric test ids and Zigbee channels to display strings.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureFcc
{
	public sealed class FccViewModel : FccViewModelData
    {
		public FccViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) 
			: base(featureId, readableName, featureVersion, featureIdExtension)
        {
			SubscribeEvents();
        }

		public override void Copy(FeatureViewModel model)
        {
			// Events stay detached while base.Copy overwrites the data, then one forced change
			// notification reports the whole copy.
			this.UnsubscribeEvents();

			base.Copy(model);

			this.SubscribeEvents();

			this.InvokeViewModelChanged(forceFireEvent: true);
        }
    }

	public static class FccViewModelDefaults
    {
        public static Dictionary<int, string> FccTestIds
        {
            get
            {
                // Each get builds a new dictionary, so a caller's changes never reach other
                // callers.
                return new Dictionary<int, string>
                {
                    { 0, Strings.TestIdLinkStatus },
                    { 3, Strings.TestIdContinuousWaveMode },
                    { 4, Strings.TestIdUnmodulatedCarriers },
                    { 5, Strings.TestIdQpskCarriers },
                };
            }
        }

        public static Dictionary<int, string> FccZigbeeChannels
        {
            get
            {
                Dictionary<int, string> channels = new Dictionary<int, string>();

                // Keys run 11 to 26 inclusive, giving 16 entries, each formatted with its own
                // number.
                for (int c = 11; c <= 26; c++)
                {
                    channels.Add(c, string.Format(Strings.FccZigbeeChannelFormat, c));
                }

                return channels;
            }
        }
    }
}
