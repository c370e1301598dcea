using System;
using System.Collections.Generic;
using FeatureGenerics;

namespace FeaturesHandler.MasterFeatureHandler
{
    /// <summary>
    /// The results of all features a master feature handler handled in one action.
    /// </summary>
    public class MasterFeatureHandlerResultEventArgs : EventArgs
    {
        public MasterFeatureHandlerResultEventArgs(List<ResultEventArgs> resultEventArgs)
        {
            ResultEventArgs = resultEventArgs;
        }

        public List<ResultEventArgs> ResultEventArgs { get; }
    }
}
