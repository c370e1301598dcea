/*
 * Estimates the color temperature that a two-channel tunable white LED mix gives across a sweep of
 * duty cycles. It also converts between lumens, rated current and lanralin values through LED
 * efficacy. Cool and warm chromaticities come from one of two sources: the view model, scaled by
 * XYMultiplyFactor, or a static Tc-to-xy reference table that is looked up or linearly
 * interpolated. CalculateDutyCycleTcTable drives the main path. It resolves those chromaticities,
 * then for each row mixes them by duty cycle and efficacy ratio, turns the mix into a Tc with a
 * cubic approximation and stores the result in deciMireks. The reference table is built once in
 * the static constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureTunableWhite {
    public static class TunableWhiteUtility {
        /// <summary>
        /// One row of the duty cycle table. Point is the 1-based row number and DutyCycle is the
        /// cool share in percent passed to CalculateColorTemperatureDeciMirek. DeciMirek is the
        /// expected Tc in tenths of a mirek, or 0 when the mix is undefined.
        /// </summary>
        public struct DutyCycleTc {
            public int Point {
                get;
                set;
            }
            public Byte DutyCycle {
                get;
                set;
            }
            public UInt16 DeciMirek {
                get;
                set;
            }
        }
        /// <summary>
        /// A row of the reference table: a color temperature with its x and y chromaticity
        /// coordinates.
        /// </summary>
        private struct ReferencePoint {
            private int _colorTemperature;
            private double _x;
            private double _y;
            public int Tc {
                get {
                    return _colorTemperature;
                }
                set {
                    _colorTemperature = value;
                }
            }
            public double X {
                get {
                    return _x;
                }
                set {
                    _x = value;
                }
            }
            public double Y {
                get {
                    return _y;
                }
                set {
                    _y = value;
                }
            }
        }
        /// <summary>
        /// Keyed by Tc and assigned once in the static constructor; ApproximateX, ApproximateY and
        /// TcInterpolatedValues read it.
        /// </summary>
        private static readonly Dictionary<int, ReferencePoint> _tcReferenceTable;
        /// <summary>
        /// Returns the table's x for an exact Tc key and otherwise interpolates linearly between
        /// bracketing entries. A Tc below the smallest key or above the largest throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static double ApproximateX(int tc) {
            return TableValueCalculator(tc, point => point.X, (point1, point2) => new Tuple<double, double>(point1.X, point2.X));
        }
        /// <summary>
        /// Same lookup as ApproximateX, reading y instead.
        /// </summary>
        public static double ApproximateY(int tc) {
            return TableValueCalculator(tc, point => point.Y, (point1, point2) => new Tuple<double, double>(point1.Y, point2.Y));
        }
        /// <summary>
        /// Cubic fit of Tc against n, where n is computed from the point's x and y. For example, x
        /// = 0.3320 gives n = 0 and a result of 5520.3. A y of 0.1858 divides by zero and yields
        /// infinity or NaN.
        /// </summary>
        public static double ColorTemperatureApproximation(Double x, Double y) {
            Double n = (x - 0.3320) / (0.1858 - y);

            return 449.0 * Math.Pow(n, 3) + 3525 * Math.Pow(n, 2) + 6823.3 * n + 5520.3;
        }
        public static List<DutyCycleTc> CalculateDutyCycleTcTable(TunableWhiteViewModelData viewModel) {
            Double coolX;
            Double coolY;
            Double warmX;
            Double warmY;
            Int32 index = 0;
            // Capacity and row count both come from CodeTable.qu(29), so the loop fills exactly
            // that many rows.
            List<DutyCycleTc> tcTable = new List<DutyCycleTc>(CodeTable.qu(29));
            // Throws ArgumentException before any row is built when ConfigurationMethod is neither
            // 0 nor 1.
            GetTunableWhiteChromaticities(viewModel, out coolX, out coolY, out warmX, out warmY);
            while(index < CodeTable.qu(29)) {
                DutyCycleTc tcDuty = new DutyCycleTc();
                // Row index 0 always gets 100; each later row subtracts CodeTable.qu(13) times its
                // index.
                tcDuty.DutyCycle = (Byte)(100 - index * CodeTable.qu(13));
                // Efficacies are recomputed per row from the same view model values, so every row
                // uses the same ratio. The duty cycle passed here is the cool share, and 100 minus
                // it is the warm share.
                tcDuty.DeciMirek = CalculateColorTemperatureDeciMirek(tcDuty.DutyCycle, coolX, coolY, warmX, warmY, Efficacy(viewModel.CoolRatedLm.Value, viewModel.CoolRatedCurrent.Value), Efficacy(viewModel.WarmRatedLm.Value, viewModel.WarmRatedCurrent.Value));
                // Point is 1-based, so row index 0 becomes point 1.
                tcDuty.Point = index + 1;
                tcTable.Add(tcDuty);
                index = index + 1;
            }
            return tcTable;
        }
        /// <summary>
        /// Matches the overload above step for step and differs only in the view model type it
        /// reads.
        /// </summary>
        public static List<DutyCycleTc> CalculateDutyCycleTcTable(TunableWhiteWithoutDALI209ViewModelData viewModel) {
            Double coolX;
            Double coolY;
            Double warmX;
            Double warmY;
            Int32 index = 0;
            List<DutyCycleTc> tcTable = new List<DutyCycleTc>(CodeTable.qu(29));
            GetTunableWhiteChromaticities(viewModel, out coolX, out coolY, out warmX, out warmY);
            while(index < CodeTable.qu(29)) {
                DutyCycleTc tcDuty = new DutyCycleTc();
                tcDuty.DutyCycle = (Byte)(100 - index * CodeTable.qu(13));
                tcDuty.DeciMirek = CalculateColorTemperatureDeciMirek(tcDuty.DutyCycle, coolX, coolY, warmX, warmY, Efficacy(viewModel.CoolRatedLm.Value, viewModel.CoolRatedCurrent.Value), Efficacy(viewModel.WarmRatedLm.Value, viewModel.WarmRatedCurrent.Value));
                tcDuty.Point = index + 1;
                tcTable.Add(tcDuty);
                index = index + 1;
            }
            return tcTable;
        }
        /// <summary>
        /// Lanralin times efficacy. For example, 350 with 700 rated lm at 350 rated current gives
        /// 350 * 2 = 700 lm.
        /// </summary>
        public static Double WarmLedLm(UInt16 warmLedLanralin, UInt16 warmRatedLm, UInt16 warmRatedCurrent) {
            return warmLedLanralin * Efficacy(warmRatedLm, warmRatedCurrent);
        }
        public static Double CoolLedLm(UInt16 coolLedLanralin, UInt16 coolRatedLm, UInt16 coolRatedCurrent) {
            return coolLedLanralin * Efficacy(coolRatedLm, coolRatedCurrent);
        }
        /// <summary>
        /// Inverse of WarmLedLm: lumens divided by efficacy, done in floating point because
        /// Efficacy returns Double.
        /// </summary>
        public static Double WarmLedLanralin(UInt16 warmLedLm, UInt16 warmRatedLm, UInt16 warmRatedCurrent) {
            return warmLedLm / Efficacy(warmRatedLm, warmRatedCurrent);
        }
        /// <summary>
        /// Scales the driver minimum by the warm-to-cool efficacy ratio but never returns less than
        /// the driver minimum. With driverLanralinMin 100, eff1 2 and eff2 1, the result is max(50,
        /// 100) = 100. The UInt16 cast drops any fraction.
        /// </summary>
        public static UInt16 CoolLanralinMin(UInt16 driverLanralinMin, Double eff1, Double eff2) {
            return (UInt16)Math.Max(driverLanralinMin * (eff2 / eff1), driverLanralinMin);
        }
        /// <summary>
        /// Scales the driver maximum by the same ratio but caps it at that maximum. With 1000, eff1
        /// 1 and eff2 2, the result is min(2000, 1000) = 1000.
        /// </summary>
        public static UInt16 CoolLanralinMax(UInt16 driverLanralinMax, Double eff1, Double eff2) {
            return (UInt16)Math.Min(driverLanralinMax * (eff2 / eff1), driverLanralinMax);
        }
        /// <summary>
        /// Uses the inverse ratio eff1/eff2 of the cool methods. With driverLanralinMin 100, eff1 2
        /// and eff2 1, this gives max(200, 100) = 200.
        /// </summary>
        public static UInt16 WarmLanralinMin(UInt16 driverLanralinMin, Double eff1, Double eff2) {
            return (UInt16)Math.Max(driverLanralinMin * (eff1 / eff2), driverLanralinMin);
        }
        /// <summary>
        /// Warm counterpart of CoolLanralinMax with the inverse ratio, never above the driver
        /// maximum.
        /// </summary>
        public static UInt16 WarmLanralinMax(UInt16 driverLanralinMax, Double eff1, Double eff2) {
            return (UInt16)Math.Min(driverLanralinMax * (eff1 / eff2), driverLanralinMax);
        }
        /// <summary>
        /// Lumens per unit of rated current. The cast forces floating-point division, so a rated
        /// current of 0 yields infinity or NaN instead of throwing.
        /// </summary>
        public static Double Efficacy(Int32 ratedLumen, Int32 ratedCurrent) {
            return (Double)ratedLumen / ratedCurrent;
        }
        private static Double TableValueCalculator(Int32 tc, Func<ReferencePoint, Double> onPointAccess, Func<ReferencePoint, ReferencePoint, Tuple<Double, Double>> calculateAccess) {
            // Exact keys skip interpolation; TcInterpolatedValues uses strict bounds, so it never
            // handles a Tc that is itself a key.
            if(_tcReferenceTable.ContainsKey(tc))
                return onPointAccess(_tcReferenceTable[tc]);
            else {
                Tuple<ReferencePoint, ReferencePoint> twp = TcInterpolatedValues(tc);
                Double x1;
                Double y1;
                Double x2;
                Double y2;
                // x1 and y1 hold the chosen coordinate at the lower and upper entries, while x2
                // and y2 hold their Tc values.
                x1 = calculateAccess(twp.Item1, twp.Item2).Item1;
                y1 = calculateAccess(twp.Item1, twp.Item2).Item2;
                x2 = twp.Item1.Tc;
                y2 = twp.Item2.Tc;
                // Linear interpolation. For tc 2600 between 2500 (x 0.5026) and 2700 (x 0.4933):
                // (0.4933 - 0.5026) / 200 * 100 + 0.5026 = 0.49795.
                return ((y1 - x1) / (y2 - x2) * (tc - x2)) + x1;
            }
        }
        /// <summary>
        /// Used to estimate the Tc output at a given duty cycle based on calibrated chromaticity coordinates and LED efficacies
        /// </summary>
        /// <param name="d1">Requested duty cycle</param>
        /// <param name="x1">x chromaticity coordinate of cool LEDs</param>
        /// <param name="y1">y chromaticity coordinate of cool LEDs</param>
        /// <param name="x2">x chromaticity coordinate of warm LEDs</param>
        /// <param name="y2">y chromaticity coordinate of warm LEDs</param>
        /// <param name="eff1">Luminous efficacy of cool LEDs</param>
        /// <param name="eff2">Luminous efficacy of warm LEDs</param>
        /// <returns>Expected Tc in deciMireks</returns>
        private static UInt16 CalculateColorTemperatureDeciMirek(Double d1, Double x1, Double y1, Double x2, Double y2, Double eff1, Double eff2) {
            // d2 is the warm share, so the two shares always sum to 100.
            Double d2 = 100 - d1;

            // Mixes the two chromaticities, weighted by each share and by the warm-to-cool
            // efficacy ratio. At d1 = 100 the warm terms vanish, so x reduces to x1 and y to y1.
            Double x = (x1 * y2 * d1 + x2 * y1 * d2 * (eff2 / eff1)) / (y2 * d1 + y1 * d2 * (eff2 / eff1));
            Double y = (y1 * y2 * (d1 + d2 * (eff2 / eff1))) / (y2 * d1 + y1 * d2 * (eff2 / eff1));
            // A 0/0 in either quotient gives NaN, which is reported as 0 rather than converted.
            if((Double.IsNaN(x))  || (Double.IsNaN(y))) {
                return 0;
            }

            Double colorTemperature = ColorTemperatureApproximation(x, y);
            // Mireks are 1,000,000 divided by Tc, and deciMireks are ten times that. Tc 5000 gives
            // 200 mireks and 2000 deciMireks.
            Double mireks = 1000000 / colorTemperature;
            mireks = mireks * 10;

            return (UInt16)Math.Round(mireks);
        }
        /// <summary>
        /// Each while loop returns on its first pass, so it acts as an if. Every branch assigns all
        /// four out values before returning, as C# requires.
        /// </summary>
        private static void GetTunableWhiteChromaticities(TunableWhiteViewModelData viewModel, out Double coolX, out Double coolY, out Double warmX, out Double warmY) {
            while(viewModel.ConfigurationMethod.Value == 0) {
                // The Double cast makes each division floating-point, so dividing by
                // XYMultiplyFactor keeps the fractional part.
                coolX = (Double)viewModel.CoolX.Value / viewModel.XYMultiplyFactor;
                warmX = (Double)viewModel.WarmX.Value / viewModel.XYMultiplyFactor;
                coolY = (Double)viewModel.CoolY.Value / viewModel.XYMultiplyFactor;
                warmY = (Double)viewModel.WarmY.Value / viewModel.XYMultiplyFactor;
                return;
            }
            while(viewModel.ConfigurationMethod.Value == 1) {
                // Method 1 takes chromaticities from the reference table at the physical coolest
                // and warmest Tc. A Tc outside the table's key range throws
                // ArgumentOutOfRangeException.
                coolX = ApproximateX(viewModel.TcPhysicalCoolest.Value);
                warmX = ApproximateX(viewModel.TcPhysicalWarmest.Value);
                coolY = ApproximateY(viewModel.TcPhysicalCoolest.Value);
                warmY = ApproximateY(viewModel.TcPhysicalWarmest.Value);
                return;
            }
            // Reached only when ConfigurationMethod is neither 0 nor 1.
            throw new ArgumentException(Strings.InvalidRadioButtonConfigurationError);
        }
        /// <summary>
        /// Same branches as the overload above, for the view model without DALI209.
        /// </summary>
        private static void GetTunableWhiteChromaticities(TunableWhiteWithoutDALI209ViewModelData viewModel, out Double coolX, out Double coolY, out Double warmX, out Double warmY) {
            while(viewModel.ConfigurationMethod.Value == 0) {
                coolX = (Double)viewModel.CoolX.Value / viewModel.XYMultiplyFactor;
                warmX = (Double)viewModel.WarmX.Value / viewModel.XYMultiplyFactor;
                coolY = (Double)viewModel.CoolY.Value / viewModel.XYMultiplyFactor;
                warmY = (Double)viewModel.WarmY.Value / viewModel.XYMultiplyFactor;
                return;
            }
            while(viewModel.ConfigurationMethod.Value == 1) {
                coolX = ApproximateX(viewModel.TcPhysicalCoolest.Value);
                warmX = ApproximateX(viewModel.TcPhysicalWarmest.Value);
                coolY = ApproximateY(viewModel.TcPhysicalCoolest.Value);
                warmY = ApproximateY(viewModel.TcPhysicalWarmest.Value);
                return;
            }
            throw new ArgumentException(Strings.InvalidRadioButtonConfigurationError);
        }
        private static Tuple<ReferencePoint, ReferencePoint> TcInterpolatedValues(int tc) {
            ReferencePoint lower;
            ReferencePoint upper;
            // Range checks against the smallest and largest keys come first, so the message can
            // state both limits.
            if(tc < _tcReferenceTable.Keys.Min()) {
                throw new ArgumentOutOfRangeException("tc", tc, string.Format(Strings.LocalizedText11, _tcReferenceTable.Keys.Min(), _tcReferenceTable.Keys.Max()));
            }
            if(tc > _tcReferenceTable.Keys.Max()) {
                throw new ArgumentOutOfRangeException("tc", tc, string.Format(Strings.LocalizedText11, _tcReferenceTable.Keys.Min(), _tcReferenceTable.Keys.Max()));
            }
            List<ReferencePoint> referenceList = _tcReferenceTable.Values.ToList();
            // Pairs each entry with the next one in the dictionary's enumeration order and takes
            // the first pair whose Tc values strictly enclose tc. If no pair encloses tc, First
            // throws InvalidOperationException.
            Bounds<int, int> bracket = referenceList.GetRange(0, referenceList.Count - 1)
                .Select((point, i) => new Bounds<int, int>(point.Tc, referenceList[i + 1].Tc))
                .Where(pair => pair.Min < tc && tc < pair.Max)
                .First();
            // Bracket bounds are Tc values taken from table entries, and each equals its key, so
            // these lookups find their entries.
            lower = _tcReferenceTable[bracket.Min];
            upper = _tcReferenceTable[bracket.Max];
            return new Tuple<ReferencePoint, ReferencePoint>(lower, upper);
        }
        /// <summary>
        /// Fills a local table and assigns the readonly field once every entry is in place. Each
        /// key equals its entry's Tc, which TcInterpolatedValues relies on when it looks up a
        /// bracket's Tc values as keys.
        /// </summary>
        static TunableWhiteUtility() {
            Dictionary<int, ReferencePoint> tcReferenceTable = new Dictionary<Int32,ReferencePoint>();
            tcReferenceTable.Add(1000, new ReferencePoint { Tc = 1000, X = 0.6583, Y = 0.3399 });
            tcReferenceTable.Add(1300, new ReferencePoint { Tc = 1300, X = 0.6126, Y = 0.3864 });
            tcReferenceTable.Add(1400, new ReferencePoint { Tc = 1400, X = 0.5940, Y = 0.4051 });
            tcReferenceTable.Add(1100, new ReferencePoint { Tc = 1100, X = 0.6418, Y = 0.3581 });
            tcReferenceTable.Add(1500, new ReferencePoint { Tc = 1500, X = 0.5815, Y = 0.4175 });
            tcReferenceTable.Add(1600, new ReferencePoint { Tc = 1600, X = 0.5704, Y = 0.4291 });
            tcReferenceTable.Add(1700, new ReferencePoint { Tc = 1700, X = 0.5601, Y = 0.4396 });
            tcReferenceTable.Add(1800, new ReferencePoint { Tc = 1800, X = 0.5506, Y = 0.4492 });
            tcReferenceTable.Add(1900, new ReferencePoint { Tc = 1900, X = 0.5419, Y = 0.4579 });
            tcReferenceTable.Add(2000, new ReferencePoint { Tc = 2000, X = 0.5339, Y = 0.4659 });
            tcReferenceTable.Add(2100, new ReferencePoint { Tc = 2100, X = 0.5266, Y = 0.4730 });
            tcReferenceTable.Add(2200, new ReferencePoint { Tc = 2200, X = 0.5198, Y = 0.4795 });
            tcReferenceTable.Add(2300, new ReferencePoint { Tc = 2300, X = 0.5136, Y = 0.4854 });
            tcReferenceTable.Add(2400, new ReferencePoint { Tc = 2400, X = 0.5079, Y = 0.4907 });
            tcReferenceTable.Add(2500, new ReferencePoint { Tc = 2500, X = 0.5026, Y = 0.4955 });
            tcReferenceTable.Add(2700, new ReferencePoint { Tc = 2700, X = 0.4933, Y = 0.5040 });
            tcReferenceTable.Add(2800, new ReferencePoint { Tc = 2800, X = 0.4892, Y = 0.5077 });
            tcReferenceTable.Add(3000, new ReferencePoint { Tc = 3000, X = 0.4822, Y = 0.5138 });
            tcReferenceTable.Add(3100, new ReferencePoint { Tc = 3100, X = 0.4793, Y = 0.5163 });
            tcReferenceTable.Add(3200, new ReferencePoint { Tc = 3200, X = 0.4763, Y = 0.5186 });
            tcReferenceTable.Add(3400, new ReferencePoint { Tc = 3400, X = 0.4724, Y = 0.5220 });
            tcReferenceTable.Add(3600, new ReferencePoint { Tc = 3600, X = 0.4693, Y = 0.5246 });
            tcReferenceTable.Add(3800, new ReferencePoint { Tc = 3800, X = 0.4668, Y = 0.5265 });
            tcReferenceTable.Add(10000, new ReferencePoint { Tc = 10000, X = 0.4540, Y = 0.5206 });
            _tcReferenceTable = tcReferenceTable;
        }
    }
}
