using System.Collections.Generic;
using FeatureGenerics;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    public partial class WriteFeatureDataActivity
    {
        /// <summary>
        /// A master feature handler has written its features: its results are kept and the next
        /// handler writes, or the write finishes after the last one.
        /// </summary>
        private void masterFeatureHandler_ActionDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            if (_results == null)
                _results = new List<ResultEventArgs>();

            _results.AddRange(e.ResultEventArgs);

            var next = _currentFeatureHandler.Next;

            if (next != null)
                NextFeatureHandlerHandleFeatures(next);
            else
                Finish();
        }
    }
}
