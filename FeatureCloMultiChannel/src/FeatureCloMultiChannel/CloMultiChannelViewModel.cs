using FeatureGenerics.ViewModel;
using System;

namespace FeatureCloMultiChannel
{
    /// <summary>
    /// Editable view model for the multi-channel feature. Its state and events come from
    /// CloMultiChannelViewModelData.
    /// </summary>
    public class CloMultiChannelViewModel : CloMultiChannelViewModelData
    {
        #region public methods

        public CloMultiChannelViewModel( string featureId, string readableName,
                Int32 featureVersion = 1, Int32? featureIdExtension = null )
            : base( featureId, readableName, featureVersion, featureIdExtension )
        {
        }

        /// <summary>
        /// Copies the specified view model to this instance of the view model.
        /// </summary>
        /// <param name="model">model from which should this instance copy all the data</param>
        public override void Copy( FeatureViewModel model )
        {
            // Handlers are detached while the base copy sets the values, so the copy does not
            // raise a change for each field.
            UnsubscribeEvents();
            base.Copy( model );
            SubscribeEvents();

            // After the handlers are attached again, one change notification is sent for the whole
            // copy.
            InvokeViewModelChanged( false );
        }
        #endregion
    }
}
