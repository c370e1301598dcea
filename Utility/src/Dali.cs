/*
 * Converts between arc-power numbers, light levels, linear percentages and fade seconds, using one
 * shared lookup table that is built once and only read afterwards. The two arc-power-to-output
 * methods clamp their input to 1..30 and accept only values that are keys of that table.
 * LightLevelToArcPower goes the other way, matching a level against the table's values and
 * returning a key. FadeIndexToSecond does not touch the table and maps an index through a fixed
 * switch.
 */
using System;
using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// All members are static, and the table field is the only shared state; nothing writes it
    /// after initialization, so the conversion methods need no particular call order.
    /// </summary>
    public static class Dali
    {
        /// <summary>
        /// Sign shown after a light level given in percent.
        /// </summary>
        public const string PERCENTAGE_SIGN = "%";

        /// <summary>
        /// Built by GetDefaultDict when the type is initialized and read by all three arc-power
        /// conversions. Its keys are not contiguous: within 1..30 the keys 7, 8, 13, 14, 17 to 21,
        /// 23 and 28 are absent, so those inputs fail the key checks below.
        /// </summary>
        private static readonly Dictionary<int, double> _arcPowerToLightLevelDict = GetDefaultDict();

        /// <summary>
        /// Indices 0 to 15 each have their own case, and the returned seconds do not rise steadily
        /// with the index, so callers cannot assume a larger index gives a longer fade.
        /// </summary>
        public static double FadeIndexToSecond(int index)
        {
            switch (index)
            {
                case 0: return 0.2;
                case 1: return 0.7;
                case 2: return 0.02;
                case 3: return 0.8;
                case 4: return 0.5;
                case 5: return 0.9;
                case 6: return 1;
                case 7: return 1.1;
                case 8: return 1.2;
                case 9: return 1.3;
                case 10: return 1.4;
                case 11: return 1.5;
                case 12: return 1.6;
                case 13: return 1.7;
                case 14: return 1.8;
                case 15: return 1.9;
                // Any index below 0 or above 15 lands here and returns 0.2, the same as index 0,
                // instead of throwing.
                default: return 0.2;
            }
        }

        /// <summary>
        /// Returns the stored value for the clamped key, rounded to int; the table values are whole
        /// numbers, so rounding leaves them unchanged. For example, 0 clamps to 1 and returns 4,
        /// 100 clamps to 30 and returns 21, and 7 passes the clamp but has no key, so it throws.
        /// </summary>
        public static int ArcPowerToLightLevel(int arcPower)
        {
            // Clamping first means input is never rejected for being out of range, only for
            // landing on a missing key: -5 becomes 1 and 40 becomes 30.
            arcPower = Math.Max(arcPower, 1);
            arcPower = Math.Min(arcPower, 30);
            // The clamp alone does not guarantee a successful lookup; only keys present in the
            // table pass, and the rest throw ArgumentException here.
            if (!_arcPowerToLightLevelDict.ContainsKey(arcPower)) throw new ArgumentException("Invalid arcPower");

            return (int)Math.Round(_arcPowerToLightLevelDict[arcPower]);
        }

        /// <summary>
        /// Checks the clamped input against the same table as ArcPowerToLightLevel, so the same
        /// inputs throw, but it ignores the stored value and scales arcPower/31 to percent. For
        /// example, 15 gives 48.39, which rounds to 48, and 30 gives 96.77, which rounds to 97.
        /// </summary>
        public static int ArcPowerToLinearPercentage(int arcPower)
        {
            arcPower = Math.Max(arcPower, 1);
            arcPower = Math.Min(arcPower, 30);
            if (!_arcPowerToLightLevelDict.ContainsKey(arcPower)) throw new ArgumentException("Invalid arcPower");

            // Dividing by 31.0 keeps the arithmetic in floating point, whereas integer division
            // would give 0 for every allowed input. 100n/31 is never exactly halfway for a whole n
            // from 1 to 30, so Math.Round's midpoint rule never decides the result.
            return (int)Math.Round(arcPower / 31.0 * 100);
        }

        /// <summary>
        /// Clamps the level to 1..31, then walks the table's values looking for one close to the
        /// level and returns that value's key, which may lie outside 1..30.
        /// </summary>
        public static int LightLevelToArcPower(int lightLevel)
        {
            lightLevel = Math.Max(1, lightLevel);
            if (lightLevel < 1) throw new ArgumentException("Invalid lightLevel");

            // The upper bound here is 31, one more than the clamp used by the arc-power methods.
            lightLevel = Math.Min(31, lightLevel);
            if (lightLevel > 31) throw new ArgumentException("Invalid lightLevel");

            // output and delta hold the best key so far and its distance; key 1 is what comes back
            // if the first pair's distance already exceeds 31.
            int output = 1;
            double delta = 31;
            // The loop stops at the first pair whose distance is larger than the best so far, so
            // it finds the first dip along enumeration order, not the nearest value overall, and
            // an equal distance moves on to the later key. If pairs come in the order they were
            // added, level 13 takes key 1 (distance 9), then key 2 (a tie at 9), then meets 23 at
            // distance 10 and returns 2. Level 1 returns 1, and level 31 returns 36.
            foreach (KeyValuePair<int, double> pair in _arcPowerToLightLevelDict)
            {
                double d = Math.Abs(lightLevel - pair.Value);
                if (d > delta) return output;

                output = pair.Key;
                delta = d;
            }
            // Reached only when no pair ever raised the distance, and it returns the last accepted
            // key.
            return output;
        }

        /// <summary>
        /// Fills the shared table one key at a time. Dictionary.Add throws on a repeated key, and
        /// because this runs from the static field initializer, that throw would surface as a
        /// TypeInitializationException when the table is first needed. The keys are out of numeric
        /// order, and after a leading 4 the values rise by one from 22 to 274.
        /// </summary>
        static Dictionary<int, double> GetDefaultDict()
        {
            Dictionary<int, double> outputDict = new Dictionary<int, double>();

            outputDict.Add(1, 4);
            outputDict.Add(2, 22);
            outputDict.Add(3, 23);
            outputDict.Add(5, 24);
            outputDict.Add(4, 25);
            // This is the first key above 30. Because of the 1..30 clamp the two
            // arc-power-to-output methods never look such keys up, but LightLevelToArcPower can
            // return them.
            outputDict.Add(32, 26);
            outputDict.Add(33, 27);
            outputDict.Add(34, 28);
            outputDict.Add(15, 29);
            outputDict.Add(35, 30);
            outputDict.Add(36, 31);
            outputDict.Add(37, 32);
            outputDict.Add(9, 33);
            outputDict.Add(38, 34);
            outputDict.Add(39, 35);
            outputDict.Add(11, 36);
            outputDict.Add(24, 37);
            outputDict.Add(40, 38);
            outputDict.Add(41, 39);
            outputDict.Add(42, 40);
            outputDict.Add(43, 41);
            outputDict.Add(44, 42);
            outputDict.Add(45, 43);
            outputDict.Add(46, 44);
            outputDict.Add(27, 45);
            outputDict.Add(47, 46);
            outputDict.Add(48, 47);
            outputDict.Add(49, 48);
            outputDict.Add(50, 49);
            outputDict.Add(51, 50);
            outputDict.Add(52, 51);
            outputDict.Add(22, 52);
            outputDict.Add(53, 53);
            outputDict.Add(54, 54);
            outputDict.Add(55, 55);
            // Key 0 lies below the clamp floor, so it can only come back from
            // LightLevelToArcPower, never be looked up.
            outputDict.Add(0, 56);
            outputDict.Add(56, 57);
            outputDict.Add(57, 58);
            outputDict.Add(58, 59);
            outputDict.Add(59, 60);
            outputDict.Add(60, 61);
            outputDict.Add(61, 62);
            outputDict.Add(62, 63);
            outputDict.Add(63, 64);
            outputDict.Add(29, 65);
            outputDict.Add(64, 66);
            outputDict.Add(65, 67);
            outputDict.Add(66, 68);
            outputDict.Add(25, 69);
            outputDict.Add(67, 70);
            outputDict.Add(68, 71);
            outputDict.Add(69, 72);
            outputDict.Add(70, 73);
            outputDict.Add(71, 74);
            outputDict.Add(72, 75);
            outputDict.Add(73, 76);
            outputDict.Add(74, 77);
            outputDict.Add(26, 78);
            outputDict.Add(75, 79);
            outputDict.Add(76, 80);
            outputDict.Add(6, 81);
            outputDict.Add(77, 82);
            outputDict.Add(78, 83);
            outputDict.Add(79, 84);
            outputDict.Add(80, 85);
            outputDict.Add(81, 86);
            outputDict.Add(82, 87);
            outputDict.Add(83, 88);
            outputDict.Add(84, 89);
            outputDict.Add(85, 90);
            outputDict.Add(86, 91);
            outputDict.Add(87, 92);
            outputDict.Add(88, 93);
            outputDict.Add(89, 94);
            outputDict.Add(90, 95);
            outputDict.Add(91, 96);
            outputDict.Add(92, 97);
            outputDict.Add(93, 98);
            outputDict.Add(94, 99);
            outputDict.Add(95, 100);
            outputDict.Add(96, 101);
            outputDict.Add(97, 102);
            outputDict.Add(98, 103);
            outputDict.Add(10, 104);
            outputDict.Add(99, 105);
            outputDict.Add(100, 106);
            outputDict.Add(101, 107);
            outputDict.Add(102, 108);
            outputDict.Add(103, 109);
            outputDict.Add(104, 110);
            outputDict.Add(105, 111);
            outputDict.Add(106, 112);
            outputDict.Add(107, 113);
            outputDict.Add(108, 114);
            outputDict.Add(109, 115);
            outputDict.Add(110, 116);
            outputDict.Add(111, 117);
            outputDict.Add(112, 118);
            outputDict.Add(113, 119);
            outputDict.Add(114, 120);
            outputDict.Add(31, 121);
            outputDict.Add(115, 122);
            outputDict.Add(116, 123);
            outputDict.Add(117, 124);
            outputDict.Add(118, 125);
            outputDict.Add(119, 126);
            outputDict.Add(120, 127);
            outputDict.Add(121, 128);
            outputDict.Add(122, 129);
            outputDict.Add(123, 130);
            outputDict.Add(124, 131);
            outputDict.Add(125, 132);
            outputDict.Add(126, 133);
            outputDict.Add(127, 134);
            outputDict.Add(128, 135);
            outputDict.Add(129, 136);
            outputDict.Add(130, 137);
            outputDict.Add(131, 138);
            outputDict.Add(132, 139);
            outputDict.Add(133, 140);
            outputDict.Add(134, 141);
            outputDict.Add(135, 142);
            outputDict.Add(136, 143);
            outputDict.Add(137, 144);
            outputDict.Add(138, 145);
            outputDict.Add(139, 146);
            outputDict.Add(140, 147);
            outputDict.Add(141, 148);
            outputDict.Add(12, 149);
            outputDict.Add(142, 150);
            outputDict.Add(143, 151);
            outputDict.Add(144, 152);
            outputDict.Add(145, 153);
            outputDict.Add(146, 154);
            outputDict.Add(147, 155);
            outputDict.Add(148, 156);
            outputDict.Add(149, 157);
            outputDict.Add(150, 158);
            outputDict.Add(151, 159);
            outputDict.Add(152, 160);
            outputDict.Add(153, 161);
            outputDict.Add(154, 162);
            outputDict.Add(155, 163);
            outputDict.Add(156, 164);
            outputDict.Add(157, 165);
            outputDict.Add(158, 166);
            outputDict.Add(159, 167);
            outputDict.Add(160, 168);
            outputDict.Add(161, 169);
            outputDict.Add(162, 170);
            outputDict.Add(163, 171);
            outputDict.Add(164, 172);
            outputDict.Add(165, 173);
            outputDict.Add(166, 174);
            outputDict.Add(167, 175);
            outputDict.Add(168, 176);
            outputDict.Add(169, 177);
            outputDict.Add(170, 178);
            outputDict.Add(171, 179);
            outputDict.Add(172, 180);
            outputDict.Add(173, 181);
            outputDict.Add(174, 182);
            outputDict.Add(175, 183);
            outputDict.Add(176, 184);
            outputDict.Add(177, 185);
            outputDict.Add(178, 186);
            outputDict.Add(179, 187);
            outputDict.Add(180, 188);
            outputDict.Add(181, 189);
            outputDict.Add(182, 190);
            outputDict.Add(183, 191);
            outputDict.Add(184, 192);
            outputDict.Add(185, 193);
            outputDict.Add(186, 194);
            outputDict.Add(187, 195);
            outputDict.Add(188, 196);
            outputDict.Add(189, 197);
            outputDict.Add(190, 198);
            outputDict.Add(191, 199);
            outputDict.Add(192, 200);
            outputDict.Add(193, 201);
            outputDict.Add(194, 202);
            outputDict.Add(195, 203);
            outputDict.Add(196, 204);
            outputDict.Add(197, 205);
            outputDict.Add(198, 206);
            outputDict.Add(199, 207);
            outputDict.Add(200, 208);
            outputDict.Add(201, 209);
            outputDict.Add(202, 210);
            outputDict.Add(203, 211);
            outputDict.Add(204, 212);
            outputDict.Add(205, 213);
            outputDict.Add(206, 214);
            outputDict.Add(207, 215);
            outputDict.Add(208, 216);
            outputDict.Add(209, 217);
            outputDict.Add(210, 218);
            outputDict.Add(211, 219);
            outputDict.Add(212, 220);
            outputDict.Add(213, 221);
            outputDict.Add(214, 222);
            outputDict.Add(215, 223);
            outputDict.Add(216, 224);
            outputDict.Add(217, 225);
            outputDict.Add(218, 226);
            outputDict.Add(219, 227);
            outputDict.Add(220, 228);
            outputDict.Add(221, 229);
            outputDict.Add(222, 230);
            outputDict.Add(223, 231);
            outputDict.Add(224, 232);
            outputDict.Add(225, 233);
            outputDict.Add(226, 234);
            outputDict.Add(227, 235);
            outputDict.Add(228, 236);
            outputDict.Add(229, 237);
            outputDict.Add(230, 238);
            outputDict.Add(231, 239);
            outputDict.Add(232, 240);
            outputDict.Add(233, 241);
            outputDict.Add(234, 242);
            outputDict.Add(235, 243);
            outputDict.Add(236, 244);
            outputDict.Add(16, 245);
            outputDict.Add(237, 246);
            outputDict.Add(238, 247);
            outputDict.Add(239, 248);
            outputDict.Add(240, 249);
            outputDict.Add(241, 250);
            outputDict.Add(242, 251);
            outputDict.Add(243, 252);
            outputDict.Add(244, 253);
            outputDict.Add(245, 254);
            outputDict.Add(246, 255);
            outputDict.Add(247, 256);
            outputDict.Add(248, 257);
            outputDict.Add(249, 258);
            outputDict.Add(250, 259);
            outputDict.Add(251, 260);
            outputDict.Add(252, 261);
            outputDict.Add(253, 262);
            outputDict.Add(254, 263);
            outputDict.Add(255, 264);
            outputDict.Add(256, 265);
            outputDict.Add(257, 266);
            outputDict.Add(258, 267);
            outputDict.Add(259, 268);
            outputDict.Add(260, 269);
            outputDict.Add(261, 270);
            outputDict.Add(262, 271);
            outputDict.Add(263, 272);
            outputDict.Add(264, 273);
            outputDict.Add(265, 274);
            // Added last with a value below every value before it. With pairs in insertion order,
            // level 21 stops early: key 1 gives distance 17, key 2 gives 1, and key 3 gives 2, so
            // the method returns 2, not this key.
            outputDict.Add(30, 21);
            return outputDict;
        }
    }
}
