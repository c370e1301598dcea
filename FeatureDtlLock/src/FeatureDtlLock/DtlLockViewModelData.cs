using CommLayerInterface;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;
using static System.FormattableString;

namespace FeatureDtlLock
{
    /// <summary>
    /// The basic view model for DTL Lock.
    /// </summary>
    public class DtlLockViewModelData : FeatureViewModel
    {
        #region Constants

        // Value to configure DTL Lock.
        private const byte ENABLE_DTL_LOCK_VALUE = 1;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="featureId">Feature ID.</param>
        /// <param name="readableName">Readable name.</param>
        /// <param name="featureVersion">Feature version.</param>
        /// <param name="featureIdExtension">Feature ID extension.</param>
        public DtlLockViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
                                    : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary must exist before defaults are set, because
            // InitializeDefaultValues and the FeatureEnabled setter both read Parameters.
            InitializeParameterDictionary();
            InitializeDefaultValues();

            // Validation
            ValidateModelDelegate = DtlLockValidator.ValidateViewModel;
            // CorrectModelDelegate takes the type-check validator, while ValidateModelDelegate
            // takes the value validator.
            CorrectModelDelegate = DtlLockValidator.ValidateViewModelType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">Model to copy properties.</param>
        private DtlLockViewModelData(DtlLockViewModelData model)
            :base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Validation
            ValidateModelDelegate = DtlLockValidator.ValidateViewModel;
            // The delegates are assigned again here because this constructor does not run the
            // public one.
            CorrectModelDelegate = DtlLockValidator.ValidateViewModelType;

            // FeatureEnabled writes through to the parameter, so the dictionary has to be rebuilt
            // first; InitializeDefaultValues is skipped because every value comes from the source
            // model.
            InitializeParameterDictionary();
            FeatureEnabled = model.EnableDtlLockValue.Value;
            // Copy parameters.
            base.Copy(model);
        }

        #endregion Constructors

        #region Abstract and Override Members

        /// <summary>
        /// Public property of enabling DTL lock.
        /// </summary>
        public Parameter<bool> EnableDtlLockValue => (Parameter<bool>)Parameters[FeatureSet.DtlLock.Enabled];

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new DtlLockViewModelData(this);
        }

        /// <summary>
        /// Get or set whether DTLlock is enabled.
        /// </summary>
        public override bool FeatureEnabled
        {
            // The base flag and the lock parameter are kept equal: setting one sets the other.
            get => base.FeatureEnabled;
            set
            {
                base.FeatureEnabled = value;
                // Writing only on a change avoids raising a parameter change event when the value
                // is already the same.
                if (EnableDtlLockValue.Value != value)
                {
                    EnableDtlLockValue.Value = value;
                }
            }
        }

        /// <summary>
        /// Copy data.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var typedModel = model as DtlLockViewModelData;
            if (typedModel == null)
            {
                // Copying from any other view model type is refused rather than partly copied.
                throw new ArgumentException(Invariant($"{nameof(model)} is not {nameof(DtlLockViewModelData)}"));
            }

            // base.Copy runs first and FeatureEnabled is applied afterwards, so the lock value of
            // the source always wins over whatever base.Copy set.
            base.Copy(model);

            // Copy parameters.
            FeatureEnabled = typedModel.EnableDtlLockValue.Value;
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compare with other object.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A model of another type never counts as equal.
            if (!(other is DtlLockViewModelData castedOther))
            {
                return false;
            }

            // DTLlock is configuration value.
            if (compareConfiguration)
            {
                // Compare values.
                if (castedOther.EnableDtlLockValue.Value != EnableDtlLockValue.Value)
                {
                    // A lock mismatch fails the comparison only when configuration is compared;
                    // with compareConfiguration false it is ignored here.
                    return false;
                }
            }

            // Any remaining fields and the enable flag are compared by the base class.
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        #endregion Abstract and Override Members

        /// <summary>
        /// Initialize dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each call replaces the whole dictionary, so parameter instances held earlier are no
            // longer the ones in use.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.DtlLock.Enabled,
                    new Parameter<bool>(FeatureSet.DtlLock.Enabled,
                        Strings.DtlLockReadableName, true, (ulong)ReadWriteStatus.ReadWrite, false)
                },
            };
        }

        #region Helper Methods

        /// <summary>
        /// Initialize default values.
        /// </summary>
        private void InitializeDefaultValues()
        {
            // Setting this also sets the lock parameter to true through the FeatureEnabled setter.
            FeatureEnabled = true;

            var param = (Parameter<bool>)Parameters[FeatureSet.DtlLock.Enabled];
            param.Value = true; // If need to read display ranges, this must be false. If not need to validate that, this must be true.

            // The range false to true covers both bool values, so validation does not restrict
            // either state.
            param.Max = true;
            param.Min = false;
        }

        #endregion Helper Methods
    }
}
