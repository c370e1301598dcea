using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Definitions = CommunicationLayerInterface.CommunicationLayerConstants.FeatureStartUpFadeTime;

namespace FeatureStartFadeUpTime
{
    /// <summary>
    /// Keys into the view model parameter dictionary.
    /// </summary>
    public static class ASTParameters
    {
        public static string FadeTime => "FadeTime";
    }

    /// <summary>
    /// AdjustableStartupTimeViewModel contains all visible data that the user handles
    /// Whenever the it is changed CopyToModel should be called
    /// </summary>
    public class AdjustableStartupTimeViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Range starts at 0 to NvMaxAdjustableFadeTime with value 0; device properties may narrow
        /// Min and Max later.
        /// </summary>
        public AdjustableStartupTimeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            AstValue.Min = 0;
            AstValue.Value = 0;
            AstValue.Max = Definitions.NvMaxAdjustableFadeTime;
        }

        /// <summary>
        /// Constructor using another as argument. Only a protected constructor is needed to enable to use Clone.
        /// </summary>
        /// <param name="model">The AdjustableStartupTimeViewModelData instance to copy.</param>
        private AdjustableStartupTimeViewModelData(AdjustableStartupTimeViewModelData model) : base(
            model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The dictionary has to exist before base.Copy, which copies into the parameters it
            // holds.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Startup unadjustable time in seconds
        /// </summary>
        public Parameter<int> AstValue
        {
            // Throws if InitializeParameterDictionary has not run or the entry is not
            // Parameter<int>.
            get => (Parameter<int>)Parameters[ASTParameters.FadeTime];
            // The setter does nothing; change AstValue.Min, Max or Value instead of replacing the
            // parameter.
            set { }
        }

        /// <summary>
        /// AST Unit. 0=seconds, 1=milliseconds, 
        /// </summary>
        public int AstUnit { get; set; } = 0; // In production devices format always seconds (FW defines this value itself)   

        /// <summary>
        /// Make a deep copy of this object. From Soultion Explorer, select clone base solution and accept the changes and the clone is ready.
        /// If you add references to this file, make sure you add copy code for the new members to this method. If the type has its own Copy
        /// method, call that instead of doing several object copies.
        /// </summary>
        public override object Clone()
        {
            return new AdjustableStartupTimeViewModelData(this);
        }

        /// <summary>
        /// Validates that the view model is equal to another one.
        /// Used to verify that the device has updated data into the specified fields.
        /// </summary>
        /// <param name="other">The view model to compare with.</param>
        /// <param name="compareEnable">Specifies if the Enabled properties should be compared (if they exist).</param>
        /// <param name="compareConfiguration">Specifies if the Configuration properties (userAdjustable, min, max) should be compared (if they exist)</param>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            AdjustableStartupTimeViewModelData castedOther = other as AdjustableStartupTimeViewModelData;

            // A view model of another type never counts as equal.
            if (castedOther == null)
                return false;

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copies data from another AdjustableStartupTimeViewModelData instance.
        /// </summary>
        /// <param name="model">The instance to be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Copy raises one change notification after the base copy finishes.
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Initialize or reinitialize parameters
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Parameters is replaced wholesale, so references to the previous dictionary or its
            // parameters stop tracking this view model.
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
            // The unit label is fixed from AstUnit when the dictionary is built: 0 gives the
            // seconds label, anything else milliseconds. Changing AstUnit later does not update
            // it.
            parameters.Add(ASTParameters.FadeTime, new Parameter<int>(ASTParameters.FadeTime, Strings.AdjustableStartupTime, true, Definitions.NvMaxAdjustableFadeTime, false)
            {
                Unit = AstUnit == 0 ? FeatureGenericStrings.ViewModel_Seconds : FeatureGenericStrings.ViewModel_MilliSeconds
            });
            Parameters = parameters;
        }
    }
}
