/*
 * Declares default daylight and dim-level settings, looked up by a scene number and a group
 * number.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeSceneDeviceSpecificDefaults
    {
        bool GetEnableDaylight(int scene, int group);
        int GetDimLevel(int scene, int group);
        bool GetOverrideDaylight(int scene, int group);
    }
}
