namespace Traceability
{
    /// <summary>
    /// Texts of the order information.
    /// </summary>
    internal static class StringResources
    {
        /// <summary>
        /// Order id and sub-order id, split by 'G' as OrderIds.ParseOrderId reads them back.
        /// </summary>
        internal static string RegularOrderStringFormat => "{0}G{1}";
    }
}
