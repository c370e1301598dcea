using System.Collections.Generic;
using FeatureGenerics;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    public partial class VerifyFeatureDataActivity
    {
        /// <summary>
        /// A master feature handler has verified its features: its results are kept and the next
        /// handler is verified, or the verification finishes after the last one.
        /// </summary>
        private void OnActionDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            if (_results == null)
                _results = new List<ResultEventArgs>();

            _results.AddRange(e.ResultEventArgs);

            var next = _currentFeatureHandler.Next;

            if (next != null)
                VerifyFeatureHandler(next);
            else
                FinishVerification();
        }
    }
}
