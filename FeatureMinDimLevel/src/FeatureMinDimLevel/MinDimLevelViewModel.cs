/*
 * Defines the minimum dim level feature's view model as a single integer percentage parameter. The
 * data class builds the parameter dictionary and sets its range to 0–100 with a starting value of
 * 1. It also provides cloning, copying and comparison against a model read from a device. The
 * sealed subclass adds event subscription: it subscribes on construction and detaches its handlers
 * for the duration of every Copy.
 */
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using static Utility.FeatureSet;

namespace FeatureMinDimLevel
{
    public sealed class MinDimLevelViewModel : MinDimLevelViewModelData
    {
        public MinDimLevelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribe events.
            SubscribeEvents();
        }

        /// <summary>
        /// The inner Copy already raises a change notification while this instance's handlers are
        /// detached, and the call below raises it again once they are attached.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribge events.
            UnsubscribeEvents();

            base.Copy(model);

            // Subscribe events.
            SubscribeEvents();

            base.InvokeViewModelChanged();
        }
    }

    public class MinDimLevelViewModelData : FeatureViewModel
    {

        /// <summary>
        /// InitializeParameterDictionary must run before MinDimLevelValue is touched, because that
        /// property casts the dictionary entry under its key and would fail on a missing one.
        /// </summary>
        public MinDimLevelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            _enabled = true;
            MinDimLevelValue.Max = MAX_MINDIMLEVEL_VALUE;
            MinDimLevelValue.Min = 0;
            MinDimLevelValue.Value = 1;
        }

        /// <summary>
        /// Value whether value that is user interface knows was read from the device. Used to optimize reading device and ui updates.
        /// </summary>
        public bool HadDeviceParameter { get; set; }

        /// <summary>
        /// MinDimLevel value.
        /// </summary>
        public Parameter<int> MinDimLevelValue => (Parameter<int>)Parameters[ParameterKeys.MinDimLevelParameterId];

        #region Constants 

        private const int MAX_MINDIMLEVEL_VALUE = 100;

        private static class ParameterKeys
        {
            public static string MinDimLevelParameterId => "MinDimLevelValue";
        }

        #endregion

        /// <summary>
        /// Clone is not overridden in the sealed subclass, so cloning a MinDimLevelViewModel also
        /// yields a plain MinDimLevelViewModelData, without the event subscriptions.
        /// </summary>
        public override object Clone()
        {
            return new MinDimLevelViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or any other view model type returns false, so only this feature's
            // models are compared by their parameters.
            MinDimLevelViewModelData p = other as MinDimLevelViewModelData;

            if (p != null)
            {
                return base.EqualsWithParams(other, compareEnable, compareConfiguration);
            }
            else
            {
                return false;
            }
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            base.InvokeViewModelChanged();
        }

        public sealed override void InitializeParameterDictionary()
        {
            // A fresh dictionary is built on every call, so calling this again replaces all
            // parameters rather than adding to them.
            var temp = new Dictionary<string, Parameter>();

            temp.Add(
                ParameterKeys.MinDimLevelParameterId,
                new Parameter<int>(ParameterKeys.MinDimLevelParameterId, Utility.FeatureSet.Strings.RawMinDimLevel, false, 15, true) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage });

            base.Parameters = temp;
        }

        /// <summary>
        /// Private copy constructor.
        /// </summary>
        /// <param name="model"></param>
        private MinDimLevelViewModelData(MinDimLevelViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The clone gets its own parameter dictionary before base.Copy fills it from the
            // source. Calling base.Copy rather than Copy skips the change notification during
            // construction.
            InitializeParameterDictionary();
            base.Copy(model);
        }
    }
}
