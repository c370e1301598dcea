/*
 * Holds fixed general-module defaults through the same interface and matches the class above,
 * except for CalibratedSetpoint and OccupancyModeOverride.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /* Device Specific 
     * ActiLume Wireless
     * General Module
     * DALI / Zentevik
     * 4.1.13
     */
    public class ActiLumeGarraNixeneralDaliZentevikDefaults_4_1_13 : IActiLumeGarraNixeneralDeviceSpecificDefaults
    {
        public int Region => ConstantTable.arr(0);

        public int Mode => ConstantTable.arr(2);

        public int IrChannel => ConstantTable.arr(0);

        public int CalibratedSetpoint => ConstantTable.arr(30);

        public bool BurnIn => ConstantTable.arr(0) != 0;

        public int SetpointCorrectionFactor => ConstantTable.arr(29);

        /// <summary>
        /// This reads the same entry as Region and IrChannel, where the class above reads arr(2).
        /// </summary>
        public int OccupancyModeOverride => ConstantTable.arr(0);
    }
}
