/*
 * Holds the touch-and-dim feature's settings as a view model of five typed parameters, kept in the
 * base Parameters dictionary under string keys from ParameterIds. Both constructors build that
 * dictionary first, because every typed property getter looks its parameter up by key and casts
 * it; the public constructor then sets bounds and defaults. Cloning, copying and device comparison
 * go through the base class's Copy and EqualsWithParams. TouchAndDimSynchronizer fills in the Has
 * flags and the device-read values according to FeatureVersion.
 */
namespace FeatureTouchAndDim
{
    using FeatureGenerics.ViewModel;
    using System.Collections.Generic;

    public class TouchAndDimViewModelData : FeatureViewModel
    {
        #region Properties

        /// <summary>
        /// TouchAndDimSynchronizer sets this to whether the device reported a TouchDimTWEnabled
        /// value, and it does so only for FeatureVersion 3 or later when device properties are
        /// present.
        /// </summary>
        public bool HasTWEnabled { get; set; }

        /// <summary>
        /// TouchAndDimSynchronizer sets this to true for FeatureVersion 2 and above and never
        /// resets it to false.
        /// </summary>
        public bool HasIgnoreToggleLimits { get; set; }

        /// <summary>
        /// Each typed getter casts its dictionary entry to the type it was created with in
        /// InitializeParameterDictionary; if the two types differed, the cast would throw
        /// InvalidCastException.
        /// </summary>
        public Parameter<int> BrownOutLevel
        {
            get
            {
                return (Parameter<int>)this.Parameters[TouchAndDimViewModelData.ParameterIds.BrownOutLevelId];
            }
        }

        public Parameter<bool> UseLastKnownLevel
        {
            get
            {
                return (Parameter<bool>)this.Parameters[TouchAndDimViewModelData.ParameterIds.UseLastKnownLevelId];
            }
        }

        public Parameter<bool> IgnoreToggleLimits
        {
            get
            {
                return (Parameter<bool>)this.Parameters[TouchAndDimViewModelData.ParameterIds.IgnoreToggleLimitsId];
            }
        }

        public Parameter<int> PowerOnCCT
        {
            get
            {
                return (Parameter<int>)this.Parameters[TouchAndDimViewModelData.ParameterIds.PowerOnCCTId];
            }
        }

        public Parameter<bool> TouchAndDimTWEnabled
        {
            get
            {
                return (Parameter<bool>)this.Parameters[TouchAndDimViewModelData.ParameterIds.TouchAndDimTWEnabledId];
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// featureVersion defaults to 1, which TouchAndDimSynchronizer treats as a version with no
        /// ignore-toggle-limits flag and with HasEnabled forced off.
        /// </summary>
        public TouchAndDimViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This must run before the assignments below, because the typed properties read their
            // Parameter objects from the dictionary it stores.
            InitializeParameterDictionary();

            this.BrownOutLevel.Min = 0;
            // The bounds for BrownOutLevel and PowerOnCCT come from IntConstants, and
            // BrownOutLevel starts at its minimum of 0.
            this.BrownOutLevel.Max = IntConstants.nk(18);
            this.BrownOutLevel.Value = 0;
            this.UseLastKnownLevel.Value = true;
            this.IgnoreToggleLimits.Value = false;
            this.TouchAndDimTWEnabled.Value = false;
            this.PowerOnCCT.Min = IntConstants.nk(19);
            this.PowerOnCCT.Max = IntConstants.nk(20);
            // PowerOnCCT starts from its own IntConstants default, which the synchronizer replaces
            // only when the device reports PowerOnTc.
            this.PowerOnCCT.Value = IntConstants.nk(17);
        }

        /// <summary>
        /// Only Clone calls this. It skips the public constructor's Min, Max and default
        /// assignments and builds a fresh parameter dictionary, so the clone has its own Parameter
        /// objects. It then calls base.Copy directly, so the override below and its
        /// InvokeViewModelChanged call do not run while cloning.
        /// </summary>
        private TouchAndDimViewModelData(TouchAndDimViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.InitializeParameterDictionary();
            base.Copy(model);
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new TouchAndDimViewModelData(this);
        }

        /// <summary>
        /// The as-cast yields null both for a null argument and for any view model that is not a
        /// TouchAndDimViewModelData, so both cases return false; otherwise the comparison is passed
        /// to EqualsWithParams with the same flags.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var featureOther = other as TouchAndDimViewModelData;
            return featureOther != null && this.EqualsWithParams(featureOther, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            // InvokeViewModelChanged(false) is raised only after base.Copy has finished; cloning
            // bypasses this override.
            base.Copy(model);
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// This is sealed because both constructors call it, so no subclass can replace it while
        /// construction is still running. Each call builds a new dictionary and replaces Parameters
        /// as a whole, so any earlier Parameter objects and their values are no longer held there.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The keys must be distinct, because Dictionary.Add throws ArgumentException on a
            // duplicate key.
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();

            // BrownOutLevel is the only parameter that carries a unit, the shared percentage
            // string.
            parameters.Add(
                ParameterIds.BrownOutLevelId,
                new Parameter<int>(
                    ParameterIds.BrownOutLevelId,
                    Strings.LocalizedText1,
                    true,
                    ParameterCapabilities.All,
                    false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage });

            parameters.Add(
                ParameterIds.UseLastKnownLevelId,
                new Parameter<bool>(
                    ParameterIds.UseLastKnownLevelId,
                    Strings.LocalizedText4,
                    true,
                    ParameterCapabilities.All,
                    false));

            parameters.Add(
                ParameterIds.IgnoreToggleLimitsId,
                new Parameter<bool>(
                    ParameterIds.IgnoreToggleLimitsId,
                    Strings.LocalizedText3,
                    true,
                    ParameterCapabilities.All,
                    false));

            parameters.Add(
                ParameterIds.PowerOnCCTId,
                new Parameter<int>(
                    ParameterIds.PowerOnCCTId,
                    Strings.LocalizedText5,
                    true,
                    ParameterCapabilities.All,
                    false));

            parameters.Add(
                ParameterIds.TouchAndDimTWEnabledId,
                new Parameter<bool>(
                    ParameterIds.TouchAndDimTWEnabledId,
                    Strings.LocalizedText6,
                    true,
                    ParameterCapabilities.All,
                    false));

            this.Parameters = parameters;
        }

        #endregion

        /// <summary>
        /// These are the dictionary keys shared by InitializeParameterDictionary and the typed
        /// getters, so each key is spelled in one place.
        /// </summary>
        private static class ParameterIds
        {
            public static string BrownOutLevelId
            {
                get { return "BrownOutLevel"; }
            }

            public static string UseLastKnownLevelId
            {
                get { return "UseLastKnownLevel"; }
            }

            public static string IgnoreToggleLimitsId
            {
                get { return "IgnoreToggleLimits"; }
            }

            public static string PowerOnCCTId
            {
                get { return "PowerOnCCT"; }
            }

            public static string TouchAndDimTWEnabledId
            {
                get { return "TouchAndDimTWEnabled"; }
            }

            public static string DefaultParameterId
            {
                get { return "UseFeature"; }
            }
        }
    }
}
