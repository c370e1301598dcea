using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// ViewModel for an ActiLume Wired Scene feature
    /// </summary>
    public class ActiLumeWiredSceneViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Every scene always holds this many group entries, whether or not the device has full
        /// functionality.
        /// </summary>
        protected const int NUMBER_OF_GROUPS = 5;
        private int _scene;

        /// <summary>
        /// Creates a new instance of an ActiLumeWiredSceneViewModel, with the specified device specific identifier.
        /// </summary>
        /// <param name="featureId">The device specific identifier for this feature</param>
        public ActiLumeWiredSceneViewModelData(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // A scene has no enable attribute of its own, so HasEnabled stays false here and is
            // compared as false in EqualsViewModelFromDevice.
            this.HasEnabled = false;

            this._scene = scene;

            this.FullFunctionality = fullFunctionality;

            // The dictionary is built only after _scene and FullFunctionality are set, so the
            // group container exists before anything reads GroupData.
            this.InitializeParameterDictionary();
        }

        /// <summary>
        /// This is the compy constructor used in the Clone feature. It is private 
        /// to prevent outsiders from calling it.
        /// </summary>
        /// <param name="model">the model to be cloned</param>
        private ActiLumeWiredSceneViewModelData(ActiLumeWiredSceneViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this._scene = model.Scene;
            this.FullFunctionality = model.FullFunctionality;
            // The dictionary must exist before base.Copy runs, so the copied group values have
            // fresh group objects to land in instead of being shared with the source.
            this.InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Gets the scene id value of the object
        /// </summary>
        public int Scene
        {
            get
            {
                return this._scene;
            }
        }

        /// <summary>
        /// The container parameter that houses the configuration parameters
        /// for the configurable presets (Dim level and Dim drops) groups.
        /// </summary>
        public ContainerParameter<ActiLumeWiredSceneGroupData> GroupData
        {
            get
            {
                return (ContainerParameter<ActiLumeWiredSceneGroupData>)this.Parameters[ActiLumeWiredSceneViewModelDefaults.GroupDataParameterName];
            }
        }

        #region Method Definitions
        /// <summary>
        /// See the base class
        /// </summary>
        /// <returns></returns>
		public override object Clone()
        {
            // This creates a new instance and returns it.
            return new ActiLumeWiredSceneViewModelData(this);
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="other"></param>
        /// <param name="compareEnable"></param>
        /// <param name="compareConfiguration"></param>
        /// <returns></returns>
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            ActiLumeWiredSceneViewModelData otherViewModel = other as ActiLumeWiredSceneViewModelData;

            if (null == otherViewModel)
            {
                return false;
            }
            // Each check is ANDed into areEqual rather than returning early, so every attribute is
            // compared before the result is known.
            bool areEqual = (this.FeatureVersion == otherViewModel.FeatureVersion);
            areEqual &= (this.Scene == otherViewModel.Scene);
            areEqual &= (this.FeatureIdExtension == otherViewModel.FeatureIdExtension);

            // Enable attribute value:
            areEqual &= (this.HasEnabled == otherViewModel.HasEnabled);
            areEqual &= (this.FullFunctionality == otherViewModel.FullFunctionality);

            if (true == compareConfiguration)
            {	// The device version of the View model is configurable.
                // A differing group count is treated as not equal, and the per-group loop below
                // indexes both lists by the same position.
                if (false == (this.GroupData.Parameters.Count == otherViewModel.GroupData.Parameters.Count))
                {
                    return false;
                }

                // Without full functionality only ValuesPerScene groups are required, but every
                // group present is still compared in the loop.
                int numberOfGroups = (true == this.FullFunctionality) ? ActiLumeWiredSceneViewModelData.NUMBER_OF_GROUPS : ActiLumeWiredSceneViewModelDefaults.ValuesPerScene;
                if (false == (this.GroupData.Parameters.Count >= numberOfGroups))
                {
                    return false;
                }

                for (int iter = 0; iter < this.GroupData.Parameters.Count; iter++)
                {
                    var thisGroup = this.GroupData.Parameters[iter];
                    var otherGroup = otherViewModel.GroupData.Parameters[iter];

                    areEqual &= thisGroup.DimBehavior.Equals(otherGroup.DimBehavior);
                    // The dim level only counts when the behaviour is the manual value; for any
                    // other behaviour the stored level is ignored, so two groups with different
                    // levels can still compare equal.
                    if (ActiLumeWiredSceneViewModelDefaults.ManualDimLevelValue == thisGroup.DimBehavior.Value)
                    {
                        areEqual &= thisGroup.DimLevel.Equals(otherGroup.DimLevel);
                    }
                }
            }

            return areEqual;
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="model"></param>
		public override void Copy(FeatureViewModel model)
        {
            // Will be used to access the model as a ActiLumeWiredSceneViewModel
            ActiLumeWiredSceneViewModelData otherModel = model as ActiLumeWiredSceneViewModelData;

            // Check for null return value (i.e. - the 'as' keyword failed)
            if (null == otherModel)
            {
                // Unlike the Equals methods, which return false for another type, Copy throws,
                // because a partial copy would leave this model inconsistent.
                throw new ArgumentException("Model is incompatible with this view model class"); // Bail
            }

            // Scene and FullFunctionality are copied before base.Copy so that listeners notified
            // afterwards see a fully updated model.
            this._scene = otherModel.Scene;
            this.FullFunctionality = otherModel.FullFunctionality;

            // Copy the base class values
            base.Copy(otherModel);

            // Call ViewModelChanged to let things that care know what has happened in this view model
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
		public override bool ExtendedEquals(FeatureViewModel other)
        {
            ActiLumeWiredSceneViewModelData otherViewModel = other as ActiLumeWiredSceneViewModelData;

            if (null == otherViewModel)
            {
                return false;
            }

            // This check covers identity only, meaning scene and functionality level; group values
            // are not compared here.
            if (false == (this.FullFunctionality == otherViewModel.FullFunctionality))
            {
                return false;
            }

            return (this.Scene == otherViewModel.Scene);
        }
        #endregion

        #region Inherited Method Definitions

        /// <summary>
        /// We override this here so we can setup the configurable preset groups
        /// in this scene. We need them all to always be setup, regardless of 
        /// whether the node is full functionality or not.
        /// </summary>        
        public sealed override void InitializeParameterDictionary()
        {
            // Create the ContainerParameter that houses the list of configurable presets
            ContainerParameter<ActiLumeWiredSceneGroupData> presetGroupParameter = new ContainerParameter<ActiLumeWiredSceneGroupData>(ActiLumeWiredSceneViewModelDefaults.GroupDataParameterName, "");

            // Loop to create the child objects for the configurable presets
            for (int i = 0; i < ActiLumeWiredSceneViewModelData.NUMBER_OF_GROUPS; i++)
            {
                // Groups are created empty and get their values later from ApplyDeviceDefaults or
                // Copy.
                presetGroupParameter.Parameters.Add(new ActiLumeWiredSceneGroupData() { });
            }

            // Assign the configurable presets container to our 
            // parameters dictionary
            this.Parameters = new Dictionary<string, Parameter>()
            {
                { ActiLumeWiredSceneViewModelDefaults.GroupDataParameterName, presetGroupParameter }
            };
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// This sets the default values for the scene
        /// </summary>
        /// <param name="deviceDefaults"></param>
        internal void ApplyDeviceDefaults(IActiLumeWiredSceneDeviceSpecificDefaults deviceDefaults)
        {
            // All five groups are filled even when the device is not full functionality, because
            // the container always holds NUMBER_OF_GROUPS entries.
            for (int iter = 0; iter < ActiLumeWiredSceneViewModelData.NUMBER_OF_GROUPS; iter++)
            {
                // The defaults are looked up by the scene and the zero-based group index; for
                // example, scene 2, group 4 calls GetDimLevel(2, 4).
                this.GroupData.Parameters[iter].DimLevel.Value = deviceDefaults.GetDimLevel(this._scene, iter);
                this.GroupData.Parameters[iter].DimBehavior.Value = deviceDefaults.GetDimBehavior(this._scene, iter);
            }
        }
        #endregion
    }
}
