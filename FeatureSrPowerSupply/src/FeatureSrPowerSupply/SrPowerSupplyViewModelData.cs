/*
 * Holds four capability flags and four boolean settings for a power-supply feature, with the
 * settings kept as Parameter<bool> entries in the inherited Parameters dictionary. The public
 * constructor builds that dictionary and sets every value to false, and Clone uses a private
 * constructor that builds a fresh dictionary before copying from the source. Copy checks the
 * incoming type, takes the flags, leaves the rest to the base and raises a change notification.
 */
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureSrPowerSupply
{
    public class SrPowerSupplyViewModelData : FeatureViewModel
    {
        public SrPowerSupplyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This has to run first, because PopulateParameterValues looks up values by key in the
            // dictionary built here.
            InitializeParameterDictionary();
            PopulateParameterValues();
        }

        /// <summary>
        /// This calls base.Copy rather than the virtual Copy, so cloning raises no change
        /// notification and skips the type check.
        /// </summary>
        private SrPowerSupplyViewModelData(SrPowerSupplyViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // This gives the clone its own dictionary of new Parameter objects before anything is
            // copied into it.
            InitializeParameterDictionary();
            HasCurrentSelect = model.HasCurrentSelect;
            HasAutoDisable = model.HasAutoDisable;
            HasHeartBeat = model.HasHeartBeat;
            HasLastGasp = model.HasLastGasp;
            base.Copy(model);
        }

        /// <summary>
        /// These flags are carried through Copy and Clone, but nothing in this class ties them to
        /// the matching parameter values.
        /// </summary>
        public bool HasCurrentSelect { get; set; }

        public bool HasAutoDisable { get; set; }

        public bool HasHeartBeat { get; set; }

        public bool HasLastGasp { get; set; }

        /// <summary>
        /// Each accessor reads Parameters on every call, so it follows whichever dictionary is
        /// currently installed.
        /// </summary>
        public Parameter<bool> CurrentSelect => (Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuCurrentSelect];
        public Parameter<bool> AutoDisable => (Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuAutoDisable];
        public Parameter<bool> HeartBeat => (Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuHeartBeat];
        public Parameter<bool> LastGasp => (Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuLastGasp];

        public override object Clone()
        {
            var clonedViewModel = new SrPowerSupplyViewModelData(this);
            return clonedViewModel;
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as SrPowerSupplyViewModelData;
            // A null or differently typed model returns false here, where Copy would throw.
            return otherModel != null && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (model is SrPowerSupplyViewModelData srPowerSupplyModel)
            {
                HasCurrentSelect = srPowerSupplyModel.HasCurrentSelect;
                HasAutoDisable = srPowerSupplyModel.HasAutoDisable;
                HasHeartBeat = srPowerSupplyModel.HasHeartBeat;
                HasLastGasp = srPowerSupplyModel.HasLastGasp;
            }
            else
            {
                // This throws before any flag or base state has changed, so a mismatched model
                // leaves this one untouched.
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, nameof(SrPowerSupplyViewModelData)));
            }

            base.Copy(model);
            // The notification is raised only after both the flags and the base state are in
            // place.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// The method is sealed, so subclasses such as SrPowerSupplyViewModel cannot change the
        /// layout that both constructors rely on. Each dictionary key matches the first argument of
        /// its Parameter.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { FeatureSet.SrPowerSupply.SrPsuCurrentSelect, new Parameter<bool>(FeatureSet.SrPowerSupply.SrPsuCurrentSelect, Strings.SrPsuCurrentSelect, true, 0x03, false) },
                { FeatureSet.SrPowerSupply.SrPsuAutoDisable, new Parameter<bool>(FeatureSet.SrPowerSupply.SrPsuAutoDisable, Strings.SrPsuAutoDisable, true, 0x03, false) },
                { FeatureSet.SrPowerSupply.SrPsuHeartBeat, new Parameter<bool>(FeatureSet.SrPowerSupply.SrPsuHeartBeat, Strings.SrPsuHeartBeat, true, 0x03, false) },
                { FeatureSet.SrPowerSupply.SrPsuLastGasp, new Parameter<bool>(FeatureSet.SrPowerSupply.SrPsuLastGasp, Strings.SrPsuLastGasp, true, 0x03, false) },
            };
        }

        /// <summary>
        /// The feature is left enabled while all four settings start out false.
        /// </summary>
        private void PopulateParameterValues()
        {
            // Initialize the readonly parameters to false
            _enabled = true;
            ((Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuHeartBeat]).Value = false;
            ((Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuLastGasp]).Value = false;
            ((Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuCurrentSelect]).Value = false;
            ((Parameter<bool>)Parameters[FeatureSet.SrPowerSupply.SrPsuAutoDisable]).Value = false;
        }
    }
}
