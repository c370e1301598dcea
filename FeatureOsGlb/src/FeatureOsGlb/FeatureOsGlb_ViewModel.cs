using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;

namespace FeatureOsGlb
{
    // Data class, contains the common properties
    public sealed class OsGlbViewModel : OsGlbViewModelData
    {
        public OsGlbViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        // Copy() copies the data FROM the model provided TO this model instance.
        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();

            var other = model as OsGlbViewModel;
            LightBehaviorGroup = other.LightBehaviorGroup;
            if (other.Scene == null)
            {   // The new object is NULL; clear the old one
                if (Scene != null)
                {
                    Scene.Refresh();
                    Scene = null;
                }
            }
            else
            {
                if (Scene == null)
                {   // Make sure there is an objects to copy data into
                    Scene = new MData_scene();
                }
                // Can only copy the objects one-by-one
                Scene.Copy(other.Scene);
            }

            base.Copy(model);

            this.SubscribeEvents();
        }
    };

    public static class OsGlbViewModelDefaults
    {
        public static Dictionary<Byte, String> GroupLightBehavior =>
            new Dictionary<Byte, String>
            {
                { (Byte)global::FeatureOsGlb.GroupLightBehavior.FlashAndColors, "LightsFlashAndRed" },
                { (Byte)global::FeatureOsGlb.GroupLightBehavior.SteadyAndColors, "ConstColor" }
            };
    };
}
