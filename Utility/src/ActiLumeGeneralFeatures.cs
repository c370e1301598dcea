/*
 * Supplies constant string keys for general settings such as region, mode, DALI configuration,
 * HVAC messages, occupancy sharing, fade time, IR channel, burn-in and walk test. Each property
 * returns one literal with no state or side effects. Several names, such as Mode, IrChannel and
 * BurnIn, also occur on ActiLumeGarraNixeneralFeatures, but with different literals.
 */
using Utility;

namespace Utility
{
    public class ActiLumeGeneralFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "24106"; }
        }

        public string Values
        {
            get { return "24034"; }
        }

        public string LongName
        {
            get { return "24257"; }
        }

        /// <summary>
        /// Unlike the other keys in this class, this literal carries a trailing underscore, and
        /// callers receive that character as part of the value.
        /// </summary>
        public string ShortName
        {
            get { return "24113_"; }
        }

        public string Region
        {
            get { return "24137"; }
        }

        public string Mode
        {
            get { return "24474"; }
        }

        public string CalibratedSetpoint
        {
            get { return "24455"; }
        }

        public string DaliConfig
        {
            get { return "24442"; }
        }

        public string SendHvacMessages
        {
            get { return "24637"; }
        }

        public string OccupancySharing
        {
            get { return "24564"; }
        }

        public string FadeTime
        {
            get { return "24868"; }
        }

        public string IrChannel
        {
            get { return "24835"; }
        }

        public string BurnIn
        {
            get { return "24848"; }
        }

        public string WalkTest
        {
            get { return "24897"; }
        }
    }
}
