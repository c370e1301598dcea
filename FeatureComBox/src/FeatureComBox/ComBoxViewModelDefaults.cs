using System.Collections.Generic;

namespace FeatureComBox
{
    /// <summary>
    /// Limits, defaults and switching options of the ComBox settings.
    /// no file gives these limits; each is the full range of its value
    /// (an int read from unsigned device bytes: 0 up to int.MaxValue; each default is its minimum).
    /// </summary>
    public static class ComBoxViewModelDefaults
    {
        public const int ValueMin = 0;
        public const int ValueMax = int.MaxValue;
        public const int ValueDefault = ValueMin;

        /// <summary>
        /// Switching codes the ComBox control maps to its own items (0 and 2); no file gives their
        /// texts, so each shows its code. The control's third item, for every other code, has no
        /// code of its own and is not listed.
        /// </summary>
        public static Dictionary<int, string> SwitchingOptions
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 0, "0" },
                    { 2, "2" }
                };
            }
        }
    }
}
