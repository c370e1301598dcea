/*
 * Supplies fixed default values through IActiLumeWiredGeneralDeviceSpecificDefaults. Each property
 * is expression-bodied, so lp.buz runs again on every read and nothing is cached. The two boolean
 * properties and the last two turn that integer result into true whenever it is non-zero.
 */
namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    public class ActiLumeWiredGeneralDaliZentevikDefaults_2_0 : IActiLumeWiredGeneralDeviceSpecificDefaults
    {
        public int Configuration => lp.buz(4);

        public int Mode => lp.buz(4);

        public int IrChannel => lp.buz(0);

        public int Region => lp.buz(0);

        public int OccupancySharing => lp.buz(4);

        public bool LocalDaylightSensing => lp.buz(4) != 0;

        public bool LocalPresenceSensing => lp.buz(4) != 0;

        public int PresenceSensorSensitivity => lp.buz(0);

        public int CalibratedSetpoint => lp.buz(100);

        public int NightModeHoldTime => lp.buz(3);

        public int NightModeBackgroundLevel => lp.buz(3);

        public int NightModeProlongTime => lp.buz(4);

        public bool SendHvacMessages => lp.buz(0) != 0;

        public bool DaliOccupancyReporting => lp.buz(0) != 0;
    }
}
