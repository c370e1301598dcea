using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using Utility;

namespace FeaturesHandler
{
    /// <summary>
    /// Defines the functionality to carry feature information.
    /// </summary>
    /// <seealso cref="FeaturesHandler.IFeatureInfo" />
    public class FeatureInfo : IFeatureInfo
    {
        #region Constructor & destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo" /> class.
        /// </summary>
        /// <param name="dataHandler">The data handler of a feature.</param>
        /// <param name="fileHandler">The file handler interface.</param>
        /// <param name="feature">The feature to check.</param>
        /// <param name="viewModel">The feature view model.</param>
        /// <param name="featureSettings">The feature settings.</param>
        /// <param name="privileges">File generation privileges.</param>
        /// <param name="isSoftwareOnlyFeature">A value indicating whether feature is a software only feature.</param>
        /// <param name="featureType">The feature type.</param>
        internal FeatureInfo(IScriptDataHandler dataHandler, IFileDataHandler fileHandler, IFeatures feature, 
            FeatureViewModel viewModel, IFeatureSettings featureSettings, IPrivileges privileges, 
            bool isSoftwareOnlyFeature = false, FeatureType featureType = FeatureType.Custom)
        {
            // The script and file handlers are kept here and also wrapped in the facade below, so
            // both refer to the same handler instances.
            this.ScriptHandler = dataHandler;
            this.FileHandler = fileHandler;
            // Reads feature.FeatureId, so a null feature throws here before any property is
            // assigned.
            this.DataHandlerFacade = new FeatureDataHandlerFacade(feature.FeatureId, dataHandler, fileHandler, privileges);
            this.Feature = feature;
            this.ViewModel = viewModel;
            this.FeatureSettings = featureSettings;
            this.IsSoftwareOnlyFeature = isSoftwareOnlyFeature;
            // Defaults to FeatureType.Custom when the caller leaves it out.
            this.FeatureType = featureType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo" /> class.
        /// </summary>
        /// <param name="dataHandler">The data handler of a feature.</param>
        /// <param name="feature">The feature to check.</param>
        /// <param name="viewModel">The feature active check to show in wizard.</param>
        /// <param name="featureSettings">The feature settings.</param>
        /// <param name="privileges">File generation privileges.</param>
        /// <param name="isSoftwareOnlyFeature">A value indicating whether feature is a software only feature.</param>
        internal FeatureInfo(IScriptDataHandler dataHandler, IFeatures feature, FeatureViewModel viewModel,
            IFeatureSettings featureSettings, IPrivileges privileges, bool isSoftwareOnlyFeature = false)
        {
            this.ScriptHandler = dataHandler;
            // This overload has no file handler, so FileHandler stays null and the facade is given
            // null for it; file operations have to handle that.
            this.DataHandlerFacade = new FeatureDataHandlerFacade(feature.FeatureId, dataHandler, null, privileges);
            this.Feature = feature;
            this.ViewModel = viewModel;
            this.FeatureSettings = featureSettings;
            // FeatureType is not set here and keeps the enum default, which may differ from the
            // Custom default used by the other overloads.
            this.IsSoftwareOnlyFeature = isSoftwareOnlyFeature;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo" /> class.
        /// </summary>
        /// <param name="dataHandler">The data handler of a feature.</param>
        /// <param name="fileHandler">The data handler for files.</param>
        /// <param name="feature">The feature to check.</param>
        /// <param name="viewModel">The feature active check to show in wizard.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="privileges">File generation privileges.</param>
        /// <param name="featureIdExtension">Additional feature id extension.</param>
        /// <param name="isSoftwareOnlyFeature">A value indicating whether feature is a software only feature.</param>
        /// <param name="featureType">The feature type.</param>
        internal FeatureInfo(IScriptDataHandler dataHandler, IFileDataHandler fileHandler, IFeatures feature, FeatureViewModel viewModel,
            int featureVersion, IPrivileges privileges, int? featureIdExtension = null, bool isSoftwareOnlyFeature = false, FeatureType featureType = FeatureType.Custom) 
            :this(dataHandler, fileHandler, feature, viewModel, new FeatureSettings(feature.FeatureId, featureVersion, featureIdExtension), 
                 privileges, isSoftwareOnlyFeature, featureType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo" /> class.
        /// </summary>
        /// <param name="featureDataHandler">The feature data handler containing scripts and relays the request.</param>
        /// <param name="feature">The feature to check.</param>
        /// <param name="viewModel">The feature active check to show in wizard.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">Additional feature id extension.</param>
        /// <param name="isSoftwareOnlyFeature">A value indicating whether feature is a software only feature.</param>
        /// <param name="featureType">The feature type.</param>
        internal FeatureInfo(FeatureDataHandlerFacade featureDataHandler, IFeatures feature, FeatureViewModel viewModel, 
            int featureVersion, int? featureIdExtension = null, bool isSoftwareOnlyFeature = false, FeatureType featureType = FeatureType.Custom)
        {
            // When a ready facade is supplied, the separate script and file handlers are left
            // null; all data access has to go through DataHandlerFacade.
            this.ScriptHandler = null;
            this.FileHandler = null;
            this.Feature = feature;
            this.ViewModel = viewModel;
            this.IsSoftwareOnlyFeature = isSoftwareOnlyFeature;
            // The settings are built from the feature id, version and optional id extension, the
            // same way as in the version-based overload above.
            this.FeatureSettings = new FeatureSettings(feature.FeatureId, featureVersion, featureIdExtension);
            this.DataHandlerFacade = featureDataHandler;
            this.FeatureType = featureType;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the Script data handler which handles the DFG.
        /// </summary>
        /// <value>
        /// The Script data handler which handles all the function calls.
        /// </value>
        public IScriptDataHandler ScriptHandler
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the File data handler which handles the DFG.
        /// </summary>
        /// <value>
        /// The File data handler which handles all the function calls.
        /// </value>
        public IFileDataHandler FileHandler
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Feature specific data handler facade which handles the DFG.
        /// </summary>
        /// <value>
        /// The Feature data handler which handles all the function calls and teh request processing or redirection.
        /// </value>
        public IFeatureDataHandlerFacade DataHandlerFacade
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the object of IFeatures interface which actually contains feature details.
        /// <remarks>
        /// This object is generally used in wizard to show the feature name in a map lines form.
        /// </remarks>
        /// </summary>
        /// <value>
        /// The object of IFeatures interface.
        /// </value>
        public IFeatures Feature
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the feature is selected via check in view model.
        /// <remarks>
        /// This property is generally used in Wizard to disable the next button.
        /// </remarks>
        /// </summary>
        /// <value>
        ///   <c>true</c> if the feature selected via check; otherwise, <c>false</c>.
        /// </value>
        public bool Selected
        {
            // New features start selected, so a wizard treats every feature as chosen until the
            // user clears it.
            get;
            set;
        } = true;

        /// <summary>
        /// Gets the feature view model.
        /// </summary>
        /// <value>
        /// The <see cref="FeatureViewModel"/>
        /// </value>
        public FeatureViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets the feature settings.
        /// </summary>
        /// <value>
        /// The <see cref="IFeatureSettings"/>
        /// </value>
        public IFeatureSettings FeatureSettings { get; private set; }

        /// <summary>
        /// Gets or sets the feature type.
        /// </summary>
        public FeatureType FeatureType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this feature is OEM read protected or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this feature is OEM read protected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOemReadProtected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether OEM write protection can be applied to this feature.
        /// </summary>
        /// <value>
        ///   <c>true</c> if OEM write protection can be applied to this feature; otherwise, <c>false</c>.
        /// </value>
        public bool IsOemWriteProtectable { get; set; }

        /// <summary>
        /// Gets a value indicating whether the feature is written to device.
        /// </summary>
        public bool IsWrittenToDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this feature is software only feature.
        /// </summary>
        public bool IsSoftwareOnlyFeature { get; set; }

        #endregion
    }
}
