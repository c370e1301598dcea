/*
 * Gives default dim behaviour and dim level as integer lookups keyed by scene and group.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeWiredSceneDeviceSpecificDefaults
    {
        int GetDimBehavior(int scene, int group);
        int GetDimLevel(int scene, int group);
        
    }
}
