/*
 * Holds the step-dimming settings as four byte parameters in the inherited Parameters dictionary,
 * keyed by FeatureSet.StepDimming names, and exposes typed accessors that cast those entries. The
 * public constructor builds the dictionary and then fills bounds and defaults from ValueTable.
 * Clone goes through a private constructor that builds the same dictionary and copies values from
 * the source instead of applying defaults. Device comparison checks version, enable capability
 * and, on request, the enabled flag before passing parameter comparison to EqualsWithParams.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureStepDimming
{
    public class StepDimmingViewModelData : FeatureViewModel
    {
        #region Constructors

        public StepDimmingViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before InitializeDefaultValues, because that method
            // indexes and casts its entries.
            InitializeParameterDictionary();
            InitializeDefaultValues();
        }

        /// <summary>
        /// Defaults are not applied here. Calling base.Copy directly bypasses this class's Copy
        /// override, so no type check runs and no change notification is raised during cloning.
        /// </summary>
        private StepDimmingViewModelData(StepDimmingViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each accessor casts its entry to Parameter&lt;byte&gt;. This works because
        /// InitializeParameterDictionary creates every one of the four keys with that type.
        /// </summary>
        public Parameter<byte> Mode
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.Mode]; }
        }

        public Parameter<byte> BiLevelActiveDimLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.BiLevelActiveDimLevel]; }
        }

        public Parameter<byte> TriLevelLine1ActiveDimLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel]; }
        }

        public Parameter<byte> TriLevelLine2ActiveDimLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]; }
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new StepDimmingViewModelData(this);
        }

        /// <summary>
        /// `as` yields null for null or a different model type, and both cases return false.
        /// compareConfiguration only reaches EqualsWithParams.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as StepDimmingViewModelData;

            if (otherModel == null)
                return false;

            // The enabled state is compared only when compareEnable is true. Version and
            // HasEnabled are always compared.
            var valuesEqual = FeatureVersion == otherModel.FeatureVersion
                              && HasEnabled == otherModel.HasEnabled
                              && (!compareEnable || FeatureEnabled == otherModel.FeatureEnabled);

            return valuesEqual && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Throws ArgumentException for a model of another type. A null model fails earlier inside
        /// the message when model.GetType() is called.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var rModel = model as StepDimmingViewModelData;

            if (rModel == null)
                throw new ArgumentException("Cannot cast input " + model.GetType() + " to a " + GetType() + " model.");

            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed and called from both constructors, so subclasses cannot change the keys and types
        /// that the accessors and defaults rely on.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {FeatureSet.StepDimming.Mode, new Parameter<byte>(FeatureSet.StepDimming.Mode, Strings.StepDimmingMode, true, 7, false)},
                {FeatureSet.StepDimming.BiLevelActiveDimLevel, new Parameter<byte>(FeatureSet.StepDimming.BiLevelActiveDimLevel, Strings.DimmingLevelOnOffLine, true, 7, false)},
                {FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, new Parameter<byte>(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, Strings.DimmingLevelLowLine, true, 7, false)},
                {FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, new Parameter<byte>(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, Strings.DimmingLevelHighLine, true, 7, false)},
            };
        }

        private void InitializeDefaultValues()
        {
            _enabled = true;

            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.Mode]).Min = (byte)ValueTable.lq(0);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.Mode]).Max = (byte)ValueTable.lq(1);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.Mode]).Value = (byte)ValueTable.lq(0);

            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.BiLevelActiveDimLevel]).Min = (byte)ValueTable.lq(1);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.BiLevelActiveDimLevel]).Max = (byte)ValueTable.lq(8);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.BiLevelActiveDimLevel]).Value = (byte)ValueTable.lq(9);

            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel]).Min = (byte)ValueTable.lq(1);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel]).Max = (byte)ValueTable.lq(8);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel]).Value = (byte)ValueTable.lq(10);

            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]).Min = (byte)ValueTable.lq(1);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]).Max = (byte)ValueTable.lq(8);
            ((Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]).Value = (byte)ValueTable.lq(11);
        }

        #endregion
    }
}
