/*
 * Holds the single auxiliary supply voltage setting for one feature as a byte parameter in the
 * shared Parameters dictionary. The range and starting value come from the keys of
 * AuxPowerSupplyDefaults.AuxSupplyVoltageList. The public path builds the dictionary, enables the
 * feature and applies those defaults, while the copy path rebuilds the dictionary and then copies
 * the source's state over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureAuxPowerSupply
{
    public class AuxPowerSupplyViewModelData : FeatureViewModel
    {
        protected AuxPowerSupplyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = true;
            InitializeParameterDictionary();
            InitializeDefaults();
        }

        /// <summary>
        /// Backs Clone; it calls base.Copy directly, so cloning raises no InvokeViewModelChanged
        /// notification, and it skips the HasEnabled and default setup because the copy supplies
        /// those values.
        /// </summary>
        private AuxPowerSupplyViewModelData(AuxPowerSupplyViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<byte> AuxSupplyVoltage
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.AuxPowerSupply.AuxSupplyVoltage]; }
        }

        public Dictionary<byte, string> AuxSupplyVoltageList
        {
            get { return AuxPowerSupplyDefaults.AuxSupplyVoltageList; }
        }

        public override object Clone()
        {
            return new AuxPowerSupplyViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // Any null or foreign view model type is rejected here before base state is touched.
            if (!(model is AuxPowerSupplyViewModelData)) throw new ArgumentException("model is null");

            base.Copy(model);

            InvokeViewModelChanged(true);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            AuxPowerSupplyViewModelData o = other as AuxPowerSupplyViewModelData;

            // Null or any other view model type counts as unequal instead of throwing.
            if (o == null) return false;

            return EqualsWithParams(o, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed because both constructors call it, so no subclass override can run before its own
        /// fields exist.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {FeatureSet.AuxPowerSupply.AuxSupplyVoltage, new Parameter<byte>(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, Strings.LocalizedText, true, 11, true)}
            };
        }

        /// <summary>
        /// Value and Min both take the smallest voltage key and Max the largest; an empty voltage
        /// list would make Keys.Min/Max throw InvalidOperationException.
        /// </summary>
        public void InitializeDefaults()
        {
            ((Parameter<byte>) Parameters[FeatureSet.AuxPowerSupply.AuxSupplyVoltage]).Max = AuxPowerSupplyDefaults.AuxSupplyVoltageList.Keys.Max();
            ((Parameter<byte>) Parameters[FeatureSet.AuxPowerSupply.AuxSupplyVoltage]).Value = AuxPowerSupplyDefaults.AuxSupplyVoltageList.Keys.Min();
            ((Parameter<byte>) Parameters[FeatureSet.AuxPowerSupply.AuxSupplyVoltage]).Min = AuxPowerSupplyDefaults.AuxSupplyVoltageList.Keys.Min();
        }
    }
}
