using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureOsGlb
{
    /// <summary>
    /// Holds the OsGlb parameters: whether occupancy is shared in the group and how the group's
    /// lights behave, plus the light behavior group and scene that OsGlbViewModel copies.
    /// </summary>
    public class OsGlbViewModelData : FeatureViewModel
    {
        // no file gives these limits; each is the full range of its value
        private const byte GroupLightBehaviorMin = byte.MinValue;
        private const byte GroupLightBehaviorMax = byte.MaxValue;

        public OsGlbViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            OccupancySharingEnabled.Value = false;
            GroupLightBehavior.Min = GroupLightBehaviorMin;
            GroupLightBehavior.Max = GroupLightBehaviorMax;
            GroupLightBehavior.Value = GroupLightBehaviorMin;
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private OsGlbViewModelData(OsGlbViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
            LightBehaviorGroup = model.LightBehaviorGroup;
            if (model.Scene != null)
            {
                Scene = new MData_scene();
                Scene.Copy(model.Scene);
            }
        }

        public Parameter<bool> OccupancySharingEnabled => (Parameter<bool>)Parameters[FeatureSet.OsGlb.OccupancySharingEnabled];

        public Parameter<byte> GroupLightBehavior => (Parameter<byte>)Parameters[FeatureSet.OsGlb.GroupLightBehavior];

        /// <summary>
        /// The behavior of the group's lights as its named value.
        /// </summary>
        public global::FeatureOsGlb.GroupLightBehavior LightBehaviorGroup { get; set; }

        /// <summary>
        /// The scene data; null when there is none.
        /// </summary>
        public MData_scene Scene { get; set; }

        public override object Clone()
        {
            return new OsGlbViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is OsGlbViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            parameterList.Add(FeatureSet.OsGlb.OccupancySharingEnabled, new Parameter<bool>(FeatureSet.OsGlb.OccupancySharingEnabled, ""));
            parameterList.Add(FeatureSet.OsGlb.GroupLightBehavior, new Parameter<byte>(FeatureSet.OsGlb.GroupLightBehavior, ""));

            Parameters = parameterList;
        }
    }
}
