using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureSrBridgeZtvOutput
{
    /// <summary>
    /// Provides the feature's configuration defaults.
    /// </summary>
    public static class SrBridgeZtvOutputViewModelDefaults
    {
        /// <summary>
        /// The curve choices by the value written to the driver. Only 255, the user-specified curve
        /// (USER_SPECIFIED_CURVE of the view model), is known by number; the preset curves are in no
        /// file of this part, so only the first one, 0, stands here. The combo box of the view takes
        /// the first key as its list position, so the first key is 0. Builds a new dictionary on each
        /// read, so callers can change the result without affecting others.
        /// </summary>
        public static Dictionary<byte, string> ZtvCurves
        {
            get
            {
                var curves = new Dictionary<byte, string>();

                curves.Add(0, "Curve 0");
                curves.Add(255, "User specified curve");

                return curves;
            }
        }

        /// <summary>
        /// The starting points of the user-specified curve as (output voltage, dim level): one per
        /// point the view shows (the view model's MaxNumberOfUserSpecifiedCurves, 19), all at 0, as
        /// no file gives other starting values.
        /// </summary>
        public static IEnumerable<Tuple<byte, byte>> DefaultUserSelectedCurve
        {
            get { return Enumerable.Range(0, 19).Select(i => Tuple.Create((byte)0, (byte)0)); }
        }
    }
}
