/*
 * Holds the settings of one lighting scene: a scene number, a full-functionality flag and a
 * "GroupData" container with one entry per group, each carrying daylight-enable, daylight-override
 * and dim-level values. Both constructors build that container through
 * InitializeParameterDictionary before anything reads GroupData. Device defaults fill the entries
 * per scene and group index, and Clone and Copy carry the scene number and flag across before the
 * base copy runs. Equality is checked two ways: EqualsViewModelFromDevice can include group
 * values, while ExtendedEquals looks only at the flag and scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public class ActiLumeSceneViewModelData : FeatureViewModelWithFullFunctionality
    {
        protected const int NUMBER_OF_GROUPS = 5;
        private int _scene;

        public ActiLumeSceneViewModelData(string featureId, string readableName, int scene, bool fullFunctionality,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            FullFunctionality = fullFunctionality;
            _scene = scene;
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Builds the dictionary first, so base.Copy works on this instance's own new GroupData
        /// container instead of leaving the clone without one.
        /// </summary>
        private ActiLumeSceneViewModelData(ActiLumeSceneViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _scene = model.Scene;
            InitializeParameterDictionary();
            FullFunctionality = model.FullFunctionality;
            base.Copy(model);
        }

        public int Scene => _scene;

        /// <summary>
        /// Casts the dictionary entry on each access; it relies on InitializeParameterDictionary
        /// having stored a container under this key.
        /// </summary>
        public ContainerParameter<ActiLumeSceneGroupData> GroupData => (ContainerParameter<ActiLumeSceneGroupData>) Parameters["GroupData"];

        public override object Clone()
        {
            return new ActiLumeSceneViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            // If other is not a valid object reference, this instance is not equal to other. 
            if (!(other is ActiLumeSceneViewModelData model))
                return false;

            var equal = (HasEnabled == model.HasEnabled);

            equal &= FeatureVersion == model.FeatureVersion &&
                     Scene == model.Scene &&
                     FullFunctionality == model.FullFunctionality;

            if (compareEnable)
                equal &= FeatureEnabled == model.FeatureEnabled;

            if (compareConfiguration)
            {
                // The count checks return early so the loop below never indexes past either list.
                if (GroupData.Parameters.Count != model.GroupData.Parameters.Count) 
                    return false;

                // Only the first groupsCount groups are compared. With full functionality every
                // group counts; otherwise groups past NUMBER_OF_ENABLED_GROUPS are ignored even if
                // they differ.
                var groupsCount = FullFunctionality ? Constants.NUMBER_OF_GROUPS : Constants.NUMBER_OF_ENABLED_GROUPS;
                if (GroupData.Parameters.Count < groupsCount)
                    return false;
                for (var i = 0; i < groupsCount; ++i)
                {
                    var data1 = GroupData.Parameters[i];
                    var data2 = model.GroupData.Parameters[i];
                    equal &= data1.EnableDaylight.Equals(data2.EnableDaylight);
                    equal &= data1.OverrideDaylight.Equals(data2.OverrideDaylight);
                    equal &= data1.DimLevel.Equals(data2.DimLevel);
                }
            }

            return equal;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Check for null reference
            if (!(model is ActiLumeSceneViewModelData sceneModel))
                throw new ArgumentException(@"The passed model is not a valid instance of this class.");

            // Scene and flag are set before base.Copy and the change event, so listeners see them
            // already updated.
            _scene = sceneModel.Scene;
            FullFunctionality = sceneModel.FullFunctionality;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var model = other as ActiLumeSceneViewModelData;

            if (model == null)
                return false;

            // Group values are not compared; two scenes with the same number and flag are equal
            // here whatever their dim levels.
            if (FullFunctionality == model.FullFunctionality) 
                return Scene == model.Scene;

            return false;
        }

        public sealed override void InitializeParameterDictionary()
        {
            var cp = new ContainerParameter<ActiLumeSceneGroupData>("GroupData", "");
            for (var i = 0; i < Constants.NUMBER_OF_GROUPS; i++)
            {
                cp.Parameters.Add(new ActiLumeSceneGroupData());
            }
            // Replaces the whole dictionary, so any earlier group values are dropped.
            Parameters = new Dictionary<string, Parameter>() { { "GroupData", cp } };
        }

        #region Internal Methods

        internal void ApplyDeviceDefaults(IActiLumeSceneDeviceSpecificDefaults deviceDefaults)
        {
            for (var i = 0; i < Constants.NUMBER_OF_GROUPS; i++)
            {
                // The defaults are looked up by this scene number and the group index i, e.g.
                // scene 2, group 0 through the last group.
                GroupData.Parameters[i].EnableDaylight.Value = deviceDefaults.GetEnableDaylight(_scene, i);
                GroupData.Parameters[i].DimLevel.Value = deviceDefaults.GetDimLevel(_scene, i);
                GroupData.Parameters[i].OverrideDaylight.Value = deviceDefaults.GetOverrideDaylight(_scene, i);
            }
        }
        #endregion
    }
}
