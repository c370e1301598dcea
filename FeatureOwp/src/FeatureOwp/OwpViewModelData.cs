using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using GenericStrings = FeatureGenerics.FeatureGenericStrings;
using Utility;

namespace FeatureOwp
{
    /// <summary>
    /// Four password slots, each paired with a verify slot, plus the list of switchable
    /// sub-features and two flags about driver support and device reads.
    /// </summary>
    public class OwpViewModelData : FeatureViewModel
    {
        public OwpViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The delegate is set before the parameters are built, so validation is in place as
            // soon as any parameter exists.
            ValidateModelDelegate = FeatureValidator.ValidateViewModel;
            Features = new List<OwpFeature>();
            // The dictionary has to exist before ResetParameters runs, because that method reaches
            // every entry through the typed properties.
            InitializeParameterDictionary();
            ResetParameters();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="model">Existing model to be copied</param>
        private OwpViewModelData(OwpViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = FeatureValidator.ValidateViewModel;

            // Each feature is cloned, so later changes to Selected on this copy do not reach the
            // source model.
            Features = new List<OwpFeature>(model.Features.Select(x => x.Clone()));
            IsEnabledInDriver = model.IsEnabledInDriver;
            EnabledIsRead = model.EnabledIsRead;

            // Fresh parameter objects are built here, and base.Copy then fills them from the
            // source model, so the copy does not share parameter instances with it.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public List<OwpFeature> Features { get; private set; }

        /// <summary>
        /// True if OWP (password) feature is read from the device
        /// </summary>
        public bool EnabledIsRead { get; set; }

        /// <summary>
        /// True if the Owp feature supported by the driver
        /// </summary>
        public bool IsEnabledInDriver { get; set; }
        /// <summary>
        /// Password 0
        /// </summary>
        public Parameter<string> Password0
        {
            // The cast needs the entry under this key to be a Parameter<string>, which
            // InitializeParameterDictionary provides; a missing key throws KeyNotFoundException.
            get { return (Parameter<string>)Parameters[ParameterKeys.Password0Key]; }
        }

        /// <summary>
        /// Password 1
        /// </summary>
        public Parameter<string> Password1
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Password1Key]; }
        }

        /// <summary>
        /// Password 2
        /// </summary>
        public Parameter<string> Password2
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Password2Key]; }
        }

        /// <summary>
        /// Password 3
        /// </summary>
        public Parameter<string> Password3
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Password3Key]; }
        }

        /// <summary>
        /// Verify 0
        /// </summary>
        public Parameter<string> Verify0
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Verify0Key]; }
        }

        /// <summary>
        /// Verify 1
        /// </summary>
        public Parameter<string> Verify1
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Verify1Key]; }
        }

        /// <summary>
        /// Verify 2
        /// </summary>
        public Parameter<string> Verify2
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Verify2Key]; }
        }

        /// <summary>
        /// Verify 3
        /// </summary>
        public Parameter<string> Verify3
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.Verify3Key]; }
        }

        /// <summary>
        /// Interface implementation for cloning
        /// </summary>
        /// <returns>A copy of this model</returns>
        public override object Clone()
        {
            return new OwpViewModelData(this);
        }

        /// <summary>
        /// Set the selected internal property for features based on a list of enabled feature ids
        /// </summary>
        /// <param name="enabledFeatureIds">Ids of the features that are enabled</param>
        /// <param name="featuresReadFromDevice">True if featuresStatus was read From Device</param>
        public void SetEnabledFeatures(List<string> enabledFeatureIds, bool featuresReadFromDevice = false)
        {
            foreach (var feature in Features)
            {
                // An id missing from enabledFeatureIds deselects the feature, so an empty list
                // clears every selection except the rule below.
                feature.Selected = enabledFeatureIds.Contains(feature.FeatureId);
            }

            foreach (var feature in Features)
            {
                // The Owp entry is forced on when any feature is selected. Every feature has been
                // updated before this check runs.
                if (feature.FeatureId == FeatureSet.Owp.FeatureId && Features.Any(x=>x.Selected))
                {
                    feature.Selected = true;
                }
            }

            //need to inform others to update
            InvokeViewModelChanged(false);
            // Listeners are notified before Validate runs, so they see the new selection before
            // the validation result is known.
            InvokeFeatureEnabledChanged();
            Validate();
        }


        /// <summary>
        /// Compares the otherModel with this class
        /// </summary>
        /// <param name="other">The FeatureViewModel model in compare to this class</param>
        /// <param name="compareEnable">True - compares the enable property, false - compare only parameters</param>
        /// <param name="compareConfiguration">True if the configurations are being compared</param>
        /// <returns>True if other configuration equals this class</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any type other than OwpViewModelData, and null, counts as unequal without reaching
            // the base comparison.
            if (!(other is OwpViewModelData))
            {
                return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copies over all the parameters of the model to this ViewModel
        /// </summary>
        /// <param name="model">The model that is being copied from</param>
        public override void Copy(FeatureViewModel model)
        {
            // Unlike the equality methods, a wrong model type here throws instead of being quietly
            // ignored.
            if (!(model is OwpViewModelData otherModel))
            {
                throw new ArgumentException(string.Format(GenericStrings.Validator_ViewModelTypeIncorrect, nameof(OwpViewModelData)));
            }

            // Features, the driver flag and the read flag are set before base.Copy, so all of them
            // already match the source when the change event below fires.
            Features = new List<OwpFeature>(otherModel.Features.Select(x => x.Clone()));
            IsEnabledInDriver = otherModel.IsEnabledInDriver;
            EnabledIsRead = otherModel.EnabledIsRead;

            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Are two ViewModels the same?
        /// This is used in the Extended views.  We are looking to see if the user made changes
        /// </summary>
        /// <param name="other">The other model to compare</param>
        /// <returns>True if the items and parameters are the same</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherViewModel = other as OwpViewModelData;
            if (otherViewModel == null)
            {
                return false;
            }

            // Only the feature lists are compared, in order; the password and verify values are
            // parameters, which the base comparison has compared before this runs. Element
            // equality uses OwpFeature.Equals.
            return Features.SequenceEqual(otherViewModel.Features);
        }

        /// <summary>
        /// Creates the password and verify parameters
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // All eight entries start empty, and each has the same length limit,
            // Constants.Password_Length. Calling this again replaces the whole dictionary, so any
            // values entered before are lost.
            Parameters = new Dictionary<string, Parameter>
            {
                { ParameterKeys.Password0Key, new Parameter<string>(ParameterKeys.Password0Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Password1Key, new Parameter<string>(ParameterKeys.Password1Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Password2Key, new Parameter<string>(ParameterKeys.Password2Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Password3Key, new Parameter<string>(ParameterKeys.Password3Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Verify0Key, new Parameter<string>(ParameterKeys.Verify0Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Verify1Key, new Parameter<string>(ParameterKeys.Verify1Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Verify2Key, new Parameter<string>(ParameterKeys.Verify2Key, string.Empty, true, Constants.Password_Length, false) },
                { ParameterKeys.Verify3Key, new Parameter<string>(ParameterKeys.Verify3Key, string.Empty, true, Constants.Password_Length, false) },
            };
        }

        /// <summary>
        /// Clears the enabled flag and empties all password and verify parameters
        /// </summary>
        private void ResetParameters()
        {
            // Assigning the backing field directly avoids any logic in an Enabled property setter
            // while the constructor is still running.
            _enabled = false;

            Password0.Value = string.Empty;
            Password1.Value = string.Empty;
            Password2.Value = string.Empty;
            Password3.Value = string.Empty;
            Verify0.Value = string.Empty;
            Verify1.Value = string.Empty;
            Verify2.Value = string.Empty;
            Verify3.Value = string.Empty;
        }
    }
}
