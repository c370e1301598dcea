/*
 * Holds six read-only string parameters for a device (model, label, order code and three LED
 * codes) in the keyed Parameters dictionary and exposes each through a typed property. The public
 * constructor builds the dictionary, seeds values, sets Min and Max for one feature version only,
 * runs ValidateAndCorrect and then installs the DeviceInfoValidator delegates. Clone goes through
 * a private copy constructor that builds a fresh dictionary before values are copied into it.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDeviceInfo
{
    public class DeviceInfoViewModelData : FeatureViewModel
    {
        #region Constructors
        public DeviceInfoViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before the lookups below, which index Parameters by key
            // and would fail without it.
            InitializeParameterDictionary();

            ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.DeviceModel]).Value = string.Empty;
            ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.DeviceLabel]).Value = string.Empty;
            ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.OrderCode]).Value = StringLookup.nf(15712);
            ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedReferenceBinCode]).Value = string.Empty;
            ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedColorCode]).Value = string.Empty;
            ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedBinCode]).Value = string.Empty;

            // Min and Max are set only when featureVersion equals ConstantLookup.ni(0); for other
            // versions each parameter keeps the bounds its constructor gave it.
            if (featureVersion == ConstantLookup.ni(0))
            {
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.DeviceModel]).Max = StringLookup.nf(15743);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.DeviceLabel]).Max = StringLookup.nf(15743);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.OrderCode]).Max = StringLookup.nf(15762);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedReferenceBinCode]).Max = StringLookup.nf(15727);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedColorCode]).Max = StringLookup.nf(15760);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedBinCode]).Max = StringLookup.nf(15727);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.DeviceModel]).Min = StringLookup.nf(15725);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.DeviceLabel]).Min = StringLookup.nf(15725);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.OrderCode]).Min = StringLookup.nf(15725);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedReferenceBinCode]).Min = StringLookup.nf(15725);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedColorCode]).Min = StringLookup.nf(15725);
                ((Parameter<string>)this.Parameters[FeatureSet.DeviceInfo.LedBinCode]).Min = StringLookup.nf(15725);
            }
            // Called once values and bounds are set, and before the validator delegates below are
            // assigned.
            ValidateAndCorrect();

            // ValidateDeviceInfo serves as the validation delegate and ValidateViewModel as the
            // correction delegate; the copy constructor installs the same pair.
            this.ValidateModelDelegate = DeviceInfoValidator.ValidateDeviceInfo;
            this.CorrectModelDelegate = DeviceInfoValidator.ValidateViewModel;
        }

        /// <summary>
        /// Called only from Clone; unlike the public constructor it seeds no values, sets no bounds
        /// and does not call ValidateAndCorrect, so the clone's state is whatever base.Copy carries
        /// over.
        /// </summary>
        private DeviceInfoViewModelData(DeviceInfoViewModelData model)
            :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.ValidateModelDelegate = DeviceInfoValidator.ValidateDeviceInfo;
            this.CorrectModelDelegate = DeviceInfoValidator.ValidateViewModel;

            InitializeParameterDictionary();
            // The fresh dictionary has to exist before base.Copy fills it; calling the base
            // version skips this class's Copy override and its change notification.
            base.Copy(model);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each property casts the dictionary entry for its key on every read, so it returns
        /// whatever Parameter object the dictionary holds at that moment, including a new one after
        /// InitializeParameterDictionary.
        /// </summary>
        public Parameter<string> DeviceModel
        {
            get { return (Parameter<string>)Parameters[FeatureSet.DeviceInfo.DeviceModel]; }
        }

        public Parameter<string> DeviceLabel
        {
            get { return (Parameter<string>)Parameters[FeatureSet.DeviceInfo.DeviceLabel]; }
        }

        public Parameter<string> OrderCode
        {
            get { return (Parameter<string>)Parameters[FeatureSet.DeviceInfo.OrderCode]; }
        }

        public Parameter<string> LedRefBinCode
        {
            get { return (Parameter<string>)Parameters[FeatureSet.DeviceInfo.LedReferenceBinCode]; }
        }

        public Parameter<string> LedColorCode
        {
            get { return (Parameter<string>)Parameters[FeatureSet.DeviceInfo.LedColorCode]; }
        }

        public Parameter<string> LedBinCode
        {
            get { return (Parameter<string>)Parameters[FeatureSet.DeviceInfo.LedBinCode]; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new instance from the private copy constructor, which gets its own parameter
        /// dictionary.
        /// </summary>
        public override object Clone()
        {
            return new DeviceInfoViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(true);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            DeviceInfoViewModelData otherModel = other as DeviceInfoViewModelData;

            if (otherModel == null)
                return true;

            // A DeviceInfoViewModelData argument is compared by EqualsWithParams, which gets the
            // original argument and both flags unchanged.
            return this.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed so no subclass can replace it; both constructors call it, and sealing keeps that
        /// call during construction on this implementation.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces any existing dictionary with six new entries, each keyed by the same
            // FeatureSet.DeviceInfo name it passes as the parameter's own name, with
            // ParameterMember.Value and ParameterMember.ReadOnly combined into one UInt64 bit
            // mask; a duplicate key would make the initializer throw ArgumentException.
            this.Parameters = new Dictionary<string, Parameter>()
            {
                {FeatureSet.DeviceInfo.DeviceModel, new Parameter<string>(FeatureSet.DeviceInfo.DeviceModel, Strings.DeviceModelText, false, (UInt64)ParameterMember.Value | (UInt64)ParameterMember.ReadOnly, true)},
                {FeatureSet.DeviceInfo.DeviceLabel, new Parameter<string>(FeatureSet.DeviceInfo.DeviceLabel, Strings.DeviceLabelText, false, (UInt64)ParameterMember.Value | (UInt64)ParameterMember.ReadOnly, true)},
                {FeatureSet.DeviceInfo.OrderCode, new Parameter<string>(FeatureSet.DeviceInfo.OrderCode, Strings.OrderCodeText, false, (UInt64)ParameterMember.Value | (UInt64)ParameterMember.ReadOnly, true)},
                {FeatureSet.DeviceInfo.LedReferenceBinCode, new Parameter<string>(FeatureSet.DeviceInfo.LedReferenceBinCode, Strings.LedReferenceBinCodeText, false, (UInt64)ParameterMember.Value | (UInt64)ParameterMember.ReadOnly, true)},
                {FeatureSet.DeviceInfo.LedColorCode, new Parameter<string>(FeatureSet.DeviceInfo.LedColorCode, Strings.LedColorCodeText, false, (UInt64)ParameterMember.Value | (UInt64)ParameterMember.ReadOnly, true)},
                {FeatureSet.DeviceInfo.LedBinCode, new Parameter<string>(FeatureSet.DeviceInfo.LedBinCode, Strings.LedBinCodeText, false, (UInt64)ParameterMember.Value | (UInt64)ParameterMember.ReadOnly, true)}
            };
        }
        #endregion
    }
}
