using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureSet = Utility.FeatureSet;

namespace FeatureMultiConfigMode
{
    /// <summary>
    /// ViewModel data for MultiConfigMode. Feature Set V0.
    /// </summary>
    public class MultiConfigModeViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Instantiate ViewModel object.
        /// </summary>
        public MultiConfigModeViewModelData
        (
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null
        )
            : base
            (
                featureId,
                readableName,
                featureVersion,
                featureIdExtension
            )
        {
            // Parameters must exist before InitParametersV1 sets their limits, because the typed
            // properties read them from the dictionary and would throw KeyNotFoundException
            // otherwise.
            HasEnabled = false;
            InitializeParameterDictionary();
            InitParametersV1();
            // The validator delegates are attached here and again in the copy constructor, so
            // clones validate and correct in the same way as the original.
            ValidateModelDelegate = MultiConfigModeModelValidator.ValidateModel;
            CorrectModelDelegate = MultiConfigModeModelValidator.CorrectModel;
        }

        /// <summary>
        /// Instantiate ViewModel object. Used by Clone method when copy ViewModel.
        /// </summary>
        /// <param name="model"> ViewModel to copy. </param>
        private MultiConfigModeViewModelData(MultiConfigModeViewModelData model)
            : base
            (
                model.FeatureId,
                model.ReadableName,
                model.FeatureVersion,
                model.FeatureIdExtension
            )
        {
            // The copy constructor does not call InitParametersV1. The Min and Max limits
            // therefore come only from what base.Copy transfers from the source model.
            ValidateModelDelegate = MultiConfigModeModelValidator.ValidateModel;
            CorrectModelDelegate = MultiConfigModeModelValidator.CorrectModel;
            InitializeParameterDictionary();
            // Calls base.Copy directly rather than the virtual Copy, so cloning raises no
            // ViewModelChanged notification.
            base.Copy(model);
        }

        #region Parameters V0
        /// <summary>
        /// Mode.
        /// </summary>
        public Parameter<byte> ConfigurationMode
        {
            // Every typed accessor casts the dictionary entry to Parameter<byte>. The entry under
            // each key must therefore stay a byte parameter, or the cast throws.
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.ConfigurationMode]; }
        }

        /// <summary>
        /// Configuration with one 207 device.
        /// </summary>
        public Parameter<byte> OneOf207
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.OneOf207]; }
        }

        /// <summary>
        /// Configuration with two 207 devices.
        /// </summary>
        public Parameter<byte> TwoOf207
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.TwoOf207]; }
        }

        /// <summary>
        /// Configuration with three 207 devices.
        /// </summary>
        public Parameter<byte> ThreeOf207
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.ThreeOf207]; }
        }

        /// <summary>
        /// Configuration with four 207 devices.
        /// </summary>
        public Parameter<byte> FourOf207
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.FourOf207]; }
        }

        /// <summary>
        /// Configuration with one 209 TC device.
        /// </summary>
        public Parameter<byte> OneOf209TC
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.OneOf209TC]; }
        }

        /// <summary>
        /// Configuration with two 209 TC devices.
        /// </summary>
        public Parameter<byte> TwoOf209TC
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.TwoOf209TC]; }
        }

        /// <summary>
        /// Configuration with one 209 RGBWAF device.
        /// </summary>
        public Parameter<byte> OneOf209RGBWAF
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.OneOf209RGBWAF]; }
        }

        /// <summary>
        /// Configuration with one 209 RGBWAF device plus XY.
        /// </summary>
        public Parameter<byte> OneOf209RGBWAFPlusXY
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY]; }
        }

        /// <summary>
        /// Configuration with one 207 device plus one 209 TC device.
        /// </summary>
        public Parameter<byte> OneOf207PlusOneOf209TC
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC]; }
        }

        /// <summary>
        /// Default configuration mode.
        /// </summary>
        public Parameter<byte> DefaultConfigurationMode
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.DefaultConfigurationMode]; }
        }
        #endregion

        /// <summary>
        /// Instantiate a clone of this ViewModel.
        /// </summary>
        public override object Clone()
        {
            // Returns the data class even when called on the derived MultiConfigModeViewModel, so
            // a clone has no event subscriptions.
            return new MultiConfigModeViewModelData(this);
        }

        /// <summary>
        /// Copy of ViewModel model.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Only MultiConfigModeViewModelData or a subclass can be copied. Any other view model
            // type throws ArgumentException before any value changes.
            MultiConfigModeViewModelData viewModel = model as MultiConfigModeViewModelData;
            if (viewModel == null)
            {
                throw new ArgumentException("Incorrect casting FeatureViewModel model to MultiConfigModeViewModelData viewModel");
            }

            base.Copy(viewModel);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compare this FeatureViewModel with another FeatureViewModel.
        /// It is used to detect if a parameter has been changed by the user.
        /// 
        /// This method is called to compare the values of this ViewModel vs the one read from the device
        /// it receives a ViewModel from the device and only compares those parameters that are read from the device.
        /// </summary>
        /// <param name="other"> A FeatureViewModel that you want to compare to. </param>
        /// <param name="compareEnable"> Specify if enable must be compared. </param>
        /// <param name="compareConfiguration"> Specify if configuration must be compared. </param>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A view model of any other type is never equal, so a mismatched device read counts as
            // changed.
            if (!(other is MultiConfigModeViewModelData viewModel))
            {
                return false;
            }

            // The comparison goes over the parameter dictionary, so a newly added parameter takes
            // part as soon as it is registered in InitializeParameterDictionary.
            return base.EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Initialize parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, which drops any earlier values. It runs in both
            // constructors before anything reads a parameter.
            Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>()
            {
                {
                    FeatureSet.MultiConfigMode.ConfigurationMode,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.ConfigurationMode,
                        Strings.Config_Three,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.OneOf207,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.OneOf207,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.TwoOf207,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.TwoOf207,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.ThreeOf207,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.ThreeOf207,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.FourOf207,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.FourOf207,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.OneOf209TC,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.OneOf209TC,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.TwoOf209TC,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.TwoOf209TC,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.OneOf209RGBWAF,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.OneOf209RGBWAF,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC,
                        Strings.OneOf207,
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                },
                {
                    FeatureSet.MultiConfigMode.DefaultConfigurationMode,
                    new Parameter<byte>
                    (
                        FeatureSet.MultiConfigMode.DefaultConfigurationMode,
                        "Default Configuration",
                        true,
                        9,
                        checkMaskMinus1: false
                    )
                }
            };
        }

        /// <summary>
        /// Init parameters for V1.
        /// </summary>
        private void InitParametersV1()
        {
            // Each limit of 8 caps a value at the highest mode number these parameters accept.
            // Constructing the view model sets the limits but not the values.
            ConfigurationMode.Max = 8;
            OneOf207.Max = 8;
            OneOf209RGBWAFPlusXY.Max = 8;
            ThreeOf207.Max = 8;
            OneOf207PlusOneOf209TC.Max = 8;
            TwoOf207.Max = 8;
            TwoOf209TC.Max = 8;
            OneOf209TC.Max = 8;
            OneOf209RGBWAF.Max = 8;
            DefaultConfigurationMode.Max = 8;
            FourOf207.Max = 8;
            // Only ConfigurationMode gets a lower bound, which is the numeric value of the
            // OneOf207 mode. The per-mode parameters and the default keep the Min they are given
            // at construction.
            ConfigurationMode.Min = (byte)MultiConfigModeConfiguration.OneOf207;
        }
    }
}
