/*
 * Maps each auxiliary supply voltage enum value, cast to a byte key, to its display label.
 */
using System.Collections.Generic;

namespace FeatureAuxPowerSupply
{
    public static class AuxPowerSupplyDefaults
    {
        public static Dictionary<byte, string> AuxSupplyVoltageList
        {
            get
            {
                // A new dictionary is built on every read, so callers' edits never affect later
                // reads.
                return new Dictionary<byte, string>()
                {
                    {(byte)AuxPowerSupplyVoltageList._110VDC, "110 vDC"},
                    {(byte)AuxPowerSupplyVoltageList._125VDC, "125 vDC"}
                };
            }
        }
    }
}
