/*
 * View model for an interface-selection feature. It keeps two integer parameters, the selected
 * interface and the dimming curve, in the base class's Parameters dictionary, plus three
 * capability flags. The public constructor builds the dictionary, applies limits and defaults, and
 * wires the validator delegates. Clone goes through the private copy constructor, which rebuilds
 * the dictionary and lets base.Copy carry the values over. EqualsViewModelFromDevice compares
 * enable state and configuration, while ExtendedEquals compares only the three flags.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;

namespace FeatureInterfaceSelection
{
    public class InterfaceSelectionViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The cast relies on the Parameter&lt;int&gt; entry created by
        /// InitializeParameterDictionary; storing any other Parameter type under this key would
        /// make the getter throw InvalidCastException.
        /// </summary>
        public Parameter<Int32> SelectedInterface
        {
            get { return ( Parameter<Int32> )Parameters[InterfaceSelectionParameters.SelectedInterface]; }
        }

        public Parameter<Int32> SelectedDimmingCurve
        {
            get { return ( Parameter<Int32> )Parameters[InterfaceSelectionParameters.SelectedDimmingCurve]; }
        }

        public Boolean HasAmpDim { get; set; }

        public Boolean Has1To10V { get; set; }

        public Boolean HasLineSwitch { get; set; }

#region constructor
        public InterfaceSelectionViewModelData( String featureId, String readableName, Int32 featureVersion = 1, int? featureIdExtension = null )
            : base( featureId, readableName, featureVersion, featureIdExtension )
        {
            HasEnabled = false;
            // The dictionary must exist first, because InitializeParameterValidationLimits indexes
            // into it and would fail on missing keys.
            InitializeParameterDictionary();
            InitializeParameterValidationLimits();

            //Setup delegates
            ValidateModelDelegate = InterfaceSelectionValidator.ValidateModel;
            CorrectModelDelegate = InterfaceSelectionValidator.Validate;
        }
#endregion

#region copy constructor
        private InterfaceSelectionViewModelData( InterfaceSelectionViewModelData model )
            : base( model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension )
        {
            // The dictionary is rebuilt so base.Copy has entries to fill;
            // InitializeParameterValidationLimits is not called here, so Min, Max and default
            // values are not set by this constructor itself.
            InitializeParameterDictionary();

            Has1To10V = model.Has1To10V;
            ValidateModelDelegate = InterfaceSelectionValidator.ValidateModel;

            //Copy Base class Members
            base.Copy( model );

            CorrectModelDelegate = InterfaceSelectionValidator.Validate;
            HasLineSwitch = model.HasLineSwitch;
            HasAmpDim = model.HasAmpDim;
        }
#endregion

#region public methods

        public override Object Clone()
        {
            return new InterfaceSelectionViewModelData( this );
        }

        public override Boolean EqualsViewModelFromDevice( FeatureViewModel other, Boolean compareEnable, Boolean compareConfiguration )
        {
            InterfaceSelectionViewModelData otherRelay = other as InterfaceSelectionViewModelData;
            if ( otherRelay == null )
            {
                return false;
            }

            // HasEnabled and FeatureVersion are always compared; enable state and configuration
            // are added only when the matching flag is passed.
            Boolean areEqual = HasEnabled == otherRelay.HasEnabled &&
                               FeatureVersion == otherRelay.FeatureVersion;
            if ( compareEnable )
            {
                areEqual &= FeatureEnabled == otherRelay.FeatureEnabled;
            }

            if ( compareConfiguration )
            {
                areEqual &= SelectedInterface.Equals( otherRelay.SelectedInterface );
                // The dimming curve counts only while the selected interface value is 0. For
                // example, two models both at interface 3 with curves 0 and 1 still compare equal,
                // but at interface 0 the same curves make them differ.
                if ( SelectedInterface.Value == 0 )
                {
                    areEqual &= SelectedDimmingCurve.Equals( otherRelay.SelectedDimmingCurve );
                }
            }

            return areEqual;
        }

        public override void Copy( FeatureViewModel model )
        {
            // The pattern match fails for any other view model type, and the exception message
            // names that model.
            if (!( model is InterfaceSelectionViewModelData otherModel ))
            {
                throw new ArgumentException( string.Format
                    (
                        FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.ReadableName
                    )
                );
            }

            HasAmpDim                     = otherModel.HasAmpDim;
            Has1To10V                     = otherModel.Has1To10V;
            HasLineSwitch                 = otherModel.HasLineSwitch;

            // The flags are set before base.Copy, and InvokeViewModelChanged runs last, so
            // listeners are notified once, after every value has been copied.
            base.Copy( otherModel );

            InvokeViewModelChanged( false );
        }

        /// <summary>
        /// Only the three capability flags are compared here, not the parameters; a different view
        /// model type returns false.
        /// </summary>
        public override Boolean ExtendedEquals( FeatureViewModel other )
        {
            InterfaceSelectionViewModelData otherRelay = other as InterfaceSelectionViewModelData;
            if ( otherRelay == null )
            {
                return false;
            }
            if ( HasAmpDim != otherRelay.HasAmpDim )
            {
                return false;
            }

            if ( HasLineSwitch != otherRelay.HasLineSwitch )
            {
                return false;
            }
            return Has1To10V == otherRelay.Has1To10V;
        }
#endregion

        public override sealed void InitializeParameterDictionary()
        {
            // Both parameters are created with clipping enabled and a mask value of 10; their
            // ranges and defaults are applied afterwards by InitializeParameterValidationLimits.
            Parameters = new Dictionary<String, Parameter>
                {
                    { InterfaceSelectionParameters.SelectedDimmingCurve, new Parameter<int>( InterfaceSelectionParameters.SelectedDimmingCurve, Strings.DimmingCurveLabel, canClip: true, maskValue: 10, checkMaskMinus1: false ) },
                    {InterfaceSelectionParameters.SelectedInterface , new Parameter<int>(InterfaceSelectionParameters.SelectedInterface, Strings.InterfaceLabel, canClip: true, maskValue: 10, checkMaskMinus1: false) },
                };
                
        }
        /// <summary>
        /// SelectedInterface accepts 0 to 11 and SelectedDimmingCurve 0 to 1. Both start at 0, and
        /// all three flags are reset to false.
        /// </summary>
        private void InitializeParameterValidationLimits()
        {
            ( ( Parameter<int> )Parameters[InterfaceSelectionParameters.SelectedInterface] ).Min = 0;
            ( ( Parameter<int> )Parameters[InterfaceSelectionParameters.SelectedInterface] ).Max = 11;
            ( ( Parameter<int> )Parameters[InterfaceSelectionParameters.SelectedInterface] ).Value = 0;
            ( ( Parameter<int> )Parameters[InterfaceSelectionParameters.SelectedDimmingCurve] ).Min = 0;
            ( ( Parameter<int> )Parameters[InterfaceSelectionParameters.SelectedDimmingCurve] ).Max = 1;
            ( ( Parameter<int> )Parameters[InterfaceSelectionParameters.SelectedDimmingCurve] ).Value = 0;
            HasAmpDim = false;
            Has1To10V = false;
            HasLineSwitch = false;
        }

        /// <summary>
        /// nameof makes each key equal to its property name, for example "SelectedInterface", so
        /// the dictionary keys match the accessor names above.
        /// </summary>
        public static class InterfaceSelectionParameters
        {
            public static String SelectedInterface => nameof(SelectedInterface);
            public static String SelectedDimmingCurve => nameof(SelectedDimmingCurve);
        }
    }
}
