using System.Collections.Generic;
using System.Linq;

namespace FeatureLpt
{
    /// <summary>
    /// Display texts of the execution states and test results. No file names them, so each of the
    /// 256 byte values shows as its own number.
    /// </summary>
    public static class LptViewModelDefaults
    {
        /// <summary>
        /// Builds a new dictionary on every read, so callers may change the result freely.
        /// </summary>
        public static Dictionary<byte, string> ExecutionStateDefaults => AllByteValues();

        public static Dictionary<byte, string> TestResultDefaults => AllByteValues();

        private static Dictionary<byte, string> AllByteValues()
        {
            return Enumerable.Range(byte.MinValue, byte.MaxValue + 1).ToDictionary(x => (byte)x, x => x.ToString());
        }
    }
}
