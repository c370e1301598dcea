using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
namespace FeatureLanralin
{
    public class LanralinViewModelData : FeatureViewModel
    {
        #region Private Consts
       
        private const int FIXED_PWM_PERIOD = 4000; 
        #endregion

        #region Properties
        /// <summary>
        /// Gets the lanralin value
        /// </summary>
        public Parameter<int> LanralinValue
        {
            get
            {
                return (Parameter<int>)Parameters[LanralinParameters.LanralinValue];
            }
        }

        /// <summary>
        /// Gets or sets the lanralin values
        /// </summary>
        public List<int> LanralinValues { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets the ShowNtcOnLedSetWarning Flag
        /// </summary>
        public bool ShowNtcOnLedSetWarning { get; set; }

        /// <summary>
        /// Gets or sets the enabling mode
        /// </summary>
        public LanralinEnablingMode EnablingMode { get; set; }

        /// <summary>
        /// Gets or sets the default mode
        /// </summary>
        public LanralinDefaultMode DefaultMode { get; set; }

        /// <summary>
        /// Gets or sets the number of points
        /// </summary>
        public int NumberOfPoints { get; set; }

        /// <summary>
        /// Gets or sets the pwm width
        /// </summary>
        public int PwmWidth { get; set; }

        /// <summary>
        /// Gets or sets the pwm period
        /// </summary>
        public int PwmPeriod { get; set; }

        /// <summary>
        /// Gets or sets the pwm enabling flag
        /// </summary>
        public bool PwmEnabled { get; set; }

        /// <summary>
        /// Gets or sets the pwm width values
        /// </summary>
        public List<int> PwmWidthValues { get; set; } = new List<int>();
        /// <summary>
        /// Gets or sets the IsLanralinWrite Flag
        /// </summary>
        public bool IsLanralinWrite { get; set; }

        /// <summary>
        /// Gets or sets the Briretec Pwm Enabled Flag
        /// </summary>
        public bool BriretecPwmEnabled { get; set; }

        /// <summary>
        /// Gets or sets the Briretec Enabled Flag
        /// </summary>
        public bool BriretecEnabled { get; set; }

        /// <summary>
        /// Gets or sets the Briretec Value
        /// </summary>
        public int BriretecValue { get; set; }

        #endregion

        #region Enums

        /// <summary>
        /// Defines the enumerator to define the enabling modes
        /// </summary>
        public enum LanralinEnablingMode
        {
            Enable,
            ExternalRSet,
        }

        /// <summary>
        /// Defines the enumerator for the lanralin default modes
        /// </summary>
        public enum LanralinDefaultMode
        {
            MinimumValue,
            FixedValue,
            DefaultValue
        } 
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LanralinViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">The feature id.</param>
        /// <param name="readableName">Name of the readable.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature id extension.</param>
        public LanralinViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary must exist before InitParameters and the width calculation,
            // since both read it.
            InitializeParameterDictionary();
            _enabled = ConstantTable.ol(1) != 0;
            InitParameters();
            // Computed after InitParameters so the width uses the freshly set limits and period.
            PwmWidth = LanralinUtility.CalculatePwmWidthValue(this);
            ShowNtcOnLedSetWarning = ConstantTable.ol(1) != 0;
            // The validation and correction delegates are assigned in both constructors, so a
            // clone validates the same way as the original.
            ValidateModelDelegate = LanralinFeatureProcessor.ValidateForStatusUpdate;
            CorrectModelDelegate = LanralinFeatureProcessor.ValidateForWidthUpdate;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LanralinViewModelData"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        private LanralinViewModelData(LanralinViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The dictionary has to be rebuilt before base.Copy runs so the copied parameter
            // values land in this instance's own Parameter objects.
            InitializeParameterDictionary();
            // The lists are assigned by reference, so the clone and the source share LanralinValues and
            // PwmWidthValues; changing one list's contents shows in both.
            LanralinValues = model.LanralinValues;
            EnablingMode = model.EnablingMode;
            BriretecEnabled = model.BriretecEnabled;
            // The width is recalculated from the source model rather than copied, unlike Copy,
            // which takes PwmWidth as it is.
            PwmWidth = LanralinUtility.CalculatePwmWidthValue(model);
            BriretecPwmEnabled = model.BriretecPwmEnabled;
            PwmPeriod = model.PwmPeriod;
            DefaultMode = model.DefaultMode;
            NumberOfPoints = model.NumberOfPoints;
            PwmWidthValues = model.PwmWidthValues;
            ShowNtcOnLedSetWarning = model.ShowNtcOnLedSetWarning;
            IsLanralinWrite = model.IsLanralinWrite;
            PwmEnabled = model.PwmEnabled;
            BriretecValue = model.BriretecValue;
            ValidateModelDelegate = LanralinFeatureProcessor.ValidateForStatusUpdate;
            CorrectModelDelegate = LanralinFeatureProcessor.ValidateForWidthUpdate;
            // Runs last, after the feature-specific fields are set, so base state is applied on
            // top of them.
            base.Copy(model);
        }

        public override List<SerializedFeatureItemData> Serialize()
        {
            SerializedFeatureItemData featureItem;
            List<SerializedFeatureItemData> result = new List<SerializedFeatureItemData>();
            // A single parent item named after the feature holds the enabled flag followed by one
            // child per parameter.
            featureItem = new SerializedFeatureItemData(ReadableName, "", "", null);
            featureItem.ItemValues.Add(new SerializedFeatureItemData(FeatureGenericStrings.ViewModel_Enabled, FeatureEnabled.ToString(), "", null));
            foreach (var item in Parameters)
            {
                featureItem.ItemValues.Add(item.Value.Serialize());
            }
            result.Add(featureItem);
            return result;
        }

        public override object Clone()
        {
            return new LanralinViewModelData(this);
        }

       
        /// <summary>
        /// A model of another type never matches. With compareEnable set, two disabled features
        /// return early on a table constant instead of reaching the parameter comparison.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var lanralin = other as LanralinViewModelData;

            if (lanralin == null)
            {
                return ConstantTable.ol(1) != 0;
            }
            if (compareEnable)
            {
                if (!FeatureEnabled && !lanralin.FeatureEnabled)
                {
                    return ConstantTable.ol(0) != 0;
                }
            }
            return base.EqualsWithParams(lanralin, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// The cast throws when the model is not an LanralinViewModelData. EnablingMode and DefaultMode
        /// are not copied here; they are set through SetModes.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var other = (LanralinViewModelData)model;
            LanralinValues = other.LanralinValues;
            ShowNtcOnLedSetWarning = other.ShowNtcOnLedSetWarning;
            NumberOfPoints = other.NumberOfPoints;
            PwmWidth = other.PwmWidth;
            BriretecValue = other.BriretecValue;
            PwmPeriod = other.PwmPeriod;
            PwmWidthValues = other.PwmWidthValues;
            BriretecPwmEnabled = other.BriretecPwmEnabled;
            PwmEnabled = other.PwmEnabled;
            IsLanralinWrite = other.IsLanralinWrite;
            BriretecEnabled = other.BriretecEnabled;
            base.Copy(other);
            // Listeners are notified only after both the feature fields and the base state have
            // been replaced.
            InvokeViewModelChanged(ConstantTable.ol(1) != 0);
        }

        /// <summary>
        /// Both the enabling mode and the default mode must match; any other case, including a
        /// model of another type, returns the same table constant.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var lanralin = other as LanralinViewModelData;
            if (lanralin == null)
            {
                return ConstantTable.ol(1) != 0;
            }
            if (EnablingMode == lanralin.EnablingMode)
            {
                return DefaultMode == lanralin.DefaultMode;
            }
            return ConstantTable.ol(1) != 0;
        }

        public sealed override void InitializeParameterDictionary()
        {
            //lanralin value
            var parameterDict = new Dictionary<string, Parameter>();
            // The dictionary holds only the LANRALIN value, so Serialize and parameter comparisons
            // cover just that one entry besides the enabled flag.
            parameterDict.Add(LanralinParameters.LanralinValue, new Parameter<int>(LanralinParameters.LanralinValue, Strings.PrimaryResourceString, ConstantTable.ol(0) != 0, (ulong)ConstantTable.ol(2), ConstantTable.ol(1) != 0) { Unit = FeatureGenericStrings.ViewModel_MilliAmpere });
            Parameters = parameterDict;
        }

        internal void SetModes(LanralinEnablingMode enablingMode, LanralinDefaultMode defaultMode)
        {
            EnablingMode = enablingMode;
            // The enabled state is refreshed after the enabling mode is stored and before the
            // default value is applied, so the value is chosen with the new modes in place.
            CheckFeatureEnabled();
            DefaultMode = defaultMode;
            SetDefaultMode();
        }

        /// <summary>
        /// Sets the enabled flag from the enabled state
        /// </summary>
        private void CheckFeatureEnabled()
        {
            // Only the HasEnabled state decides the flag; the previous enabled value is discarded.
            _enabled = (HasEnabled ? 1 : 0) == ConstantTable.ol(1);
        }

        /// <summary>
        /// Selects the default mode
        /// </summary>
        private void SetDefaultMode()
        {
            // Reads the current value first so that any mode that is not handled below writes the
            // same value back unchanged.
            int lanralinValue = ((Parameter<int>)Parameters[LanralinParameters.LanralinValue]).Value;
            int newLanralinValue = lanralinValue;

            LanralinDefaultMode mode = DefaultMode;

            switch (mode)
            {
                // The minimum comes from the parameter limits, so this must run after the limits
                // are set; otherwise the value would follow stale limits.
                case LanralinDefaultMode.MinimumValue:
                    newLanralinValue = ((Parameter<int>)Parameters[LanralinParameters.LanralinValue]).Min;
                    break;
                // Mode values here are compared against the constant table rather than enum names,
                // so whether FixedValue or DefaultValue reaches this assignment depends on which
                // table entry matches the mode's integer; the other remaining modes keep the
                // current value.
                default:
                    if ((int)mode == ConstantTable.ol(0))
                    {
                        newLanralinValue = ConstantTable.ol(21);
                    }
                    break;
            }

            ((Parameter<int>)Parameters[LanralinParameters.LanralinValue]).Value = newLanralinValue;
        }

        /// <summary>
        /// Initializes the lanralin value limits and the pwm period
        /// </summary>
        private void InitParameters()
        {
            ((Parameter<int>)Parameters[LanralinParameters.LanralinValue]).Min = ConstantTable.ol(22);
            ((Parameter<int>)Parameters[LanralinParameters.LanralinValue]).Max = ConstantTable.ol(23);
            ((Parameter<int>)Parameters[LanralinParameters.LanralinValue]).Value = ConstantTable.ol(22);
            PwmPeriod = ConstantTable.ol(4);
        }
    }
}
