/*
 * Holds the memory bank numbers, addresses, lengths, flag bytes and masks that
 * LanralinFeatureDevice uses to read, write and decode the feature's settings.
 */
namespace FeatureLanralin
{
    class Definitions
    {

        /// <summary>
        /// All but FEATURE_OFF and LEN_1BYTE come from ConstantTable at class initialization, so
        /// they are static readonly and cannot be used where a compile-time constant is required.
        /// </summary>
        public static readonly ushort BankA = (ushort)ConstantTable.nm(6);
        public static readonly ushort BankB = (ushort)ConstantTable.nm(7);

        public static readonly byte ADD_LANRALIN_GAIN = (byte)ConstantTable.nm(9);

        public static readonly byte ADD_PWM_SETTINGS = (byte)ConstantTable.nm(5);
        public static readonly byte LEN_PWM_SETTINGS = (byte)ConstantTable.nm(5);
        /// <summary>
        /// Index of the PWM width's high byte within the settings block, which also holds the
        /// status bit; LEN_2BYTES serves as the index of the low byte.
        /// </summary>
        public static readonly int PWM_WIDTH_HIGH_INDEX = ConstantTable.nm(10);

        public static readonly int PWM_MAX_PERIOD = ConstantTable.nm(4);
        
        public static readonly byte ADD_FEATURE_DISABLE = (byte)ConstantTable.nm(8);
                
        public const byte FEATURE_OFF = 0;
        public static readonly byte FEATURE_ON = (byte)ConstantTable.nm(3);

        public const byte LEN_1BYTE = 1;
        public static readonly byte LEN_2BYTES = (byte)ConstantTable.nm(3);

        public static readonly byte PWM_STATUS_OFF = (byte)ConstantTable.nm(11);
        public static readonly byte PWM_STATUS_ON = (byte)ConstantTable.nm(12);

        public static readonly int INIITAL_VALUE_LANRALIN = ConstantTable.nm(2);
    }
}
