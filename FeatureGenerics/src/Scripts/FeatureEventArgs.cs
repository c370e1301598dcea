/*
 * Carries a feature name, a boolean result and the network node it concerns to event handlers; the
 * values are set only by the constructor.
 */
using System;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    public class FeatureEventArgs : EventArgs
    {
        public FeatureEventArgs(string featureName, bool result, NetworkNode node)
        {
            FeatureName = featureName;
            Result=result;
            Node = node;
        }
        public string FeatureName { get; private set; }
        public bool Result { get; private set; }
        public NetworkNode Node { get; private set; }
    }
}
