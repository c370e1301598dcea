namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeGarraNixeneralDeviceSpecificDefaults {}
    public interface IActiLumeGeneralDeviceSpecificDefaults {}
    public interface IActiLumeModeDeviceSpecificDefaults {}
    public interface IActiLumeSceneDeviceSpecificDefaults {}
    public interface IActiLumeWiredGeneralDeviceSpecificDefaults {}
    public interface IActiLumeWiredModeDeviceSpecificDefaults {}
    public interface IActiLumeWiredSceneDeviceSpecificDefaults {}
    public interface IActiLumeWirelessModeDeviceSpecificDefaults {}
}
namespace FeatureActiLume.Scripts
{
    public class ActiLumeGarraNixeneralData {}
    public class ActiLumeGeneralData {}
    public class ActiLumeSceneData {}
    public class ActiLumeWiredGeneralData {}
    public class ActiLumeWiredModeGeneralData {}
    public class ActiLumeWiredModeGroupData {}
    public class ActiLumeWiredNightModeData {}
    public class ActiLumeWirelessModeGeneralData {}
    public class ActiLumeWirelessModeGroupData {}
}
