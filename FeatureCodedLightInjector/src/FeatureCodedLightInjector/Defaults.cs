namespace FeatureCodedLightInjector
{
    /// <summary>
    /// Default values and ranges of the coded light injector settings, read by the view model's
    /// reset and by CodedLightInjectorViewModelDefaults. The slider settings follow the control's
    /// designer (IMI and IPI 11 of 0...33, modulation depth 16 of 16...24, symbol rate 139).
    /// </summary>
    internal static class Defaults
    {
        internal static class FeatureCodedLightInjector
        {
            internal const bool Enabled = false;
            internal const int SortOrder = 0;
            internal const double ModulationDepthMultiplyFactor = 0.1;
            internal const bool UseCrc = false;
            internal const byte CrcPreloadValue = 0;
            internal const byte CrcPreloadValueMin = byte.MinValue;
            internal const byte CrcPreloadValueMax = byte.MaxValue;
            internal const byte Imi = 11;
            internal const byte ImiMin = 0;
            internal const byte ImiMax = 33;
            internal const byte Ipi = 11;
            internal const byte IpiMin = 0;
            internal const byte IpiMax = 33;
            internal const bool UseRandomData = false;
            internal const ushort SymbolRate = 139;
            internal const ushort SymbolRateMin = ushort.MinValue;
            internal const ushort SymbolRateMax = ushort.MaxValue;
            internal const byte ModulationDepth = 16;
            internal const byte ModulationDepthMin = 16;
            internal const byte ModulationDepthMax = 24;
            internal const byte AbsRel = 0;
            internal const byte AbsRelMin = 0;
            internal const byte AbsRelMax = 1;
            // Index of the 3-byte entry in CodedLightInjectorViewModelDefaults.DataLength; it
            // must differ from the literal keys there (0x01, 0x03, 0x05, 0x06).
            internal const byte DataLengthIndex = 0x00;
            internal const byte DataLength = DataLengthIndex;
            internal const byte DataLengthMin = 0x00;
            internal const byte DataLengthMax = 0x06;
            // Five data bytes of 0 (the minimum), in the ten hexadecimal digits the control's five byte boxes take.
            internal const string CodedLightData = "0000000000";
        }
    }
}
