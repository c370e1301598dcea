namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// Layout of the luminaire maintenance values in their memory bank.
    /// </summary>
    public static class DiiADiagnosticsLuminaireMaintenanceSaver
    {
        /// <summary>
        /// Offset of each value from the bank's first address (0x04). No file gives the order: it is
        /// that of memory bank 207 in IEC 62386-253 (DiiA part 253).
        /// </summary>
        public enum MemoryOffset
        {
            RatedMedianUsefulLifeOfLuminaire = 0,
            InternalControlGearReferenceTemperature = 1,
            RatedMedianUsefulLightSourceStartsHigher = 2,
            RatedMedianUsefulLightSourceStartsLower = 3,
            Count = 4
        }
    }
}
