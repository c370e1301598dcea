using System.Collections.Generic;
using FeatureGenerics;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    public partial class ReadFeatureDataActivity
    {
        /// <summary>
        /// A master feature handler has read its features: its results are kept and the next
        /// handler is read, or the results are checked after the last one.
        /// </summary>
        private void FeatureHandlerTaskDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            if (_results == null)
                _results = new List<ResultEventArgs>();

            _results.AddRange(e.ResultEventArgs);

            ReadNextFeatureHandler();
        }
    }
}
