/*
 * Maps byte data-length codes to their length text, keyed by the default index and four fixed
 * codes.
 */
using System.Collections.Generic;
using Utility;


namespace FeatureCodedLightInjector
{
    public static class CodedLightInjectorViewModelDefaults
    {
        /// <summary>
        /// Expression body builds a new dictionary on every read.
        /// </summary>
        public static Dictionary<byte, string> DataLength => new Dictionary<byte, string>
            {
                { Defaults.FeatureCodedLightInjector.DataLengthIndex, "3" },
                { 0x01, "6" },
                { 0x05, "10" },
                { 0x06, "16" },
                { 0x03, "16" }
            };
    }
}
