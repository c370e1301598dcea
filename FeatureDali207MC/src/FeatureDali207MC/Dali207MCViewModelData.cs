namespace FeatureDali207MC
{
    using System;
    using System.Collections.Generic;
    using FeatureGenerics.ViewModel;
    using static Utility.FeatureSet;
    using FeatureGenerics.Validator;

    /// <summary>
    /// ViewModel data for Dali207MC Feature
    /// </summary>
    public class Dali207MCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Constructor for Serialization, etc.
        /// </summary>
        /// <param name="featureId">Unique Id of the configuration</param>
        /// <param name="readableName">Readable name of feature configuration to be displayed</param>
        /// <param name="featureVersion">Version of the feature (e.g. to indicate changed behaviour or additional features)</param>
        /// <param name="featureIdExtension">The feature id extension</param>
        public Dali207MCViewModelData(string featureId, string readableName, int featureVersion = 1, Int32? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            #region Members

            // HasEnabled is false, so this feature has no enable switch. The compareEnable flag
            // passed to EqualsWithParams likely has no effect for it.
            this.HasEnabled = false;

            #endregion Members

            #region Constructor

            // The delegates are assigned before the parameters exist. This is harmless only as
            // long as nothing calls them during construction.
            this.CorrectModelDelegate = Dali207MCModelValidator.CorrectModel;
            this.ValidateModelDelegate = Dali207MCModelValidator.ValidateModel;
            this.InitializeParameterDictionary();
            this.InitializeParameterLimits();

            #endregion Constructor
        }

        /// <summary>
        /// Constructor for copy
        /// </summary>
        /// <param name="model">Model which should be copied</param>
        private Dali207MCViewModelData(Dali207MCViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            #region Constructor

            this.ValidateModelDelegate = Dali207MCModelValidator.ValidateModel;
            this.CorrectModelDelegate = Dali207MCModelValidator.CorrectModel;
            // Limits are not initialized here, unlike the public constructor. The clone relies on
            // base.Copy to carry Min, Max and Value over from the source. If Copy moves only
            // values, the clone keeps constructor defaults for the limits.
            this.InitializeParameterDictionary();
            // The dictionary must be rebuilt before base.Copy, which fills in values from the
            // source's parameters. Without it the clone would share or lack the Parameter objects
            // that the properties look up by key.
            base.Copy(model);

            #endregion Constructor
        }

        /// <summary>
        /// Gets FastFadeTime 1 Value.
        /// </summary>
        public Parameter<byte> FastFadeTime => this.Parameters[Dali207MC.Channel1FastFadeTimeMC] as Parameter<byte>;

        /// <summary>
        /// Gets DimmingCurve 1 Value
        /// </summary>
        public Parameter<byte> DimmingCurve => this.Parameters[Dali207MC.Channel1DimmingCurveMC] as Parameter<byte>;

        /// <summary>
        /// Gets FastFadeTime 2 Value.
        /// </summary>
        public Parameter<byte> FastFadeTime2 => this.Parameters[Dali207MC.Channel2FastFadeTimeMC] as Parameter<byte>;
        
        /// <summary>
        /// Gets DimmingCurve 2 Value
        /// </summary>
        public Parameter<byte> DimmingCurve2 => this.Parameters[Dali207MC.Channel2DimmingCurveMC] as Parameter<byte>;
        
        /// <summary>
        /// Gets FastFadeTime 3 Value.
        /// </summary>
        public Parameter<byte> FastFadeTime3 => this.Parameters[Dali207MC.Channel3FastFadeTimeMC] as Parameter<byte>;

        /// <summary>
        /// Gets DimmingCurve 3 Value
        /// </summary>
        public Parameter<byte> DimmingCurve3 => this.Parameters[Dali207MC.Channel3DimmingCurveMC] as Parameter<byte>;
        
        /// <summary>
        /// Gets FastFadeTime 4 Value.
        /// </summary>
        public Parameter<byte> FastFadeTime4 => this.Parameters[Dali207MC.Channel4FastFadeTimeMC] as Parameter<byte>;
        
        /// <summary>
        /// Gets DimmingCurve 4 Value
        /// </summary>
        public Parameter<byte> DimmingCurve4 => this.Parameters[Dali207MC.Channel4DimmingCurveMC] as Parameter<byte>;

        /// <summary>
        /// Gets Channel Settings 1 Value
        /// </summary>
        public Parameter<byte> Channel1 => this.Parameters[Dali207MC.ChannelOneSettingsMC] as Parameter<byte>;

        /// <summary>
        /// Gets Channel Settings 2 Value
        /// </summary>
        public Parameter<byte> Channel2 => this.Parameters[Dali207MC.ChannelTwoSettingsMC] as Parameter<byte>;

        /// <summary>
        /// Gets Channel Settings 3 Value
        /// </summary>
        public Parameter<byte> Channel3 => this.Parameters[Dali207MC.ChannelThreeSettingsMC] as Parameter<byte>;

        /// <summary>
        /// Gets Channel Settings 4 Value
        /// </summary>
        public Parameter<byte> Channel4 => this.Parameters[Dali207MC.ChannelFourSettingsMC] as Parameter<byte>;

        /// <summary>
        /// Clones the ViewModel for cases where ReferenceEquals is not sufficient.
        /// Returns a new ViewModel instance with all values from the current one
        /// being copied in.
        /// </summary>
        /// <returns>Cloned ViewModel</returns>
        public override object Clone()
        {
            return new Dali207MCViewModelData(this);
        }

        /// <summary>
        /// Copy configuration values from given data.
        /// </summary>
        /// <param name="model">model to copy</param>
        public override void Copy(FeatureViewModel model)
        {
            var viewModel = model as Dali207MCViewModelData;

            // Any other FeatureViewModel subtype, or null, is rejected before base.Copy runs, so a
            // failed copy leaves this instance unchanged.
            if (viewModel == null)
            {
                throw new ArgumentException("Argument has wrong type");
            }

            base.Copy(model);

            // The change event is raised only after the copy has finished, so listeners never see
            // a half-copied model. The false argument is passed as the base class defines it.
            base.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares another ViewModel for equality. "Equal" ViewModels contain
        /// the same content in all read and write parameters, and the same name.
        /// </summary>
        /// <param name="other">ViewModel to compare to</param>
        /// <param name="compareEnable">Specify if also compare the feature enable state.</param>
        /// <param name="compareConfiguration">Specify if also compare the configuration.</param>
        /// <returns>True when equal, otherwise False</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var viewModel = other as Dali207MCViewModelData;
            // A null or differently typed model always counts as unequal, and no exception is
            // thrown here, unlike in Copy.
            return viewModel == null ? false : this.EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Create Metadata for Parameters.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The dictionary is replaced, not merged, so any parameter objects held elsewhere
            // become detached from this model. Every key must be present, because each property
            // indexes it directly and a missing key throws KeyNotFoundException.
            this.Parameters = new Dictionary<string, Parameter>
            {
                {Dali207MC.Channel1FastFadeTimeMC, new Parameter<byte>(Dali207MC.Channel1FastFadeTimeMC, Strings.FastFadeTime, true)},
                {Dali207MC.Channel1DimmingCurveMC, new Parameter<byte>(Dali207MC.Channel1DimmingCurveMC, Strings.DimmingCurve, true)},
                {Dali207MC.Channel2FastFadeTimeMC, new Parameter<byte>(Dali207MC.Channel2FastFadeTimeMC, Strings.FastFadeTime, true)},
                {Dali207MC.Channel2DimmingCurveMC, new Parameter<byte>(Dali207MC.Channel2DimmingCurveMC, Strings.DimmingCurve, true)},
                {Dali207MC.Channel3FastFadeTimeMC, new Parameter<byte>(Dali207MC.Channel3FastFadeTimeMC, Strings.FastFadeTime, true)},
                {Dali207MC.Channel3DimmingCurveMC, new Parameter<byte>(Dali207MC.Channel3DimmingCurveMC, Strings.DimmingCurve, true)},
                {Dali207MC.Channel4FastFadeTimeMC, new Parameter<byte>(Dali207MC.Channel4FastFadeTimeMC, Strings.FastFadeTime, true)},
                {Dali207MC.Channel4DimmingCurveMC, new Parameter<byte>(Dali207MC.Channel4DimmingCurveMC, Strings.DimmingCurve, true)},
                {Dali207MC.ChannelOneSettingsMC, new Parameter<byte>(Dali207MC.ChannelOneSettingsMC, "Channel Settings", true)},
                {Dali207MC.ChannelTwoSettingsMC, new Parameter<byte>(Dali207MC.ChannelTwoSettingsMC, "Channel Settings", true)},
                {Dali207MC.ChannelThreeSettingsMC, new Parameter<byte>(Dali207MC.ChannelThreeSettingsMC, "Channel Settings", true)},
                {Dali207MC.ChannelFourSettingsMC, new Parameter<byte>(Dali207MC.ChannelFourSettingsMC, "Channel Settings", true)},
            };
        }

        /// <summary>
        /// Sets limits and default values of the parameters.
        /// The fourth channel is only set up for feature version 2.
        /// </summary>
        private void InitializeParameterLimits()
        {
            // Fast fade time ranges from 0 to 27 and defaults to 0. The dimming curve ranges from
            // 0 to 1 and defaults to 0. Channel settings range from 1 to 3 and default to 1; for
            // example, Channel1 starts at 1, not 0.
            SetLimits(this.FastFadeTime, 27, 0, 0);
            SetLimits(this.DimmingCurve, 1, 0, 0);
            SetLimits(this.FastFadeTime2, 27, 0, 0);
            SetLimits(this.DimmingCurve2, 1, 0, 0);
            // Channels 1 and 2 get their settings before the channel 3 fade and curve. The order
            // does not matter, since each call touches only its own parameter.
            SetLimits(this.Channel1, 3, 1, 1);
            SetLimits(this.Channel2, 3, 1, 1);
            SetLimits(this.FastFadeTime3, 27, 0, 0);
            SetLimits(this.DimmingCurve3, 1, 0, 0);
            SetLimits(this.Channel3, 3, 1, 1);

            // Version 1 stops here, so FastFadeTime4, DimmingCurve4 and Channel4 keep whatever
            // Min, Max and Value the Parameter constructor gave them. Any check against their
            // limits then sees those untouched values rather than 0..27, 0..1 or 1..3.
            if (this.FeatureVersion != 2)
            {
                return;
            }

            SetLimits(this.FastFadeTime4, 27, 0, 0);
            SetLimits(this.DimmingCurve4, 1, 0, 0);
            SetLimits(this.Channel4, 3, 1, 1);
        }

        /// <summary>
        /// Sets maximum, minimum and value of a parameter.
        /// </summary>
        /// <param name="parameter">Parameter to set up</param>
        /// <param name="max">Maximum value</param>
        /// <param name="min">Minimum value</param>
        /// <param name="value">Default value</param>
        private static void SetLimits(Parameter<byte> parameter, byte max, byte min, byte value)
        {
            // Max is set before Min and Value, and nothing checks that min <= value <= max.
            // Callers must pass consistent numbers.
            parameter.Max = max;
            parameter.Min = min;
            parameter.Value = value;
        }
    }
}
