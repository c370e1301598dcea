using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using System;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// ViewModel data model used to make a ui and logic for the feature "Minimum Dimming Level - 1 to 10V".
    /// </summary>
    public class MinDimLevel1To10VViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Constructor with predefined values.
        /// </summary>
        /// <param name="featureId">Id of the feature.</param>
        /// <param name="readableName">Readable name of the feature to be used in the ui.</param>
        /// <param name="featureVersion">Version of the feature.</param>
        /// <param name="featureIdExtension">Custom feature id.</param>
        public MinDimLevel1To10VViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {

            //Initialize params.
            InitializeParameterDictionary();

            //Set available settings.
            HasEnabled = false;
            // HasEnabled and HasDimToOff start false; the clone constructor copies HasDimToOff and
            // HasCurveSelection from the source model instead.
            HasDimToOff = false;

            //Set available configurations.
            AvailableCurves = MinDimLevel1To10VViewModelDefaults.CurveSelectionDefaults;
            // Each Defaults getter builds a new dictionary, so this model gets its own copy that
            // it can change without touching other instances.
            AvailableFadeTimes = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;

            //Set param bounderies.
            LightLevel.Min = 0;
            // The light level range runs from zero to ConstantLookup.oe(6) and starts at zero.
            LightLevel.Max = ConstantLookup.oe(6);
            LightLevel.Value = 0;

            CurveSelection.Min = 0;
            // The upper bound is cast to byte to match Parameter<byte>. It is oe(1), the same key
            // that CurveSelectionDefaults gives the reversed linear 0 to 5 V curve.
            CurveSelection.Max = (byte)ConstantLookup.oe(1);
            CurveSelection.Value = 0;

            // A bool parameter still takes a Min and Max, so false and true cover its whole range.
            EnabledDimToOff.Min = false;
            EnabledDimToOff.Max = true;
            EnabledDimToOff.Value = false;

            // The fade bounds come from the lowest and highest keys of the fade time table, so any
            // key added there widens the range with no change here.
            var fadeTimes = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
            // Min() and Max() throw on an empty sequence, so FadeTimeDefaults must never be empty.
            var minFadeTime = fadeTimes.Keys.Min();
            var maxFadeTime = fadeTimes.Keys.Max();

            FadeOnTime.Min = minFadeTime;
            FadeOnTime.Max = maxFadeTime;
            // The fade on time starts at key 0.
            FadeOnTime.Value = 0;

            FadeOffTime.Min = minFadeTime;
            FadeOffTime.Max = maxFadeTime;
            // The fade off time starts at key oe(3), which differs from the fade on default.
            FadeOffTime.Value = (byte)ConstantLookup.oe(3);

            // No file gives ranges for the fast fade and minimum dim current parameters, so each
            // takes the full range of its stored value and starts at its minimum: the level is a
            // 16-bit value and the enable flag one byte.
            EnabledFastFade.Min = false;
            EnabledFastFade.Max = true;
            EnabledFastFade.Value = false;

            MinDimCurrentLevel.Min = 0;
            MinDimCurrentLevel.Max = ushort.MaxValue;
            MinDimCurrentLevel.Value = 0;

            EnableMinDimCurrentLevel.Min = 0;
            EnableMinDimCurrentLevel.Max = byte.MaxValue;
            EnableMinDimCurrentLevel.Value = 0;

            //Set delegates.
            ValidateModelDelegate = FeatureViewModelValidator.CheckViewModel;
            // The clone constructor sets these same two delegates, so a change here must be made
            // there too.
            CorrectModelDelegate = FeatureViewModelValidator.RunViewModelCheck;
        }

        /// <summary>
        /// Clone constructor.
        /// </summary>
        private MinDimLevel1To10VViewModelData(MinDimLevel1To10VViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            //Initialize params.
            InitializeParameterDictionary();

            //Copy values to dictionaries.
            AvailableCurves = new Dictionary<byte, string>(model.AvailableCurves);
            // New dictionaries stop a clone and its source from sharing one table.
            AvailableFadeTimes = new Dictionary<byte, string>(model.AvailableFadeTimes);
            HasDimToOff = model.HasDimToOff;
            HasCurveSelection = model.HasCurveSelection;
            HasFastFade = model.HasFastFade;
            HasDimOffThreshold = model.HasDimOffThreshold;
            HasFadeOnFadeOff = model.HasFadeOnFadeOff;
            HasMinDimCurrentLevel = model.HasMinDimCurrentLevel;
            MinimumMinDimCurrentLevel = model.MinimumMinDimCurrentLevel;
            EnabledDimtoOffthreshold = model.EnabledDimtoOffthreshold;

            //Set delegates.
            ValidateModelDelegate = FeatureViewModelValidator.CheckViewModel;
            // The validator delegates are set again because the base constructor gives no way to
            // take them from the source model.
            CorrectModelDelegate = FeatureViewModelValidator.RunViewModelCheck;

            //Parameters
            OriginalMinDimLevel = model.OriginalMinDimLevel;

            //Copy all values to this instance.
            base.Copy(model);
        }

        #region Properties

        /// <summary>
        /// This flag is copied by the clone constructor and by Copy, but the main constructor never
        /// sets it, so it starts false.
        /// </summary>
        public bool HasCurveSelection
        {
            get;
            set;
        }

        /// <summary>
        /// This value is copied alongside the parameters during cloning and copying, so it follows
        /// the model it came from.
        /// </summary>
        public int OriginalMinDimLevel
        {
            get;
            set;
        }

        public bool HasDimToOff
        {
            get;
            set;
        }

        public bool HasFastFade
        {
            get;
            set;
        }

        public bool HasDimOffThreshold
        {
            get;
            set;
        }

        public bool HasFadeOnFadeOff
        {
            get;
            set;
        }

        /// <summary>
        /// Taken as the device gives it; the view shows the minimum dim current controls only
        /// when it is 1.
        /// </summary>
        public int HasMinDimCurrentLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Lowest minimum dim current level the device allows; the view uses it as the slider
        /// floor.
        /// </summary>
        public int MinimumMinDimCurrentLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Dim to off threshold: 0 selects 0.5 and 1 selects 1.0.
        /// </summary>
        public int EnabledDimtoOffthreshold
        {
            get;
            set;
        }
        
        /// <summary>
        /// Property for the parameter for light level.
        /// </summary>
        public Parameter<int> LightLevel
        {
            // The cast throws if the dictionary entry was stored with another Parameter type, so
            // it must match InitializeParameterDictionary.
            get { return (Parameter<int>)Parameters[ParameterKeys.LightLevelKey]; }
        }

        /// <summary>
        /// Property for the parameter for curve selection.
        /// </summary>
        public Parameter<byte> CurveSelection
        {
            get { return (Parameter<byte>)Parameters[ParameterKeys.CurveSelectionKey]; }
        }
        
        /// <summary>
        /// Property for the parameter for enabled dim to off.
        /// </summary>
        public Parameter<bool> EnabledDimToOff
        {
            get { return (Parameter<bool>)Parameters[ParameterKeys.EnabledDimToOffKey]; }
        }

        /// <summary>
        /// Property for the parameter for fade on time.
        /// </summary>
        public Parameter<byte> FadeOnTime
        {
            get { return (Parameter<byte>)Parameters[ParameterKeys.FadeOnTimeKey]; }
        }

        /// <summary>
        /// Property for the parameter for fade off time.
        /// </summary>
        public Parameter<byte> FadeOffTime
        {
            get { return (Parameter<byte>)Parameters[ParameterKeys.FadeOffTimeKey]; }
        }

        /// <summary>
        /// Property for the parameter for enabled fast fade.
        /// </summary>
        public Parameter<bool> EnabledFastFade
        {
            get { return (Parameter<bool>)Parameters[ParameterKeys.EnabledFastFadeKey]; }
        }

        /// <summary>
        /// Property for the parameter for minimum dim current level.
        /// </summary>
        public Parameter<int> MinDimCurrentLevel
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.MinDimCurrentLevelKey]; }
        }

        /// <summary>
        /// Property for the parameter for enable minimum dim current level (1 enabled).
        /// </summary>
        public Parameter<int> EnableMinDimCurrentLevel
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.EnableMinDimCurrentLevelKey]; }
        }

        /// <summary>
        /// Property for the available curves.
        /// </summary>
        public Dictionary<byte, string> AvailableCurves
        {
            get;
            set;
        }

        /// <summary>
        /// Property for the available fade times.
        /// </summary>
        public Dictionary<byte, string> AvailableFadeTimes
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clones the model.
        /// </summary>
        /// <returns>Clone.</returns>
        public override object Clone()
        {
            // The private constructor rebuilds the parameters and then copies the values, which
            // gives a separate instance.
            return new MinDimLevel1To10VViewModelData(this);
        }

        /// <summary>
        /// Gets the selected curve from the available curves dict from the param.
        /// </summary>
        /// <returns>A string.</returns>
        public string GetSelectedCurve()
        {
            // A selection with no matching key gives the fallback label, so a value from the
            // device that is not in the table shows text instead of throwing.
            return AvailableCurves.ContainsKey(CurveSelection.Value) ? AvailableCurves[CurveSelection.Value] : Strings.LabelSj;
        }

        /// <summary>
        /// Get string selected fade in time.
        /// </summary>
        /// <returns>String for the fade in time.</returns>
        public string GetSelectedFadeOnTime()
        {
            // Fade on and fade off share the same fade table and the same fallback label.
            return AvailableFadeTimes.ContainsKey(FadeOnTime.Value) ? AvailableFadeTimes[FadeOnTime.Value] : Strings.LabelSk;
        }

        /// <summary>
        /// Get string selected fade out time.
        /// </summary>
        /// <returns>String for the fade out time.</returns>
        public string GetSelectedFadeOffTime()
        {
            return AvailableFadeTimes.ContainsKey(FadeOffTime.Value) ? AvailableFadeTimes[FadeOffTime.Value] : Strings.LabelSk;
        }

        /// <summary>
        /// A model of any other type never counts as equal. Matching models are compared through
        /// EqualsWithParams with the same flags.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (other is MinDimLevel1To10VViewModelData minDimOther)
            {
                return EqualsWithParams(minDimOther, compareEnable, compareConfiguration);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Copies another models values to this model.
        /// </summary>
        /// <param name="model">Model to copy values from.</param>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            // The cast throws InvalidCastException if the model is not this type. base.Copy has
            // already run before the cast.
            var viewModel = (MinDimLevel1To10VViewModelData)model;

            //Copy all features to this instance,
            AvailableCurves = new Dictionary<byte, string>(viewModel.AvailableCurves);
            AvailableFadeTimes = new Dictionary<byte, string>(viewModel.AvailableFadeTimes);
            HasDimToOff = viewModel.HasDimToOff;
            HasCurveSelection = viewModel.HasCurveSelection;
            HasFastFade = viewModel.HasFastFade;
            HasDimOffThreshold = viewModel.HasDimOffThreshold;
            HasFadeOnFadeOff = viewModel.HasFadeOnFadeOff;
            HasMinDimCurrentLevel = viewModel.HasMinDimCurrentLevel;
            MinimumMinDimCurrentLevel = viewModel.MinimumMinDimCurrentLevel;
            EnabledDimtoOffthreshold = viewModel.EnabledDimtoOffthreshold;
            OriginalMinDimLevel = viewModel.OriginalMinDimLevel;

            // The false argument is passed to InvokeViewModelChanged once all the fields have been
            // copied.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Creates the initial values for a parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // This method is sealed because the constructors call it. It replaces the whole
            // dictionary, so any earlier parameter values are lost.
            Parameters = new Dictionary<string, Parameter>()
            {
                //Manual parameters.
                {ParameterKeys.LightLevelKey, new Parameter<int>(ParameterKeys.LightLevelKey, Strings.LabelRz, true, (ulong)ConstantLookup.oe(7), false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Percentage
                }},
                {ParameterKeys.CurveSelectionKey, new Parameter<byte>(ParameterKeys.CurveSelectionKey, Strings.LabelRu, true, (ulong)ConstantLookup.oe(7), false)},
                {ParameterKeys.EnabledDimToOffKey, new Parameter<bool>(ParameterKeys.EnabledDimToOffKey, Strings.LabelRw, true, (ulong)ConstantLookup.oe(7), false)},
                {ParameterKeys.FadeOnTimeKey, new Parameter<byte>(ParameterKeys.FadeOnTimeKey, Strings.LabelRy, true, (ulong)ConstantLookup.oe(7), false)},
                {ParameterKeys.FadeOffTimeKey, new Parameter<byte>(ParameterKeys.FadeOffTimeKey, Strings.LabelRx, true, (ulong)ConstantLookup.oe(7), false)},
                {ParameterKeys.EnabledFastFadeKey, new Parameter<bool>(ParameterKeys.EnabledFastFadeKey, ParameterKeys.EnabledFastFadeKey)},
                {ParameterKeys.MinDimCurrentLevelKey, new Parameter<int>(ParameterKeys.MinDimCurrentLevelKey, ParameterKeys.MinDimCurrentLevelKey)},
                {ParameterKeys.EnableMinDimCurrentLevelKey, new Parameter<int>(ParameterKeys.EnableMinDimCurrentLevelKey, ParameterKeys.EnableMinDimCurrentLevelKey)}
            };
        }
        #endregion

        /// <summary>
        /// Keys of the parameters of this feature.
        /// </summary>
        private static class ParameterKeys
        {
            public static string LightLevelKey
            {
                // The key takes its string from ParameterNames.RegisteredLightLevelButton, so it
                // must match the name used in that table.
                get { return ParameterNames.RegisteredLightLevelButton; }
            }

            public static string CurveSelectionKey
            {
                get { return ParameterNames.CurveSelection; }
            }

            public static string EnabledDimToOffKey
            {
                get { return ParameterNames.EnabledDimToOff; }
            }

            public static string FadeOnTimeKey
            {
                get { return ParameterNames.FadeOnTimeSelection; }
            }

            public static string FadeOffTimeKey
            {
                get { return ParameterNames.FadeOffTimeSelection; }
            }

            public static string EnabledFastFadeKey
            {
                get { return ParameterNames.EnabledFastFade; }
            }

            public static string MinDimCurrentLevelKey
            {
                get { return ParameterNames.MinDimCurrentLevel; }
            }

            public static string EnableMinDimCurrentLevelKey
            {
                get { return ParameterNames.EnableMinDimCurrentLevel; }
            }
        }
    }
}
