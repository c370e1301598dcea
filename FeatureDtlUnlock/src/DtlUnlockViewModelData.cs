/*
 * Holds the editable state of a device unlock feature as two byte parameters, an unlock command
 * and a lock status, each limited to 0 or 1 and stored in the inherited Parameters dictionary. The
 * public constructor builds that dictionary, sets its ranges and defaults, and attaches the
 * validator delegates. Clone, through a private copy constructor, and Copy carry the parameter
 * values and the status-availability flag from one model to another. Before comparing with a model
 * read from the device, the comparison method may overwrite this model's own values.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics.Validator;

namespace FeatureDtlUnlock
{
    /// <summary>
    /// Defines <see cref="DtlUnlockViewModelData" />
    /// </summary>
    public class DtlUnlockViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Both pairs serve as the Min and Max bounds set in CorrectModel and as the defaults it
        /// assigns.
        /// </summary>
        const int UNLOCK_COMMAND_DISABLED = 0;
        const int UNLOCK_COMMAND_ENABLED = 1;
        const int LOCK_STATUS_UNLOCKED = 0;
        const int LOCK_STATUS_LOCKED = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtlUnlockViewModelData" /> class.
        /// </summary>
        /// <param name="featureId">The featureId<see cref="string" /></param>
        /// <param name="readableName">The readableName<see cref="string" /></param>
        /// <param name="featureVersion">The featureVersion<see cref="int" /></param>
        public DtlUnlockViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before CorrectModel, which indexes it for both parameters.
            InitializeParameterDictionary();
            CorrectModel();
            CorrectModelDelegate = DtlUnlockValidator.ValidateModelState;
            ValidateModelDelegate = DtlUnlockValidator.ValidateModelType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DtlUnlockViewModelData" /> class.
        /// </summary>
        /// <param name="model">The model<see cref="DtlUnlockViewModelData" /></param>
        private DtlUnlockViewModelData(DtlUnlockViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = DtlUnlockValidator.ValidateModelType;
            CorrectModelDelegate = DtlUnlockValidator.ValidateModelState;
            // The copy constructor skips CorrectModel and takes the source's values instead of the
            // defaults.
            InitializeParameterDictionary();
            IsUnlockStatusAvailable = model.IsUnlockStatusAvailable;
            UnlockCommandValue.Value = model.UnlockCommandValue.Value;
            LockStatusValue.Value = model.LockStatusValue.Value;
            base.Copy(model);
        }

        /// <summary>
        /// Both properties look up the dictionary on every access, so after
        /// InitializeParameterDictionary they return the new parameter objects; a non-byte entry
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public Parameter<byte> UnlockCommandValue => (Parameter<byte>)Parameters[FeatureSet.DtlUnlock.UnlockCommand];
        public Parameter<byte> LockStatusValue => (Parameter<byte>)Parameters[FeatureSet.DtlUnlock.LockStatus];

        /// <summary>
        /// A plain flag that no shown code here reads; Clone and Copy carry it over, and the device
        /// comparison leaves it alone.
        /// </summary>
        public bool IsUnlockStatusAvailable { get; set; }

        /// <summary>
        /// The Clone
        /// </summary>
        /// <returns>The <see cref="object" /></returns>
        public override object Clone()
        {
            return new DtlUnlockViewModelData(this);
        }

        /// <summary>
        /// The Copy
        /// </summary>
        /// <param name="model">The model<see cref="FeatureViewModel" /></param>
        /// <exception cref="ArgumentException">Thrown when model is not valid</exception>
        public override void Copy(FeatureViewModel model)
        {
            // Both a null argument and a model of another type give null here and lead to the
            // exception.
            DtlUnlockViewModelData typedModel = model as DtlUnlockViewModelData;
            if (null == typedModel)
            {
                throw new ArgumentException("model is not DtlUnlockViewModelData");
            }
            base.Copy(model);
            IsUnlockStatusAvailable = typedModel.IsUnlockStatusAvailable;
            LockStatusValue.Value = typedModel.LockStatusValue.Value;
            UnlockCommandValue.Value = typedModel.UnlockCommandValue.Value;
            // Raised only after every value has been copied, so the notification sees the finished
            // state.
            base.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares with a model read from the device, first taking over the device's unlocked state
        /// and unlock command when configurations are compared.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as DtlUnlockViewModelData;
            if (otherModel == null)
            {
                return false;
            }

            // When configuration is compared, this model is changed first, so afterwards both
            // parameters may match the device.
            if (compareConfiguration)
            {
                // Only the change from locked to unlocked is taken over: local 1 with device 0
                // becomes 0, while local 0 with device 1 stays 0.
                if (otherModel.LockStatusValue.Value == LOCK_STATUS_UNLOCKED)
                {
                    if (LockStatusValue.Value == LOCK_STATUS_LOCKED)
                    {
                        LockStatusValue.Value = otherModel.LockStatusValue.Value;
                    }
                }

                // Any differing device value is adopted, so after this step the unlock command
                // always equals the device's.
                if (otherModel.UnlockCommandValue.Value != UnlockCommandValue.Value)
                {
                    UnlockCommandValue.Value = otherModel.UnlockCommandValue.Value;
                }
            }
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// The InitializeParameterDictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // A fresh dictionary replaces any earlier one, dropping values set on the old
            // parameter objects.
            Parameters = new Dictionary<string, Parameter> {
                {FeatureSet.DtlUnlock.UnlockCommand, new Parameter<byte>(FeatureSet.DtlUnlock.UnlockCommand, Strings.UnlockCommandDescription, true, 1, false)},
                {FeatureSet.DtlUnlock.LockStatus, new Parameter<byte>(FeatureSet.DtlUnlock.LockStatus, Strings.LockStatusDescription, true, 1, false)},

            };
        }

        /// <summary>
        /// Only the public constructor calls this; it enables the feature and starts with the
        /// unlock command disabled and the status locked.
        /// </summary>
        void CorrectModel()
        {
            FeatureEnabled = true;
            ((Parameter<byte>)Parameters[FeatureSet.DtlUnlock.UnlockCommand]).Min = UNLOCK_COMMAND_DISABLED;
            ((Parameter<byte>)Parameters[FeatureSet.DtlUnlock.UnlockCommand]).Max = UNLOCK_COMMAND_ENABLED;
            ((Parameter<byte>)Parameters[FeatureSet.DtlUnlock.UnlockCommand]).Value = UNLOCK_COMMAND_DISABLED;
            ((Parameter<byte>)Parameters[FeatureSet.DtlUnlock.LockStatus]).Min = LOCK_STATUS_UNLOCKED;
            ((Parameter<byte>)Parameters[FeatureSet.DtlUnlock.LockStatus]).Max = LOCK_STATUS_LOCKED;
            ((Parameter<byte>)Parameters[FeatureSet.DtlUnlock.LockStatus]).Value = LOCK_STATUS_LOCKED;
        }
    }
}
