/*
 * Adds nothing to the 2.0 wired mode set, so its defaults match that set.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    public class ActiLumeWiredModeDaliZentevikDefaults_2_3 : ActiLumeWiredModeDaliZentevikDefaults_2_0
    {
    }
}
