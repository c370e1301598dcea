/*
 * Holds a view model for one feature with two parameters: a byte that selects a ZTV curve and a
 * container of user-specified curves. Validation and correction are handed to static methods of
 * the validator through delegates. The main constructor builds the parameter dictionary first,
 * then sets the delegates, then applies defaults. The copy constructor also builds the dictionary
 * before copying, so the copied values have parameters to land in. Comparison with device data
 * depends on the selection: value 255 compares every parameter, and any other value leaves the
 * curve container out.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureSrBridgeZtvOutput
{
    public class SrBridgeZtvOutputViewModelData : FeatureViewModel
    {
        private const byte USER_SPECIFIED_CURVE = 255;

        private const int MAX_NR_OF_USER_SPECIFIED_CURVES = 19;

        #region Construction and Copy constructors

        public SrBridgeZtvOutputViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before SetDefaultValues runs, because both properties look
            // up their parameter in it by key.
            InitializeParameterDictionary();
            ValidateModelDelegate = SrBridgeZtvOutputViewModelValidator.ValidateModel;
            CorrectModelDelegate = SrBridgeZtvOutputViewModelValidator.CorrectModel;
            SetDefaultValues();
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="model"></param>
        public SrBridgeZtvOutputViewModelData(SrBridgeZtvOutputViewModelData model) 
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = SrBridgeZtvOutputViewModelValidator.ValidateModel;
            CorrectModelDelegate = SrBridgeZtvOutputViewModelValidator.CorrectModel;
            InitializeParameterDictionary();
            // This calls the base Copy directly instead of the override, so there is no type check
            // and no ViewModelChanged event while the object is still being built.
            base.Copy(model);
        }
        #endregion Construction and Copy constructors

        #region Properties
        public Parameter<byte> ZtvCurveSelection
        {
            get { return Parameters[FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection] as Parameter<byte>; }
        }
        /// <summary>
        /// Exposes the constant 19 as the curve limit; nothing in this class checks the count
        /// against it.
        /// </summary>
        public int MaxNumberOfUserSpecifiedCurves
        {
            get { return MAX_NR_OF_USER_SPECIFIED_CURVES; }
        }
        public ContainerParameter<UserSpecifiedCurve> UserSpecifiedCurves
        {
            get { return Parameters[FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves] as ContainerParameter<UserSpecifiedCurve>; }
        }

        #endregion Properties

        #region methods
        public override object Clone()
        {
            return new SrBridgeZtvOutputViewModelData(this);
        }
        public override void Copy(FeatureViewModel model)
        {
            SrBridgeZtvOutputViewModelData sourceModel = model as SrBridgeZtvOutputViewModelData;
            if (sourceModel == null)
            {
                throw new ArgumentException(Strings.ArgumentIsNotTheRightType);
            }
            // The type is checked before base.Copy, so a wrong model type throws before any values
            // are overwritten.
            base.Copy(model);
            InvokeViewModelChanged();
        }
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            SrBridgeZtvOutputViewModelData otherVM = other as SrBridgeZtvOutputViewModelData;

            if (otherVM == null)
            {
                throw new ArgumentException();
            }

            // Only this instance's selection decides the comparison path; the selection of otherVM
            // is not looked at here.
            bool equals = (ZtvCurveSelection.Value.Equals(USER_SPECIFIED_CURVE));

            if (equals)
            {
                return EqualsWithParams(otherVM, compareEnable, compareConfiguration); ;
            }

            equals = (HasEnabled == otherVM.HasEnabled) & (FeatureVersion == otherVM.FeatureVersion);
            if (compareEnable)
                equals &= (FeatureEnabled == otherVM.FeatureEnabled);

            // With a predefined curve selected, the stored user curves are skipped, so different
            // curve lists alone do not make the models unequal.
            if (compareConfiguration)
                equals &= ParametersAreEqualExcept(parameterNamesToSkip: new List<string> { FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves },
                                                    other: otherVM);

            return equals;
        }
        public sealed override void InitializeParameterDictionary()
        {
            // This replaces any existing dictionary, so earlier parameter values are lost; the
            // selection starts at 0 until defaults or a copy set it.
            Parameters = new Dictionary<string, Parameter>()
            {
                {FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection, new Parameter<byte>(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection, Strings.SrBridgeZtvOutputZtvCurveSelection, true, 0, checkMaskMinus1: false)},
                {FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves, new ContainerParameter<UserSpecifiedCurve>(FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves, "")}
            };
        }

        private void SetDefaultValues()
        {
            HasEnabled = false;

            // Value takes the first key in enumeration order, while Min and Max cover the whole
            // key range; for example, keys 2, 0, 5 in that order give Value 2, Min 0 and Max 5.
            ZtvCurveSelection.Value = SrBridgeZtvOutputViewModelDefaults.ZtvCurves.Keys.First();
            ZtvCurveSelection.Min = SrBridgeZtvOutputViewModelDefaults.ZtvCurves.Keys.Min();
            ZtvCurveSelection.Max = SrBridgeZtvOutputViewModelDefaults.ZtvCurves.Keys.Max();

            // Each default tuple is added to the end of the container without clearing it first,
            // which relies on the container being new at construction.
            foreach (var curve in SrBridgeZtvOutputViewModelDefaults.DefaultUserSelectedCurve)
            {
                UserSpecifiedCurves.Parameters.Add(new UserSpecifiedCurve(curve.Item1, curve.Item2));
            }
        }
        #endregion methods
    }
}
