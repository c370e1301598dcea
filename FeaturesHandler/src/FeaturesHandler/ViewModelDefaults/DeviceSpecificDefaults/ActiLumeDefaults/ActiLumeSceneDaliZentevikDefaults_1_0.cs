using Constants = FeaturesHandler.Constants;

namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    /// <summary>
    /// This class contains the Scene DeviceSpecific default values for ActiLume device.
    /// </summary>
    public class ActiLumeSceneDaliZentevikDefaults_1_0 : IActiLumeSceneDeviceSpecificDefaults
    {
    }
}
