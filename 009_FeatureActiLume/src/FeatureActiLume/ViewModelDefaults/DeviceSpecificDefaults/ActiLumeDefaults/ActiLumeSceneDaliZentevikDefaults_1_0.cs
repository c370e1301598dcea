namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    /// <summary>
    /// Scene defaults with no members, so only the interface type is supplied.
    /// </summary>
    public class ActiLumeSceneDaliZentevikDefaults_1_0
        : IActiLumeSceneDeviceSpecificDefaults
    {
    }
}
