using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLcu2071
{
    /// <summary>
    /// The ViewModel data of the Lcu2071 scene feature: one setting per colour scene.
    /// </summary>
    public class Lcu2071ViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Each scene setting is written to the device as one nibble (see SceneDataHandler), so it
        /// spans 0 to 15.
        /// </summary>
        private const byte SCENE_SETTING_MAX = 15;

        public Lcu2071ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        // Copy constructor
        private Lcu2071ViewModelData(Lcu2071ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Red scene setting parameter
        /// </summary>
        public Parameter<byte> RedSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.RedSceneSettings]; }
        }

        /// <summary>
        /// Purple scene setting parameter
        /// </summary>
        public Parameter<byte> PurpleSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.PurpleSceneSettings]; }
        }

        /// <summary>
        /// Green scene setting parameter
        /// </summary>
        public Parameter<byte> GreenSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.GreenSceneSettings]; }
        }

        /// <summary>
        /// Yellow scene setting parameter
        /// </summary>
        public Parameter<byte> YellowSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.YellowSceneSettings]; }
        }

        public override object Clone()
        {
            return new Lcu2071ViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is Lcu2071ViewModelData))
            {
                throw new ArgumentException("Invalid view model type");
            }
            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as Lcu2071ViewModelData;
            if (otherModel == null)
            {
                return false;
            }
            return EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Lcu2071.RedSceneSettings, SceneParameter(FeatureSet.Lcu2071.RedSceneSettings) },
                { FeatureSet.Lcu2071.PurpleSceneSettings, SceneParameter(FeatureSet.Lcu2071.PurpleSceneSettings) },
                { FeatureSet.Lcu2071.GreenSceneSettings, SceneParameter(FeatureSet.Lcu2071.GreenSceneSettings) },
                { FeatureSet.Lcu2071.YellowSceneSettings, SceneParameter(FeatureSet.Lcu2071.YellowSceneSettings) }
            };
        }

        private static Parameter<byte> SceneParameter(string name)
        {
            return new Parameter<byte>(name) { Min = 0, Max = SCENE_SETTING_MAX };
        }
    }
}
