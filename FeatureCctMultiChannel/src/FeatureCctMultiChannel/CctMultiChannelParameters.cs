namespace FeatureCctMultiChannel
{
    /// <summary>
    /// Names used as keys for the CCT multichannel parameters; renaming one changes the keys used
    /// in the CctCurves dictionary and in serialization.
    /// </summary>
    public static class CctMultiChannelParameters
    {
        /// <summary>
        /// This parameter defines the name of the CctMin parameter.
        /// </summary>
        public static string MinCctValue { get { return "CctMin"; } }

        /// <summary>
        /// This parameter defines the name of the CctMax parameter.
        /// </summary>
        public static string MaxCctValue { get { return "CctMax"; } }

        /// <summary>
        /// This parameter defines the name of the CctValue parameter.
        /// </summary>
        public static string CctValue { get { return "CctValue"; } }

        /// <summary>
        /// This parameter defines the name of the WarmEfficacy parameter.
        /// </summary>
        public static string WarmEfficacy { get { return "WarmEfficacy"; } }

        /// <summary>
        /// This parameter defines the name of the ColdEfficacy parameter.
        /// </summary>
        public static string ColdEfficacy { get { return "ColdEfficacy"; } }

        /// <summary>
        /// This parameter defines the name of the CctCurves parameter.
        /// </summary>
        public static string CctCurves { get { return "CctCurves"; } }

        /// <summary>
        /// This parameter defines the name of the CctCurve parameter.
        /// </summary>
        public static string CctCurveValue { get { return "CctCurve"; } }

        /// <summary>
        /// This parameter defines the name of the WarmPercentage parameter.
        /// </summary>
        public static string WarmPercentage { get { return "WarmPercentage"; } }

        /// <summary>
        /// This parameter defines the name of the ColdPercentage parameter.
        /// </summary>
        public static string ColdPercentage { get { return "ColdPercentage"; } }

        /// <summary>
        /// This parameter defines the name of the NumberOfActiveCurves parameter.
        /// </summary>
        public static string NumberOfActiveCurves { get { return "NumberOfActiveCurves"; } }
    } // class
} // namespace
