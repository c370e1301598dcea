/*
 * Gives constant string keys for an auxiliary power supply feature: an identifier, long and short
 * names, the supply voltage and a values key. Each key is a fixed literal.
 */
using Utility;

namespace Utility
{
    public class AuxPowerSupplyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "25518"; }
        }

        public string LongName
        {
            get { return "25567"; }
        }

        public string ShortName
        {
            get { return "25584"; }
        }

        public string AuxSupplyVoltage
        {
            get { return "25581"; }
        }

        public string Values
        {
            get { return "24576"; }
        }
    }
}
