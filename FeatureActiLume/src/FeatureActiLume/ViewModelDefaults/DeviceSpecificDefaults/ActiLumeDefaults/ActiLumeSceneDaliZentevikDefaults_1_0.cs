namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    /// <summary>
    /// Scene defaults. No file gives their values (README "Values that no file gives"): each is
    /// the minimum.
    /// </summary>
    public class ActiLumeSceneDaliZentevikDefaults_1_0
        : IActiLumeSceneDeviceSpecificDefaults
    {
        public bool GetEnableDaylight(int scene, int group) { return false; }

        public int GetDimLevel(int scene, int group) { return ActiLumeSceneViewModelDefaults.MinDimLevel; }

        public bool GetOverrideDaylight(int scene, int group) { return false; }
    }
}
