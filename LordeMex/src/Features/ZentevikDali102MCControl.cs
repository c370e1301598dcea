using FeatureGenerics;
using System;
using System.Windows.Forms;
using NP = LordeMex.Properties.Resources;
using LordeMex.Properties;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    /// <summary>
    /// PCTUIElements
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// 255 is the largest value a byte can hold, so masking with it keeps only the low eight
        /// bits of a value.
        /// </summary>
        private const byte MASK = 255;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorMinLevel;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorMaxLevel;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorFadeTime;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorFadeRate;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorOperatingMode;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorShortAddress;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorScenes;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorGearGroups;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorMinLevel_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorMaxLevel_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorFadeTime_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorFadeRate_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorOperatingMode_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorShortAddress_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorScenes_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorGearGroups_2;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorMinLevel_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorMaxLevel_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorFadeTime_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorFadeRate_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorOperatingMode_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorShortAddress_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorScenes_3;

        /// <summary>
        /// Field containing the status decorator for use in this feature.
        /// </summary>

        private readonly ZentevikStatusDecorator _decoratorGearGroups_3;

        /// <summary>
        /// _configuringAllowed field
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        ///  Feature (Very) Busy?
        /// </summary>
        private bool _holdEvents;

        /// <summary>
        ///This field _powerOnLevel holds the value of UI Element PowerOnLevel for parameter ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS .
        /// </summary>
        private int _powerOnLevel;

        /// <summary>
        ///This field _powerOnLevelMax holds the Max. value - PowerOnLevel - of ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS.
        /// </summary>
        private int _powerOnLevelMax;

        /// <summary>
        ///This field _powerOnLevelMin holds the Min. value - PowerOnLevel - of ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS.
        /// </summary>
        private int _powerOnLevelMin;

        /// <summary>
        /// _powerOnLevelStatus
        /// </summary>
        private BorderStatus _powerOnLevelStatus;

        /// <summary>
        /// _powerOnLevelStatusMessage
        /// </summary>
        private string _powerOnLevelStatusMessage;

        /// <summary>
        ///This field _powerOnLevel2 holds the value of UI Element PowerOnLevel for parameter ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS .
        /// </summary>
        private int _powerOnLevel2;

        /// <summary>
        ///This field _powerOnLevelMax2 holds the Max. value - PowerOnLevel - of ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS.
        /// </summary>
        private int _powerOnLevelMax2;

        /// <summary>
        ///This field _powerOnLevelMin2 holds the Min. value - PowerOnLevel - of ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS.
        /// </summary>
        private int _powerOnLevelMin2;

        /// <summary>
        /// _powerOnLevelStatus2
        /// </summary>
        private BorderStatus _powerOnLevelStatus2;

        /// <summary>
        /// _powerOnLevelStatusMessage2
        /// </summary>
        private string _powerOnLevelStatusMessage2;

        /// <summary>
        ///This field _powerOnLevel3 holds the value of UI Element PowerOnLevel for parameter ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS .
        /// </summary>
        private int _powerOnLevel3;

        /// <summary>
        ///This field _powerOnLevelMax3 holds the Max. value - PowerOnLevel - of ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS.
        /// </summary>
        private int _powerOnLevelMax3;

        /// <summary>
        ///This field _powerOnLevelMin3 holds the Min. value - PowerOnLevel - of ZENTEVIK_DALI_LAMP_POWER_ON_BRIGHTNESS.
        /// </summary>
        private int _powerOnLevelMin3;

        /// <summary>
        /// _powerOnLevelStatus3
        /// </summary>
        private BorderStatus _powerOnLevelStatus3;

        /// <summary>
        /// _powerOnLevelStatusMessage3
        /// </summary>
        private string _powerOnLevelStatusMessage3;

        /// <summary>
        ///This field _systemFailureLevel holds the value of UI Element SystemFailureLevel for parameter ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS .
        /// </summary>
        private int _systemFailureLevel;

        /// <summary>
        ///This field _systemFailureLevelMax holds the Max. value - SystemFailureLevel - of ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS.
        /// </summary>
        private int _systemFailureLevelMax;

        /// <summary>
        ///This field _systemFailureLevelMin holds the Min. value - SystemFailureLevel - of ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS.
        /// </summary>
        private int _systemFailureLevelMin;

        /// <summary>
        /// _systemFailureLevelStatus
        /// </summary>
        private BorderStatus _systemFailureLevelStatus;

        /// <summary>
        /// _systemFailureLevelStatusMessage
        /// </summary>
        private string _systemFailureLevelStatusMessage;

        /// <summary>
        ///This field _systemFailureLevel2 holds the value of UI Element SystemFailureLevel for parameter ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS .
        /// </summary>
        private int _systemFailureLevel2;

        /// <summary>
        ///This field _systemFailureLevelMax2 holds the Max. value - SystemFailureLevel - of ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS.
        /// </summary>
        private int _systemFailureLevelMax2;

        /// <summary>
        ///This field _systemFailureLevelMin2 holds the Min. value - SystemFailureLevel - of ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS.
        /// </summary>
        private int _systemFailureLevelMin2;

        /// <summary>
        /// _systemFailureLevelStatus2
        /// </summary>
        private BorderStatus _systemFailureLevelStatus2;

        /// <summary>
        /// _systemFailureLevelStatusMessage2
        /// </summary>
        private string _systemFailureLevelStatusMessage2;

        /// <summary>
        ///This field _systemFailureLevel3 holds the value of UI Element SystemFailureLevel for parameter ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS .
        /// </summary>
        private int _systemFailureLevel3;

        /// <summary>
        ///This field _systemFailureLevelMax3 holds the Max. value - SystemFailureLevel - of ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS.
        /// </summary>
        private int _systemFailureLevelMax3;

        /// <summary>
        ///This field _systemFailureLevelMin3 holds the Min. value - SystemFailureLevel - of ZENTEVIK_DALI_LAMP_SYSTEM_FAILURE_BRIGHTNESS.
        /// </summary>
        private int _systemFailureLevelMin3;

        /// <summary>
        /// _systemFailureLevelStatus3
        /// </summary>
        private BorderStatus _systemFailureLevelStatus3;

        /// <summary>
        /// _systemFailureLevelStatusMessage3
        /// </summary>
        private string _systemFailureLevelStatusMessage3;

        /// <summary>
        ///This field _maxLevel holds the value of UI Element MaxLevel for parameter ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT .
        /// </summary>
        private int _maxLevel;

        /// <summary>
        ///This field _maxLevelMax holds the Max. value - MaxLevel - of ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT.
        /// </summary>
        private int _maxLevelMax;

        /// <summary>
        ///This field _maxLevelMin holds the Min. value - MaxLevel - of ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT.
        /// </summary>
        private int _maxLevelMin;

        /// <summary>
        ///This field _maxLevelmin_inner holds the value of UI Element MaxLevelmin_inner for parameter ZENTEVIK_DALI_LAMP_LOW_END_LIMIT .
        /// </summary>
        private int _maxLevelminInner;

        /// <summary>
        /// _maxLevelStatus
        /// </summary>
        private BorderStatus _maxLevelStatus;

        /// <summary>
        /// _maxLevelStatusMessage
        /// </summary>
        private string _maxLevelStatusMessage;

        /// <summary>
        ///This field _maxLevel2 holds the value of UI Element MaxLevel for parameter ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT .
        /// </summary>
        private int _maxLevel2;

        /// <summary>
        ///This field _maxLevelMax2 holds the Max. value - MaxLevel - of ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT.
        /// </summary>
        private int _maxLevelMax2;

        /// <summary>
        ///This field _maxLevelMin2 holds the Min. value - MaxLevel - of ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT.
        /// </summary>
        private int _maxLevelMin2;

        /// <summary>
        ///This field _maxLevelmin_inner2 holds the value of UI Element MaxLevelmin_inner for parameter ZENTEVIK_DALI_LAMP_LOW_END_LIMIT .
        /// </summary>
        private int _maxLevelminInner2;

        /// <summary>
        /// _maxLevelStatus2
        /// </summary>
        private BorderStatus _maxLevelStatus2;

        /// <summary>
        /// _maxLevelStatusMessage2
        /// </summary>
        private string _maxLevelStatusMessage2;

        /// <summary>
        ///This field _maxLevel3 holds the value of UI Element MaxLevel for parameter ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT .
        /// </summary>
        private int _maxLevel3;

        /// <summary>
        ///This field _maxLevelMax3 holds the Max. value - MaxLevel - of ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT.
        /// </summary>
        private int _maxLevelMax3;

        /// <summary>
        ///This field _maxLevelMin3 holds the Min. value - MaxLevel - of ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT.
        /// </summary>
        private int _maxLevelMin3;

        /// <summary>
        ///This field _maxLevelmin_inner3 holds the value of UI Element MaxLevelmin_inner for parameter ZENTEVIK_DALI_LAMP_LOW_END_LIMIT .
        /// </summary>
        private int _maxLevelminInner3;

        /// <summary>
        /// _maxLevelStatus3
        /// </summary>
        private BorderStatus _maxLevelStatus3;

        /// <summary>
        /// _maxLevelStatusMessage3
        /// </summary>
        private string _maxLevelStatusMessage3;

        /// <summary>
        ///This field _minLevel holds the value of UI Element MinLevel for parameter ZENTEVIK_DALI_LAMP_LOW_END_LIMIT .
        /// </summary>
        private int _minLevel;

        /// <summary>
        ///This field _minLevelMax holds the Max. value - MinLevel - of ZENTEVIK_DALI_LAMP_LOW_END_LIMIT.
        /// </summary>
        private int _minLevelMax;

        /// <summary>
        ///This field _minLevelMaxInner holds the value of UI Element MinLevelMaxInner for parameter ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT .
        /// </summary>
        private int _minLevelMaxInner;

        /// <summary>
        ///This field _minLevelMin holds the Min. value - MinLevel - of ZENTEVIK_DALI_LAMP_LOW_END_LIMIT.
        /// </summary>
        private int _minLevelMin;

        /// <summary>
        /// _minLevelStatus
        /// </summary>
        private BorderStatus _minLevelStatus;

        /// <summary>
        /// _minLevelStatusMessage
        /// </summary>
        private string _minLevelStatusMessage;

        /// <summary>
        ///This field _minLevel2 holds the value of UI Element MinLevel for parameter ZENTEVIK_DALI_LAMP_LOW_END_LIMIT .
        /// </summary>
        private int _minLevel2;

        /// <summary>
        ///This field _minLevelMax2 holds the Max. value - MinLevel - of ZENTEVIK_DALI_LAMP_LOW_END_LIMIT.
        /// </summary>
        private int _minLevelMax2;

        /// <summary>
        ///This field _minLevelMaxInner2 holds the value of UI Element MinLevelMaxInner for parameter ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT .
        /// </summary>
        private int _minLevelMaxInner2;

        /// <summary>
        ///This field _minLevelMin2 holds the Min. value - MinLevel - of ZENTEVIK_DALI_LAMP_LOW_END_LIMIT.
        /// </summary>
        private int _minLevelMin2;

        /// <summary>
        /// _minLevelStatus2
        /// </summary>
        private BorderStatus _minLevelStatus2;

        /// <summary>
        /// _minLevelStatusMessage2
        /// </summary>
        private string _minLevelStatusMessage2;

        /// <summary>
        ///This field _minLevel3 holds the value of UI Element MinLevel for parameter ZENTEVIK_DALI_LAMP_LOW_END_LIMIT .
        /// </summary>
        private int _minLevel3;

        /// <summary>
        ///This field _minLevelMax3 holds the Max. value - MinLevel - of ZENTEVIK_DALI_LAMP_LOW_END_LIMIT.
        /// </summary>
        private int _minLevelMax3;

        /// <summary>
        ///This field _minLevelMaxInner3 holds the value of UI Element MinLevelMaxInner for parameter ZENTEVIK_DALI_LAMP_HIGH_END_LIMIT .
        /// </summary>
        private int _minLevelMaxInner3;

        /// <summary>
        ///This field _minLevelMin3 holds the Min. value - MinLevel - of ZENTEVIK_DALI_LAMP_LOW_END_LIMIT.
        /// </summary>
        private int _minLevelMin3;

        /// <summary>
        /// _minLevelStatus3
        /// </summary>
        private BorderStatus _minLevelStatus3;

        /// <summary>
        /// _minLevelStatusMessage3
        /// </summary>
        private string _minLevelStatusMessage3;

        /// <summary>
        ///This field _operatingMode holds the value of UI Element OperatingMode for parameter ZENTEVIK_DALI_LAMP_OPERATING_MODE .
        /// </summary>
        private int _operatingMode;

        /// <summary>
        ///This field _operatingModeMax holds the Max. value - OperatingMode - of ZENTEVIK_DALI_LAMP_OPERATING_MODE.
        /// </summary>
        private decimal _operatingModeMax;

        /// <summary>
        /// _operatingModeStatus
        /// </summary>
        private BorderStatus _operatingModeStatus;

        /// <summary>
        /// _operatingModeStatusMessage
        /// </summary>
        private string _operatingModeStatusMessage;

        /// <summary>
        ///This field _operatingMode2 holds the value of UI Element OperatingMode for parameter ZENTEVIK_DALI_LAMP_OPERATING_MODE .
        /// </summary>
        private int _operatingMode2;

        /// <summary>
        ///This field _operatingModeMax2 holds the Max. value - OperatingMode - of ZENTEVIK_DALI_LAMP_OPERATING_MODE.
        /// </summary>
        private decimal _operatingModeMax2;

        /// <summary>
        /// _operatingModeStatus2
        /// </summary>
        private BorderStatus _operatingModeStatus2;

        /// <summary>
        /// _operatingModeStatusMessage2
        /// </summary>
        private string _operatingModeStatusMessage2;

        /// <summary>
        ///This field _operatingMode3 holds the value of UI Element OperatingMode for parameter ZENTEVIK_DALI_LAMP_OPERATING_MODE .
        /// </summary>
        private int _operatingMode3;

        /// <summary>
        ///This field _operatingModeMax3 holds the Max. value - OperatingMode - of ZENTEVIK_DALI_LAMP_OPERATING_MODE.
        /// </summary>
        private decimal _operatingModeMax3;

        /// <summary>
        /// _operatingModeStatus3
        /// </summary>
        private BorderStatus _operatingModeStatus3;

        /// <summary>
        /// _operatingModeStatusMessage3
        /// </summary>
        private string _operatingModeStatusMessage3;

        /// <summary>
        ///This field _shortAddress holds the value of UI Element ShortAddress for parameter ZENTEVIK_DALI_LAMP_SHORT_ADDRESS .
        /// </summary>
        private int _shortAddress;

        /// <summary>
        ///This field _shortAddressMax holds the Max. value - ShortAddress - of ZENTEVIK_DALI_LAMP_SHORT_ADDRESS.
        /// </summary>
        private decimal _shortAddressMax;

        /// <summary>
        /// _shortAddressStatus
        /// </summary>
        private BorderStatus _shortAddressStatus;

        /// <summary>
        /// _shortAddressStatusMessage
        /// </summary>
        private string _shortAddressStatusMessage;

        /// <summary>
        ///This field _shortAddress2 holds the value of UI Element ShortAddress for parameter ZENTEVIK_DALI_LAMP_SHORT_ADDRESS .
        /// </summary>
        private int _shortAddress2;

        /// <summary>
        ///This field _shortAddressMax2 holds the Max. value - ShortAddress - of ZENTEVIK_DALI_LAMP_SHORT_ADDRESS.
        /// </summary>
        private decimal _shortAddressMax2;

        /// <summary>
        /// _shortAddressStatus2
        /// </summary>
        private BorderStatus _shortAddressStatus2;

        /// <summary>
        /// _shortAddressStatusMessage2
        /// </summary>
        private string _shortAddressStatusMessage2;

        /// <summary>
        ///This field _shortAddress3 holds the value of UI Element ShortAddress for parameter ZENTEVIK_DALI_LAMP_SHORT_ADDRESS .
        /// </summary>
        private int _shortAddress3;

        /// <summary>
        ///This field _shortAddressMax3 holds the Max. value - ShortAddress - of ZENTEVIK_DALI_LAMP_SHORT_ADDRESS.
        /// </summary>
        private decimal _shortAddressMax3;

        /// <summary>
        /// _shortAddressStatus3
        /// </summary>
        private BorderStatus _shortAddressStatus3;

        /// <summary>
        /// _shortAddressStatusMessage3
        /// </summary>
        private string _shortAddressStatusMessage3;

        /// <summary>
        /// _fadeRate
        /// </summary>
        private int _fadeRate;

        /// <summary>
        /// _fadeRateStatus
        /// </summary>
        private BorderStatus _fadeRateStatus;

        /// <summary>
        /// _fadeRateStatusMessage
        /// </summary>
        private string _fadeRateStatusMessage;

        /// <summary>
        /// _fadeRate2
        /// </summary>
        private int _fadeRate2;

        /// <summary>
        /// _fadeRateStatus2
        /// </summary>
        private BorderStatus _fadeRateStatus2;

        /// <summary>
        /// _fadeRateStatusMessage2
        /// </summary>
        private string _fadeRateStatusMessage2;

        /// <summary>
        /// _fadeRate3
        /// </summary>
        private int _fadeRate3;

        /// <summary>
        /// _fadeRateStatus3
        /// </summary>
        private BorderStatus _fadeRateStatus3;

        /// <summary>
        /// _fadeRateStatusMessage3
        /// </summary>
        private string _fadeRateStatusMessage3;

        /// <summary>
        /// _fadeTime
        /// </summary>
        private int _fadeTime;

        /// <summary>
        /// _fadeTimeStatus
        /// </summary>
        private BorderStatus _fadeTimeStatus;

        /// <summary>
        /// _fadeTimeStatusMessage
        /// </summary>
        private string _fadeTimeStatusMessage;

        /// <summary>
        /// _fadeTime2
        /// </summary>
        private int _fadeTime2;

        /// <summary>
        /// _fadeTimeStatus2
        /// </summary>
        private BorderStatus _fadeTimeStatus2;

        /// <summary>
        /// _fadeTimeStatusMessage2
        /// </summary>
        private string _fadeTimeStatusMessage2;

        /// <summary>
        /// _fadeTime3
        /// </summary>
        private int _fadeTime3;

        /// <summary>
        /// _fadeTimeStatus3
        /// </summary>
        private BorderStatus _fadeTimeStatus3;

        /// <summary>
        /// _fadeTimeStatusMessage3
        /// </summary>
        private string _fadeTimeStatusMessage3;

        /// <summary>
        /// _extendedFadeTimeBase
        /// </summary>
        private int _extendedFadeTimeBase;

        /// <summary>
        /// _extendedFadeTimeBaseStatus
        /// </summary>
        private BorderStatus _extendedFadeTimeBaseStatus;

        /// <summary>
        /// _extendedFadeTimeBaseStatusMessage
        /// </summary>
        private string _extendedFadeTimeBaseStatusMessage;

        /// <summary>
        /// _extendedFadeTimeBase2
        /// </summary>
        private int _extendedFadeTimeBase2;

        /// <summary>
        /// _extendedFadeTimeBaseStatus2
        /// </summary>
        private BorderStatus _extendedFadeTimeBaseStatus2;

        /// <summary>
        /// _extendedFadeTimeBaseStatusMessage2
        /// </summary>
        private string _extendedFadeTimeBaseStatusMessage2;

        /// <summary>
        /// _extendedFadeTimeBase3
        /// </summary>
        private int _extendedFadeTimeBase3;

        /// <summary>
        /// _extendedFadeTimeBaseStatus3
        /// </summary>
        private BorderStatus _extendedFadeTimeBaseStatus3;

        /// <summary>
        /// _extendedFadeTimeBaseStatusMessage3
        /// </summary>
        private string _extendedFadeTimeBaseStatusMessage3;

        /// <summary>
        /// _extendedFadeTimeMultiplier
        /// </summary>
        private int _extendedFadeTimeMultiplier;

        /// <summary>
        /// _extendedFadeTimeMultiplierStatus
        /// </summary>
        private BorderStatus _extendedFadeTimeMultiplierStatus;

        /// <summary>
        /// _extendedFadeTimeMultiplierStatusMessage
        /// </summary>
        private string _extendedFadeTimeMultiplierStatusMessage;

        /// <summary>
        /// _extendedFadeTimeMultiplier2
        /// </summary>
        private int _extendedFadeTimeMultiplier2;

        /// <summary>
        /// _extendedFadeTimeMultiplierStatus2
        /// </summary>
        private BorderStatus _extendedFadeTimeMultiplierStatus2;

        /// <summary>
        /// _extendedFadeTimeMultiplierStatusMessage2
        /// </summary>
        private string _extendedFadeTimeMultiplierStatusMessage2;

        /// <summary>
        /// _extendedFadeTimeMultiplier3
        /// </summary>
        private int _extendedFadeTimeMultiplier3;

        /// <summary>
        /// _extendedFadeTimeMultiplierStatus3
        /// </summary>
        private BorderStatus _extendedFadeTimeMultiplierStatus3;

        /// <summary>
        /// _extendedFadeTimeMultiplierStatusMessage3
        /// </summary>
        private string _extendedFadeTimeMultiplierStatusMessage3;

        /// <summary>
        /// _sceneStatus
        /// </summary>
        private BorderStatus _sceneStatus;

        /// <summary>
        /// _sceneStatusMessage
        /// </summary>
        private string _sceneStatusMessage;

        /// <summary>
        /// _scene0
        /// </summary>
        private byte _scene0;

        /// <summary>
        /// _scene1
        /// </summary>
        private byte _scene1;

        /// <summary>
        /// _scene2
        /// </summary>
        private byte _scene2;

        /// <summary>
        /// _scene3
        /// </summary>
        private byte _scene3;

        /// <summary>
        /// _scene4
        /// </summary>
        private byte _scene4;

        /// <summary>
        /// _scene5
        /// </summary>
        private byte _scene5;

        /// <summary>
        /// _scene6
        /// </summary>
        private byte _scene6;

        /// <summary>
        /// _scene7
        /// </summary>
        private byte _scene7;

        /// <summary>
        /// _scene8
        /// </summary>
        private byte _scene8;

        /// <summary>
        /// _sceneStatus2
        /// </summary>
        private BorderStatus _sceneStatus2;

        /// <summary>
        /// _sceneStatusMessage2
        /// </summary>
        private string _sceneStatusMessage2;

        /// <summary>
        /// _scene0_2
        /// </summary>
        private byte _scene0_2;

        /// <summary>
        /// _scene1_2
        /// </summary>
        private byte _scene1_2;

        /// <summary>
        /// _scene2_2
        /// </summary>
        private byte _scene2_2;

        /// <summary>
        /// _scene3_2
        /// </summary>
        private byte _scene3_2;

        /// <summary>
        /// _scene4_2
        /// </summary>
        private byte _scene4_2;

        /// <summary>
        /// _scene5_2
        /// </summary>
        private byte _scene5_2;

        /// <summary>
        /// _scene6_2
        /// </summary>
        private byte _scene6_2;

        /// <summary>
        /// _scene7_2
        /// </summary>
        private byte _scene7_2;

        /// <summary>
        /// _scene8_2
        /// </summary>
        private byte _scene8_2;

        /// <summary>
        /// _scene15_2
        /// </summary>
        private byte _scene15_2;

        /// <summary>
        /// _sceneStatus3
        /// </summary>
        private BorderStatus _sceneStatus3;

        /// <summary>
        /// _sceneStatusMessage3
        /// </summary>
        private string _sceneStatusMessage3;

        /// <summary>
        /// _scene0_3
        /// </summary>
        private byte _scene0_3;

        /// <summary>
        /// _scene1_3
        /// </summary>
        private byte _scene1_3;

        /// <summary>
        /// _scene2_3
        /// </summary>
        private byte _scene2_3;

        /// <summary>
        /// _scene3_3
        /// </summary>
        private byte _scene3_3;

        /// <summary>
        /// _scene4_3
        /// </summary>
        private byte _scene4_3;

        /// <summary>
        /// _scene5_3
        /// </summary>
        private byte _scene5_3;

        /// <summary>
        /// _scene6_3
        /// </summary>
        private byte _scene6_3;

        /// <summary>
        /// _scene7_3
        /// </summary>
        private byte _scene7_3;

        /// <summary>
        /// _scene15_3
        /// </summary>
        private byte _scene15_3;

        /// <summary>
        /// _groupStatus
        /// </summary>
        private BorderStatus _groupStatus;

        /// <summary>
        /// _groupStatusMessage
        /// </summary>
        private string _groupStatusMessage;

        /// <summary>
        /// _group0
        /// </summary>
        private bool _group0;

        /// <summary>
        /// _group1
        /// </summary>
        private bool _group1;

        /// <summary>
        /// _group2
        /// </summary>
        private bool _group2;

        /// <summary>
        /// _group3
        /// </summary>
        private bool _group3;

        /// <summary>
        /// _group4
        /// </summary>
        private bool _group4;

        /// <summary>
        /// _group5
        /// </summary>
        private bool _group5;

        /// <summary>
        /// _group6
        /// </summary>
        private bool _group6;

        /// <summary>
        /// _group7
        /// </summary>
        private bool _group7;

        /// <summary>
        /// _group8
        /// </summary>
        private bool _group8;

        /// <summary>
        /// _group9
        /// </summary>
        private bool _group9;

        /// <summary>
        /// _group10
        /// </summary>
        private bool _group10;

        /// <summary>
        /// _group11
        /// </summary>
        private bool _group11;

        /// <summary>
        /// _group12
        /// </summary>
        private bool _group12;

        /// <summary>
        /// _group13
        /// </summary>
        private bool _group13;

        /// <summary>
        /// _group14
        /// </summary>
        private bool _group14;

        /// <summary>
        /// _group15
        /// </summary>
        private bool _group15;

        /// <summary>
        /// _groupStatus2
        /// </summary>
        private BorderStatus _groupStatus2;

        /// <summary>
        /// _groupStatusMessage2
        /// </summary>
        private string _groupStatusMessage2;

        /// <summary>
        /// _group0_2
        /// </summary>
        private bool _group0_2;

        /// <summary>
        /// _group1_2
        /// </summary>
        private bool _group1_2;

        /// <summary>
        /// _group2_2
        /// </summary>
        private bool _group2_2;

        /// <summary>
        /// _group3_2
        /// </summary>
        private bool _group3_2;

        /// <summary>
        /// _group4_2
        /// </summary>
        private bool _group4_2;

        /// <summary>
        /// _group5_2
        /// </summary>
        private bool _group5_2;

        /// <summary>
        /// _group6_2
        /// </summary>
        private bool _group6_2;

        /// <summary>
        /// _group7_2
        /// </summary>
        private bool _group7_2;

        /// <summary>
        /// _group8_2
        /// </summary>
        private bool _group8_2;

        /// <summary>
        /// _group9_2
        /// </summary>
        private bool _group9_2;

        /// <summary>
        /// _group10_2
        /// </summary>
        private bool _group10_2;

        /// <summary>
        /// _group11_2
        /// </summary>
        private bool _group11_2;

        /// <summary>
        /// _group12_2
        /// </summary>
        private bool _group12_2;

        /// <summary>
        /// _group13_2
        /// </summary>
        private bool _group13_2;

        /// <summary>
        /// _group14_2
        /// </summary>
        private bool _group14_2;

        /// <summary>
        /// _group15_2
        /// </summary>
        private bool _group15_2;

        /// <summary>
        /// _groupStatus3
        /// </summary>
        private BorderStatus _groupStatus3;

        /// <summary>
        /// _groupStatusMessage3
        /// </summary>
        private string _groupStatusMessage3;

        /// <summary>
        /// _group0_3
        /// </summary>
        private bool _group0_3;

        /// <summary>
        /// _group1_3
        /// </summary>
        private bool _group1_3;

        /// <summary>
        /// _group2_3
        /// </summary>
        private bool _group2_3;

        /// <summary>
        /// _group3_3
        /// </summary>
        private bool _group3_3;

        /// <summary>
        /// _group4_3
        /// </summary>
        private bool _group4_3;

        /// <summary>
        /// _group5_3
        /// </summary>
        private bool _group5_3;

        /// <summary>
        /// _group6_3
        /// </summary>
        private bool _group6_3;

        /// <summary>
        /// _group7_3
        /// </summary>
        private bool _group7_3;

        /// <summary>
        /// _group8_3
        /// </summary>
        private bool _group8_3;

        /// <summary>
        /// _group9_3
        /// </summary>
        private bool _group9_3;

        /// <summary>
        /// _group10_3
        /// </summary>
        private bool _group10_3;

        /// <summary>
        /// _group11_3
        /// </summary>
        private bool _group11_3;

        /// <summary>
        /// _group12_3
        /// </summary>
        private bool _group12_3;

        /// <summary>
        /// _group13_3
        /// </summary>
        private bool _group13_3;

        /// <summary>
        /// _group14_3
        /// </summary>
        private bool _group14_3;

        /// <summary>
        /// _group15_3
        /// </summary>
        private bool _group15_3;

        /// <summary>
        /// Event when property PowerOnLevel value is changed.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel;

        /// <summary>
        /// Controls for the first channel start here. The second and third channels repeat this set
        /// under the suffixes 2/_2 and 3/_3, and a change to one channel's controls usually has to
        /// be mirrored in the other two.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private ZentevikDali102Slider slMaxLevel;
        private ZentevikDali102Slider slMinLevel;
        private ZentevikDali102Slider slSystemFailureLevel;
        /// <summary>
        /// The first channel's labels are named after the value they caption. The third channel's
        /// labels are named zentevikLabel2 to zentevikLabel8 instead, so search by type and
        /// position rather than by name when matching them across channels.
        /// </summary>
        private ZentevikLabel lblPowerOnLevel;
        private ZentevikLabel lblMinLevel;
        private ZentevikLabel lblSystemFailureLevel;
        private ZentevikLabel lblMaxLevel;
        /// <summary>
        /// The first channel's power-on slider is slPowerOnLevel, but the other two channels use
        /// slPowerOnSlider2 and slPowerOnSlider3. A rename or search across channels has to cover
        /// both patterns.
        /// </summary>
        private ZentevikDali102Slider slPowerOnLevel;
        /// <summary>
        /// The power-on and system-failure levels each have a slider and a check box, while min and
        /// max levels have only a slider. Any handling that pairs slider and check box applies to
        /// these two values only.
        /// </summary>
        private ZentevikCheckBox chkPowerOnLevel;
        private ZentevikCheckBox chkSystemFailureLevel;
        /// <summary>
        /// There are no labels here for fade rate or the extended fade time controls, only
        /// lblFadeTime. Do not assume every combo box has a matching label.
        /// </summary>
        private ZentevikComboBox cboFadeRate;
        private ZentevikLabel lblFadeTime;
        private ZentevikComboBox cboFadeTime;
        private ZentevikLabel lblOperatingMode;
        private ZentevikNumericUpDown nudOperatingMode;
        private ZentevikNumericUpDown nudShortAddress;
        /// <summary>
        /// This group box is named for gear groups, but the table layout declared after it is named
        /// tlpScenes while holding group check boxes. Go by the controls each layout holds, not by
        /// the layout's name.
        /// </summary>
        private ZentevikGroupBox grpGearGroups;
        private System.Windows.Forms.TableLayoutPanel tlpScenes;
        /// <summary>
        /// The sixteen group check boxes are declared out of numeric order. The number in each
        /// name, not the declaration order, ties a box to its group field (_group0 to _group15).
        /// </summary>
        private ZentevikCheckBox chkGroup7;
        private ZentevikCheckBox chkGroup3;
        private ZentevikCheckBox chkGroup0;
        private ZentevikCheckBox chkGroup4;
        private ZentevikCheckBox chkGroup8;
        private ZentevikCheckBox chkGroup1;
        private ZentevikCheckBox chkGroup12;
        private ZentevikCheckBox chkGroup5;
        private ZentevikCheckBox chkGroup9;
        private ZentevikCheckBox chkGroup13;
        private ZentevikCheckBox chkGroup2;
        private ZentevikCheckBox chkGroup6;
        private ZentevikCheckBox chkGroup10;
        private ZentevikCheckBox chkGroup14;
        private ZentevikCheckBox chkGroup15;
        private ZentevikCheckBox chkGroup11;
        /// <summary>
        /// The scenes group box is followed by a layout named tlpGroups that holds the scene
        /// inputs. This is the reverse of what the names suggest, mirroring the gear-groups layout
        /// above.
        /// </summary>
        private ZentevikGroupBox grpScenes;
        private System.Windows.Forms.TableLayoutPanel tlpGroups;
        /// <summary>
        /// The scene inputs run 0 to 15, except that nudScene3 is declared last. Look a control up
        /// by its numeric suffix, never by its index in the declaration order.
        /// </summary>
        private ZentevikNumericUpDown nudScene0;
        private ZentevikNumericUpDown nudScene1;
        private ZentevikNumericUpDown nudScene2;
        private ZentevikNumericUpDown nudScene4;
        private ZentevikNumericUpDown nudScene5;
        private ZentevikNumericUpDown nudScene6;
        private ZentevikNumericUpDown nudScene7;
        private ZentevikNumericUpDown nudScene8;
        /// <summary>
        /// This is scene 3 of the first channel, declared after scene 15. It still belongs with
        /// _scene3.
        /// </summary>
        private ZentevikNumericUpDown nudScene3;
        /// <summary>
        /// The extended fade time multiplier is declared before its base on every channel. Order
        /// here does not imply the order in which the two values are read or combined.
        /// </summary>
        private ZentevikComboBox cboExtendedFadeTimeMultiplier;
        private ZentevikComboBox cboExtendedFadeTimeBase;
        /// <summary>
        /// Controls for the second channel start here. Its layout names are generic
        /// (tableLayoutPanel1 to tableLayoutPanel3) rather than tlpMain, tlpScenes and tlpGroups.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikDali102Slider slMaxLevel2;
        private ZentevikDali102Slider slMinLevel2;
        private ZentevikDali102Slider slSystemFailureLevel2;
        private ZentevikLabel lblPowerOnLevel2;
        private ZentevikLabel lblMinLevel2;
        private ZentevikLabel lblSystemFailureLevel2;
        private ZentevikLabel lblMaxLevel2;
        private ZentevikDali102Slider slPowerOnSlider2;
        private ZentevikCheckBox chkPowerOnLevel2;
        private ZentevikCheckBox chkSystemFailureLevel2;
        private ZentevikComboBox cboFadeRate2;
        private ZentevikLabel lblFadeTime2;
        private ZentevikComboBox cboFadeTime2;
        private ZentevikLabel lblOperatingMode2;
        private ZentevikNumericUpDown nudOperatingMode2;
        private ZentevikNumericUpDown nudShortAddress2;
        /// <summary>
        /// On the second and third channels the gear-groups box is named grpGroups2 and grpGroups3,
        /// not grpGearGroups2, unlike the first channel's grpGearGroups.
        /// </summary>
        private ZentevikGroupBox grpGroups2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ZentevikCheckBox chkGroup7_2;
        private ZentevikCheckBox chkGroup3_2;
        private ZentevikCheckBox chkGroup0_2;
        private ZentevikCheckBox chkGroup4_2;
        private ZentevikCheckBox chkGroup8_2;
        private ZentevikCheckBox chkGroup1_2;
        private ZentevikCheckBox chkGroup12_2;
        private ZentevikCheckBox chkGroup5_2;
        private ZentevikCheckBox chkGroup9_2;
        private ZentevikCheckBox chkGroup13_2;
        private ZentevikCheckBox chkGroup2_2;
        private ZentevikCheckBox chkGroup6_2;
        private ZentevikCheckBox chkGroup10_2;
        private ZentevikCheckBox chkGroup14_2;
        private ZentevikCheckBox chkGroup15_2;
        private ZentevikCheckBox chkGroup11_2;
        private ZentevikGroupBox grpScenes2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private ZentevikNumericUpDown nudScene0_2;
        private ZentevikNumericUpDown nudScene1_2;
        private ZentevikNumericUpDown nudScene2_2;
        private ZentevikNumericUpDown nudScene4_2;
        private ZentevikNumericUpDown nudScene5_2;
        private ZentevikNumericUpDown nudScene6_2;
        private ZentevikNumericUpDown nudScene7_2;
        private ZentevikNumericUpDown nudScene8_2;
        private ZentevikNumericUpDown nudScene15_2;
        /// <summary>
        /// This is scene 3 of the second channel, declared after scene 15 as on the first channel.
        /// </summary>
        private ZentevikNumericUpDown nudScene3_2;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier2;
        private ZentevikComboBox cboExtendedFadeTimeBase2;
        /// <summary>
        /// These panels and note labels are not tied to any one channel's suffix.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private ZentevikLabel lblNote1;
        private ZentevikLabel lblNote2;
        private System.Windows.Forms.Panel panel3;
        private ZentevikLabel zentevikLabel1;
        /// <summary>
        /// Controls for the third channel start here, using tableLayoutPanel4 to tableLayoutPanel6
        /// for its layouts.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private ZentevikDali102Slider slMaxLevel3;
        private ZentevikDali102Slider slMinLevel3;
        private ZentevikDali102Slider slSystemFailureLevel3;
        private ZentevikLabel zentevikLabel2;
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel zentevikLabel4;
        private ZentevikLabel zentevikLabel5;
        private ZentevikDali102Slider slPowerOnSlider3;
        private ZentevikCheckBox chkPowerOnLevel3;
        private ZentevikCheckBox chkSystemFailureLevel3;
        private ZentevikComboBox cboFadeRate3;
        private ZentevikLabel zentevikLabel7;
        private ZentevikComboBox cboFadeTime3;
        private ZentevikLabel zentevikLabel8;
        private ZentevikNumericUpDown nudOperatingMode3;
        private ZentevikNumericUpDown nudShortAddress3;
        private ZentevikGroupBox grpGroups3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private ZentevikCheckBox chkGroup7_3;
        private ZentevikCheckBox chkGroup3_3;
        private ZentevikCheckBox chkGroup0_3;
        private ZentevikCheckBox chkGroup4_3;
        private ZentevikCheckBox chkGroup8_3;
        private ZentevikCheckBox chkGroup1_3;
        private ZentevikCheckBox chkGroup12_3;
        private ZentevikCheckBox chkGroup5_3;
        private ZentevikCheckBox chkGroup9_3;
        private ZentevikCheckBox chkGroup13_3;
        private ZentevikCheckBox chkGroup2_3;
        private ZentevikCheckBox chkGroup6_3;
        private ZentevikCheckBox chkGroup10_3;
        private ZentevikCheckBox chkGroup14_3;
        private ZentevikCheckBox chkGroup15_3;
        private ZentevikCheckBox chkGroup11_3;
        private ZentevikGroupBox grpScenes3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private ZentevikNumericUpDown nudScene0_3;
        private ZentevikNumericUpDown nudScene1_3;
        private ZentevikNumericUpDown nudScene2_3;
        private ZentevikNumericUpDown nudScene4_3;
        private ZentevikNumericUpDown nudScene5_3;
        private ZentevikNumericUpDown nudScene6_3;
        private ZentevikNumericUpDown nudScene7_3;
        private ZentevikNumericUpDown nudScene15_3;
        /// <summary>
        /// This is scene 3 of the third channel, declared after scene 15 as on the other channels.
        /// </summary>
        private ZentevikNumericUpDown nudScene3_3;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier3;
        private ZentevikComboBox cboExtendedFadeTimeBase3;
    }
}
