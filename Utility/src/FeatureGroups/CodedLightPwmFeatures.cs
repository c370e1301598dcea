namespace Utility
{
    /// <summary>
    /// Fixed names of the CodedLightPwm feature group; each value key reads as its own member name.
    /// </summary>
    public class CodedLightPwmFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CodedLightPwm"; }
        }

        public string LongName
        {
            get { return "CodedLightPwm"; }
        }

        public string ShortName
        {
            get { return "CodedLightPwm"; }
        }

        public string PwmDutyCycleValues
        {
            get { return "PwmDutyCycleValues"; }
        }

        public string CalibratedLedCurrent
        {
            get { return "CalibratedLedCurrent"; }
        }

        public string ReferenceVoltage
        {
            get { return "ReferenceVoltage"; }
        }

        public string ConfigurationCrc
        {
            get { return "ConfigurationCrc"; }
        }

        public string PwmOffsets10Percent
        {
            get { return "PwmOffsets10Percent"; }
        }

        public string PwmOffsets20Percent
        {
            get { return "PwmOffsets20Percent"; }
        }

        public string PwmOffsets30Percent
        {
            get { return "PwmOffsets30Percent"; }
        }

        public string PwmOffsets40Percent
        {
            get { return "PwmOffsets40Percent"; }
        }

        public string PwmOffsets50Percent
        {
            get { return "PwmOffsets50Percent"; }
        }

        public string PwmOffsets60Percent
        {
            get { return "PwmOffsets60Percent"; }
        }

        public string PwmOffsets70Percent
        {
            get { return "PwmOffsets70Percent"; }
        }

        public string PwmOffsets80Percent
        {
            get { return "PwmOffsets80Percent"; }
        }

        public string PwmOffsets90Percent
        {
            get { return "PwmOffsets90Percent"; }
        }

        public string PwmOffsets100Percent
        {
            get { return "PwmOffsets100Percent"; }
        }

        public string Offset10To50Crc
        {
            get { return "Offset10To50Crc"; }
        }

        public string Offset60To100Crc
        {
            get { return "Offset60To100Crc"; }
        }

        public string PwmOffsetsValues
        {
            get { return "PwmOffsetsValues"; }
        }

        public string DutyCycle90Percent
        {
            get { return "DutyCycle90Percent"; }
        }

        public string DutyCycle80Percent
        {
            get { return "DutyCycle80Percent"; }
        }

        public string DutyCycle70Percent
        {
            get { return "DutyCycle70Percent"; }
        }

        public string DutyCycle60Percent
        {
            get { return "DutyCycle60Percent"; }
        }

        public string DutyCycle50Percent
        {
            get { return "DutyCycle50Percent"; }
        }

        public string DutyCycle40Percent
        {
            get { return "DutyCycle40Percent"; }
        }

        public string DutyCycle30Percent
        {
            get { return "DutyCycle30Percent"; }
        }

        public string DutyCycle20Percent
        {
            get { return "DutyCycle20Percent"; }
        }

        public string DutyCycle10Percent
        {
            get { return "DutyCycle10Percent"; }
        }

        public string DutyCycle100Percent
        {
            get { return "DutyCycle100Percent"; }
        }

        public string PwmOffsetZero
        {
            get { return "PwmOffsetZero"; }
        }

        public string PwmOffsetPlusOne
        {
            get { return "PwmOffsetPlusOne"; }
        }

        public string PwmOffsetPlusH
        {
            get { return "PwmOffsetPlusH"; }
        }

        public string PwmOffsetMinusOne
        {
            get { return "PwmOffsetMinusOne"; }
        }

        public string PwmOffsetMinusH
        {
            get { return "PwmOffsetMinusH"; }
        }

        /// <summary>
        /// No file gives the default duty cycles; each is the bottom of its range (NO_VALUES, 0).
        /// </summary>
        public ushort DutyCycle10Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle20Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle30Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle40Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle50Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle60Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle70Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle80Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle90Percent_Dv
        {
            get { return 0; }
        }

        public ushort DutyCycle100Percent_Dv
        {
            get { return 0; }
        }

        /// <summary>
        /// No file gives it; the bottom of its range (NO_VALUES, 0).
        /// </summary>
        public ushort ReferenceVoltage_Dv
        {
            get { return 0; }
        }

        /// <summary>
        /// No file gives the default offset steps; each is the lowest value its column (PlusOne 3..64,
        /// PlusH 0..62 in Offset) is built with.
        /// </summary>
        public short PwmOffsets10Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets10Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets20Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets20Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets30Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets30Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets40Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets40Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets50Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets50Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets60Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets60Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets70Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets70Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets80Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets80Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets90Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets90Percent_Dv_H1_H1
        {
            get { return 0; }
        }

        public short PwmOffsets100Percent_Dv_0P1_0
        {
            get { return 3; }
        }

        public short PwmOffsets100Percent_Dv_H1_H1
        {
            get { return 0; }
        }
    }
}
