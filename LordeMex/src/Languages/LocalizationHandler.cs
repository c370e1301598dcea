using System.Collections.Generic;

namespace LordeMex.Languages
{
    /// <summary>
    /// Looks up the display texts that LordeMex controls name by code.
    /// </summary>
    internal static class LocalizationHandler
    {
        /// <summary>Code of the unit of a light level given in percent.</summary>
        internal const string PC_LIGHT_UNIT_PERCENT = "PC_LIGHT_UNIT_PERCENT";

        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { PC_LIGHT_UNIT_PERCENT, "%" }
        };

        /// <summary>
        /// Returns the text of the code; a code with no text is returned as it is.
        /// </summary>
        internal static string ReadTextByCode(string code)
        {
            return Texts.TryGetValue(code, out var text) ? text : code;
        }
    }
}
