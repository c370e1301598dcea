using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayer;
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// Represents a collection of settings for the ActiLume scene feature.
    /// </summary>
    public class ActiLumeSceneViewModelData : FeatureViewModelWithFullFunctionality
    {
        #region Properties

        /// <summary>
        /// Scene number passed to the device-specific defaults, and compared when matching a model
        /// read from a device; a copy also takes it over.
        /// </summary>
        private int _scene;
        /// <summary>
        /// Every model always holds five group entries; the comparison with a device reads only
        /// four of them when full functionality is off.
        /// </summary>
        protected const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Gets the group data for this scene.
        /// </summary>
        public ContainerParameter<ActiLumeSceneGroupData> GroupData
        {
            get
            {
                // The cast depends on InitializeParameterDictionary having stored a
                // ContainerParameter of group data under this key, and the getter throws if that
                // entry is missing.
                return (ContainerParameter<ActiLumeSceneGroupData>)Parameters[Fx.Untrans("PropNameGroupData")];
            }
        }

        #endregion

        #region Constructor, Copy and Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeSceneViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">The feature id of this feature.</param>
        /// <param name="readableName">The feature's readable name.</param>
        /// <param name="scene">The scene number this model holds.</param>
        /// <param name="fullFunctionality">True if DL is set to full functionality.</param>
        /// <param name="featureVersion">The version of the feature.</param>
        /// <param name="featureIdExtension">See base class.</param>
        public ActiLumeSceneViewModelData(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            // The scene must be set before the defaults setter runs, because that setter reads the
            // defaults by this scene number.
            _scene = scene;
            FullFunctionality = fullFunctionality;
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeSceneViewModelData"/> class.
        /// </summary>
        /// <param name="model">The feature model to copy properties from.</param>
        private ActiLumeSceneViewModelData(ActiLumeSceneViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _scene = model.Scene;
            FullFunctionality = model.FullFunctionality;
            // The dictionary has to exist before base.Copy runs, so that the copied values have
            // parameters to go into.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Gets the scene number.
        /// </summary>
        public int Scene { get { return _scene; } }

        /// <summary>
        /// Sets the value of the scene parameters with the values of the parameters from the *.Defaults.DeviceSpecificDefaults.IActiLumeSceneDeviceSpecificDefaults param given.
        /// </summary>
        public IActiLumeSceneDeviceSpecificDefaults DeviceSpecificDefaults
        {
            set
            {
                // This depends on InitializeParameterDictionary having created NUMBER_OF_GROUPS
                // entries, because indexing past them would fail.
                for (int i = 0; i < NUMBER_OF_GROUPS; i++)
                {
                    GroupData.Parameters[i].EnableDaylight.Value = value.GetEnableDaylight(_scene, i);
                    GroupData.Parameters[i].OverrideDaylight.Value = value.GetOverrideDaylight(_scene, i);
                    GroupData.Parameters[i].DimLevel.Value = value.GetDimLevel(_scene, i);
                }
            }
        }

        /// <summary>
        /// Performs a deep copy of this feature.
        /// </summary>
        /// <returns>The deep copy of this object.</returns>
        public override object Clone()
        {
            return new ActiLumeSceneViewModelData(this);
        }

        /// <summary>
        /// Checks if the content of the given feature is considered equal to the view model.
        /// This method checks only the most essential parameters for read/write devices. Exact equality may not be the same as identical.
        /// </summary>
        /// <param name="other">The feature view model to compare.</param>
        /// <param name="compareEnable">True if the comparison should compare also the enable flag.</param>
        /// <param name="compareConfiguration">True if the comparison should compare override behavior etc.</param>
        /// <returns>True if the content of the feature is considered equal to this view model.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            ActiLumeSceneViewModelData otherAsActiLumeSceneModel = other as ActiLumeSceneViewModelData;

            if (otherAsActiLumeSceneModel == null)
                return false;

            // Each check is combined with &= rather than returning early. The group loop below
            // does the same, so all of its fields are still compared after an earlier mismatch.
            bool equal = HasEnabled == otherAsActiLumeSceneModel.HasEnabled;
            equal &= (Scene == otherAsActiLumeSceneModel.Scene);
            equal &= (FullFunctionality == otherAsActiLumeSceneModel.FullFunctionality);
            equal &= (FeatureVersion == otherAsActiLumeSceneModel.FeatureVersion);

            if (compareEnable)
            {
                equal &= (FeatureEnabled == otherAsActiLumeSceneModel.FeatureEnabled);
            }

            // Without configuration comparison, only the identity fields and the optional enable
            // flag decide equality; group values are ignored.
            if (!compareConfiguration)
                return equal;

            // If the group counts differ, the result is false, because the two containers could
            // not be compared index by index.
            if (GroupData.Parameters.Count != otherAsActiLumeSceneModel.GroupData.Parameters.Count)
                return false;

            // A device without full functionality is compared on only the first four groups, so a
            // difference in the fifth group is not reported.
            int numGroups = (FullFunctionality ? NUMBER_OF_GROUPS : 4);

            // This guards the loop below against a container shorter than the number of groups it
            // will index.
            if (GroupData.Parameters.Count < numGroups)
                return false;

            for (int i = 0; i < numGroups; i++)
            {
                ActiLumeSceneGroupData otherGroupData = otherAsActiLumeSceneModel.GroupData.Parameters[i];
                ActiLumeSceneGroupData controlGroupData = GroupData.Parameters[i];

                equal &= controlGroupData.EnableDaylight.Equals(otherGroupData.EnableDaylight);
                equal &= controlGroupData.OverrideDaylight.Equals(otherGroupData.OverrideDaylight);
                equal &= controlGroupData.DimLevel.Equals(otherGroupData.DimLevel);
            }

            return equal;
        }

        /// <summary>
        /// Copy over properties from one feature to another.
        /// </summary>
        /// <param name="model">The model to copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            var toCopy = model as ActiLumeSceneViewModelData;
            if (toCopy == null)
            {
                // Copy accepts only the same feature type; any other model, or null, throws
                // instead of copying part of it.
                throw new ArgumentException(Fx.Untrans("StrWrongFeatureType"));
            }

            _scene = toCopy.Scene;
            FullFunctionality = toCopy.FullFunctionality;
            // The scene and functionality flag are set before the base copy, so they are already
            // in place when the parameter values arrive.
            base.Copy(toCopy);

            // Listeners are notified once, after every field has been updated.
            InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            ActiLumeSceneViewModelData o = other as ActiLumeSceneViewModelData;

            if (o == null)
                return false;

            // Only the functionality flag and the scene number are compared here; group values
            // play no part.
            if (FullFunctionality == o.FullFunctionality)
                return Scene == o.Scene;
            return false;
        }

        /// <summary>
        /// Initializes parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // This builds a fresh container, so calling it again replaces any earlier group data
            // rather than adding to it.
            var groupData = new ContainerParameter<ActiLumeSceneGroupData>(Fx.Untrans("PropNameGroupData"), "");
            for (int i = 0; i < NUMBER_OF_GROUPS; i++)
            {
                groupData.Parameters.Add(new ActiLumeSceneGroupData());
            }

            // The dictionary is replaced as a whole, and it holds a single entry keyed the same
            // way the GroupData getter looks it up.
            Parameters = new Dictionary<string, Parameter> 
            {
                { Fx.Untrans("PropNameGroupData"), groupData },
            };
        }
        #endregion
    }
}
