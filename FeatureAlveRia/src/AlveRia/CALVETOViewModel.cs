using FeatureGenerics.ViewModel;

namespace AlveRia
{
    /// <summary>
    /// ViewModel of the CALVETO
    /// </summary>
    public sealed class CALVETOViewModel : CALVETOViewModelData
    {
        public CALVETOViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Copies all of the existing members from the given model to this instance.
        /// Also unsubscribes and resubscribes events
        /// </summary>
        /// <param name="model"><see cref="FeatureViewModel"/> which will be copied</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events stay detached while members are overwritten, so that copying does not fire
            // change handlers partway through.
            UnsubscribeEvents();
            // The result of the as-cast is read after base.Copy, so a model that is not
            // CALVETOViewModelData throws there.
            var calveto = model as CALVETOViewModelData;
            base.Copy(model);
            DefaultMode = calveto.DefaultMode;
            SubscribeEvents();
            // A single change notification is raised once the copy is complete and events are
            // attached again.
            InvokeViewModelChanged(false);
        }
    }
}
