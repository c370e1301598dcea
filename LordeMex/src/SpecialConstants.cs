namespace LordeMex
{
    /// <summary>
    /// Level values with a meaning of their own, as the DALI 102 multi-channel control reads them.
    /// </summary>
    public static class SpecialConstants
    {
        public static class Dali103LogicalLevel
        {
            /// <summary>
            /// No file gives this value; it is the MASK (255) of ZentevikDali102MCControl, the
            /// level the control's MASK check boxes stand for.
            /// </summary>
            public const int NotApplicable = 255;
        }
    }
}
