using System.Collections.Generic;

namespace DeviceLayerInterface {
    /// <summary>
    /// One diagnostics value of a legacy device, as its .sy diagnostics file describes it: where
    /// it is read (memory bank and field) and how its raw reading is turned into a display value.
    /// </summary>
    public abstract class DiagnosticsLegacyValue {
        public string DisplayName { get; set; }

        public string DisplayUnit { get; set; }

        /// <summary>
        /// Logical memory bank the value is read from.
        /// </summary>
        public string MemoryBank { get; set; }

        /// <summary>
        /// Field name of the value within its memory bank.
        /// </summary>
        public string SwName { get; set; }

        /// <summary>
        /// Operator or "#RM#" formula applied to the raw reading.
        /// </summary>
        public string MathOperator { get; set; }

        /// <summary>
        /// Operand of MathOperator; null when the file gives none.
        /// </summary>
        public int? AlterationFactor { get; set; }
    }

    /// <summary>
    /// A numeric value read in one message.
    /// </summary>
    public class SingleDiagnosticsLegacyValue : DiagnosticsLegacyValue {
        public uint? DriverValue { get; set; }
    }

    /// <summary>
    /// Flags read together in one message.
    /// </summary>
    public class BitCollectionDiagnosticsLegacyValue : DiagnosticsLegacyValue {
        public List<BitSingleDiagnosticsLegacyValue> BitValues { get; set; }
    }

    /// <summary>
    /// One flag of a bit collection; DisplayBit is its 1-based bit position.
    /// </summary>
    public class BitSingleDiagnosticsLegacyValue {
        public string DisplayName { get; set; }

        public int? DisplayBit { get; set; }

        public uint? DriverValue { get; set; }
    }

    /// <summary>
    /// Several values read in one message.
    /// </summary>
    public class ListDiagnosticsLegacyValue : DiagnosticsLegacyValue {
        public List<DiagnosticsLegacyValueListItem> ListItems { get; set; }
    }

    /// <summary>
    /// One entry of a list value; DriverValue stays null until the value is read.
    /// </summary>
    public class DiagnosticsLegacyValueListItem {
        public string DisplayName { get; set; }

        public uint? DriverValue { get; set; }
    }
}
