namespace Utility
{
    /// <summary>
    /// Fixed names of the CctMultiChannel feature group; each value key reads as its own member name.
    /// </summary>
    public class CctMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CctMultiChannel"; }
        }

        public string LongName
        {
            get { return "CctMultiChannel"; }
        }

        public string ShortName
        {
            get { return "CctMultiChannel"; }
        }

        public string NumberOfCctCurves
        {
            get { return "NumberOfCctCurves"; }
        }

        public string CurveRecords
        {
            get { return "CurveRecords"; }
        }

        public string DefaultValues
        {
            get { return "DefaultValues"; }
        }

        public string WarmEfficacy
        {
            get { return "WarmEfficacy"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string MinCctValue
        {
            get { return "MinCctValue"; }
        }

        public string MaxCctValue
        {
            get { return "MaxCctValue"; }
        }

        public string ColdEfficacy
        {
            get { return "ColdEfficacy"; }
        }

        public string CctValue
        {
            get { return "CctValue"; }
        }

        public string WarmPercentage
        {
            get { return "WarmPercentage"; }
        }

        public string CurveValue
        {
            get { return "CurveValue"; }
        }

        public string ColdPercentage
        {
            get { return "ColdPercentage"; }
        }
    }
}
