namespace FeatureBurnIn
{
    using System.Collections.Generic;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// ViewModel for BurnIn
    /// </summary>
    /// <seealso cref="FeatureGenerics.ViewModel.FeatureViewModel" />
    public class BurnInViewModelData : FeatureViewModel
    {
        /// <summary>
        /// These keys link the typed properties to the dictionary built in
        /// InitializeParameterDictionary; a key changed in only one place makes the getters throw.
        /// </summary>
        private static class BurnInParameterKeys
        {
            public static string TimeParameterKey => "BurnInTime";

            public static string LevelParameterKey => "BurnInLevel";

            public static string DefaultLevelParameterKey => "DefaultLevel";

            public static string DefaultTimeParameterKey => "DefaultTime";
        }

        // Parameter's own defaults for canClip, mask and checkMaskMinus1.
        private const bool DefaultShowParameter = true;
        private const ulong DefaultGroup = 65535;
        private const bool DefaultValue = false;

        public BurnInViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BurnInViewModelData"/> class as a copy of the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        private BurnInViewModelData(BurnInViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The dictionary must exist before copying so the four entries are there to receive
            // the values. base.Copy is called rather than the override, so cloning does not call
            // InvokeViewModelChanged.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Gets the burn in level.
        /// </summary>
        /// <value>
        /// The burn in level.
        /// </value>
        public Parameter<int> BurnInLevel => (Parameter<int>)Parameters[BurnInParameterKeys.LevelParameterKey];

        /// <summary>
        /// Gets the burn in time.
        /// </summary>
        /// <value>
        /// The burn in time.
        /// </value>
        public Parameter<int> BurnInTime => (Parameter<int>)Parameters[BurnInParameterKeys.TimeParameterKey];

        /// <summary>
        /// Gets a value indicating whether [default level].
        /// </summary>
        /// <value>
        /// <c>true</c> if [default level]; otherwise, <c>false</c>.
        /// </value>
        public Parameter<bool> DefaultLevel => (Parameter<bool>)Parameters[BurnInParameterKeys.DefaultLevelParameterKey];

        /// <summary>
        /// Gets a value indicating whether [default time].
        /// </summary>
        /// <value>
        /// <c>true</c> if [default time]; otherwise, <c>false</c>.
        /// </value>
        public Parameter<bool> DefaultTime => (Parameter<bool>)Parameters[BurnInParameterKeys.DefaultTimeParameterKey];

        /// <summary>
        /// Deep copies this instance.
        /// </summary>
        /// <returns>The cloned instance</returns>
        public override object Clone()
        {
            return new BurnInViewModelData(this);
        }

        /// <summary>
        /// Equalses the view model from device.
        /// </summary>
        /// <param name="other">The view model.</param>
        /// <param name="compareEnable">What to compare.</param>
        /// <param name="compareConfiguration">if set to <c>true</c> [compare configuration].</param>
        /// <returns>
        /// true if this object's properties are similar to those in the view model; otherwise, false.
        /// </returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A model of any other type, or null, is never equal.
            var otherBurnIn = other as BurnInViewModelData;
            if (otherBurnIn == null)
            {
                return false;
            }

            // Whether the enabled setting exists and the feature version are always compared; the
            // enabled state is compared only when compareEnable is set.
            var retVal = HasEnabled == otherBurnIn.HasEnabled && FeatureVersion == otherBurnIn.FeatureVersion;

            if (compareEnable)
            {
                retVal &= FeatureEnabled == otherBurnIn.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                // Only this instance's default flags decide: a value left at the device default is
                // not compared, and the flags themselves are never compared.
                if (!DefaultLevel.Value)
                {
                    retVal &= BurnInLevel.Equals(otherBurnIn.BurnInLevel);
                }

                if (!DefaultTime.Value)
                {
                    retVal &= BurnInTime.Equals(otherBurnIn.BurnInTime);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Copies the specified instance.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            // Raised after the values are copied so listeners see the new state.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Initializes the parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Sealed because constructors call it. Builds a fresh dictionary, so any earlier
            // values are discarded; Add throws on a duplicate key, so the four keys must stay
            // distinct.
            var parameterDictionary = new Dictionary<string, Parameter>();
            parameterDictionary.Add(BurnInParameterKeys.LevelParameterKey, new Parameter<int>(BurnInParameterKeys.LevelParameterKey, Strings.LevelDisplayName, DefaultShowParameter, DefaultGroup, DefaultValue) { Unit = FeatureGenericStrings.ViewModel_Percentage });
            parameterDictionary.Add(BurnInParameterKeys.TimeParameterKey, new Parameter<int>(BurnInParameterKeys.TimeParameterKey, Strings.TimeDisplayName, DefaultShowParameter, DefaultGroup, DefaultValue) { Unit = FeatureGenericStrings.ViewModel_Minutes });
            parameterDictionary.Add(BurnInParameterKeys.DefaultLevelParameterKey, new Parameter<bool>(BurnInParameterKeys.DefaultLevelParameterKey, Strings.DefaultLevelDisplayName, DefaultShowParameter, DefaultGroup, DefaultValue));
            parameterDictionary.Add(BurnInParameterKeys.DefaultTimeParameterKey, new Parameter<bool>(BurnInParameterKeys.DefaultTimeParameterKey, Strings.DefaultTimeDisplayName, DefaultShowParameter, DefaultGroup, DefaultValue));

            Parameters = parameterDictionary;
        }
    }
}
