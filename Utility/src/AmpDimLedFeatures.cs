/*
 * Provides constant string keys for an LED AmpDim feature with start and stop voltage and level
 * settings. It also has four text keys whose values equal their own property names. The class has
 * no state, and every getter returns the same string on each call.
 */
using Utility;

namespace Utility
{
    public class AmpDimLedFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "25876"; }
        }

        public string Values
        {
            get { return "25882"; }
        }

        public string StopVoltage
        {
            get { return "25859"; }
        }

        public string StopLevel
        {
            get { return "25911"; }
        }

        public string StartVoltage
        {
            get { return "25917"; }
        }

        public string StartLevel
        {
            get { return "25888"; }
        }

        public string LongName
        {
            get { return "25941"; }
        }

        public string ShortName
        {
            get { return "25950"; }
        }

        /// <summary>
        /// These four *_TEXT properties return their own names rather than numeric literals. Each
        /// therefore pairs with the start or stop key of the same meaning above.
        /// </summary>
        public string STARTLEVEL_TEXT
        {
            get { return "STARTLEVEL_TEXT"; }
        }

        public string STOPLEVEL_TEXT
        {
            get { return "STOPLEVEL_TEXT"; }
        }

        public string STARTVOLTAGE_TEXT
        {
            get { return "STARTVOLTAGE_TEXT"; }
        }

        public string STOPVOLTAGE_TEXT
        {
            get { return "STOPVOLTAGE_TEXT"; }
        }
    }
}
