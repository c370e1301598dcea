using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Sealed mode model; event subscription is managed here so that every copy leaves exactly one
    /// set of listeners attached, whatever the state before.
    /// </summary>
    public sealed class ActiLumeModeViewModel : ActiLumeModeViewModelData
    {
        #region Constructor
        /// <summary>
        /// Listeners are attached on construction, so Copy must always detach before copying;
        /// otherwise a second subscription would fire each change twice.
        /// </summary>
        public ActiLumeModeViewModel(string featureId, string readableName, int mode, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, mode, fullFunctionality, featureVersion, featureIdExtension)
        {
            // Subscribe the Events of the menu to the local event handler
            SubscribeEvents();
        }
        #endregion

        #region Copy method
        /// <summary>
        /// Deep Copy method for Viewmodels. Because WPFs binding engine is only capable of using changed events
        /// from objects that are on the surface. So if you want the event propagated from CommunicationSettings, which is nested
        /// inside the Menu('s) you need to properly copy the individual properties. Additionally the events need to be unsubscribed
        /// and resubscribed again. All of that is done in this Copy method. So when writing a new Submenu, you will need to observe that.
        /// </summary>
        /// <param name="model">The model with the copy information</param>
        public override void Copy(FeatureViewModel model)
        {
            // If anything is currently subscribed unsubscribe all Events to avoid doubled events and loops
            UnsubscribeEvents();

            // Copy the Communication settings
            base.Copy(model);

            // Subscribe the Events to the local event handler
            SubscribeEvents();

            // Send Invoke to make sure the changes are temporarly saved in the main model
            InvokeViewModelChanged(true);
        }
        #endregion
    }
}
