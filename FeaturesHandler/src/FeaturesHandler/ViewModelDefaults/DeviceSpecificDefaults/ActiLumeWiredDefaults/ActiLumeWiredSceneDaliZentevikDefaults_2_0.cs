/*
 * ActiLumeWiredSceneDaliZentevikDefaults_2_0 implements IActiLumeWiredSceneDeviceSpecificDefaults
 * without declaring any constructors or methods of its own.
 */
namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    public class ActiLumeWiredSceneDaliZentevikDefaults_2_0 : IActiLumeWiredSceneDeviceSpecificDefaults
    {
        #region Constructors
        #endregion

        #region Methods
        #endregion
    }
}
