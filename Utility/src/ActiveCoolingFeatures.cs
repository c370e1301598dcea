/*
 * Provides constant string keys for an active cooling feature, covering its start and maximum
 * points, minimum level, fan level and fan temperature, and resistance and Beta values. Every
 * property returns one literal, so the class holds no state and reads do not affect each other.
 */
using Utility;

namespace Utility
{
    public class ActiveCoolingFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "27247"; }
        }

        public string LongName
        {
            get { return "27217"; }
        }

        public string ShortName
        {
            get { return "27266"; }
        }

        public string Values
        {
            get { return "27251"; }
        }

        public string StartPoint
        {
            get { return "27260"; }
        }

        public string MaxPoint
        {
            get { return "27310"; }
        }

        public string MinLevel
        {
            get { return "27282"; }
        }

        public string FanLevel
        {
            get { return "27334"; }
        }

        public string FanTemp
        {
            get { return "27341"; }
        }

        public string Resistance
        {
            get { return "27326"; }
        }

        public string Beta
        {
            get { return "27107"; }
        }
    }
}
