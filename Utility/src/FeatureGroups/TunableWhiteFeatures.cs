namespace Utility
{
    /// <summary>
    /// Fixed names of the TunableWhite feature group; each value key reads as its own member name.
    /// </summary>
    public class TunableWhiteFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "TunableWhite"; }
        }

        public string LongName
        {
            get { return "TunableWhite"; }
        }

        public string ShortName
        {
            get { return "TunableWhite"; }
        }

        public string ConfigurationMethod
        {
            get { return "ConfigurationMethod"; }
        }

        public string CoolX
        {
            get { return "CoolX"; }
        }

        public string CoolY
        {
            get { return "CoolY"; }
        }

        public string TcPhysicalCoolest
        {
            get { return "TcPhysicalCoolest"; }
        }

        public string CoolRatedLm
        {
            get { return "CoolRatedLm"; }
        }

        public string CoolRatedCurrent
        {
            get { return "CoolRatedCurrent"; }
        }

        public string WarmX
        {
            get { return "WarmX"; }
        }

        public string WarmY
        {
            get { return "WarmY"; }
        }

        public string TcPhysicalWarmest
        {
            get { return "TcPhysicalWarmest"; }
        }

        public string WarmRatedLm
        {
            get { return "WarmRatedLm"; }
        }

        public string WarmRatedCurrent
        {
            get { return "WarmRatedCurrent"; }
        }

        public string LightOutputOverTc
        {
            get { return "LightOutputOverTc"; }
        }

        public string PowerOnTc
        {
            get { return "PowerOnTc"; }
        }

        public string CoolLANRALIN
        {
            get { return "CoolLANRALIN"; }
        }

        public string WarmLANRALIN
        {
            get { return "WarmLANRALIN"; }
        }

        public string DutyCycles
        {
            get { return "DutyCycles"; }
        }

        public string DutyCycle
        {
            get { return "DutyCycle"; }
        }

        public string Mirek
        {
            get { return "Mirek"; }
        }

        public string TcCoolest
        {
            get { return "TcCoolest"; }
        }

        public string TcWarmest
        {
            get { return "TcWarmest"; }
        }

        public string SystemFailureTc
        {
            get { return "SystemFailureTc"; }
        }

        public string CoolTc
        {
            get { return "CoolTc"; }
        }

        public string WarmTc
        {
            get { return "WarmTc"; }
        }

        public string CoolLedLm
        {
            get { return "CoolLedLm"; }
        }

        public string WarmLedLm
        {
            get { return "WarmLedLm"; }
        }

        public string CoolLedLanralin
        {
            get { return "CoolLedLanralin"; }
        }

        public string WarmLedLanralin
        {
            get { return "WarmLedLanralin"; }
        }

        public string TcOffset
        {
            get { return "TcOffset"; }
        }

        public string TcOffsetValues
        {
            get { return "TcOffsetValues"; }
        }

        public string FlexTuneProperties
        {
            get { return "FlexTuneProperties"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
