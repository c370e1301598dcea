using System.Globalization;

namespace Languages
{
    /// <summary>
    /// Numbered texts of the widgets (<c>Texts.Text[n]</c>). The table behind these numbers is not
    /// part of this source tree, and nothing here decodes it: an entry's number stands as its text.
    /// </summary>
    public static class Texts
    {
        public static NumberedTexts Text { get; } = new NumberedTexts();

        /// <summary>
        /// Gives the text of entry <c>n</c> through an indexer.
        /// </summary>
        public sealed class NumberedTexts
        {
            public string this[int key]
            {
                get { return key.ToString(CultureInfo.InvariantCulture); }
            }
        }
    }
}
