/*
 * Turns string-keyed feature descriptions into typed values on a DeviceProperties object. The
 * outer dictionary is keyed by feature id and each inner dictionary by parameter name. The
 * nested-dictionary ReadAllFeatures calls a fixed list of private mappers. Each mapper checks that
 * its feature id is present, then checks each parameter key on its own, parses the string and
 * assigns the result, so absent features and keys mostly leave the existing property values alone.
 * Parse failures are not caught and propagate to the caller, leaving any values already written in
 * place. The flat-dictionary overload reads a few general device parameters the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using static Utility.FeatureSet;

/// <summary>
/// Has no instance state: every member is static, and the only static field is the read-only
/// battery table. Nothing is kept between calls, and every result is written into the
/// DeviceProperties argument.
/// </summary>
internal static class DevicePropertyReader
{
    #region Const

    /// <summary>
    /// Briretec parameter keys. The strings "Min" and "Max" are reused by several other features.
    /// They never clash because each mapper looks its keys up only in the inner dictionary of its
    /// own feature id.
    /// </summary>
    private const string BRIRETEC_MIN = "Min";
    private const string BRIRETEC_MAX = "Max";

    /// <summary>
    /// Lanralin keys. Min, Max and DefaultValue are parsed as integers. EnablingMode and
    /// DefaultMode are parsed as enum member names, so their text must match a member of
    /// LanralinEnablingMode or LanralinDefaultMode exactly, including case.
    /// </summary>
    private const string LANRALIN_MIN = "Min";
    private const string LANRALIN_MAX = "Max";
    private const string LANRALIN_DEFAULT_VALUE = "DefaultValue";
    private const string LANRALIN_ENABLING_MODE = "EnablingMode";
    private const string LANRALIN_DEFAULT_MODE = "DefaultMode";

    /// <summary>
    /// Both keys are read by MapClo, MapCloMultiChannel and MapCloDualChannel, each from its own
    /// feature dictionary. A clip interval of zero makes any of those three mappers throw.
    /// </summary>
    private const string CLO_CLIP_INTERVAL = "BurningHoursClipInterval";
    private const string CLO_MAX_POWER_LEVEL = "MaxPowerLevel";

    /// <summary>
    /// These strings are identical to the AOCMC, AOCDC and UART channel-count keys. The separate
    /// constants let one feature's key change without touching the others.
    /// </summary>
    private const string CLOMC_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
    private const string CLOMC_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";

    /// <summary>
    /// Read by MapDynadimFeature (for both the Dynadim and DynadimLed ids) and by
    /// MapDynadimDualChannel. ShowTimeBased, ShowTwBased and ShowExtendedFadeTime are parsed as
    /// enum names. The Show flags and ClipToMinDimLevel are parsed as booleans.
    /// </summary>
    private const string DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL = "ClipToMinDimLevel";
    private const string DYNADIMMER_SHOW_TIME_BASED = "ShowTimeBased";
    private const string DYNADIMMER_SHOW_TW = "ShowTwBased";
    private const string DYNADIMMER_SHOW_OVERRIDE = "ShowOverride";
    private const string DYNADIMMER_SHOW_FADETIME = "ShowFadeTime";
    private const string DYNADIMMER_EXTENDED_FADETIME = "ShowExtendedFadeTime";
    private const string DYNADIMMER_MAX_NUMBER_OF_SCENES = "MaxNumberOfScenes";

    /// <summary>
    /// Keys for the MinDimLevelOneToTenVolt feature. Min and Max are integers. The Selectable, Has
    /// and curve flags must be "true" or "false" text, because they go through bool.Parse.
    /// </summary>
    private const string MIN_DIM_LEVEL_1_TO_10_V_MIN = "Min";
    private const string MIN_DIM_LEVEL_1_TO_10_V_MAX = "Max";
    private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_ENABLED = "HasEnabled";
    private const string MIN_DIM_LEVEL_1_TO_10_V_CURVE_SELECTION = "HasCurveSelection";
    private const string MIN_DIM_LEVEL_1_TO_10_V_CURVED_SELECTABLE = "OneToTenVoltCurvedSelectable";
    private const string MIN_DIM_LEVEL_1_TO_8_V_LINEAR_SELECTABLE = "OneToEightVoltLinearSelectable";
    private const string MIN_DIM_LEVEL_1_TO_8_V_LOG_SELECTABLE = "OneToEightVoltLogSelectable";
    private const string MIN_DIM_LEVEL_1_TO_9_V_LINEAR_SELECTABLE = "OneToNineVoltLinearSelectable";
    private const string MIN_DIM_LEVEL_1_TO_9_V_REVERSED_LINEAR_SELECTABLE = "OneToNineVoltReversedLinearSelectable";
    private const string MIN_DIM_LEVEL_0_TO_5_V_REVERSED_LINEAR_SELECTABLE = "ZeroToFiveVoltReversedLinearSelectable";
    private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_DIM_TO_OFF = "HasDimToOff";
    /// <summary>
    /// HasDimOffEnabled is read as a number and turned into a boolean, unlike its neighbours. So
    /// "0" and "1" are valid for it, and "true" is not.
    /// </summary>
    private const string MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFENABLED = "HasDimOffEnabled";
    private const string MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFTHRESHOLD = "HasDimOffThreshold";
    private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_FASTFADE = "HasFastFade";
    private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_FADEONFADEOFF = "HasFadeOnFadeOff";
    /// <summary>
    /// Both of these are parsed as "true"/"false" text, then stored as 0 or 1. A numeric string
    /// such as "1" throws here.
    /// </summary>
    private const string MIN_DIM_LEVEL_1_TO_10_V_MinDimCurrentLevel = "MinDimCurrentLevel";
    private const string MIN_DIM_LEVEL_1_TO_10_V_HasMinDimCurrentLevel = "HasMinDimCurrent";

    /// <summary>
    /// MinimumMinDimCurrent, MaximumMinDimCurrent and DefaultMinDimCurrentValue are numeric and are
    /// read by MapMinDimLevelOneToTenVolt.
    /// </summary>
    private const string MIN_DIM_CURRENT_1_TO_10_V_MinDimCurrentLevelValue = "MinimumMinDimCurrent";
    private const string MIN_DIM_CURRENT_1_TO_10_V_MaxDimCurrentLevelValue = "MaximumMinDimCurrent";
    private const string MIN_DIM_CURRENT_1_TO_10_V_DefaultDimCurrentLevelValue = "DefaultMinDimCurrentValue";
    private const string MIN_DIM_CURRENT_1_TO_10_V_EnableDimCurrentLevelValue = "EnableDimCurrentLevelValue";

    /// <summary>
    /// HasLedLightEngines and FenraraEnabled are read from both the indoor and the outdoor Fenrara
    /// feature. The other keys here are read only from the indoor feature.
    /// </summary>
    private const string FENRARA_HAS_LED_LIGHT_ENGINES = "HasLedLightEngines";
    private const string FENRARA_INDOOR_SHUTDOWN_CONFIGURABLE = "ShutdownTemperatureFenraraConfigurable";
    private const string FENRARA_INDOOR_DIM_START_STOP_DELTA = "DimStartStopDelta";
    /// <summary>
    /// The value is a semicolon-separated list. It is matched entry by entry against the exact
    /// strings "Ntc1" to "Ntc5", without trimming.
    /// </summary>
    private const string FENRARA_AVAILABLE_NTCS = "AvailableNtcs";
    private const string FENRARA_ENABLED = "FenraraEnabled";
    private const string FENRARA_LIGHTENGINE_ENABLED = "LightEnginesEnabled";

    /// <summary>
    /// Indoor Fenrara values, all parsed as integers. A Startdim or Stopdim key also sets
    /// Startstopdimhasvalue, which the indoor mapper already sets as soon as the feature is
    /// present.
    /// </summary>
    private const string FENRARA_NTCSELECTEDINDEX = "NtcSelectedIndex";
    private const string FENRARA_BETA = "Beta";
    private const string FENRARA_RESISTANCE = "Resistance";
    private const string FENRARA_STARTDIM = "Startdim";
    private const string FENRARA_STOPDIM = "Stopdim";
    private const string FENRARA_SHUTDOWN = "Shutdown";
    private const string FENRARA_DIMLEVEL = "Dimlevel";

    /// <summary>
    /// StartUpFadeTime keys. Min and Max are integers, and AstUnit is parsed as ushort, so it must
    /// lie in 0 to 65535.
    /// </summary>
    private const string AST_MIN = "Min";
    private const string AST_MAX = "Max";
    private const string AST_UNIT = "AstUnit";

    /// <summary>
    /// LineSwitch keys. Note1HighVoltageMaxValue is an integer and the rest are booleans parsed
    /// with bool.Parse.
    /// </summary>
    private const string LINESWITCH_HAS_ENABLED = "HasEnabled";
    private const string LINESWITCH_SHOW_NOTE_2 = "ShowNote2";
    private const string LINESWITCH_NOTE_1_HIGH_VOLTAGE_MAX_VALUE = "Note1HighVoltageMaxValue";
    private const string LINESWITCH_SHOW_FADE_OPTIONS = "ShowFadeOptions";
    private const string LINESWITCH_HAS_LEVEL_TWO = "HasLevelTwo";

    /// <summary>
    /// Emergency keys. LevelUnit is parsed as an EmergencyLevelUnit member name or number, and Min
    /// and Max as integers.
    /// </summary>
    private const string EMERGENCY_ALLOW_DIMMING_AVAILABLE = "AllowDimmingAvailable";
    private const string EMERGENCY_MIN = "Min";
    private const string EMERGENCY_MAX = "Max";
    private const string EMERGENCY_LEVEL_UNIT = "LevelUnit";

    /// <summary>
    /// These four keys belong to the flat device-parameter dictionary read by the second
    /// ReadAllFeatures overload. MinDimLevel is also read from the Dali102 feature dictionary, and
    /// both write MinimumDimLevel.
    /// </summary>
    private const string STORE_SUBMB_TO_NVRAM = "StoreSubmbToNvram";
    private const string MIN_DIM_LEVEL = "MinDimLevel";
    private const string DALI_MAJOR_VERSION = "DaliMajorVersion";
    private const string DALI_MINOR_VERSION = "DaliMinorVersion";

    /// <summary>
    /// DiagnosticsLed keys, all parsed as integers. NtcR and NtcBeta feed NtcResistance and
    /// NtcBeta, which are different properties from the Fenrara indoor Resistance and Beta.
    /// </summary>
    private const string DIAGNOSTICSLED_NTCR = "NtcR";
    private const string DIAGNOSTICSLED_BETA = "NtcBeta";
    private const string DIAGNOSTICSLED_BINSET = "DiagnosticsBinSetNumber";
    private const string DIAGNOSTICSLED_MAXIMUM_NOMINAL_CURRENT = "MaximumNominalCurrent";
    private const string DIAGNOSTICSLED_MAXIMUM_LED_VOLTAGE = "MaximumLedVoltage";
    private const string DIAGNOSTICSLED_MAINS_STARTING_VOLTAGE = "MainsStartingVoltage";
    private const string DIAGNOSTICSLED_MAINS_NOMINAL_LOW_VOLTAGE = "MainsNominalLowVoltage";
    private const string DIAGNOSTICSLED_MAINS_NOMINAL_HIGH_VOLTAGE = "MainsNominalHighVoltage";
    private const string DIAGNOSTICSLED_MAINS_PERFORMANCE_LOW_VOLTAGE = "MainsPerformanceLowVoltage";
    private const string DIAGNOSTICSLED_MAINS_PERFORMANCE_HIGH_VOLTAGE = "MainsPerformanceHighVoltage";

    /// <summary>
    /// A semicolon-separated list whose entries are trimmed before being stored, so "A; B" yields
    /// "A" and "B".
    /// </summary>
    private const string AVAILABLE_INTERFACES = "AvailableInterfaces";

    /// <summary>
    /// Parsed with Convert.ToBoolean, so the text must be "true" or "false" in any case.
    /// </summary>
    private const string ENERGY_METER_AUTO_RESET_ENERGY_CONSUMED_ENABLED = "AutoResetEnergyConsumedEnabled";

    /// <summary>
    /// StepDimming keys. The Bi and TriLine1/TriLine2 min and max levels are separate integers with
    /// no comparison between them. HasEnabled is the same text as the LineSwitch and MinDimLevel
    /// keys, but it is looked up only in the StepDimming dictionary.
    /// </summary>
    private const string STEPDIMMING_BI_DIM_LEVEL_MIN = "BiMin";
    private const string STEPDIMMING_BI_DIM_LEVEL_MAX = "BiMax";
    private const string STEPDIMMING_TRILINE1_DIM_LEVEL_MIN = "TriLine1Min";
    private const string STEPDIMMING_TRILINE1_DIM_LEVEL_MAX = "TriLine1Max";
    private const string STEPDIMMING_TRILINE2_DIM_LEVEL_MIN = "TriLine2Min";
    private const string STEPDIMMING_TRILINE2_DIM_LEVEL_MAX = "TriLine2Max";
    private const string STEPDIMMING_HAS_ENABLED = "HasEnabled";

    /// <summary>
    /// NtcOnLedSet keys. The two resistor bounds are integers and the two warning flags are
    /// booleans.
    /// </summary>
    private const string NTC_ON_LED_SET_MIN_RESISTOR = "MinResistor";
    private const string NTC_ON_LED_SET_MAX_RESISTOR = "MaxResistor";
    private const string NTC_ON_LED_SET_SHOW_LEDSET_WARNING_ON_LANRALIN_TAB = "ShowLedSetWarningOnLanralinTab";
    private const string NTC_ON_LED_SET_SHOW_LANRALIN_WARNING_ON_LEDSET_TAB = "ShowLanralinWarningOnLedSetTab";

    /// <summary>
    /// Driver temperature protection keys. The Hide and DTLEnabled flags are booleans and the Max
    /// and DTL values are integers. When DTLEnabled is absent, DtlEnable takes the HideEnable value
    /// instead.
    /// </summary>
    private const string DTP_HIDE_ENABLED = "HideEnabled";
    private const string DTP_HIDE_SHUTDOWN = "HideShutdown";
    private const string DTP_HIDE_STOP_DIM = "HideStopDim";
    private const string DTP_MAX_START_DIM = "MaxStartDim";
    private const string DTP_MAX_STOP_DIM = "MaxStopDim";
    private const string DTP_MAX_SHUTDOWN = "MaxShutdown";
    private const string DTP_STARTDIM = "DTLStartdim";
    private const string DTP_STOPDIM = "DTLStopdim";
    private const string DTP_SHUTDOWN = "DTLShutdown";
    private const string DTP_DIMLEVEL = "DTLDimLevel";
    private const string DTP_ENABLED = "DTLEnabled";

    /// <summary>
    /// SrBridgeLoadSpecification keys. EnabledFeatures is read as a single boolean, not as a list.
    /// </summary>
    private const string SRB_MAX_POWER_LIMIT = "MaxPowerLimit";
    private const string SRB_ENABLED_FEATURES = "EnabledFeatures";
    private const string SRB_HAS_ENABLED = "Enabled";
    private const string MIN_LAMP_DETECTION_DIM_LEVEL_ENABLED = "MinimumLampDetectionDimLevelEnabled";

    /// <summary>
    /// LanralinMultiChannel keys covering up to six channels plus sums, counts, a hide setting and
    /// two channel defaults. EnableHide is parsed as an integer, not a boolean.
    /// </summary>
    private const string AOCMC_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
    private const string AOCMC_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";
    private const string AOCMC_MIN_SUM_CHANNELS = "MultiChannelLanralinMinCurrentSum";
    private const string AOCMC_MAX_SUM_CHANNELS = "MultiChannelLanralinMaxCurrentSum";
    private const string AOCMC_MIN_CHANNEL1 = "MultiChannelLanralinMinCurrentChannel1";
    private const string AOCMC_MAX_CHANNEL1 = "MultiChannelLanralinMaxCurrentChannel1";
    private const string AOCMC_MIN_CHANNEL2 = "MultiChannelLanralinMinCurrentChannel2";
    private const string AOCMC_MAX_CHANNEL2 = "MultiChannelLanralinMaxCurrentChannel2";
    private const string AOCMC_MIN_CHANNEL3 = "MultiChannelLanralinMinCurrentChannel3";
    private const string AOCMC_MAX_CHANNEL3 = "MultiChannelLanralinMaxCurrentChannel3";
    private const string AOCMC_MIN_CHANNEL4 = "MultiChannelLanralinMinCurrentChannel4";
    private const string AOCMC_MAX_CHANNEL4 = "MultiChannelLanralinMaxCurrentChannel4";
    private const string AOCMC_MIN_CHANNEL5 = "MultiChannelLanralinMinCurrentChannel5";
    private const string AOCMC_MAX_CHANNEL5 = "MultiChannelLanralinMaxCurrentChannel5";
    private const string AOCMC_MIN_CHANNEL6 = "MultiChannelLanralinMinCurrentChannel6";
    private const string AOCMC_MAX_CHANNEL6 = "MultiChannelLanralinMaxCurrentChannel6";
    private const string AOCMC_ENABLE_HIDE = "MultiChannelLanralinEnableHide";
    private const string AOCMC_DEFAULT_CHANNEL1 = "MultiChannelLanralinDefaultCurrentChannel1";
    private const string AOCMC_DEFAULT_CHANNEL2 = "MultiChannelLanralinDefaultCurrentChannel2";

    /// <summary>
    /// LanralinDualChannel keys. They have the same text as the multi-channel keys and fill the
    /// same properties, but only for counts, sums, channels 1 and 2, hide and defaults.
    /// </summary>
    private const string AOCDC_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
    private const string AOCDC_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";
    private const string AOCDC_MIN_SUM_CHANNELS = "MultiChannelLanralinMinCurrentSum";
    private const string AOCDC_MAX_SUM_CHANNELS = "MultiChannelLanralinMaxCurrentSum";
    private const string AOCDC_MIN_CHANNEL1 = "MultiChannelLanralinMinCurrentChannel1";
    private const string AOCDC_MAX_CHANNEL1 = "MultiChannelLanralinMaxCurrentChannel1";
    private const string AOCDC_MIN_CHANNEL2 = "MultiChannelLanralinMinCurrentChannel2";
    private const string AOCDC_MAX_CHANNEL2 = "MultiChannelLanralinMaxCurrentChannel2";
    private const string AOCDC_ENABLE_HIDE = "MultiChannelLanralinEnableHide";
    private const string AOCDC_DEFAULT_CHANNEL1 = "MultiChannelLanralinDefaultCurrentChannel1";
    private const string AOCDC_DEFAULT_CHANNEL2 = "MultiChannelLanralinDefaultCurrentChannel2";

    /// <summary>
    /// PWM curve keys, read only from the Lanralin feature's dictionary. Up to four
    /// current/pulse-width pairs are read, whatever NumberOfPoints says.
    /// </summary>
    private const string AOCPWM_NUMBER_OF_POINTS = "LanralinPwmNumberOfPoints";
    private const string AOCPWM_CURRENT_POINT1 = "LanralinPwmCurrentPoint1";
    private const string AOCPWM_PULSE_WIDTH_POINT1 = "LanralinPwmPulseWidthPoint1";
    private const string AOCPWM_CURRENT_POINT2 = "LanralinPwmCurrentPoint2";
    private const string AOCPWM_PULSE_WIDTH_POINT2 = "LanralinPwmPulseWidthPoint2";
    private const string AOCPWM_CURRENT_POINT3 = "LanralinPwmCurrentPoint3";
    private const string AOCPWM_PULSE_WIDTH_POINT3 = "LanralinPwmPulseWidthPoint3";
    private const string AOCPWM_CURRENT_POINT4 = "LanralinPwmCurrentPoint4";
    private const string AOCPWM_PULSE_WIDTH_POINT4 = "LanralinPwmPulseWidthPoint4";

    /// <summary>
    /// BatteryType must be a string that is a key of _batteryTypes. BatteryTypeConfigurable is a
    /// boolean.
    /// </summary>
    private const string TRUSTSIGHT_EMERGENCY_BATTERY_TYPE = "BatteryType";
    private const string TRUSTSIGHT_EMERGENCY_BATTERY_TYPE_CONFIGURABLE = "BatteryTypeConfigurable";

    /// <summary>
    /// LPT mask, DMX personality count and SR power-supply flags. The mask is parsed as a 32-bit
    /// integer and stored as its bytes. The DMX count must fit a byte. Every SrPsu value is parsed
    /// with bool.Parse.
    /// </summary>
    private const string LPT_TEST_ID_MASK = "LuminaireProductionTestTestIdMask";
    private const string NR_OF_DMX_PERSONALITIES = "NrOfDmxPersonalities";
    private const string HAS_SR_PSU_CURRENT_SELECT = "HasSrPsuCurrentSelect";
    private const string HAS_SR_PSU_AUTO_DISABLE = "HasSrPsuAutoDisable";
    private const string HAS_SR_PSU_HEART_BEAT = "HasSrPsuHeartBeat";
    private const string HAS_SR_PSU_LAST_GASP = "HasSrPsuLastGasp";
    private const string SR_PSU_ENABLED = "SrPsuEnabled";
    private const string SR_PSU_CURRENT_SELECT = "SrPsuCurrentSelect";
    private const string SR_PSU_AUTO_DISABLE = "SrPsuAutoDisable";
    private const string SR_PSU_HEARTBEAT_ENABLE = "SrPsuHBEnable";
    private const string SR_PSU_LAST_GASP_ENABLE = "SrPsuLastGaspEnable";

    #region TunableWhite
    /// <summary>
    /// TunableWhite keys. CCT limits, x/y coordinates, lanralin values, power-on and failure
    /// temperatures are parsed as ushort. Light-output values are parsed as byte, and the physical
    /// extremes, rated lumen/current and FlexTune values as int.
    /// </summary>
    private const string TW_CCT_MINIMUM_LANRALIN = "CctMinimumLanralin";
    private const string TW_CCT_MAXIMUM_LANRALIN = "CctMaximumLanralin";
    private const string TW_CCT_LIGHT_OUTPUT_CONTROL_OPTIONS = "CctLightOutputControlOptions";
    private const string TW_COOL_X = "CoolX";
    private const string TW_COOL_Y = "CoolY";
    private const string TW_TC_PHYSICAL_COOLEST = "TcPhysicalCoolest";
    private const string TW_COOL_RATED_LM = "CoolRatedLm";
    private const string TW_COOL_RATED_CURRENT = "CoolRatedCurrent";
    private const string TW_WARM_X = "WarmX";
    private const string TW_WARM_Y = "WarmY";
    private const string TW_TC_PHYSICAL_WARMEST = "TcPhysicalWarmest";
    private const string TW_WARM_RATED_LM = "WarmRatedLm";
    private const string TW_WARM_RATED_CURRENT = "WarmRatedCurrent";
    private const string TW_POWER_ON_TC = "PowerOnTc";
    private const string TW_COOL_LANRALIN = "CoolLanralin";
    private const string TW_WARM_LANRALIN = "WarmLanralin";
    private const string TW_SYSTEM_FAILURE_TC = "SystemFailureTc";
    private const string TW_LIGHT_OUTPUT_OVER_TC = "LightOutputOverTc";
    private const string TW_FLEXTUNE_PROPERTIES = "FlexTuneProperties";
    #endregion

    #region TouchDim
    /// <summary>
    /// TouchAndDim keys. PowerOnCCT writes the same PowerOnTc property as the TunableWhite key, and
    /// TouchAndDim is mapped later.
    /// </summary>
    private const string TD_TOUCHDIM_ENABLED = "Enabled";
    private const string TD_TUNABLE_WHITE_ENABLED = "TWEnabled";
    private const string TD_POWER_ON_CCT = "PowerOnCCT";
    #endregion

    /// <summary>
    /// FccRedWirelessInterfaces must fit a byte. FccRedTestIdMask is parsed as an int and stored as
    /// its bytes, like the LPT mask.
    /// </summary>
    private const string FCC_RED_WIRELESS_INTERFACES = "FccRedWirelessInterfaces";
    private const string FCC_RED_TEST_ID_MASK = "FccRedTestIdMask";

    /// <summary>
    /// Both are parsed as sbyte, so values must lie in -128 to 127.
    /// </summary>
    private const string TX_POWER_MINIMUM = "TxPowerMinimum";
    private const string TX_POWER_MAXIMUM = "TxPowerMaximum";

    #region Corridor mode

    /// <summary>
    /// CorridorMode keys: a boolean enable flag and an integer delay.
    /// </summary>
    private const string CORRIDOR_MODE_ENABLED = "Enabled";
    private const string CORRIDOR_FADE_TIME_DELAY = "FadeDelayTime";

    #endregion

    #region MultiConfigMode

    /// <summary>
    /// MultiConfigMode keys, matched exactly, including the spaces and plus signs. Each value is
    /// parsed as a byte.
    /// </summary>
    private const string ONE_OF_207 = "1x207";
    private const string TWO_OF_207 = "2x207";
    private const string THREE_OF_207 = "3x207";
    private const string FOUR_OF_207 = "4x207";
    private const string ONE_OF_209_TC = "1x209Tc";
    private const string TWO_OF_209_TC = "2x209Tc";
    private const string ONE_OF_209_RGBWAF = "1x209RGBWAF";
    private const string ONE_OF_209_RGBWAFPLUSXY = "1x209Tc + RGBWAF + xy";
    private const string ONE_OF_207_PLUUS_ONE_OF_209_TC = "1x207 + 1x209Tc";
    /// <summary>
    /// The Dali209 keys are read from the Dali209 feature dictionary, not from MultiConfigMode.
    /// </summary>
    private const string DEFAULT_MULTICONFIGMODE = "DefaultMultiConfigMode";
    private const string DALI209_TC_PHYSICAL_COOLEST = "Dali209TCPhysicalCoolest";
    private const string DALI209_TC_PHYSICAL_WARMEST = "Dali209TCPhysicalWarmest";

    #endregion

    /// <summary>
    /// Calveto keys. The max limit also supplies the default value, because there is no separate
    /// default key.
    /// </summary>
    private const string CALVETO_MinAdjustablePowerLimit = "MinAdjustablePowerLimit";
    private const string CALVETO_MaxAdjustablePowerLimit = "MaxAdjustablePowerLimit";

    #region UART

    /// <summary>
    /// The same strings as the LANRALIN and CLO channel-count keys. MapUart writes them to the
    /// UART-specific properties, so the UART counts never overwrite the shared multi-channel
    /// counts.
    /// </summary>
    private const string UART_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
    private const string UART_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";
    
    /// <summary>
    /// Each Modbus/DALI-over-UART value is parsed as an integer.
    /// </summary>
    private const string UNIDIRECTIONAL_MODBUS = "UnidirectionalModbus";
    private const string BIDIRECTIONAL_MODBUS = "BidirectionalModbus";
    private const string DALI_OVER_UART = "DALIOverUART";

    #endregion

    #region Dip-switch

    /// <summary>
    /// Dipswitch keys: a count and sixteen per-setting default currents. Each setting is read if
    /// present, independent of the count.
    /// </summary>
    private const string NUMBER_OF_PROG_DIPSWITCH_SETTINGS = "NrOfProgDipswitchSettings";
    private const string DEFAULT_CURRENT_SETTING_0 = "DefaultCurrentSetting0";
    private const string DEFAULT_CURRENT_SETTING_1 = "DefaultCurrentSetting1";
    private const string DEFAULT_CURRENT_SETTING_2 = "DefaultCurrentSetting2";
    private const string DEFAULT_CURRENT_SETTING_3 = "DefaultCurrentSetting3";
    private const string DEFAULT_CURRENT_SETTING_4 = "DefaultCurrentSetting4";
    private const string DEFAULT_CURRENT_SETTING_5 = "DefaultCurrentSetting5";
    private const string DEFAULT_CURRENT_SETTING_6 = "DefaultCurrentSetting6";
    private const string DEFAULT_CURRENT_SETTING_7 = "DefaultCurrentSetting7";
    private const string DEFAULT_CURRENT_SETTING_8 = "DefaultCurrentSetting8";
    private const string DEFAULT_CURRENT_SETTING_9 = "DefaultCurrentSetting9";
    private const string DEFAULT_CURRENT_SETTING_10 = "DefaultCurrentSetting10";
    private const string DEFAULT_CURRENT_SETTING_11 = "DefaultCurrentSetting11";
    private const string DEFAULT_CURRENT_SETTING_12 = "DefaultCurrentSetting12";
    private const string DEFAULT_CURRENT_SETTING_13 = "DefaultCurrentSetting13";
    private const string DEFAULT_CURRENT_SETTING_14 = "DefaultCurrentSetting14";
    private const string DEFAULT_CURRENT_SETTING_15 = "DefaultCurrentSetting15";
    #endregion

    /// <summary>
    /// CodedMains keys, both parsed with bool.Parse.
    /// </summary>
    private const string CODEDMAINSOVERRIDE = "HasOverride";
    private const string CODEDMAINSFASTFADETIME = "HasFastFadeTime";
    #endregion

    /// <summary>
    /// Maps the strings returned by ResourceLookup.rl to the integers 0, 1 and 2. It is built once
    /// when the type initialises. Lookups use the default case-sensitive string comparer, so a
    /// BatteryType value must equal one of these looked-up strings exactly. If two of the looked-up
    /// strings were equal, the collection initializer's Add would throw while the type initialises.
    /// </summary>
    private static readonly Dictionary<string, int> _batteryTypes = new Dictionary<string, int>
    {
        { ResourceLookup.rl(11994), 0 },
        { ResourceLookup.rl(11999), 1 },
        { ResourceLookup.rl(11987), 2 }
    };

    #region Static methods

    /// <summary>
    /// Runs every feature mapper against one model. Several mappers write the same properties, so
    /// the last feature present wins. The multi-channel counts are written by LanralinMultiChannel, then
    /// LanralinDualChannel, then CloMultiChannel. The clip interval and max power level are written by
    /// Clo, then CloMultiChannel, then CloDualChannel. ShowTimeBased and the other dimmer flags are
    /// written by Dynadim, then DynadimLed, then DynadimmerDualChannel. PowerOnTc is written by
    /// TunableWhite, then TouchAndDim. HasLedLightEngines and FenraraEnabled are written by FenraraIndoor,
    /// then FenraraOutdoor. Reordering these calls changes which declared value ends up in the model.
    /// </summary>
    public static void ReadAllFeatures(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
    {
        // No mapper catches exceptions. A parse error or InvalidOperationException in any call
        // stops the sequence: mappers above it have already written into deviceProperties, and
        // those below have not run.
        MapBriretec(features, deviceProperties);
        MapLanralin(features, deviceProperties);
        MapCalveto(features, deviceProperties);
        MapLanralinMultiChannel(features, deviceProperties);
        MapLanralinDualChannel(features, deviceProperties);
        MapClo(features, deviceProperties);
        MapCloMultiChannel(features, deviceProperties);
        MapCloDualChannel(features, deviceProperties);
        MapForControlsInterfaceSelection(features, deviceProperties);
        MapCorridorModeFeature(features, deviceProperties);
        // MapDali102Feature and the flat-dictionary ReadAllFeatures both set MinimumDimLevel. When
        // a caller runs both overloads on one object, the later call decides the value.
        MapDali102Feature(features, deviceProperties);
        MapForDiagnosticsLedFeature(features, deviceProperties);
        MapDipswitchFeature(features, deviceProperties);
        MapDriverAddressing(features, deviceProperties);
        MapDtpFeature(features, deviceProperties);
        MapDynadimFeature(features, deviceProperties);
        MapDynadimDualChannel(features, deviceProperties);
        MapEmergencyFeature(features, deviceProperties);
        MapEnergyMeter(features, deviceProperties);
        MapForLineSwitchFeature(features, deviceProperties);
        MapLpt(features, deviceProperties);
        MapMinDimLevelOneToTenVolt(features, deviceProperties);
        // MapFenrara runs before MapFenraraOutdoor. This keeps the indoor-only values (NTCs,
        // thresholds, defaults) while letting the outdoor feature override the two shared flags.
        MapFenrara(features, deviceProperties);
        MapFenraraOutdoor(features, deviceProperties);
        MapNtcOnLedSet(features, deviceProperties);
        MapSelfContainedEmergency(features, deviceProperties);
        MapSrBridgeLoadSpecification(features, deviceProperties);
        MapSrPowerSupply(features, deviceProperties);
        MapStartUpFadeTime(features, deviceProperties);
        MapStepDimming(features, deviceProperties);
        MapTunableWhite(features, deviceProperties);
        MapFccRedFeature(features, deviceProperties);
        MapTxPowerFeature(features, deviceProperties);
        MapTouchAndDim(features, deviceProperties);
        MapMultiConfigMode(features, deviceProperties);
        MapDali209Feature(features, deviceProperties);
        // MapUart reads keys with the same text as the channel-count keys but writes UART-only
        // properties. Its position relative to the channel mappers does not change their results.
        MapUart(features, deviceProperties);
        MapCodedMains(features, deviceProperties);
    }

        /// <summary>
        /// Maps general device properties
        /// </summary>
        /// <param name="deviceParameters">All device parameters as a dictionary</param>
        /// <param name="deviceProperties">Device properties</param>
        public static void ReadAllFeatures(Dictionary<string, string> deviceParameters, DeviceProperties deviceProperties)
        {
            // Enum.Parse accepts a member name with exact case, or a numeric string. A number
            // outside the defined members is still converted, and an unknown name throws
            // ArgumentException.
            if (deviceParameters.ContainsKey(STORE_SUBMB_TO_NVRAM))
                deviceProperties.StoreSubmbToNvram = (StoreSubmbToNvram)Enum.Parse(typeof(StoreSubmbToNvram), deviceParameters[STORE_SUBMB_TO_NVRAM]);

            // int.Parse allows surrounding whitespace and a leading sign but no separators or
            // decimals. For example " 5" gives 5, while "1,000" or "5.0" throws FormatException.
            if (deviceParameters.ContainsKey(MIN_DIM_LEVEL))
                deviceProperties.MinimumDimLevel = int.Parse(deviceParameters[MIN_DIM_LEVEL]);

            // Major and minor versions are parsed separately. Either may be present without the
            // other, and an absent one keeps its current value.
            if (deviceParameters.ContainsKey(DALI_MAJOR_VERSION))
                deviceProperties.DaliMajorVersion = int.Parse(deviceParameters[DALI_MAJOR_VERSION]);

            if (deviceParameters.ContainsKey(DALI_MINOR_VERSION))
                deviceProperties.DaliMinorVersion = int.Parse(deviceParameters[DALI_MINOR_VERSION]);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps Briretec feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapBriretec(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Absent feature ids are skipped, so properties for features the device does not
            // declare keep whatever the caller set before.
            if (features.ContainsKey(Briretec.FeatureId))
            {
                var featureParameters = features[Briretec.FeatureId];

                // Min and max are stored as given, without comparing them. "Min"="10" with
                // "Max"="5" is stored as 10 and 5.
                if (featureParameters.ContainsKey(BRIRETEC_MIN))
                    deviceProperties.BriretecValueMin = int.Parse(featureParameters[BRIRETEC_MIN]);

                if (featureParameters.ContainsKey(BRIRETEC_MAX))
                    deviceProperties.BriretecValueMax = int.Parse(featureParameters[BRIRETEC_MAX]);
            }
        }

        /// <summary>
        /// Maps Lanralin feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapLanralin(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Only runs when the Lanralin feature exists. The PWM points inside it are read from
            // this same inner dictionary.
            if (features.ContainsKey(Lanralin.FeatureId))
            {
                var featureParameters = features[Lanralin.FeatureId];

                if (featureParameters.ContainsKey(LANRALIN_MIN))
                    deviceProperties.LanralinMinCurrent = int.Parse(featureParameters[LANRALIN_MIN]);

                if (featureParameters.ContainsKey(LANRALIN_MAX))
                    deviceProperties.LanralinMaxCurrent = int.Parse(featureParameters[LANRALIN_MAX]);

                // DefaultValue is stored as its own integer and is not compared with Min or Max.
                if (featureParameters.ContainsKey(LANRALIN_DEFAULT_VALUE))
                    deviceProperties.LanralinDefaultValue = int.Parse(featureParameters[LANRALIN_DEFAULT_VALUE]);

                // Both mode values go through Enum.Parse. A numeric string such as "1" is accepted
                // and cast even if no member has that value.
                if (featureParameters.ContainsKey(LANRALIN_ENABLING_MODE))
                    deviceProperties.LanralinEnablingMode = (LanralinEnablingMode)Enum.Parse(typeof(LanralinEnablingMode), featureParameters[LANRALIN_ENABLING_MODE]);

                if (featureParameters.ContainsKey(LANRALIN_DEFAULT_MODE))
                    deviceProperties.LanralinDefaultMode = (LanralinDefaultMode)Enum.Parse(typeof(LanralinDefaultMode), featureParameters[LANRALIN_DEFAULT_MODE]);

                // PWM points are read only from the Lanralin feature's own parameters and only when the
                // Lanralin feature is present.
                MapLanralinPwmFeature(deviceProperties, featureParameters);
            }
        }

        /// <summary>
        /// Maps LanraLin
        /// </summary>
        /// <param name="deviceProperties">Device properties.</param>
        /// <param name="featureParameters">Feature parameters</param>
        private static void MapLanralinPwmFeature(DeviceProperties deviceProperties,
            Dictionary<string, string> featureParameters)
        {
            #region LanralinPwmNumberOfPoints

            // The point count is stored on its own and does not limit which points are read. With
            // NumberOfPoints "2", a present CurrentPoint3 key is still parsed and stored.
            if (featureParameters.ContainsKey(AOCPWM_NUMBER_OF_POINTS))
                deviceProperties.LanralinPwmNumberOfPoints = int.Parse(featureParameters[AOCPWM_NUMBER_OF_POINTS]);

            #endregion  LanralinPwmNumberOfPoints

            #region LanralinPwmCurrentPoint1

            // Each current and pulse width is looked up independently. A point with only its
            // current key present updates the current and keeps the previous pulse width.
            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT1))
                deviceProperties.LanralinPwmCurrentPoint1 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT1]);

            #endregion  LanralinPwmCurrentPoint1

            #region LanralinPwmPulseWidthPointt1
            
            // Pulse widths are parsed with int.Parse like currents, so non-integer text such as
            // "12.5" throws FormatException.
            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT1))
                deviceProperties.LanralinPwmPulseWidthPoint1 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT1]);
            
            #endregion LanralinPwmPulseWidthPointt1

            #region LanralinPwmCurrentPoint2
            
            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT2))
                deviceProperties.LanralinPwmCurrentPoint2 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT2]);
            
            #endregion LanralinPwmCurrentPoint2            

            #region LanralinPwmPulseWidthPoint2
            
            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT2))
                deviceProperties.LanralinPwmPulseWidthPoint2 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT2]);
            
            #endregion LanralinPwmPulseWidthPoint2

            #region LanralinPwmCurrentPoint3
            
            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT3))
                deviceProperties.LanralinPwmCurrentPoint3 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT3]);
            
            #endregion LanralinPwmCurrentPoint3

            #region LanralinPwmPulseWidthPoint3
            
            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT3))
                deviceProperties.LanralinPwmPulseWidthPoint3 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT3]);
            
            #endregion LanralinPwmPulseWidthPoint3

            #region LanralinPwmCurrentPoint4
            
            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT4))
                deviceProperties.LanralinPwmCurrentPoint4 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT4]);
            
            #endregion LanralinPwmCurrentPoint4

            #region LanralinPwmPulseWidthPoint4            
            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT4))
                deviceProperties.LanralinPwmPulseWidthPoint4 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT4]);
            
            #endregion LanralinPwmPulseWidthPoint4
        }

        /// <summary>
        /// Maps Lanralin MultiChannel feature
        /// </summary>
        /// <param name="features"> Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapLanralinMultiChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Reads from the LanralinMultiChannel dictionary only. The dual-channel mapper runs
            // next and may replace any of the shared values written here.
            if (features.ContainsKey(LanralinMultiChannel.FeatureId))
            {
                var featureParameters = features[LanralinMultiChannel.FeatureId];

                #region AOCMC_MAX_NUMBER_OF_CHANNELS
                // The LanralinMultiChannel, LanralinDualChannel, CloMultiChannel and UART feature IDs share
                // key names. LanralinMultiChannel, LanralinDualChannel and CloMultiChannel write the same
                // channel-count properties, so the later call wins; UART writes its own
                // properties.
                if (featureParameters.ContainsKey(AOCMC_MAX_NUMBER_OF_CHANNELS))
                    deviceProperties.MultiChannelMaxNumberOfChannels = int.Parse(featureParameters[AOCMC_MAX_NUMBER_OF_CHANNELS]);
                #endregion
                #region AOCMC_MIN_NUMBER_OF_CHANNELS
                if (featureParameters.ContainsKey(AOCMC_MIN_NUMBER_OF_CHANNELS))
                    deviceProperties.MultiChannelMinNumberOfChannels = int.Parse(featureParameters[AOCMC_MIN_NUMBER_OF_CHANNELS]);
                #endregion
                #region AOCMC_MIN_SUM_CHANNELS
                // The sums are stored separately from the per-channel limits, and nothing here
                // checks that the channel values add up to them.
                if (featureParameters.ContainsKey(AOCMC_MIN_SUM_CHANNELS))
                    deviceProperties.MultiChannelLanralinMinCurrentSum = int.Parse(featureParameters[AOCMC_MIN_SUM_CHANNELS]);
                #endregion
                #region AOCMC_MAX_SUM_CHANNELS
                if (featureParameters.ContainsKey(AOCMC_MAX_SUM_CHANNELS))
                    deviceProperties.MultiChannelLanralinMaxCurrentSum = int.Parse(featureParameters[AOCMC_MAX_SUM_CHANNELS]);
                #endregion
                #region AOCMC_MIN_CHANNEL1
                if (featureParameters.ContainsKey(AOCMC_MIN_CHANNEL1))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel1 = int.Parse(featureParameters[AOCMC_MIN_CHANNEL1]);
                #endregion
                #region AOCMC_MAX_CHANNEL1
                if (featureParameters.ContainsKey(AOCMC_MAX_CHANNEL1))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel1 = int.Parse(featureParameters[AOCMC_MAX_CHANNEL1]);
                #endregion
                #region AOCMC_MIN_CHANNEL2
                if (featureParameters.ContainsKey(AOCMC_MIN_CHANNEL2))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel2 = int.Parse(featureParameters[AOCMC_MIN_CHANNEL2]);
                #endregion
                #region AOCMC_MAX_CHANNEL2
                if (featureParameters.ContainsKey(AOCMC_MAX_CHANNEL2))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel2 = int.Parse(featureParameters[AOCMC_MAX_CHANNEL2]);
                #endregion
                #region AOCMC_MIN_CHANNEL3
                // Channels 3 to 6 are written only by this mapper, so a device with both channel
                // features keeps these values from the multi-channel declaration.
                if (featureParameters.ContainsKey(AOCMC_MIN_CHANNEL3))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel3 = int.Parse(featureParameters[AOCMC_MIN_CHANNEL3]);
                #endregion
                #region AOCMC_MAX_CHANNEL3
                if (featureParameters.ContainsKey(AOCMC_MAX_CHANNEL3))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel3 = int.Parse(featureParameters[AOCMC_MAX_CHANNEL3]);
                #endregion
                #region AOCMC_MIN_CHANNEL4
                if (featureParameters.ContainsKey(AOCMC_MIN_CHANNEL4))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel4 = int.Parse(featureParameters[AOCMC_MIN_CHANNEL4]);
                #endregion
                #region AOCMC_MAX_CHANNEL4
                if (featureParameters.ContainsKey(AOCMC_MAX_CHANNEL4))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel4 = int.Parse(featureParameters[AOCMC_MAX_CHANNEL4]);
                #endregion
                #region AOCMC_MIN_CHANNEL5
                if (featureParameters.ContainsKey(AOCMC_MIN_CHANNEL5))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel5 = int.Parse(featureParameters[AOCMC_MIN_CHANNEL5]);
                #endregion
                #region AOCMC_MAX_CHANNEL5
                if (featureParameters.ContainsKey(AOCMC_MAX_CHANNEL5))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel5 = int.Parse(featureParameters[AOCMC_MAX_CHANNEL5]);
                #endregion
                #region AOCMC_MIN_CHANNEL6
                if (featureParameters.ContainsKey(AOCMC_MIN_CHANNEL6))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel6 = int.Parse(featureParameters[AOCMC_MIN_CHANNEL6]);
                #endregion
                #region AOCMC_MAX_CHANNEL6
                if (featureParameters.ContainsKey(AOCMC_MAX_CHANNEL6))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel6 = int.Parse(featureParameters[AOCMC_MAX_CHANNEL6]);
                #endregion
                #region AOCMC_ENABLE_HIDE
                // Parsed as an integer, so the text must be numeric: "1" works and "true" throws
                // FormatException.
                if (featureParameters.ContainsKey(AOCMC_ENABLE_HIDE))
                    deviceProperties.MultiChannelLanralinEnableHide = int.Parse(featureParameters[AOCMC_ENABLE_HIDE]);
                #endregion
                #region AOCMC_DEFAULT_CHANNEL1
                // Only channels 1 and 2 have default currents. Default keys for higher channels
                // are not looked up.
                if(featureParameters.ContainsKey(AOCMC_DEFAULT_CHANNEL1))
                    deviceProperties.MultiChannelLanralinDefaultCurrentChannel1 = int.Parse(featureParameters[AOCMC_DEFAULT_CHANNEL1]);
                #endregion
                #region AOCMC_DEFAULT_CHANNEL2
                if(featureParameters.ContainsKey(AOCMC_DEFAULT_CHANNEL2))
                    deviceProperties.MultiChannelLanralinDefaultCurrentChannel2 = int.Parse(featureParameters[AOCMC_DEFAULT_CHANNEL2]);
                #endregion
            }
        }

        /// <summary>
        /// Maps Calveto feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapCalveto(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Calveto runs after MapLanralin and before the channel mappers. It writes only
            // CALVETO properties, so its position does not affect the others.
            if (features.ContainsKey(Calveto.FeatureId))
            {
                var featureParameters = features[Calveto.FeatureId];

                // The minimum is read on its own. If only the minimum key is present, the maximum
                // and default keep their previous values.
                if (featureParameters.ContainsKey(CALVETO_MinAdjustablePowerLimit))
                    deviceProperties.CALVETOMinPower = int.Parse(featureParameters[CALVETO_MinAdjustablePowerLimit]);

                if (featureParameters.ContainsKey(CALVETO_MaxAdjustablePowerLimit))
                {
                    // The same string is parsed twice, so both properties get the same number.
                    // "MaxAdjustablePowerLimit"="75" sets CALVETOMaxPower and CALVETODefaultValue
                    // to 75.
                    deviceProperties.CALVETOMaxPower = int.Parse(featureParameters[CALVETO_MaxAdjustablePowerLimit]);
                    deviceProperties.CALVETODefaultValue = int.Parse(featureParameters[CALVETO_MaxAdjustablePowerLimit]);
                }
            }
        }

        /// <summary>
        /// Maps Lanralin DualChannel feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapLanralinDualChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Reads from the LanralinDualChannel dictionary. Each key present overwrites the value
            // MapLanralinMultiChannel may have set, and absent keys leave it as it was.
            if (features.ContainsKey(LanralinDualChannel.FeatureId))
            {
                var featureParameters = features[LanralinDualChannel.FeatureId];

                #region AOCDC_MAX_NUMBER_OF_CHANNELS
                // Runs after MapLanralinMultiChannel and writes the same properties, so a dual-channel
                // declaration replaces channel 1 and 2 limits, sums, counts and defaults set by
                // the multi-channel feature. Channels 3 to 6 are untouched here.
                if (featureParameters.ContainsKey(AOCDC_MAX_NUMBER_OF_CHANNELS))
                    deviceProperties.MultiChannelMaxNumberOfChannels = int.Parse(featureParameters[AOCDC_MAX_NUMBER_OF_CHANNELS]);
                #endregion
                #region AOCDC_MIN_NUMBER_OF_CHANNELS
                if (featureParameters.ContainsKey(AOCDC_MIN_NUMBER_OF_CHANNELS))
                    deviceProperties.MultiChannelMinNumberOfChannels = int.Parse(featureParameters[AOCDC_MIN_NUMBER_OF_CHANNELS]);
                #endregion
                #region AOCDC_MIN_SUM_CHANNELS
                if (featureParameters.ContainsKey(AOCDC_MIN_SUM_CHANNELS))
                    deviceProperties.MultiChannelLanralinMinCurrentSum = int.Parse(featureParameters[AOCDC_MIN_SUM_CHANNELS]);
                #endregion
                #region AOCDC_MAX_SUM_CHANNELS
                if (featureParameters.ContainsKey(AOCDC_MAX_SUM_CHANNELS))
                    deviceProperties.MultiChannelLanralinMaxCurrentSum = int.Parse(featureParameters[AOCDC_MAX_SUM_CHANNELS]);
                #endregion
                #region AOCDC_MIN_CHANNEL1
                if (featureParameters.ContainsKey(AOCDC_MIN_CHANNEL1))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel1 = int.Parse(featureParameters[AOCDC_MIN_CHANNEL1]);
                #endregion
                #region AOCDC_MAX_CHANNEL1
                if (featureParameters.ContainsKey(AOCDC_MAX_CHANNEL1))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel1 = int.Parse(featureParameters[AOCDC_MAX_CHANNEL1]);
                #endregion
                #region AOCDC_MIN_CHANNEL2
                if (featureParameters.ContainsKey(AOCDC_MIN_CHANNEL2))
                    deviceProperties.MultiChannelLanralinMinCurrentChannel2 = int.Parse(featureParameters[AOCDC_MIN_CHANNEL2]);
                #endregion
                #region AOCDC_MAX_CHANNEL2
                if (featureParameters.ContainsKey(AOCDC_MAX_CHANNEL2))
                    deviceProperties.MultiChannelLanralinMaxCurrentChannel2 = int.Parse(featureParameters[AOCDC_MAX_CHANNEL2]);
                #endregion
                #region AOCDC_ENABLE_HIDE
                // Parsed as an integer, as in the multi-channel mapper, so "true" throws
                // FormatException here too.
                if (featureParameters.ContainsKey(AOCDC_ENABLE_HIDE))
                    deviceProperties.MultiChannelLanralinEnableHide = int.Parse(featureParameters[AOCDC_ENABLE_HIDE]);
                #endregion
                #region AOCDC_DEFAULT_CHANNEL1
                if (featureParameters.ContainsKey(AOCDC_DEFAULT_CHANNEL1))
                    deviceProperties.MultiChannelLanralinDefaultCurrentChannel1 = int.Parse(featureParameters[AOCDC_DEFAULT_CHANNEL1]);
                #endregion
                #region AOCDC_DEFAULT_CHANNEL2
                if (featureParameters.ContainsKey(AOCDC_DEFAULT_CHANNEL2))
                    deviceProperties.MultiChannelLanralinDefaultCurrentChannel2 = int.Parse(featureParameters[AOCDC_DEFAULT_CHANNEL2]);
                #endregion
            }
        }

        /// <summary>
        /// Maps Clo feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapClo(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // The first of the three CLO mappers to write the clip interval and max power level.
            // Values from CloMultiChannel and CloDualChannel replace these when those features
            // carry the same keys.
            if (features.ContainsKey(Clo.FeatureId))
            {
                var featureParameters = features[Clo.FeatureId];

                if (featureParameters.ContainsKey(CLO_CLIP_INTERVAL))
                {
                    // The value is stored before the zero check. When "0" is given, the exception
                    // propagates with BurninHoursClipInterval already set to 0. Negative values
                    // pass the check.
                    deviceProperties.BurninHoursClipInterval = int.Parse(featureParameters[CLO_CLIP_INTERVAL]);
                    if (deviceProperties.BurninHoursClipInterval == 0)
                        throw new InvalidOperationException(ResourceLookup.rl(15807));
                }

                // The max power level is read whether or not the clip interval key exists and is
                // not range-checked.
                if (featureParameters.ContainsKey(CLO_MAX_POWER_LEVEL))
                    deviceProperties.MaxPowerLevel = int.Parse(featureParameters[CLO_MAX_POWER_LEVEL]);
            }
        }

        /// <summary>
        /// Maps CloMultiChannel feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapCloMultiChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Reads the CloMultiChannel dictionary. Besides the channel counts it writes the clip
            // interval and max power level, overriding values from MapClo.
            if (features.ContainsKey(CloMultiChannel.FeatureId))
            {
                var featureParameters = features[CloMultiChannel.FeatureId];

                // Runs after both LANRALIN channel mappers and shares the channel-count properties with
                // them, so these counts are the ones kept when several features are present.
                if (featureParameters.ContainsKey(CLOMC_MAX_NUMBER_OF_CHANNELS))
                    deviceProperties.MultiChannelMaxNumberOfChannels = int.Parse(featureParameters[CLOMC_MAX_NUMBER_OF_CHANNELS]);

                if (featureParameters.ContainsKey(CLOMC_MIN_NUMBER_OF_CHANNELS))
                    deviceProperties.MultiChannelMinNumberOfChannels = int.Parse(featureParameters[CLOMC_MIN_NUMBER_OF_CHANNELS]);

                // Uses the same key and zero rule as MapClo but raises a different resource-lookup
                // message, so the exception text shows which feature held the zero.
                if (featureParameters.ContainsKey(CLO_CLIP_INTERVAL))
                {
                    deviceProperties.BurninHoursClipInterval = int.Parse(featureParameters[CLO_CLIP_INTERVAL]);
                    if (deviceProperties.BurninHoursClipInterval == 0)
                        throw new InvalidOperationException(ResourceLookup.rl(15710));
                }

                if (featureParameters.ContainsKey(CLO_MAX_POWER_LEVEL))
                    deviceProperties.MaxPowerLevel = int.Parse(featureParameters[CLO_MAX_POWER_LEVEL]);
            }
        }

        /// <summary>
        /// Maps CloDualChannel feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapCloDualChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Runs last among the CLO mappers. Its clip interval and max power level therefore
            // override both MapClo and MapCloMultiChannel when present.
            if (features.ContainsKey(CloDualChannel.FeatureId))
            {
                var featureParameters = features[CloDualChannel.FeatureId];

                #region CLO_CLIP_INTERVAL
                if (featureParameters.ContainsKey(CLO_CLIP_INTERVAL))
                {
                    // As in the other CLO mappers, zero is stored and then rejected with this
                    // mapper's own message, and any other integer, including a negative one, is
                    // kept.
                    deviceProperties.BurninHoursClipInterval = int.Parse(featureParameters[CLO_CLIP_INTERVAL]);
                    if (deviceProperties.BurninHoursClipInterval == 0)
                        throw new InvalidOperationException(ResourceLookup.rl(12989));
                }
                #endregion

                #region CLO_MAX_POWER_LEVEL

                if (featureParameters.ContainsKey(CLO_MAX_POWER_LEVEL))
                    deviceProperties.MaxPowerLevel = int.Parse(featureParameters[CLO_MAX_POWER_LEVEL]);

                #endregion
            }
        }

        /// <summary>
        /// Maps ControlsInterfaceSelection feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapForControlsInterfaceSelection(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Replaces the interface list only when the key exists. Without the key, any list the
            // caller already set stays unchanged.
            if (features.ContainsKey(ControlsInterfaceSelection.FeatureId))
            {
                var featureParameters = features[ControlsInterfaceSelection.FeatureId];
                if (featureParameters.ContainsKey(AVAILABLE_INTERFACES))
                {
                    // A new list is created on each mapping, so entries from an earlier list are
                    // not carried over.
                    deviceProperties.AvailableInterfaces = new List<string>();
                    // Splitting keeps empty entries. "A; B;" becomes "A", " B" and "", and after
                    // trimming the list holds "A", "B" and an empty string. An empty value yields
                    // a single empty string.
                    var availableInterfaces = featureParameters[AVAILABLE_INTERFACES].Split(';');

                    foreach (var i in availableInterfaces)
                        deviceProperties.AvailableInterfaces.Add(i.Trim());
                }
            }
        }

        /// <summary>
        /// Maps CorridorMode feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapCorridorModeFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Returns early instead of nesting. It behaves the same as the if-block pattern the
            // other mappers use.
            if (!features.ContainsKey(CorridorMode.FeatureId))
                return;

            var featureParameters = features[CorridorMode.FeatureId];
            
            // bool.Parse accepts "true" or "false" in any case with surrounding whitespace. Text
            // such as "1" or "yes" throws FormatException.
            if (featureParameters.ContainsKey(CORRIDOR_MODE_ENABLED))
                deviceProperties.CorridorEnabled = bool.Parse(featureParameters[CORRIDOR_MODE_ENABLED]);

            // The delay is stored as an integer with no range check.
            if (featureParameters.ContainsKey(CORRIDOR_FADE_TIME_DELAY))
                deviceProperties.CorridorTimeFadeDelay = int.Parse(featureParameters[CORRIDOR_FADE_TIME_DELAY]);
        }

        /// <summary>
        /// Maps Dali102 feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDali102Feature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Dali102 supplies only the minimum dim level. Other Dali102 keys, if any are present,
            // are ignored.
            if (features.ContainsKey(Dali102.FeatureId))
            {
                var featureParameters = features[Dali102.FeatureId];

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL))
                    deviceProperties.MinimumDimLevel = int.Parse(featureParameters[MIN_DIM_LEVEL]);
            }
        }

        /// <summary>
        /// Maps DiagnosticsLed feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapForDiagnosticsLedFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Every DiagnosticsLed value is an independent integer, so any subset of keys may be
            // present.
            if (features.ContainsKey(DiagnosticsLed.FeatureId))
            {
                var featureParameters = features[DiagnosticsLed.FeatureId];

                // NtcR and NtcBeta go to NtcResistance and NtcBeta. The Fenrara indoor mapper
                // writes separate Resistance and Beta properties, so the two features do not
                // overwrite each other.
                if (featureParameters.ContainsKey(DIAGNOSTICSLED_NTCR))
                    deviceProperties.NtcResistance = int.Parse(featureParameters[DIAGNOSTICSLED_NTCR]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_BETA))
                    deviceProperties.NtcBeta = int.Parse(featureParameters[DIAGNOSTICSLED_BETA]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_BINSET))
                    deviceProperties.DiagnosticsBinSetNumber = int.Parse(featureParameters[DIAGNOSTICSLED_BINSET]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAXIMUM_NOMINAL_CURRENT))
                    deviceProperties.DiagnosticsMaximumNominalCurrent = int.Parse(featureParameters[DIAGNOSTICSLED_MAXIMUM_NOMINAL_CURRENT]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAXIMUM_LED_VOLTAGE))
                    deviceProperties.MaxLedVoltage = int.Parse(featureParameters[DIAGNOSTICSLED_MAXIMUM_LED_VOLTAGE]);

                // The five mains voltages are read independently, with no ordering check between
                // low, high, nominal and performance values.
                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAINS_STARTING_VOLTAGE))
                    deviceProperties.MainsStartingVoltage = int.Parse(featureParameters[DIAGNOSTICSLED_MAINS_STARTING_VOLTAGE]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAINS_NOMINAL_LOW_VOLTAGE))
                    deviceProperties.MainsNominalLowVoltage = int.Parse(featureParameters[DIAGNOSTICSLED_MAINS_NOMINAL_LOW_VOLTAGE]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAINS_NOMINAL_HIGH_VOLTAGE))
                    deviceProperties.MainsNominalHighVoltage = int.Parse(featureParameters[DIAGNOSTICSLED_MAINS_NOMINAL_HIGH_VOLTAGE]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAINS_PERFORMANCE_LOW_VOLTAGE))
                    deviceProperties.MainsPerformanceLowVoltage = int.Parse(featureParameters[DIAGNOSTICSLED_MAINS_PERFORMANCE_LOW_VOLTAGE]);

                if (featureParameters.ContainsKey(DIAGNOSTICSLED_MAINS_PERFORMANCE_HIGH_VOLTAGE))
                    deviceProperties.MainsPerformanceHighVoltage = int.Parse(featureParameters[DIAGNOSTICSLED_MAINS_PERFORMANCE_HIGH_VOLTAGE]);
            }
        }

        /// <summary>
        /// Maps Dipswitch feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDipswitchFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // The dipswitch count and the sixteen defaults are independent.
            // NrOfProgDipswitchSettings "4" does not stop DefaultCurrentSetting10 from being read.
            if (features.ContainsKey(Dipswitch.FeatureId))
            {
                var featureParameters = features[Dipswitch.FeatureId];

                if (featureParameters.ContainsKey(NUMBER_OF_PROG_DIPSWITCH_SETTINGS))
                    deviceProperties.NrOfProgDipswitchSettings = int.Parse(featureParameters[NUMBER_OF_PROG_DIPSWITCH_SETTINGS]);

                // Each default current is parsed with int.Parse. One malformed entry throws and
                // leaves the later settings unread.
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_0))
                    deviceProperties.DefaultCurrentSetting0 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_0]);

                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_1))
                    deviceProperties.DefaultCurrentSetting1 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_1]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_2))
                    deviceProperties.DefaultCurrentSetting2 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_2]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_3))
                    deviceProperties.DefaultCurrentSetting3 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_3]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_4))
                    deviceProperties.DefaultCurrentSetting4 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_4]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_5))
                    deviceProperties.DefaultCurrentSetting5 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_5]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_6))
                    deviceProperties.DefaultCurrentSetting6 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_6]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_7))
                    deviceProperties.DefaultCurrentSetting7 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_7]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_8))
                    deviceProperties.DefaultCurrentSetting8 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_8]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_9))
                    deviceProperties.DefaultCurrentSetting9 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_9]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_10))
                    deviceProperties.DefaultCurrentSetting10 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_10]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_11))
                    deviceProperties.DefaultCurrentSetting11 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_11]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_12))
                    deviceProperties.DefaultCurrentSetting12 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_12]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_13))
                    deviceProperties.DefaultCurrentSetting13 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_13]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_14))
                    deviceProperties.DefaultCurrentSetting14 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_14]);
                
                if (featureParameters.ContainsKey(DEFAULT_CURRENT_SETTING_15))
                    deviceProperties.DefaultCurrentSetting15 = int.Parse(featureParameters[DEFAULT_CURRENT_SETTING_15]);
            }
        }

        /// <summary>
        /// Maps DriverAddressing feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDriverAddressing(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(DriverAddressing.FeatureId))
            {
                var featureParameters = features[DriverAddressing.FeatureId];

                // byte.Parse accepts 0 to 255. "256" throws OverflowException and "-1" throws as
                // well.
                if (featureParameters.ContainsKey(NR_OF_DMX_PERSONALITIES))
                    deviceProperties.NrOfDmxPersonalities = byte.Parse(featureParameters[NR_OF_DMX_PERSONALITIES]);
            }
        }

        /// <summary>
        /// Maps driver temperature protection feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDtpFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // DtlEnable is always assigned when this feature is present, either from its own key
            // or from HideEnable. The other DTP properties change only when their keys exist.
            if (features.ContainsKey(DriverTemperatureProtection.FeatureId))
            {
                var featureParameters = features[DriverTemperatureProtection.FeatureId];

                // HideEnable is read first so that the fallback for DtlEnable below sees this
                // feature's value. If the HideEnabled key is absent, the fallback uses whatever
                // HideEnable already held.
                if (featureParameters.ContainsKey(DTP_HIDE_ENABLED))
                    deviceProperties.HideEnable = bool.Parse(featureParameters[DTP_HIDE_ENABLED]);
                
                if (featureParameters.ContainsKey(DTP_HIDE_SHUTDOWN))
                    deviceProperties.DtlHideShutdown = bool.Parse(featureParameters[DTP_HIDE_SHUTDOWN]);

                if (featureParameters.ContainsKey(DTP_HIDE_STOP_DIM))
                    deviceProperties.DtlHideStopDim = bool.Parse(featureParameters[DTP_HIDE_STOP_DIM]);
                
                if (featureParameters.ContainsKey(DTP_MAX_START_DIM))
                    deviceProperties.MaxStartDim = int.Parse(featureParameters[DTP_MAX_START_DIM]);
                
                if (featureParameters.ContainsKey(DTP_MAX_STOP_DIM))
                    deviceProperties.MaxStopDim = int.Parse(featureParameters[DTP_MAX_STOP_DIM]);
                
                if (featureParameters.ContainsKey(DTP_MAX_SHUTDOWN))
                    deviceProperties.MaxShutDown = int.Parse(featureParameters[DTP_MAX_SHUTDOWN]);
                
                if (featureParameters.ContainsKey(DTP_STARTDIM))
                    deviceProperties.DtlStartdim = int.Parse(featureParameters[DTP_STARTDIM]);
                
                if (featureParameters.ContainsKey(DTP_STOPDIM))
                    deviceProperties.DtlStopdim = int.Parse(featureParameters[DTP_STOPDIM]);
                
                if (featureParameters.ContainsKey(DTP_SHUTDOWN))
                    deviceProperties.DtlShutdown = int.Parse(featureParameters[DTP_SHUTDOWN]);
                
                if (featureParameters.ContainsKey(DTP_DIMLEVEL))
                    deviceProperties.DtlDimlevel = int.Parse(featureParameters[DTP_DIMLEVEL]);
                
                // Without a DTLEnabled key, DtlEnable copies HideEnable. For example,
                // "HideEnabled"="true" alone makes both true.
                if (featureParameters.ContainsKey(DTP_ENABLED))
                    deviceProperties.DtlEnable = bool.Parse(featureParameters[DTP_ENABLED]);
                else
                    deviceProperties.DtlEnable = deviceProperties.HideEnable;
            }
        }

        /// <summary>
        /// Maps Dynadim feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDynadimFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Handles two feature ids in one method: Dynadim first, then DynadimLed. When both are
            // present, the LED values replace the shared display flags and the scene count.
            if (features.ContainsKey(Dynadim.FeatureId))
            {
                var dynaDimmerFeatureParameters = features[Dynadim.FeatureId];

                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_SHOW_TIME_BASED))
                    deviceProperties.ShowTimeBased =
                        (DynadimTimeBased)
                            Enum.Parse(typeof(DynadimTimeBased),
                                dynaDimmerFeatureParameters[DYNADIMMER_SHOW_TIME_BASED]);

                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_SHOW_TW))
                    deviceProperties.ShowTwBased =
                        (DynadimTwBased)
                            Enum.Parse(typeof(DynadimTwBased), dynaDimmerFeatureParameters[DYNADIMMER_SHOW_TW]);

                // Convert.ToBoolean on a string behaves like bool.Parse, except that a null value
                // gives false instead of throwing.
                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_SHOW_OVERRIDE))
                    deviceProperties.ShowOverride = Convert.ToBoolean(dynaDimmerFeatureParameters[DYNADIMMER_SHOW_OVERRIDE]);

                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_SHOW_FADETIME))
                    deviceProperties.ShowFadeTime = Convert.ToBoolean(dynaDimmerFeatureParameters[DYNADIMMER_SHOW_FADETIME]);

                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_EXTENDED_FADETIME))
                    deviceProperties.ShowExtendedFadetime =
                        (DynadimExtendedFadeTime)
                            Enum.Parse(typeof(DynadimExtendedFadeTime),
                                dynaDimmerFeatureParameters[DYNADIMMER_EXTENDED_FADETIME]);

                // This count goes to DynadimMaxNumberOfScenes. The dual-channel mapper writes its
                // scene count to a separate property.
                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_MAX_NUMBER_OF_SCENES))
                    deviceProperties.DynadimMaxNumberOfScenes = int.Parse(dynaDimmerFeatureParameters[DYNADIMMER_MAX_NUMBER_OF_SCENES]); 
                
                // Only the Dynadim block reads ClipToMinDimLevel. The DynadimLed block does not,
                // so a LED declaration never changes it.
                if (dynaDimmerFeatureParameters.ContainsKey(DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL))
                    deviceProperties.ClipToMinDimLevel = Convert.ToBoolean(dynaDimmerFeatureParameters[DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL]);
            }

            // Reads the same keys as the Dynadim block except ClipToMinDimLevel. Any value found
            // here replaces the one the Dynadim block just wrote.
            if (features.ContainsKey(DynadimLed.FeatureId))
            {
                var dynaDimmerLEDFeatureParameters = features[DynadimLed.FeatureId];

                if (dynaDimmerLEDFeatureParameters.ContainsKey(DYNADIMMER_SHOW_TIME_BASED))
                    deviceProperties.ShowTimeBased =
                        (DynadimTimeBased)
                            Enum.Parse(typeof(DynadimTimeBased),
                                dynaDimmerLEDFeatureParameters[DYNADIMMER_SHOW_TIME_BASED]);

                if (dynaDimmerLEDFeatureParameters.ContainsKey(DYNADIMMER_SHOW_TW))
                    deviceProperties.ShowTwBased =
                        (DynadimTwBased)
                            Enum.Parse(typeof(DynadimTwBased), dynaDimmerLEDFeatureParameters[DYNADIMMER_SHOW_TW]);

                if (dynaDimmerLEDFeatureParameters.ContainsKey(DYNADIMMER_SHOW_OVERRIDE))
                    deviceProperties.ShowOverride = Convert.ToBoolean(dynaDimmerLEDFeatureParameters[DYNADIMMER_SHOW_OVERRIDE]);

                if (dynaDimmerLEDFeatureParameters.ContainsKey(DYNADIMMER_SHOW_FADETIME))
                    deviceProperties.ShowFadeTime = Convert.ToBoolean(dynaDimmerLEDFeatureParameters[DYNADIMMER_SHOW_FADETIME]);

                if (dynaDimmerLEDFeatureParameters.ContainsKey(DYNADIMMER_EXTENDED_FADETIME))
                    deviceProperties.ShowExtendedFadetime =
                        (DynadimExtendedFadeTime)
                            Enum.Parse(typeof(DynadimExtendedFadeTime),
                                dynaDimmerLEDFeatureParameters[DYNADIMMER_EXTENDED_FADETIME]);

                if (dynaDimmerLEDFeatureParameters.ContainsKey(DYNADIMMER_MAX_NUMBER_OF_SCENES))
                    deviceProperties.DynadimMaxNumberOfScenes = int.Parse(dynaDimmerLEDFeatureParameters[DYNADIMMER_MAX_NUMBER_OF_SCENES]);
            }
        }

        /// <summary>
        /// Maps DynadimmerDualChannel feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDynadimDualChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Runs after MapDynadimFeature, so the display flags and ClipToMinDimLevel found here
            // override both Dynadim variants. ShowTwBased is not read here and keeps its earlier
            // value.
            if (features.ContainsKey(DynadimmerDualChannel.FeatureId))
            {
                var featureParameters = features[DynadimmerDualChannel.FeatureId];

                // The scene count goes to MCDynadimNrOfScenes, so the single-channel
                // DynadimMaxNumberOfScenes is left as set before.
                if (featureParameters.ContainsKey(DYNADIMMER_MAX_NUMBER_OF_SCENES))
                    deviceProperties.MCDynadimNrOfScenes = int.Parse(featureParameters[DYNADIMMER_MAX_NUMBER_OF_SCENES]);

                // The same enum parsing as MapDynadimFeature: an unknown member name throws
                // ArgumentException and stops the whole mapping.
                if (featureParameters.ContainsKey(DYNADIMMER_SHOW_TIME_BASED))
                    deviceProperties.ShowTimeBased = (DynadimTimeBased)Enum.Parse(typeof(DynadimTimeBased), featureParameters[DYNADIMMER_SHOW_TIME_BASED]);

                if (featureParameters.ContainsKey(DYNADIMMER_SHOW_OVERRIDE))
                    deviceProperties.ShowOverride = Convert.ToBoolean(featureParameters[DYNADIMMER_SHOW_OVERRIDE]);

                if (featureParameters.ContainsKey(DYNADIMMER_SHOW_FADETIME))
                    deviceProperties.ShowFadeTime = Convert.ToBoolean(featureParameters[DYNADIMMER_SHOW_FADETIME]);

                if (featureParameters.ContainsKey(DYNADIMMER_EXTENDED_FADETIME))
                    deviceProperties.ShowExtendedFadetime = (DynadimExtendedFadeTime)Enum.Parse(typeof(DynadimExtendedFadeTime), featureParameters[DYNADIMMER_EXTENDED_FADETIME]); 
                
                if (featureParameters.ContainsKey(DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL))
                    deviceProperties.ClipToMinDimLevel = Convert.ToBoolean(featureParameters[DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL]);
            }
        }

        /// <summary>
        /// Maps Emergency feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapEmergencyFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Emergency values are independent, and min and max are not compared.
            if (features.ContainsKey(Emergency.FeatureId))
            {
                var featureParameters = features[Emergency.FeatureId];

                // Uses bool.Parse, so a null value throws here, whereas the Convert.ToBoolean
                // calls elsewhere return false.
                if (featureParameters.ContainsKey(EMERGENCY_ALLOW_DIMMING_AVAILABLE))
                    deviceProperties.EmergencyAllowDimmingAvailable = bool.Parse(featureParameters[EMERGENCY_ALLOW_DIMMING_AVAILABLE]);

                if (featureParameters.ContainsKey(EMERGENCY_MIN))
                    deviceProperties.EmergencyMin = int.Parse(featureParameters[EMERGENCY_MIN]);

                if (featureParameters.ContainsKey(EMERGENCY_MAX))
                    deviceProperties.EmergencyMax = int.Parse(featureParameters[EMERGENCY_MAX]);

                // Enum.Parse with the exact member name, or a numeric string that is cast even
                // when undefined.
                if (featureParameters.ContainsKey(EMERGENCY_LEVEL_UNIT))
                    deviceProperties.EmergencyLevelUnit = (EmergencyLevelUnit)Enum.Parse(typeof(EmergencyLevelUnit), featureParameters[EMERGENCY_LEVEL_UNIT]);
            }
        }

        /// <summary>
        /// Maps Energy Meter feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapEnergyMeter(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(EnergyMeter.FeatureId))
            {
                var featureParameters = features[EnergyMeter.FeatureId];

                // Convert.ToBoolean gives false for a null value and otherwise accepts only "true"
                // or "false" text.
                if (featureParameters.ContainsKey(ENERGY_METER_AUTO_RESET_ENERGY_CONSUMED_ENABLED))
                    deviceProperties.AutoResetEnergyConsumedEnabled =
                    Convert.ToBoolean(featureParameters[ENERGY_METER_AUTO_RESET_ENERGY_CONSUMED_ENABLED]);
            }
        }

        /// <summary>
        /// Maps line switch feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapForLineSwitchFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Each LineSwitch key is independent. The Note1 maximum is an integer and every other
            // key is a bool.Parse boolean.
            if (features.ContainsKey(LineSwitch.FeatureId))
            {
                var featureParameters = features[LineSwitch.FeatureId];

                if (featureParameters.ContainsKey(LINESWITCH_HAS_ENABLED))
                    deviceProperties.LineSwitchHasEnabled = bool.Parse(featureParameters[LINESWITCH_HAS_ENABLED]);

                if (featureParameters.ContainsKey(LINESWITCH_SHOW_NOTE_2))
                    deviceProperties.LineSwitchShowNote2 = bool.Parse(featureParameters[LINESWITCH_SHOW_NOTE_2]);

                if (featureParameters.ContainsKey(LINESWITCH_NOTE_1_HIGH_VOLTAGE_MAX_VALUE))
                    deviceProperties.LineSwitchNote1HighVoltageMaxValue = int.Parse(featureParameters[LINESWITCH_NOTE_1_HIGH_VOLTAGE_MAX_VALUE]);

                if (featureParameters.ContainsKey(LINESWITCH_SHOW_FADE_OPTIONS))
                    deviceProperties.LineSwitchShowFadeOptions = bool.Parse(featureParameters[LINESWITCH_SHOW_FADE_OPTIONS]);

                if (featureParameters.ContainsKey(LINESWITCH_HAS_LEVEL_TWO))
                    deviceProperties.LineSwitchHasLevelTwo = bool.Parse(featureParameters[LINESWITCH_HAS_LEVEL_TWO]);
            }
        }

        /// <summary>
        /// Maps Luminaire Production Test feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapLpt(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(Lpt.FeatureId))
            {
                var featureParameters = features[Lpt.FeatureId];

                // The mask text is parsed as a 32-bit integer and split into four bytes in the
                // machine's byte order. On a little-endian machine "258" (0x00000102) becomes [2,
                // 1, 0, 0], and "-1" becomes [255, 255, 255, 255].
                if (featureParameters.ContainsKey(LPT_TEST_ID_MASK))
                    deviceProperties.LptTestIdMask = BitConverter.GetBytes(int.Parse(featureParameters[LPT_TEST_ID_MASK])).ToList();
            }
        }

        /// <summary>
        /// Maps MinDimLevelOneToTenVolt feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapMinDimLevelOneToTenVolt(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Reads the MinDimLevelOneToTenVolt dictionary. Each key is optional, and the booleans
            // and numbers follow different parsing rules, noted per line below.
            if (features.ContainsKey(MinDimLevelOneToTenVolt.FeatureId))
            {
                var featureParameters = features[MinDimLevelOneToTenVolt.FeatureId];

                // Min and max are independent integers, stored as given.
                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_MIN))
                    deviceProperties.MinDimLvl1To10VMin = int.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_MIN]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_MAX))
                    deviceProperties.MinDimLvl1To10VMax = int.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_MAX]);

                // bool.Parse here means these flags must be written as "true" or "false", not as 0
                // or 1.
                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_ENABLED))
                    deviceProperties.MinDimLvl1To10VHasEnabled = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_HAS_ENABLED]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_CURVE_SELECTION))
                    deviceProperties.MinDimLvl1To10VCurveSelection = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_CURVE_SELECTION]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_CURVED_SELECTABLE))
                    deviceProperties.MinDimLvl1To10VCurvedSelectable = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_CURVED_SELECTABLE]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_8_V_LINEAR_SELECTABLE))
                    deviceProperties.MinDimLvl1To8VLinearSelectable = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_8_V_LINEAR_SELECTABLE]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_8_V_LOG_SELECTABLE))
                    deviceProperties.MinDimLvl1To8VLogSelectable = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_8_V_LOG_SELECTABLE]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_9_V_LINEAR_SELECTABLE))
                    deviceProperties.MinDimLvl1To9VLinearSelectable = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_9_V_LINEAR_SELECTABLE]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_9_V_REVERSED_LINEAR_SELECTABLE))
                    deviceProperties.MinDimLvl1To9VReversedLinearSelectable = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_9_V_REVERSED_LINEAR_SELECTABLE]);
                
                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_0_TO_5_V_REVERSED_LINEAR_SELECTABLE))
                    deviceProperties.MinDimLvl0To5VReversedLinearSelectable = bool.Parse(featureParameters[MIN_DIM_LEVEL_0_TO_5_V_REVERSED_LINEAR_SELECTABLE]);
                
                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_DIM_TO_OFF))
                    deviceProperties.HasDimToOff = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_HAS_DIM_TO_OFF]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFENABLED))
                { 
                    // Parsed as a number and then turned into a boolean, so "0" gives false, and
                    // "1" or "2" give true. "true" throws FormatException because Convert.ToInt32
                    // needs digits.
                    int value = Convert.ToInt32(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFENABLED]);
                    deviceProperties.HasDimOffEnabled = Convert.ToBoolean(value);
                }

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFTHRESHOLD))
                    deviceProperties.HasDimOffThreshold = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFTHRESHOLD]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_FASTFADE))
                    deviceProperties.HasFastFade = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_HAS_FASTFADE]);

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_FADEONFADEOFF))
                    deviceProperties.HasFadeOnFadeOff = bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_HAS_FADEONFADEOFF]);

                // Text is parsed as a boolean and stored as an integer: "true" gives 1 and "false"
                // gives 0. A numeric string such as "5" throws FormatException.
                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_MinDimCurrentLevel))
                    deviceProperties.MinDimCurrentLevel = Convert.ToInt32(bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_MinDimCurrentLevel]));

                if (featureParameters.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HasMinDimCurrentLevel))
                    deviceProperties.HasMinDimCurrentLevel = Convert.ToInt32(bool.Parse(featureParameters[MIN_DIM_LEVEL_1_TO_10_V_HasMinDimCurrentLevel]));

                // Convert.ToInt32 parses like int.Parse for non-null text but returns 0 for null.
                // The maximum and default below use int.Parse, which throws on null instead.
                if (featureParameters.ContainsKey(MIN_DIM_CURRENT_1_TO_10_V_MinDimCurrentLevelValue))
                    deviceProperties.HasMinimumMinDimCurrentLevel = Convert.ToInt32(featureParameters[MIN_DIM_CURRENT_1_TO_10_V_MinDimCurrentLevelValue]);

                if (featureParameters.ContainsKey(MIN_DIM_CURRENT_1_TO_10_V_MaxDimCurrentLevelValue))
                    deviceProperties.HasMaximumMinDimCurrentLevel = int.Parse(featureParameters[MIN_DIM_CURRENT_1_TO_10_V_MaxDimCurrentLevelValue]);

                if (featureParameters.ContainsKey(MIN_DIM_CURRENT_1_TO_10_V_DefaultDimCurrentLevelValue))
                    deviceProperties.HasDefaultDimCurrentLevel = int.Parse(featureParameters[MIN_DIM_CURRENT_1_TO_10_V_DefaultDimCurrentLevelValue]);
            }
        }

        /// <summary>
        /// Maps Fenrara feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapFenrara(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // FenraraIndoor is the only feature that sets defaults: when its keys are absent, the
            // configurable-shutdown flag becomes true and the start/stop delta becomes 8. Other
            // mappers leave absent values untouched.
            if (features.ContainsKey(FenraraIndoor.FeatureId))
            {
                var fenraraIndoorParameters = features[FenraraIndoor.FeatureId];
                // Set to true as soon as the indoor feature exists, whether or not Startdim or
                // Stopdim keys are present.
                deviceProperties.Startstopdimhasvalue = true;

                // Without the key the flag is forced to true rather than kept, so a value set
                // earlier by the caller is replaced.
                if (fenraraIndoorParameters.ContainsKey(FENRARA_INDOOR_SHUTDOWN_CONFIGURABLE))
                    deviceProperties.ShutdownTemperatureFenraraConfigurable = bool.Parse(fenraraIndoorParameters[FENRARA_INDOOR_SHUTDOWN_CONFIGURABLE]);
                else
                    deviceProperties.ShutdownTemperatureFenraraConfigurable = true;

                // With no delta key, 8 is written. A declared "DimStartStopDelta"="5" stores 5.
                if (fenraraIndoorParameters.ContainsKey(FENRARA_INDOOR_DIM_START_STOP_DELTA))
                    deviceProperties.DimStartStopDelta = int.Parse(fenraraIndoorParameters[FENRARA_INDOOR_DIM_START_STOP_DELTA]);
                else
                    deviceProperties.DimStartStopDelta = 8;

                if (fenraraIndoorParameters.ContainsKey(FENRARA_HAS_LED_LIGHT_ENGINES))
                    deviceProperties.HasLedLightEngines = bool.Parse(fenraraIndoorParameters[FENRARA_HAS_LED_LIGHT_ENGINES]);

                if (fenraraIndoorParameters.ContainsKey(FENRARA_AVAILABLE_NTCS))
                {
                    string availableNtcs = fenraraIndoorParameters[FENRARA_AVAILABLE_NTCS];
                    // Entries are not trimmed, so "Ntc1;Ntc3" enables Ntc1 and Ntc3, while "Ntc1;
                    // Ntc3" enables only Ntc1 because " Ntc3" does not match.
                    var ntcs = availableNtcs.Split(';');
                    // Once the list key exists, all five flags are assigned. An NTC not named in
                    // the list is set to false, not left as before.
                    deviceProperties.Ntc3Selectable = ntcs.Contains("Ntc3");
                    deviceProperties.Ntc4Selectable = ntcs.Contains("Ntc4");
                    deviceProperties.Ntc1Selectable = ntcs.Contains("Ntc1");
                    deviceProperties.Ntc2Selectable = ntcs.Contains("Ntc2");
                    deviceProperties.Ntc5Selectable = ntcs.Contains("Ntc5");
                }

                if (fenraraIndoorParameters.ContainsKey(FENRARA_ENABLED))
                    deviceProperties.FenraraEnabled = bool.Parse(fenraraIndoorParameters[FENRARA_ENABLED]);

                // Parsed as an integer and then turned into a boolean: "0" gives false and any
                // other number gives true. "true" throws FormatException.
                if (fenraraIndoorParameters.ContainsKey(FENRARA_LIGHTENGINE_ENABLED))
                    deviceProperties.LightEnginesEnabled = Convert.ToBoolean(int.Parse(fenraraIndoorParameters[FENRARA_LIGHTENGINE_ENABLED]));

                if (fenraraIndoorParameters.ContainsKey(FENRARA_NTCSELECTEDINDEX))
                    deviceProperties.NtcSelectedIndex = int.Parse(fenraraIndoorParameters[FENRARA_NTCSELECTEDINDEX]);

                if (fenraraIndoorParameters.ContainsKey(FENRARA_BETA))
                    deviceProperties.Beta = int.Parse(fenraraIndoorParameters[FENRARA_BETA]);

                if (fenraraIndoorParameters.ContainsKey(FENRARA_RESISTANCE))
                    deviceProperties.Resistance = int.Parse(fenraraIndoorParameters[FENRARA_RESISTANCE]);

                // Startdim, Stopdim, Shutdown and Dimlevel are read independently with no ordering
                // check.
                if (fenraraIndoorParameters.ContainsKey(FENRARA_STARTDIM))
                {
                    deviceProperties.Startstopdimhasvalue = true;
                    deviceProperties.Startdim = int.Parse(fenraraIndoorParameters[FENRARA_STARTDIM]);
                }

                if (fenraraIndoorParameters.ContainsKey(FENRARA_STOPDIM))
                {
                    deviceProperties.Startstopdimhasvalue = true;
                    deviceProperties.Stopdim = int.Parse(fenraraIndoorParameters[FENRARA_STOPDIM]);
                }

                if (fenraraIndoorParameters.ContainsKey(FENRARA_SHUTDOWN))
                    deviceProperties.Shutdown = int.Parse(fenraraIndoorParameters[FENRARA_SHUTDOWN]);

                if (fenraraIndoorParameters.ContainsKey(FENRARA_DIMLEVEL))
                    deviceProperties.Dimlevel = int.Parse(fenraraIndoorParameters[FENRARA_DIMLEVEL]);
            }
        }

        /// <summary>
        /// Maps Fenrara feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapFenraraOutdoor(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Only the two shared flags are read from the outdoor feature. Because this runs after
            // MapFenrara, they override the indoor values, while all indoor-only values stay.
            if (features.ContainsKey(FenraraOutdoor.FeatureId))
            {
                var fenraraOutdoorParameters = features[FenraraOutdoor.FeatureId];

                // Absent outdoor keys leave the indoor values in place. Only keys actually present
                // replace them.
                if (fenraraOutdoorParameters.ContainsKey(FENRARA_HAS_LED_LIGHT_ENGINES))
                    deviceProperties.HasLedLightEngines = bool.Parse(fenraraOutdoorParameters[FENRARA_HAS_LED_LIGHT_ENGINES]);

                if (fenraraOutdoorParameters.ContainsKey(FENRARA_ENABLED))
                    deviceProperties.FenraraEnabled = bool.Parse(fenraraOutdoorParameters[FENRARA_ENABLED]);
            }
        }

        /// <summary>
        /// Maps NtcOnLedSet feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapNtcOnLedSet(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Resistor bounds are independent integers. The two warning flags are parsed with
            // bool.Parse.
            if (features.ContainsKey(NtcOnLedSet.FeatureId))
            {
                var featureParameters = features[NtcOnLedSet.FeatureId];

                // Min and max resistor values are stored as given, without comparison.
                if (featureParameters.ContainsKey(NTC_ON_LED_SET_MIN_RESISTOR))
                    deviceProperties.LedSetMinResistorValue = int.Parse(featureParameters[NTC_ON_LED_SET_MIN_RESISTOR]);

                if (featureParameters.ContainsKey(NTC_ON_LED_SET_MAX_RESISTOR))
                    deviceProperties.LedSetMaxResistorValue = int.Parse(featureParameters[NTC_ON_LED_SET_MAX_RESISTOR]);

                if (featureParameters.ContainsKey(NTC_ON_LED_SET_SHOW_LEDSET_WARNING_ON_LANRALIN_TAB))
                    deviceProperties.ShowNtcOnLedSetWarningOnLanralinTab =
                        bool.Parse(featureParameters[NTC_ON_LED_SET_SHOW_LEDSET_WARNING_ON_LANRALIN_TAB]);

                if (featureParameters.ContainsKey(NTC_ON_LED_SET_SHOW_LANRALIN_WARNING_ON_LEDSET_TAB))
                    deviceProperties.ShowLanralinWarningOnNtcOnLedSetTab =
                        bool.Parse(featureParameters[NTC_ON_LED_SET_SHOW_LANRALIN_WARNING_ON_LEDSET_TAB]);
            }
        }

        /// <summary>
        /// Maps SelfContainedEmergency feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapSelfContainedEmergency(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(SelfContainedEmergency.FeatureId))
            {
                var featureParameters = features[SelfContainedEmergency.FeatureId];

                if (featureParameters.ContainsKey(TRUSTSIGHT_EMERGENCY_BATTERY_TYPE))
                {
                    // The text is used as a key into _batteryTypes, and the stored value is 0, 1
                    // or 2. A string that is not a key throws KeyNotFoundException, and the
                    // comparison is case-sensitive.
                    deviceProperties.SelfContainedEmergencyBatteryType =
                        _batteryTypes[featureParameters[TRUSTSIGHT_EMERGENCY_BATTERY_TYPE]];
                }

                if (featureParameters.ContainsKey(TRUSTSIGHT_EMERGENCY_BATTERY_TYPE_CONFIGURABLE))
                {
                    // Convert.ToBoolean gives false for a null value and otherwise needs "true" or
                    // "false".
                    deviceProperties.SelfContainedEmergencyBatteryTypeConfigurable =
                     Convert.ToBoolean(featureParameters[TRUSTSIGHT_EMERGENCY_BATTERY_TYPE_CONFIGURABLE]);
                }
            }
        }

        /// <summary>
        /// Maps SrBridgeLoadSpecification feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapSrBridgeLoadSpecification(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(SrBridgeLoadSpecification.FeatureId))
            {
                var featureParameters = features[SrBridgeLoadSpecification.FeatureId];

                // The power limit is an integer. The three flags below use bool.Parse.
                if (featureParameters.ContainsKey(SRB_MAX_POWER_LIMIT))
                    deviceProperties.SrbMaxPowerLimit = int.Parse(featureParameters[SRB_MAX_POWER_LIMIT]);

                // EnabledFeatures is read as one boolean. A list-style value such as "A;B" throws
                // FormatException.
                if (featureParameters.ContainsKey(SRB_ENABLED_FEATURES))
                    deviceProperties.SrbEnabledFeatures = bool.Parse(featureParameters[SRB_ENABLED_FEATURES]);

                if (featureParameters.ContainsKey(SRB_HAS_ENABLED))
                    deviceProperties.SrbHasEnabled = bool.Parse(featureParameters[SRB_HAS_ENABLED]);

                if (featureParameters.ContainsKey(MIN_LAMP_DETECTION_DIM_LEVEL_ENABLED))
                    deviceProperties.MinLampDetectionDimLevelEnabled =
                        bool.Parse(featureParameters[MIN_LAMP_DETECTION_DIM_LEVEL_ENABLED]);
            }
        }

        /// <summary>
        /// Maps SrPowerSupply feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapSrPowerSupply(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(SrPowerSupply.FeatureId))
            {
                var featureParameters = features[SrPowerSupply.FeatureId];

                // The four Has flags and the five setting flags are all independent bool.Parse
                // values. A Has flag does not gate the matching setting.
                if (featureParameters.ContainsKey(HAS_SR_PSU_CURRENT_SELECT))
                    deviceProperties.HasSrPsuCurrentSelect = bool.Parse(featureParameters[HAS_SR_PSU_CURRENT_SELECT]);

                if (featureParameters.ContainsKey(HAS_SR_PSU_AUTO_DISABLE))
                    deviceProperties.HasSrPsuAutoDisable = bool.Parse(featureParameters[HAS_SR_PSU_AUTO_DISABLE]);

                if (featureParameters.ContainsKey(HAS_SR_PSU_HEART_BEAT))
                    deviceProperties.HasSrPsuHeartBeat = bool.Parse(featureParameters[HAS_SR_PSU_HEART_BEAT]);

                if (featureParameters.ContainsKey(HAS_SR_PSU_LAST_GASP))
                    deviceProperties.HasSrPsuLastGasp = bool.Parse(featureParameters[HAS_SR_PSU_LAST_GASP]);

                // SrPsuEnabled is read independently of the Has flags above.
                if (featureParameters.ContainsKey(SR_PSU_ENABLED))
                    deviceProperties.SrPsuEnabled = bool.Parse(featureParameters[SR_PSU_ENABLED]);

                if (featureParameters.ContainsKey(SR_PSU_CURRENT_SELECT))
                    deviceProperties.SrPsuCurrentSelect = bool.Parse(featureParameters[SR_PSU_CURRENT_SELECT]);

                if (featureParameters.ContainsKey(SR_PSU_AUTO_DISABLE))
                    deviceProperties.SrPsuAutoDisable = bool.Parse(featureParameters[SR_PSU_AUTO_DISABLE]);

                if (featureParameters.ContainsKey(SR_PSU_HEARTBEAT_ENABLE))
                    deviceProperties.SrPsuHBEnable = bool.Parse(featureParameters[SR_PSU_HEARTBEAT_ENABLE]);

                if (featureParameters.ContainsKey(SR_PSU_LAST_GASP_ENABLE))
                    deviceProperties.SrPsuLastGaspEnable = bool.Parse(featureParameters[SR_PSU_LAST_GASP_ENABLE]);
            }
        }

        /// <summary>
        /// Maps StartUpFadeTime feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapStartUpFadeTime(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(StartUpFadeTime.FeatureId))
            {
                var featureParameters = features[StartUpFadeTime.FeatureId];

                // Min and max AST values are independent integers and are not compared.
                if (featureParameters.ContainsKey(AST_MIN))
                    deviceProperties.MinimumAstValue = int.Parse(featureParameters[AST_MIN]);
                
                if (featureParameters.ContainsKey(AST_MAX))
                    deviceProperties.MaximumAstValue = int.Parse(featureParameters[AST_MAX]);
                
                // ushort.Parse accepts 0 to 65535, so "-1" or "70000" throws OverflowException.
                if (featureParameters.ContainsKey(AST_UNIT))
                    deviceProperties.AstUnit = ushort.Parse(featureParameters[AST_UNIT]);
            }
        }

        /// <summary>
        /// Maps StepDimming feature
        /// </summary>
       /// <param name="features">Feature parameters</param>
       /// <param name="deviceProperties">Device properties.</param>
        private static void MapStepDimming(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(StepDimming.FeatureId))
            {
                var featureParameters = features[StepDimming.FeatureId];

                // Six independent integer levels. Bi, TriLine1 and TriLine2 each have their own
                // min/max pair, and none is compared.
                if (featureParameters.ContainsKey(STEPDIMMING_BI_DIM_LEVEL_MIN))
                    deviceProperties.BiMinDimLevel = int.Parse(featureParameters[STEPDIMMING_BI_DIM_LEVEL_MIN]);

                if (featureParameters.ContainsKey(STEPDIMMING_BI_DIM_LEVEL_MAX))
                    deviceProperties.BiMaxDimLevel = int.Parse(featureParameters[STEPDIMMING_BI_DIM_LEVEL_MAX]);

                if (featureParameters.ContainsKey(STEPDIMMING_TRILINE1_DIM_LEVEL_MIN))
                    deviceProperties.TriLine1MinDimLevel = int.Parse(featureParameters[STEPDIMMING_TRILINE1_DIM_LEVEL_MIN]);

                if (featureParameters.ContainsKey(STEPDIMMING_TRILINE1_DIM_LEVEL_MAX))
                    deviceProperties.TriLine1MaxDimLevel = int.Parse(featureParameters[STEPDIMMING_TRILINE1_DIM_LEVEL_MAX]);

                if (featureParameters.ContainsKey(STEPDIMMING_TRILINE2_DIM_LEVEL_MIN))
                    deviceProperties.TriLine2MinDimLevel = int.Parse(featureParameters[STEPDIMMING_TRILINE2_DIM_LEVEL_MIN]);

                if (featureParameters.ContainsKey(STEPDIMMING_TRILINE2_DIM_LEVEL_MAX))
                    deviceProperties.TriLine2MaxDimLevel = int.Parse(featureParameters[STEPDIMMING_TRILINE2_DIM_LEVEL_MAX]);

                // bool.Parse, so this must be "true" or "false" text.
                if (featureParameters.ContainsKey(STEPDIMMING_HAS_ENABLED))
                    deviceProperties.StepDimmingHasEnabled = bool.Parse(featureParameters[STEPDIMMING_HAS_ENABLED]);
            }
        }

        /// <summary>
        /// Maps Uart feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapUart(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Written with the fully qualified type name, but it follows the same pattern as the
            // other mappers.
            if (features.ContainsKey(Utility.FeatureSet.UART.FeatureId))
            {
                var featureParameters = features[Utility.FeatureSet.UART.FeatureId];

                // The key text equals the multi-channel count keys, but the value lands in the
                // UART-specific properties.
                if (featureParameters.ContainsKey(UART_MAX_NUMBER_OF_CHANNELS))
                    deviceProperties.UARTMaxNumberOfChannels = int.Parse(featureParameters[UART_MAX_NUMBER_OF_CHANNELS]);

                if (featureParameters.ContainsKey(UART_MIN_NUMBER_OF_CHANNELS))
                    deviceProperties.UARTMinNumberOfChannels = int.Parse(featureParameters[UART_MIN_NUMBER_OF_CHANNELS]);
                
                // The three protocol values are integers, not booleans, so "1" is valid and "true"
                // throws.
                if (featureParameters.ContainsKey(UNIDIRECTIONAL_MODBUS))
                    deviceProperties.UniDirectionalModbus = int.Parse(featureParameters[UNIDIRECTIONAL_MODBUS]);
                
                if (featureParameters.ContainsKey(BIDIRECTIONAL_MODBUS))
                    deviceProperties.BidirectionalModbus = int.Parse(featureParameters[BIDIRECTIONAL_MODBUS]);

                if (featureParameters.ContainsKey(DALI_OVER_UART))
                    deviceProperties.DALIOverUART = int.Parse(featureParameters[DALI_OVER_UART]);
            }
        }

        /// <summary>
        /// Maps CodedMains feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapCodedMains(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Both CodedMains flags use bool.Parse and are read independently.
            if (features.ContainsKey(Utility.FeatureSet.CodedMains.FeatureId))
            {
                var featureParameters = features[Utility.FeatureSet.CodedMains.FeatureId];

                if (featureParameters.ContainsKey(CODEDMAINSOVERRIDE))
                    deviceProperties.CodedMainsOverride = bool.Parse(featureParameters[CODEDMAINSOVERRIDE]);

                if (featureParameters.ContainsKey(CODEDMAINSFASTFADETIME))
                    deviceProperties.CodedMainsFastFadeTime = bool.Parse(featureParameters[CODEDMAINSFASTFADETIME]);
            }
        }

        /// <summary>
        /// Maps TunableWhite feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapTunableWhite(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Reads the whole TunableWhite dictionary. Cool and warm primaries are delegated to
            // MapCool and MapWarm, which receive the same inner dictionary.
            if (features.ContainsKey(TunableWhite.FeatureId))
            {
                var featureParameters = features[TunableWhite.FeatureId];

                // ushort.Parse limits the CCT values to 0 to 65535. A value such as "70000" throws
                // OverflowException.
                if (featureParameters.ContainsKey(TW_CCT_MINIMUM_LANRALIN))
                    deviceProperties.CctMinimumLanralin = ushort.Parse(featureParameters[TW_CCT_MINIMUM_LANRALIN]);
                
                if (featureParameters.ContainsKey(TW_CCT_MAXIMUM_LANRALIN))
                    deviceProperties.CctMaximumLanralin = ushort.Parse(featureParameters[TW_CCT_MAXIMUM_LANRALIN]);
                
                // byte.Parse limits this value to 0 to 255.
                if (featureParameters.ContainsKey(TW_CCT_LIGHT_OUTPUT_CONTROL_OPTIONS))
                    deviceProperties.CctLightOutputControlOptions = byte.Parse(featureParameters[TW_CCT_LIGHT_OUTPUT_CONTROL_OPTIONS]);

                // MapCool runs before MapWarm. The two write disjoint properties, so swapping them
                // changes nothing except which one throws first on bad input.
                MapCool(deviceProperties, featureParameters);
                MapWarm(deviceProperties, featureParameters);

                // PowerOnTc may be replaced later by TouchAndDim's PowerOnCCT, because
                // MapTouchAndDim runs after this mapper.
                if (featureParameters.ContainsKey(TW_POWER_ON_TC))
                    deviceProperties.PowerOnTc = ushort.Parse(featureParameters[TW_POWER_ON_TC]);

                if (featureParameters.ContainsKey(TW_COOL_LANRALIN))
                    deviceProperties.CoolLanralin = ushort.Parse(featureParameters[TW_COOL_LANRALIN]);
                
                if (featureParameters.ContainsKey(TW_WARM_LANRALIN))
                    deviceProperties.WarmLanralin = ushort.Parse(featureParameters[TW_WARM_LANRALIN]);
                
                if (featureParameters.ContainsKey(TW_SYSTEM_FAILURE_TC))
                    deviceProperties.SystemFailureTc = ushort.Parse(featureParameters[TW_SYSTEM_FAILURE_TC]);
                
                // Parsed as byte, unlike the ushort temperatures above, so it must lie in 0 to
                // 255.
                if (featureParameters.ContainsKey(TW_LIGHT_OUTPUT_OVER_TC))
                    deviceProperties.LightOutputOverTc = byte.Parse(featureParameters[TW_LIGHT_OUTPUT_OVER_TC]);

                // FlexTuneProperties is parsed as a full int.
                if (featureParameters.ContainsKey(TW_FLEXTUNE_PROPERTIES))
                    deviceProperties.FlexTuneProperties = int.Parse(featureParameters[TW_FLEXTUNE_PROPERTIES]);
            }
        }

        /// <summary>
        /// Maps MultiConfigMode feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapMultiConfigMode(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Every mode key is optional and parsed as a byte. Keys are matched exactly, so a
            // value for "1x209Tc+RGBWAF+xy" without spaces would not be found.
            if (features.ContainsKey(MultiConfigMode.FeatureId))
            {
                var featureParameters = features[MultiConfigMode.FeatureId];

                // byte.Parse accepts only 0 to 255, and anything else in these mode values throws
                // OverflowException or FormatException.
                if (featureParameters.ContainsKey(ONE_OF_207))
                    deviceProperties.OneOf207 = byte.Parse(featureParameters[ONE_OF_207]);
                
                if (featureParameters.ContainsKey(TWO_OF_207))
                    deviceProperties.TwoOf207 = byte.Parse(featureParameters[TWO_OF_207]);
                
                if (featureParameters.ContainsKey(THREE_OF_207))
                    deviceProperties.ThreeOf207 = byte.Parse(featureParameters[THREE_OF_207]);
                
                if (featureParameters.ContainsKey(FOUR_OF_207))
                    deviceProperties.FourOf207 = byte.Parse(featureParameters[FOUR_OF_207]);
                
                if (featureParameters.ContainsKey(ONE_OF_209_TC))
                    deviceProperties.OneOf209TC = byte.Parse(featureParameters[ONE_OF_209_TC]);
                
                if (featureParameters.ContainsKey(TWO_OF_209_TC))
                    deviceProperties.TwoOf209TC = byte.Parse(featureParameters[TWO_OF_209_TC]);
                
                if (featureParameters.ContainsKey(ONE_OF_209_RGBWAF))
                    deviceProperties.OneOf209RGBWAF = byte.Parse(featureParameters[ONE_OF_209_RGBWAF]);
                
                if (featureParameters.ContainsKey(ONE_OF_209_RGBWAFPLUSXY))
                    deviceProperties.OneOf209RGBWAFPlusXY = byte.Parse(featureParameters[ONE_OF_209_RGBWAFPLUSXY]);
                
                if (featureParameters.ContainsKey(ONE_OF_207_PLUUS_ONE_OF_209_TC))
                    deviceProperties.OneOf207PlusOneOf209TC = byte.Parse(featureParameters[ONE_OF_207_PLUUS_ONE_OF_209_TC]);
                
                // The default mode is stored as a byte on its own and is not checked against which
                // modes were declared.
                if (featureParameters.ContainsKey(DEFAULT_MULTICONFIGMODE))
                    deviceProperties.DefaultConfigurationMode = byte.Parse(featureParameters[DEFAULT_MULTICONFIGMODE]);
            }
        }

        /// <summary>
        /// Maps Touch and Dim feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapTouchAndDim(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Runs after MapTunableWhite, so a PowerOnCCT value here replaces the TunableWhite
            // PowerOnTc.
            if (features.ContainsKey(TouchAndDim.FeatureId))
            {
                var featureParameters = features[TouchAndDim.FeatureId];

                if (featureParameters.ContainsKey(TD_TOUCHDIM_ENABLED))
                    deviceProperties.TouchDimEnabled = bool.Parse(featureParameters[TD_TOUCHDIM_ENABLED]);

                if (featureParameters.ContainsKey(TD_TUNABLE_WHITE_ENABLED))
                    deviceProperties.TouchDimTWEnabled = bool.Parse(featureParameters[TD_TUNABLE_WHITE_ENABLED]);
                
                // The value is parsed as ushort, the same type TunableWhite uses for PowerOnTc.
                if (featureParameters.ContainsKey(TD_POWER_ON_CCT))
                    deviceProperties.PowerOnTc = ushort.Parse(featureParameters[TD_POWER_ON_CCT]);
            }
        }

        /// <summary>
        /// Maps FCC Red feature
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapFccRedFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Reads the FccRed dictionary. The interfaces value is a byte and the test mask is
            // stored as bytes.
            if (features.ContainsKey(FccRed.FeatureId))
            {
                var fccRedFeatureParameters = features[FccRed.FeatureId];
                // byte.Parse accepts 0 to 255.
                if (fccRedFeatureParameters.ContainsKey(FCC_RED_WIRELESS_INTERFACES))
                    deviceProperties.FccRedWirelessInterfaces = byte.Parse(fccRedFeatureParameters[FCC_RED_WIRELESS_INTERFACES]);
                
                if (fccRedFeatureParameters.ContainsKey(FCC_RED_TEST_ID_MASK))
                    deviceProperties.FccRedTestIdMask = BitConverter.GetBytes(int.Parse(fccRedFeatureParameters[FCC_RED_TEST_ID_MASK])).ToList();
            }
        }

        /// <summary>
        /// Maps TxPower featuer.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapTxPowerFeature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Returns early when the TxPower feature is absent, leaving both limits unchanged.
            if (!features.ContainsKey(TxPower.FeatureId))
                return;

            var txPowerFeatureParameters = features[TxPower.FeatureId];

            string txPowerMinimum;
            // TryGetValue does the presence check and the read in one lookup. sbyte.Parse accepts
            // -128 to 127, so "-20" is stored and "200" throws OverflowException.
            if (txPowerFeatureParameters.TryGetValue(TX_POWER_MINIMUM, out txPowerMinimum))
                deviceProperties.TxPowerMinimum = sbyte.Parse(txPowerMinimum);

            string txPowerMaximum;
            if (txPowerFeatureParameters.TryGetValue(TX_POWER_MAXIMUM, out txPowerMaximum))
                deviceProperties.TxPowerMaximum = sbyte.Parse(txPowerMaximum);
        }

        /// <summary>
        /// Maps Dali209 feature.
        /// </summary>
        /// <param name="features">Feature parameters</param>
        /// <param name="deviceProperties">Device properties.</param>
        private static void MapDali209Feature(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            // Only the two physical extremes are read, each as an independent integer.
            if (features.ContainsKey(Dali209.FeatureId))
            {
                var feature = features[Dali209.FeatureId];

                // Stored in the Dali209 properties, which are separate from TunableWhite's
                // TcPhysicalCoolest and TcPhysicalWarmest.
                if (feature.ContainsKey(DALI209_TC_PHYSICAL_COOLEST))
                    deviceProperties.Dali209TCPhysicalCoolest = int.Parse(feature[DALI209_TC_PHYSICAL_COOLEST]);
                
                if (feature.ContainsKey(DALI209_TC_PHYSICAL_WARMEST))
                    deviceProperties.Dali209TCPhysicalWarmest = int.Parse(feature[DALI209_TC_PHYSICAL_WARMEST]);
            }
        }

        #region Tunable White

        /// <summary>
        /// Reads the cool-channel values from the TunableWhite dictionary. The coordinates use
        /// ushort and the physical temperature, rated lumen and current use int.
        /// </summary>
        private static void MapCool(DeviceProperties deviceProperties, Dictionary<string, string> featureParameters)
        {
            if (featureParameters.ContainsKey(TW_COOL_X))
                deviceProperties.CoolX = ushort.Parse(featureParameters[TW_COOL_X]);
            
            if (featureParameters.ContainsKey(TW_COOL_Y))
                deviceProperties.CoolY = ushort.Parse(featureParameters[TW_COOL_Y]);

            // TcPhysicalCoolest is parsed as int even though the other TunableWhite temperatures
            // are ushort, so negative text passes here.
            if (featureParameters.ContainsKey(TW_TC_PHYSICAL_COOLEST))
                deviceProperties.TcPhysicalCoolest = int.Parse(featureParameters[TW_TC_PHYSICAL_COOLEST]);
            
            if (featureParameters.ContainsKey(TW_COOL_RATED_LM))
                deviceProperties.CoolRatedLm = int.Parse(featureParameters[TW_COOL_RATED_LM]);
            
            if (featureParameters.ContainsKey(TW_COOL_RATED_CURRENT))
                deviceProperties.CoolRatedCurrent = int.Parse(featureParameters[TW_COOL_RATED_CURRENT]);
        }

        /// <summary>
        /// The mirror of MapCool for the warm channel, with the same key pattern and parse types.
        /// </summary>
        private static void MapWarm(DeviceProperties deviceProperties, Dictionary<string, string> featureParameters)
        {
            if (featureParameters.ContainsKey(TW_WARM_X))
                deviceProperties.WarmX = ushort.Parse(featureParameters[TW_WARM_X]);
            
            if (featureParameters.ContainsKey(TW_WARM_Y))
                deviceProperties.WarmY = ushort.Parse(featureParameters[TW_WARM_Y]);

            // Like the cool value, TcPhysicalWarmest is an int and has no range limit beyond
            // int's.
            if (featureParameters.ContainsKey(TW_TC_PHYSICAL_WARMEST))
                deviceProperties.TcPhysicalWarmest = int.Parse(featureParameters[TW_TC_PHYSICAL_WARMEST]);
            
            if (featureParameters.ContainsKey(TW_WARM_RATED_LM))
                deviceProperties.WarmRatedLm = int.Parse(featureParameters[TW_WARM_RATED_LM]);
            
            if (featureParameters.ContainsKey(TW_WARM_RATED_CURRENT))
                deviceProperties.WarmRatedCurrent = int.Parse(featureParameters[TW_WARM_RATED_CURRENT]);
        }

        #endregion
        #endregion
}
