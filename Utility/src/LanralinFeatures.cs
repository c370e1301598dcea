/*
 * Provides constant string keys for the Lanralin feature: an enable flag, a value, names, four PWM
 * settings and the Briretec keys. Every property returns one literal, so reads have no side
 * effects.
 */
using Utility;

namespace Utility
{
    /// <summary>
    /// Fixed names for the LANRALIN feature; it mirrors AdjustableLightOutputFeatures, naming the linked
    /// BRIRETEC value and flags, and adds an BRIRETEC PWM flag.
    /// </summary>
    public class LanralinFeatures : BaseFeatures, IFeatures
    {
        public string Enabled
        {
            get { return "25927"; }
        }

        public string Value
        {
            get { return "25935"; }
        }

        public string FeatureId
        {
            get { return "25929"; }
        }

        public string LongName
        {
            get { return "25973"; }
        }

        public string ShortName
        {
            get { return "25963"; }
        }

        /// <summary>
        /// PwmEnabled, PwmCtrl, PwmPulseWidth and PwmPeriod use the same member names as
        /// AdjustableLightOutputFeatures but return different literals. The same property name
        /// therefore yields a different key depending on which class is used.
        /// </summary>
        public string PwmEnabled
        {
            get { return "25751"; }
        }

        public string PwmCtrl
        {
            get { return "25756"; }
        }

        public string PwmPulseWidth
        {
            get { return "25732"; }
        }

        public string PwmPeriod
        {
            get { return "25782"; }
        }

        public string BriretecValue
        {
            get { return "25788"; }
        }

        public string BriretecEnabled
        {
            get { return "25763"; }
        }

        /// <summary>
        /// This key is separate from PwmEnabled above and goes with the two Briretec keys.
        /// </summary>
        public string BriretecPwmEnabled
        {
            get { return "25768"; }
        }
    }
}
