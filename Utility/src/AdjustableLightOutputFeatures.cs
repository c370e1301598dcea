using Utility;

namespace Utility
{
    /// <summary>
    /// Fixed names for the adjustable light output feature; it also names the PWM settings and the
    /// linked LANRALIN value and enable flag.
    /// </summary>
    public class AdjustableLightOutputFeatures : BaseFeatures, IFeatures
    {
        public string Enabled
        {
            get { return "27118"; }
        }

        public string Value
        {
            get { return "27094"; }
        }

        public string FeatureId
        {
            get { return "27088"; }
        }

        public string LongName
        {
            get { return "27100"; }
        }

        public string ShortName
        {
            get { return "27124"; }
        }

        public string PwmEnabled
        {
            get { return "27120"; }
        }

        public string PwmCtrl
        {
            get { return "27173"; }
        }

        public string PwmPulseWidth
        {
            get { return "27181"; }
        }

        public string PwmPeriod
        {
            get { return "27167"; }
        }

        public string LanralinValue
        {
            get { return "27205"; }
        }

        public string LanralinEnabled
        {
            get { return "27212"; }
        }
    }
}
