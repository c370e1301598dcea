namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Scene defaults with no members, so only the interface type is supplied.
    /// </summary>
    public class ActiLumeWiredSceneDaliZentevikDefaults_2_0
        : IActiLumeWiredSceneDeviceSpecificDefaults
    {
    }
}
