namespace FeatureLcu2070
{
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Representing a model containing data
    /// model can be displayed in a view
    /// </summary>
    public sealed class Lcu2070ViewModel : Lcu2070ViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Lcu2070ViewModel"/> class.
        /// The constructor. Will set default values and attach to events.
        /// </summary>
        /// <param name="featureId">A unique ID for this interface part used in StateController (e.g.FuSaDLL.KKA).
        /// This id is unique for this part(SWC or ECU node). The id is used as described in
        /// constructor argument documentation.</param>
        /// <param name="readableName">Human readable name - will be used for writing messages to log.
        /// Can be filtered by the function <b>Navigate</b> using the readable
        /// name as filter.</param>
        /// <param name="featureVersion">The supported feature version - can be the major version
        /// but also separate version for this interface.For instance vFSC_2_1(2 = major version).
        /// If no version is given the lib version is set as value(Major version).</param>
        /// <param name="featureIdExtension">Optional MU id. If given this MU id is added to every interface
        /// function used within a FSA part(FSA = State Controller, FSC = Issue Controller etc.)
        /// to this interface.The id will be used in the construction of the request packages that are
        /// received by this interface. The MU id can only be used with default verify MU functions.
        /// For assist functions; the MU id is only used in the log files and will not be used to 
        /// separate requests.</param>
        public Lcu2070ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Events are attached at construction, so Copy can always detach them first and attach
            // them again afterwards.
            this.SubscribeEvents();
        }

        /// <inheritdoc/>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached before copying so that setting each copied value does not fire
            // its own change handling while the model is only half updated.
            this.UnsubscribeEvents();

            // The change is reported once, before any value is copied, rather than once for each
            // property the copy touches.
            this.InvokeViewModelChanged(false);

            base.Copy(model);

            // Events are attached again only after the base copy has finished, so later edits are
            // handled as usual.
            this.SubscribeEvents();
        }
    }
}
