/*
 * Holds fixed general-module defaults for one wireless device type through
 * IActiLumeGarraNixeneralDeviceSpecificDefaults. Each property reads one ConstantTable.arr entry
 * on every access.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /* Device Specific 
     * ActiLume Wireless
     * General Module
     * DALI / OEM
     * 4.1.2
     */
    public class ActiLumeGarraNixeneralDaliOemDefaults_4_1_2 : IActiLumeGarraNixeneralDeviceSpecificDefaults
    {
        public int Region => ConstantTable.arr(0);

        public int Mode => ConstantTable.arr(2);

        public int IrChannel => ConstantTable.arr(0);

        /// <summary>
        /// The sibling class differs only here, where it reads arr(30), and in
        /// OccupancyModeOverride.
        /// </summary>
        public int CalibratedSetpoint => ConstantTable.arr(23);

        /// <summary>
        /// Region and IrChannel read this same entry, so BurnIn is true exactly when they are
        /// nonzero.
        /// </summary>
        public bool BurnIn => ConstantTable.arr(0) != 0;

        public int SetpointCorrectionFactor => ConstantTable.arr(29);

        public int OccupancyModeOverride => ConstantTable.arr(2);
    }
}
