/*
 * Holds the lumen selection feature's state as a typed parameter dictionary (lumen level,
 * luminaire output ratio, correction flag) plus a device step size. It converts device lumen
 * values into GUI values scaled by the output ratio and snapped to the GUI step grid. The public
 * constructor builds the dictionary and sets defaults that keep the lumen range at zero until the
 * device reports limits. The private copy constructor, used by Clone, rebuilds the dictionary and
 * copies the values through the base class. Both constructors route validation and correction to
 * LumenSelectionModelValidator through delegates.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;

namespace FeatureLumenSelection
{
    public class LumenSelectionViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Each key is used both as the dictionary key and as the parameter name. The typed
        /// accessors below cast whatever entry is stored under a key, so each key must keep the
        /// parameter type created for it in InitializeParameterDictionary.
        /// </summary>
        private static class ParameterNames
        {
            internal static String LumenLevelKey
            {
                get { return "LumenLevel"; }
            }

            internal static String LuminaireOutputRatioKey
            {
                get { return "LuminaireOutputRatio"; }
            }

            internal static String LumenCorrectionEnabledKey
            {
                get { return "LumenCorrectionEnabled"; }
            }
        }

        public LumenSelectionViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            InitialLoad = true;
            InitialRead = true;

            ValidateModelDelegate = LumenSelectionModelValidator.ValidateLumenLevel;
            CorrectModelDelegate = LumenSelectionModelValidator.CopyWithRoundedLevel;
            // The dictionary must exist before SetDefaultConfiguration runs, because that method
            // indexes into it by key.
            InitializeParameterDictionary();
            SetDefaultConfiguration();
        }

        private LumenSelectionViewModelData(LumenSelectionViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitialLoad = model.InitialLoad;
            InitialRead = model.InitialRead;

            // StepSize for the GUI is already multiplied with the luminaire output ratio and therefore already in lm steps
            // StepSize for the device is a ratio between 100 and 10
            StepSize = model.StepSize;

            ValidateModelDelegate = LumenSelectionModelValidator.ValidateLumenLevel;
            CorrectModelDelegate = LumenSelectionModelValidator.CopyWithRoundedLevel;
            InitializeParameterDictionary();
            // StepSize is carried over only here. The public Copy transfers InitialLoad,
            // InitialRead and the base state, but not StepSize.
            base.Copy(model);
        }

        public bool InitialLoad { get; set; }

        public bool InitialRead { get; set; }

        public Int32 StepSize { get; set; }

        public Parameter<Int32> LumenLevel
        {
            get { return (Parameter<Int32>)Parameters[ParameterNames.LumenLevelKey]; }
        }

        public Parameter<Int32> LuminaireOutputRatio
        {
            get { return (Parameter<Int32>)Parameters[ParameterNames.LuminaireOutputRatioKey]; }
        }

        public Parameter<Boolean> LumenCorrectionEnabled
        {
            get { return (Parameter<Boolean>)Parameters[ParameterNames.LumenCorrectionEnabledKey]; }
        }

        /// <summary>
        /// Example: StepSize 10 with ratio 85 gives 8.5, rounded up to 9. StepSize 1 with ratio 1
        /// gives 0.01, rounded up to 1.
        /// </summary>
        public Int32 GuiStepSize
        {
            get
            {
                // The StepSize for the device consists of a ratio which is between 100 and 10.
                // In order to keep the ratio above 10 (which is our precision), multiply it by 
                // the luminaire output ratio.
                // Round up to make 0 the only possible value which results in 0 for the device.
                return StepSize == 0 || LuminaireOutputRatio.Value == 0
                    ? 0
                    : (int) Math.Ceiling(StepSize * (double) LuminaireOutputRatio.Value / 100.0);
            }
        }

        public Int32 GuiMinimumLumenLevel
        {
            // The limits scale the same way as the value. With the defaults Min = Max = 0, both
            // GUI limits are 0.
            get { return (Int32)Math.Round(LumenLevel.Min * (Single)LuminaireOutputRatio.Value / 100); }
        }

        public Int32 GuiMaximumLumenLevel
        {
            get { return (Int32)Math.Round(LumenLevel.Max * (Single)LuminaireOutputRatio.Value / 100); }
        }

        public Int32 GuiLumenLevel
        {
            get
            {
                int lumenLevel = (int)Math.Round(LumenLevel.Value * (Single)LuminaireOutputRatio.Value / 100);
                // Without a step size there is no grid to snap onto.
                if (GuiStepSize == 0)
                    return lumenLevel;
                // Integer division floors the offset from the GUI minimum onto the step grid. The
                // next grid point above is then clamped to the GUI maximum. Example: GuiMin 50,
                // GuiMax 500, GuiStepSize 5 and lumenLevel 173 give an offset of 123, which is 24
                // steps, so the two candidates are 170 and 175.
                int smallerPossibleLevel = ((lumenLevel - GuiMinimumLumenLevel)/ GuiStepSize) * GuiStepSize + GuiMinimumLumenLevel;
                int greaterPossibleLevel = ((lumenLevel - GuiMinimumLumenLevel) / GuiStepSize + 1) * GuiStepSize + GuiMinimumLumenLevel;
                if (greaterPossibleLevel > GuiMaximumLumenLevel)
                    greaterPossibleLevel = GuiMaximumLumenLevel;
                
                // Test for the lumen level closest to the device value
                if (lumenLevel - smallerPossibleLevel >= greaterPossibleLevel - lumenLevel)
                    return greaterPossibleLevel;
                // This is reached only when the lower grid point is strictly closer, because equal
                // distances take the greater level. In the example, 173 is 3 from 170 and 2 from
                // 175, so 175 is returned.
                return smallerPossibleLevel;
            }
        }

        public override object Clone()
        {
            return new LumenSelectionViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null or differently typed model is never equal. Otherwise the base
            // EqualsWithParams compares the parameters using the caller's flags.
            if ((other as LumenSelectionViewModelData) == null)
                return false;

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            LumenSelectionViewModelData copyObj = model as LumenSelectionViewModelData;
            // A null or differently typed source raises ArgumentException before any state
            // changes.
            if (copyObj == null)
                throw new ArgumentException("Try to copy other model or null to model. This is not allowed!");
            InitialLoad = copyObj.InitialLoad;
            InitialRead = copyObj.InitialRead;

            base.Copy(model);
            // Listeners are notified only after both the local flags and the base state have been
            // copied.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Sealed because both constructors call it. Each call replaces Parameters with a new
        /// dictionary holding the three entries, which discards any earlier values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
            parameters.Add(ParameterNames.LumenLevelKey, new Parameter<int>(ParameterNames.LumenLevelKey, Strings.LumenLevelDescription)
            {
                Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Lumens
            });
            parameters.Add(ParameterNames.LuminaireOutputRatioKey, new Parameter<int>(ParameterNames.LuminaireOutputRatioKey, Strings.LuminaireOutputRatioDescription)
            {
                Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage
            });
            parameters.Add(ParameterNames.LumenCorrectionEnabledKey, new Parameter<bool>(ParameterNames.LumenCorrectionEnabledKey, Strings.LumenCorrectionEnabledDescription));
            Parameters = parameters;

        }

        /// <summary>
        /// The ratio defaults to 100, so GUI values equal device values while it stays there. Lumen
        /// correction starts enabled.
        /// </summary>
        private void SetDefaultConfiguration()
        {
            // Device no Lumen Level communication until we know Lamp Fixture ID
            ((Parameter<Int32>) Parameters[ParameterNames.LumenLevelKey]).Min = 0;
            ((Parameter<Int32>) Parameters[ParameterNames.LumenLevelKey]).Max = 0;

            ((Parameter<Int32>) Parameters[ParameterNames.LuminaireOutputRatioKey]).Min = 1;
            ((Parameter<Int32>) Parameters[ParameterNames.LuminaireOutputRatioKey]).Max = 100;

            ((Parameter<Int32>) Parameters[ParameterNames.LumenLevelKey]).Value = 0;
            ((Parameter<Boolean>) Parameters[ParameterNames.LumenCorrectionEnabledKey]).Value = true;
            ((Parameter<Int32>)Parameters[ParameterNames.LuminaireOutputRatioKey]).Value = 100;
        }
    }
}
