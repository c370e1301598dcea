namespace LordeMex.Features
{
    /// <summary>
    /// Style values the feature control designers read. No file gives the size: it is the 8.25
    /// points the other LordeMex designers give their fonts.
    /// </summary>
    internal static class PctStyleHelper
    {
        internal const float SmallStandardFontSize = 8.25F;
    }
}
