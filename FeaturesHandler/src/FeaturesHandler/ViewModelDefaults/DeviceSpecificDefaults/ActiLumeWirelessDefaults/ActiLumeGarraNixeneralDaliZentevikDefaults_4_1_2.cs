/*
 * Supplies defaults for IActiLumeGarraNixeneralDeviceSpecificDefaults, calling lp.buz on every
 * read. Its arguments match the 4_1_13 DaliZentevik class exactly. BurnIn is true only for a
 * non-zero result.
 */
namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    public class ActiLumeGarraNixeneralDaliZentevikDefaults_4_1_2 : IActiLumeGarraNixeneralDeviceSpecificDefaults
    {
        public int Region => lp.buz(0);

        public int Mode => lp.buz(4);

        public int IrChannel => lp.buz(0);

        public int CalibratedSetpoint => lp.buz(40);

        public bool BurnIn => lp.buz(0) != 0;

        public int SetpointCorrectionFactor => lp.buz(99);

        public int OccupancyModeOverride => lp.buz(0);
    }
}
