using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Languages;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    ///     View model of feature, containing every
    ///     FeatureViewModel that needs to be grouped together
    /// </summary>
    public class MasterViewModel : FeatureViewModel
    {
        /// <summary>
        ///     Copy constructor
        /// </summary>
        /// <param name="model"></param>
        internal MasterViewModel(MasterViewModel model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Store the child view models
            ViewModels.AddRange(model.ViewModels);
        }

        /// <summary>
        ///     Constructor for a unique literal cluster assignment view model
        /// </summary>
        /// <param name="viewModels">The children view models.</param>
        /// <param name="featureId">The feature identifier</param>
        /// <param name="readableName">The readable name of the feature</param>
        /// <param name="featureVersion">The feature version</param>
        /// <param name="featureIdExtension">Do we need to use an extension from featureID</param>
        protected MasterViewModel(List<FeatureViewModel> viewModels, string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Store the child view models
            ViewModels.AddRange(viewModels);
        }

        /// <summary>
        ///     Check whether the complete feature is valid
        /// </summary>
        public override bool IsValid
        {
            // Children are checked before the master's own rules, and All stops at the first
            // invalid child; an empty child list counts as valid for that part.
            get { return ViewModels.All(viewModel => viewModel.IsValid) && base.IsValid; }
        }

        /// <summary>
        ///     Get the feature views
        /// </summary>
        public List<FeatureViewModel> ViewModels { get; } = new List<FeatureViewModel>();

        public override object Clone()
        {
            return new MasterViewModel(this);
        }

        /// <summary>
        ///     Serialize the view model
        /// </summary>
        public override List<SerializedFeatureItemData> Serialize()
        {
            // A master without a readable name serializes to an empty list, not to a list of
            // unnamed entries.
            if (string.IsNullOrEmpty(ReadableName))
            {
                return new List<SerializedFeatureItemData>();
            }

            // Set the subfeature values
            var subFeatureValues = new List<SerializedFeatureItemData>();

            foreach (var viewModel in ViewModels)
            {
                //readable name
                var readableName = viewModel.FeatureIdExtension != null ? string.Format(viewModel.ReadableName, viewModel.FeatureIdExtension.Value) : viewModel.ReadableName;
                var subFeatureData = new SerializedFeatureItemData(readableName);

                foreach (var parameter in viewModel.Parameters)
                {
                    subFeatureData.ItemValues.Add(parameter.Value.Serialize());
                }

                if (viewModel.HasEnabled)
                {
                    // The value written is this master's FeatureEnabled flag, not the child's, for
                    // every child that has an enabled parameter.
                    subFeatureData.ItemValues.Add(new SerializedFeatureItemData(StringsViewModel.EnabledLabel, FeatureEnabled.ToString()));
                }

                subFeatureValues.Add(subFeatureData);
            }

            return subFeatureValues;
        }

        /// <summary>
        ///     Check whether two view models are equal with only the actual
        ///     communicated device data included in their definition
        /// </summary>
        /// <param name="other">Model than needs to be compaired</param>
        /// <param name="compareEnable">Option to ignore comparing the enable flag</param>
        /// <param name="compareConfiguration">To compare the configuration as well</param>
        /// <returns>
        ///     True if both devices are equal
        /// </returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            if (!(other is MasterViewModel otherModel))
            {
                throw new ArgumentException(@"Other model is not a Unique Driver view model");
            }

            // Children are matched by position, so a different count can never compare as equal.
            if (ViewModels.Count != otherModel.ViewModels.Count)
            {
                return false;
            }

            for (var i = 0; i < otherModel.ViewModels.Count; ++i)
            {
                var otherModelViewModel = otherModel.ViewModels[i];
                var thisModelViewModel = ViewModels[i];
                try
                {
                    if (!thisModelViewModel.EqualsViewModelFromDevice(otherModelViewModel, compareEnable,
                        compareConfiguration))
                    {
                        return false;
                    }
                }
                catch
                {
                    // A child that throws, for example because its counterpart has another type,
                    // counts as a mismatch instead of ending the whole comparison.
                    return false;
                }
            }

            return true;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Only master view models can be copied here; any other type throws before any state
            // changes.
            if (!(model is MasterViewModel o))
            {
                throw new ArgumentException("Incorrect view model");
            }

            // Unsubscribe
            UnsubscribeEvents();

            // Set the enabled parameter
            base.Copy(model);

            // Copy all the view models
            for (var i = 0; i < o.ViewModels.Count; i++)
            {
                // Indexed by the source's count, so this model must hold at least as many
                // children, in the same order, or the index fails.
                ViewModels[i].Copy(o.ViewModels[i]);
            }

            // Subscribe
            SubscribeEvents();

            // Revalidate model and invoke viewmodel changed
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Left empty because the parameters live in the child view models, not in the master.
        /// </summary>
        public override void InitializeParameterDictionary()
        {
        }

        /// <summary>
        ///     Subscribe the validate function to all parameters and validator
        ///     events.
        ///     This function has to be called after the feature is deserialized
        /// </summary>
        public override void SubscribeEvents()
        {
            // Make sure only subscribed once
            UnsubscribeEvents();

            foreach (var viewModel in ViewModels)
            {
                foreach (var parameter in viewModel.Parameters)
                {
                    // Only child parameters are wired up; the master's own parameters get no
                    // handler here.
                    parameter.Value.ParameterChanged += ParameterChanged;
                }
            }
        }

        /// <summary>
        ///     Unsubscribe the validate function on all parameters and validator events
        ///     This function has to be called immediatly after the constructor to
        ///     prevent multiple subscription
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var viewModel in ViewModels)
            {
                foreach (var parameter in viewModel.Parameters)
                {
                    parameter.Value.ParameterChanged -= ParameterChanged;
                }
            }
        }

        /// <summary>
        ///     Event handler for the validation of the parameter
        ///     viewModels.
        ///     Every time a viewmodel is being changes, unsubscribe all the events,
        ///     validate the model, test only for valid values and re-enable
        ///     handlers again.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">Generic parameter changed event arguments</param>
        protected override void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Warning and info text changes come from validation itself; reacting to them would
            // start validation again for no value change.
            if (eventArgs.PropertyThatChanged == ParameterChangedEventArgs.PropertyName.StatusMessage)
            {
                return;
            }

            // Unsubscribe all the functions
            UnsubscribeEvents();

            // Validate and correct only the values
            foreach (var viewModel in ViewModels)
            {
                // Each child is validated and corrected before the master, so the master's rules
                // work on values that are already corrected.
                viewModel.ValidateAndCorrect();
            }

            // Validate the view model
            ValidateAndCorrect();

            // Subscribe again
            SubscribeEvents();
        }
    }
}
