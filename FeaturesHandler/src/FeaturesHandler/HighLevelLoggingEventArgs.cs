using System;
using FeaturesHandler.DataHandler;
using NetworkLayout;

namespace FeaturesHandler
{
    /// <summary>
    /// What the high level log shows of one read, write or reset of a feature.
    /// </summary>
    public class HighLevelLoggingEventArgs : EventArgs
    {
        public NetworkAddress Addr { get; set; }

        public string FeatureName { get; set; }

        public bool Succes { get; set; }

        public CommunicationState State { get; set; }

        public string FeatureSet { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
