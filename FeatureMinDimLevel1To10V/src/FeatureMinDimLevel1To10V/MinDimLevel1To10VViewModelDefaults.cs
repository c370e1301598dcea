/*
 * Builds the default option tables for the minimum dimming level feature, each mapping a byte key
 * to a display label. Every read returns a new dictionary, so a model that edits its own copy
 * leaves these defaults unchanged.
 */
using System.Collections.Generic;

namespace FeatureMinDimLevel1To10V
{
    public static class MinDimLevel1To10VViewModelDefaults
    {
        /// <summary>
        /// Gets the default curve selection dict.
        /// </summary>
        public static Dictionary<byte, string> CurveSelectionDefaults
        {
            get
            {
                // Keys must stay distinct, or the initializer throws ArgumentException on every
                // read. The view model caps curve selection at the oe(1) key.
                var curveSelectionDefaults = new Dictionary<byte, string>()
                {
                    { 0, Strings.CurvedLabel },
                    { (byte)ConstantLookup.oe(0), Strings.Linear1To8VLabel },
                    { (byte)ConstantLookup.oe(4), Strings.Linear1To9VLabel },
                    { (byte)ConstantLookup.oe(5), Strings.Log1To8VLabel },
                    { (byte)ConstantLookup.oe(3), Strings.ReversedLinear1To9VLabel },
                    { (byte)ConstantLookup.oe(1), Strings.ReversedLinear0To5VLabel }
                };
                return curveSelectionDefaults;
            }
        }

        /// <summary>
        /// Gets the default fade time dict.
        /// </summary>
        public static Dictionary<byte, string> FadeTimeDefaults
        {
            get
            {
                // The view model takes its fade on and fade off bounds from the lowest and highest
                // key here, so a new key outside them widens both ranges.
                var fadeTimeDefaults = new Dictionary<byte, string>()
                {
                    { 0, Strings.LabelSl },
                    { (byte)ConstantLookup.oe(0), Strings.LabelRt },
                    { (byte)ConstantLookup.oe(4), Strings.LabelSc },
                    { (byte)ConstantLookup.oe(5), Strings.LabelSb },
                    { (byte)ConstantLookup.oe(3), Strings.LabelSi }
                };
                return fadeTimeDefaults;
            }
        }
    }
}
