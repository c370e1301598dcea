/*
 * Supplies constant string keys for an AmpDim feature: an enable flag, values, and paired start
 * and stop settings for both voltage and level. Each getter returns a fixed literal and the class
 * keeps no state. AmpDimLedFeatures has the same start and stop members but no Enabled key.
 */
using Utility;

namespace Utility
{
    public class AmpDimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "26998"; }
        }

        public string Enabled
        {
            get { return "27007"; }
        }

        public string Values
        {
            get { return "27047"; }
        }

        public string StopVoltage
        {
            get { return "27040"; }
        }

        public string StopLevel
        {
            get { return "27028"; }
        }

        public string StartVoltage
        {
            get { return "27034"; }
        }

        public string StartLevel
        {
            get { return "27085"; }
        }

        public string LongName
        {
            get { return "27058"; }
        }

        public string ShortName
        {
            get { return "27067"; }
        }
    }
}
