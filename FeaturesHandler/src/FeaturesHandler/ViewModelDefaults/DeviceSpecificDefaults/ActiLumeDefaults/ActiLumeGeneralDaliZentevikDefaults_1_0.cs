using Constants = FeaturesHandler.Constants;

namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    /// <summary>
    /// This class contains the General DeviceSpecific default values for ActiLume device.
    /// </summary>
    public class ActiLumeGeneralDaliZentevikDefaults_1_0 : IActiLumeGeneralDeviceSpecificDefaults
    {
        /// <summary>
        /// This methods retrieves Region from default file
        /// </summary>
        /// <returns>Region Value</returns>
        public int Region
        {
            // This file supplies only fixed values. None of these properties reads the device or a
            // file.
            get { return 0; }
        }

        /// <summary>
        /// This method retrieves Mode from default file
        /// </summary>
        /// <returns>Mode</returns>
        public int Mode
        {
            // The mode argument is not read here.
            get { return 1; }
        }

        /// <summary>
        /// This method retrieves CalibratedSetPoint from default file
        /// </summary>
        /// <returns>CalibratedSetPoint</returns>
        public int CalibratedSetpoint
        {
            // The calibrated setpoint is taken from a shared constant, so changing that constant
            // also changes the default for any other class that uses it.
            get { return Constants.General.CalibratedSetpoint300; }
        }

        /// <summary>
        /// This method retrieves Configuration from default file
        /// </summary>
        /// <returns>Configuration</returns>
        public int Configuration
        {
            get { return 1; }
        }

        /// <summary>
        /// This method retrieves SendHvacMessages from default file
        /// </summary>
        /// <returns> SendHvacMessages</returns>
        public bool SendHvacMessages
        {
            // SendHvacMessages, BurnIn and WalkTest come from shared General constants, so they
            // follow changes made there. The integer defaults in this class are written in place.
            get { return Constants.General.SendHvacMessages; }
        }

        /// <summary>
        /// This method retrieves OccupancySharing from default file
        /// </summary>
        /// <returns>OccupancySharing</returns>
        public int OccupancySharing
        {
            // The default occupancy sharing is 1. This is a raw code whose meaning is set by the
            // consumer of this value.
            get { return 1; }
        }

        /// <summary>
        /// This method retrieves FadeTime from default file
        /// </summary>
        /// <returns> FadeTime</returns>
        public int FadeTime
        {
            get { return 1; }
        }

        /// <summary>
        /// This method retrieves IrChannel from default file
        /// </summary>
        /// <returns>IrChannel</returns>
        public int IrChannel
        {
            get { return 0; }
        }

        /// <summary>
        /// This method retrieves BurnIn from default file
        /// </summary>
        /// <returns>BurnIn</returns>
        public bool BurnIn
        {
            get { return Constants.General.BurnIn; }
        }

        /// <summary>
        /// This method retrieves WalkTest from default file
        /// </summary>
        /// <returns>WalkTest</returns>
        public bool WalkTest
        {
            get { return Constants.General.WalkTest; }
        }
    }
}
