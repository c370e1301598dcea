/*
 * Maps each speed unit code from 0x00 to 0x0F to one of the Strings entries.
 */
using System.Collections.Generic;

namespace FeatureMotorControl
{
	public static class MotorControlViewModelDefaults
	{
        /// <summary>
        /// An expression-bodied property, so every read builds a new dictionary that callers may
        /// change freely.
        /// </summary>
        public static Dictionary<byte, string> SpeedUnitsDefaults => new Dictionary<byte, string>()
        {
            { 0x00, Strings.sn },
            { 0x01, Strings.so },
            { 0x02, Strings.sv },
            { 0x03, Strings.sw },
            { 0x04, Strings.sx },
            { 0x05, Strings.sy },
            { 0x06, Strings.sz },
            { 0x07, Strings.ta },
            { 0x08, Strings.tb },
            { 0x09, Strings.tc },
            { 0x0A, Strings.sp },
            { 0x0B, Strings.sq },
            { 0x0C, Strings.sr },
            { 0x0D, Strings.ss },
            { 0x0E, Strings.st },
            { 0x0F, Strings.su }
        };

    }
}
