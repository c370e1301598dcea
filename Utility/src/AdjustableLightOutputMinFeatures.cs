/*
 * Lists fixed string keys for a minimum light output feature: an identifier, names and a Briretec
 * minimum value, plus bounds for Briretec dimming.
 */
using Utility;

namespace Utility
{
    public class AdjustableLightOutputMinFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "27185"; }
        }

        public string LongName
        {
            get { return "27194"; }
        }

        public string ShortName
        {
            get { return "26970"; }
        }

        public string BriretecMinValue
        {
            get { return "27010"; }
        }

        /// <summary>
        /// This property and MaxBriretecDim return their own property names instead of numeric
        /// literals like the other keys.
        /// </summary>
        public string MinBriretecDim
        {
            get { return "MinBriretecDim"; }
        }

        public string MaxBriretecDim
        {
            get { return "MaxBriretecDim"; }
        }
    }
}
