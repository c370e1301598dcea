namespace Utility
{
    /// <summary>
    /// Fixed names of the CodedLightInjector feature group; each value key reads as its own member name.
    /// </summary>
    public class CodedLightInjectorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CodedLightInjector"; }
        }

        public string LongName
        {
            get { return "CodedLightInjector"; }
        }

        public string ShortName
        {
            get { return "CodedLightInjector"; }
        }

        public string Ipi
        {
            get { return "Ipi"; }
        }

        public string Imi
        {
            get { return "Imi"; }
        }

        public string CrcPreloadValue
        {
            get { return "CrcPreloadValue"; }
        }

        public string CodedLightData
        {
            get { return "CodedLightData"; }
        }

        public string UseRandomData
        {
            get { return "UseRandomData"; }
        }

        public string UseCrc
        {
            get { return "UseCrc"; }
        }

        public string SymbolRate
        {
            get { return "SymbolRate"; }
        }

        public string ModulationDepth
        {
            get { return "ModulationDepth"; }
        }

        public string DataLength
        {
            get { return "DataLength"; }
        }

        public string AbsRel
        {
            get { return "AbsRel"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Crc
        {
            get { return "Crc"; }
        }
    }
}
