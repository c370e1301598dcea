/*
 * Holds fixed string keys for the general settings of a wired variant: configuration, sensing,
 * region, occupancy sharing, HVAC messages, DALI occupancy reporting and a night-mode group. Each
 * property is a get-only accessor that returns one literal, so reads have no side effects and no
 * required order. Names shared with ActiLumeGeneralFeatures, such as Mode, IrChannel and
 * CalibratedSetpoint, return different literals here.
 */
using Utility;

namespace Utility
{
    public class ActiLumeWiredGeneralFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "25146"; }
        }

        public string Values
        {
            get { return "25117"; }
        }

        /// <summary>
        /// Night-mode settings have their own values key, separate from Values, and it goes with
        /// the NightModeHoldTime, NightModeBackgroundLevel and NightModeProlongTime keys.
        /// </summary>
        public string NightModeValues
        {
            get { return "25605"; }
        }

        public string LongName
        {
            get { return "25113"; }
        }

        public string ShortName
        {
            get { return "25065"; }
        }

        public string Configuration
        {
            get { return "25094"; }
        }

        public string Mode
        {
            get { return "25102"; }
        }

        public string IrChannel
        {
            get { return "25099"; }
        }

        public string Region
        {
            get { return "25106"; }
        }

        public string OccupancySharing
        {
            get { return "25073"; }
        }

        /// <summary>
        /// Local daylight sensing, local presence sensing and presence sensor sensitivity each get
        /// a separate key.
        /// </summary>
        public string LocalDaylightSensing
        {
            get { return "25247"; }
        }

        public string LocalPresenceSensing
        {
            get { return "25248"; }
        }

        public string PresenceSensorSensitivity
        {
            get { return "25246"; }
        }

        public string CalibratedSetpoint
        {
            get { return "25215"; }
        }

        public string NightModeHoldTime
        {
            get { return "25220"; }
        }

        public string NightModeBackgroundLevel
        {
            get { return "25212"; }
        }

        public string NightModeProlongTime
        {
            get { return "25238"; }
        }

        public string SendHvacMessages
        {
            get { return "25232"; }
        }

        public string DaliOccupancyReporting
        {
            get { return "25236"; }
        }
    }
}
