using System.Drawing;

namespace LordeMex
{
    /// <summary>
    /// Shortens a label so that it, followed by its suffix, fits a width when drawn with a font.
    /// </summary>
    internal static class TextTruncation
    {
        private const string Ellipsis = "...";

        /// <summary>
        /// Returns text plus suffix when that fits; otherwise drops characters from the end of
        /// text and marks the cut with an ellipsis, always keeping the suffix.
        /// </summary>
        internal static string Truncate(string text, Graphics graphics, Font font, int width, string suffix)
        {
            text = text ?? string.Empty;
            suffix = suffix ?? string.Empty;
            if (graphics.MeasureString(text + suffix, font).Width <= width)
            {
                return text + suffix;
            }

            for (var length = text.Length - 1; length > 0; length--)
            {
                var candidate = text.Substring(0, length) + Ellipsis + suffix;
                if (graphics.MeasureString(candidate, font).Width <= width)
                {
                    return candidate;
                }
            }

            return Ellipsis + suffix;
        }
    }
}
