using System.Linq;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Scene defaults for the wired Zentevik DALI device.
    /// </summary>
    public class ActiLumeWiredSceneDaliZentevikDefaults_2_0
        : IActiLumeWiredSceneDeviceSpecificDefaults
    {
        // no file gives these defaults; each is the minimum of its value.
        public int GetDimBehavior(int scene, int group)
        {
            return ActiLumeWiredSceneViewModelDefaults.DimBehaviors.Keys.Min();
        }

        public int GetDimLevel(int scene, int group)
        {
            return ActiLumeWiredSceneViewModelDefaults.MinDimLevel;
        }
    }
}
