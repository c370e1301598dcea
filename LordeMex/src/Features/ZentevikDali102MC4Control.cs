/*
 * Holds the state of a user control that edits four parallel sets of the same lighting settings,
 * told apart by a numeric suffix: power-on, system-failure, minimum and maximum levels, fade time
 * and rate, extended fade base and multiplier, operating mode, short address, scene bytes and
 * group flags. The constructor first builds the child controls and then gives each level slider,
 * fade combo box, mode and address box, and each scene and group box its own
 * ZentevikStatusDecorator. It then sets the backing values to a known start: settings at 0, scene
 * bytes at 255 and group flags false. Each setting keeps a value beside a BorderStatus and a
 * message string, and each set has its own events, with no suffix for the first set and _2, _3 or
 * _4 for the others. The sets share no arrays or loops, so a change to one setting has to be
 * repeated in every set.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region Constructor

        /// <summary>
        /// Builds the controls, wraps them in decorators and seeds the backing fields, in that
        /// order. The decorator fields are readonly, so this constructor is the only place outside
        /// a field initializer where they can be assigned. Apart from InitializeComponent, nothing
        /// here reads or writes control values or raises an event. The backing fields are set
        /// directly and are not copied into the controls.
        /// </summary>
        public ZentevikDali102MC4Control()
        {
            // Must run first, because it assigns the control fields that the decorators below
            // receive. Reference fields start as null, so a decorator line moved above this call
            // would be handed null instead of its control.
            InitializeComponent();

            // Channel 1 decorators, one per wrapped control. The scene and gear-group boxes are
            // wrapped as whole boxes, so there is one decorator for all scenes and one for all
            // groups rather than one per scene or group control.
            _decoratorPowerOnLevel = new ZentevikStatusDecorator(slPowerOnLevel);
            _decoratorSystemFailureLevel = new ZentevikStatusDecorator(slSystemFailureLevel);
            _decoratorMinLevel = new ZentevikStatusDecorator(slMinLevel);
            _decoratorMaxLevel = new ZentevikStatusDecorator(slMaxLevel);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFadeTime);
            _decoratorFadeRate = new ZentevikStatusDecorator(cboFadeRate);
            _decoratorExtendedFadeTimeBase = new ZentevikStatusDecorator(cboExtendedFadeTimeBase);
            _decoratorExtendedFadeTimeMultiplier = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier);
            _decoratorOperatingMode = new ZentevikStatusDecorator(nudOperatingMode);
            _decoratorShortAddress = new ZentevikStatusDecorator(nudShortAddress);
            _decoratorScenes = new ZentevikStatusDecorator(grpScenes);
            _decoratorGearGroups = new ZentevikStatusDecorator(grpGearGroups);

            // Channel 2 follows the channel 1 pattern, but two control names differ: the power-on
            // slider is slPowerOnSlider2, not slPowerOnLevel2, and the groups box is grpGroups2,
            // not grpGearGroups2. Building a control name from the channel 1 name plus a number
            // would therefore point at a field that does not exist.
            _decoratorPowerOnLevel_2 = new ZentevikStatusDecorator(slPowerOnSlider2);
            _decoratorSystemFailureLevel_2 = new ZentevikStatusDecorator(slSystemFailureLevel2);
            _decoratorMinLevel_2 = new ZentevikStatusDecorator(slMinLevel2);
            _decoratorMaxLevel_2 = new ZentevikStatusDecorator(slMaxLevel2);
            _decoratorFadeTime_2 = new ZentevikStatusDecorator(cboFadeTime2);
            _decoratorFadeRate_2 = new ZentevikStatusDecorator(cboFadeRate2);
            _decoratorExtendedFadeTimeBase_2 = new ZentevikStatusDecorator(cboExtendedFadeTimeBase2);
            _decoratorExtendedFadeTimeMultiplier_2 = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier2);
            _decoratorOperatingMode_2 = new ZentevikStatusDecorator(nudOperatingMode2);
            _decoratorShortAddress_2 = new ZentevikStatusDecorator(nudShortAddress2);
            _decoratorScenes_2 = new ZentevikStatusDecorator(grpScenes2);
            _decoratorGearGroups_2 = new ZentevikStatusDecorator(grpGroups2);

            // Channel 3 uses the channel 2 names with a 3 in place of the 2, including
            // slPowerOnSlider3 and grpGroups3.
            _decoratorPowerOnLevel_3 = new ZentevikStatusDecorator(slPowerOnSlider3);
            _decoratorSystemFailureLevel_3 = new ZentevikStatusDecorator(slSystemFailureLevel3);
            _decoratorMinLevel_3 = new ZentevikStatusDecorator(slMinLevel3);
            _decoratorMaxLevel_3 = new ZentevikStatusDecorator(slMaxLevel3);
            _decoratorFadeTime_3 = new ZentevikStatusDecorator(cboFadeTime3);
            _decoratorFadeRate_3 = new ZentevikStatusDecorator(cboFadeRate3);
            _decoratorExtendedFadeTimeBase_3 = new ZentevikStatusDecorator(cboExtendedFadeTimeBase3);
            _decoratorExtendedFadeTimeMultiplier_3 = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier3);
            _decoratorOperatingMode_3 = new ZentevikStatusDecorator(nudOperatingMode3);
            _decoratorShortAddress_3 = new ZentevikStatusDecorator(nudShortAddress3);
            _decoratorScenes_3 = new ZentevikStatusDecorator(grpScenes3);
            _decoratorGearGroups_3 = new ZentevikStatusDecorator(grpGroups3);

            // Channel 4 uses the same names with a 4. Across the four channels each decorator
            // field is assigned exactly once in this constructor, and each assignment wraps the
            // control of the same channel.
            _decoratorPowerOnLevel_4 = new ZentevikStatusDecorator(slPowerOnSlider4);
            _decoratorSystemFailureLevel_4 = new ZentevikStatusDecorator(slSystemFailureLevel4);
            _decoratorMinLevel_4 = new ZentevikStatusDecorator(slMinLevel4);
            _decoratorMaxLevel_4 = new ZentevikStatusDecorator(slMaxLevel4);
            _decoratorFadeTime_4 = new ZentevikStatusDecorator(cboFadeTime4);
            _decoratorFadeRate_4 = new ZentevikStatusDecorator(cboFadeRate4);
            _decoratorExtendedFadeTimeBase_4 = new ZentevikStatusDecorator(cboExtendedFadeTimeBase4);
            _decoratorExtendedFadeTimeMultiplier_4 = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier4);
            _decoratorOperatingMode_4 = new ZentevikStatusDecorator(nudOperatingMode4);
            _decoratorShortAddress_4 = new ZentevikStatusDecorator(nudShortAddress4);
            _decoratorScenes_4 = new ZentevikStatusDecorator(grpScenes4);
            _decoratorGearGroups_4 = new ZentevikStatusDecorator(grpGroups4);

            // Channel 1 settings start at 0. An int field already holds 0 before the constructor
            // body runs, so these lines leave the starting state the same as the default. The min
            // and max bounds, statuses and messages are not set here. The int bounds keep 0 and
            // the message strings stay null until other code assigns them.
            _powerOnLevel = 0;
            _systemFailureLevel = 0;
            _maxLevel = 0;
            _minLevel = 0;
            _fadeTime = 0;
            _fadeRate = 0;
            _extendedFadeTimeBase = 0;
            _extendedFadeTimeMultiplier = 0;
            _operatingMode = 0;
            _shortAddress = 0;

            // Channel 2 settings start at 0, in the same order as channel 1.
            _powerOnLevel2 = 0;
            _systemFailureLevel2 = 0;
            _maxLevel2 = 0;
            _minLevel2 = 0;
            _fadeTime2 = 0;
            _fadeRate2 = 0;
            _extendedFadeTimeBase2 = 0;
            _extendedFadeTimeMultiplier2 = 0;
            _operatingMode2 = 0;
            _shortAddress2 = 0;

            // Channel 3 settings start at 0, in the same order as channel 1.
            _powerOnLevel3 = 0;
            _systemFailureLevel3 = 0;
            _maxLevel3 = 0;
            _minLevel3 = 0;
            _fadeTime3 = 0;
            _fadeRate3 = 0;
            _extendedFadeTimeBase3 = 0;
            _extendedFadeTimeMultiplier3 = 0;
            _operatingMode3 = 0;
            _shortAddress3 = 0;

            // Channel 4 settings start at 0. A setting added to one channel needs its own line in
            // each of these four blocks, or it keeps its type default in the channels that lack
            // the line.
            _powerOnLevel4 = 0;
            _systemFailureLevel4 = 0;
            _maxLevel4 = 0;
            _minLevel4 = 0;
            _fadeTime4 = 0;
            _fadeRate4 = 0;
            _extendedFadeTimeBase4 = 0;
            _extendedFadeTimeMultiplier4 = 0;
            _operatingMode4 = 0;
            _shortAddress4 = 0;

            // Channel 1 scene bytes start at 255, which is the largest value a byte can hold and
            // the same value as MASK. This differs from the level settings above, which start at
            // 0.
            _scene0 = 255;
            _scene1 = 255;
            _scene2 = 255;
            _scene3 = 255;
            _scene4 = 255;
            _scene5 = 255;
            _scene6 = 255;
            _scene7 = 255;
            _scene8 = 255;
            _scene9 = 255;
            _scene10 = 255;
            _scene11 = 255;
            _scene12 = 255;
            _scene13 = 255;
            _scene14 = 255;
            _scene15 = 255;

            // Channel 2 scene bytes start at 255, the same as channel 1.
            _scene0_2 = 255;
            _scene1_2 = 255;
            _scene2_2 = 255;
            _scene3_2 = 255;
            _scene4_2 = 255;
            _scene5_2 = 255;
            _scene6_2 = 255;
            _scene7_2 = 255;
            _scene8_2 = 255;
            _scene9_2 = 255;
            _scene10_2 = 255;
            _scene11_2 = 255;
            _scene12_2 = 255;
            _scene13_2 = 255;
            _scene14_2 = 255;
            _scene15_2 = 255;

            // Channel 3 scene bytes start at 255, the same as channel 1.
            _scene0_3 = 255;
            _scene1_3 = 255;
            _scene2_3 = 255;
            _scene3_3 = 255;
            _scene4_3 = 255;
            _scene5_3 = 255;
            _scene6_3 = 255;
            _scene7_3 = 255;
            _scene8_3 = 255;
            _scene9_3 = 255;
            _scene10_3 = 255;
            _scene11_3 = 255;
            _scene12_3 = 255;
            _scene13_3 = 255;
            _scene14_3 = 255;
            _scene15_3 = 255;

            // Channel 4 scene bytes start at 255, from _scene0_4 through _scene15_4.
            _scene0_4 = 255;
            _scene1_4 = 255;
            _scene2_4 = 255;
            _scene3_4 = 255;
            _scene4_4 = 255;
            _scene5_4 = 255;
            _scene6_4 = 255;
            _scene7_4 = 255;
            _scene8_4 = 255;
            _scene9_4 = 255;
            _scene10_4 = 255;
            _scene11_4 = 255;
            _scene12_4 = 255;
            _scene13_4 = 255;
            _scene14_4 = 255;
            _scene15_4 = 255;

            // Group flags start cleared. A bool field is already false by default, so, like the
            // int levels, these lines set no value that differs from the default.
            _group0 = false;
            _group1 = false;
            _group2 = false;
            _group3 = false;
            _group4 = false;
            _group5 = false;
            _group6 = false;
            _group7 = false;
            _group8 = false;
            _group9 = false;
            _group10 = false;
            _group11 = false;
            _group12 = false;
            _group13 = false;
            _group14 = false;
            _group15 = false;

            // Channel 2 group flags start cleared, _group0_2 to _group15_2.
            _group0_2 = false;
            _group1_2 = false;
            _group2_2 = false;
            _group3_2 = false;
            _group4_2 = false;
            _group5_2 = false;
            _group6_2 = false;
            _group7_2 = false;
            _group8_2 = false;
            _group9_2 = false;
            _group10_2 = false;
            _group11_2 = false;
            _group12_2 = false;
            _group13_2 = false;
            _group14_2 = false;
            _group15_2 = false;

            // Channel 3 group flags start cleared, _group0_3 to _group15_3.
            _group0_3 = false;
            _group1_3 = false;
            _group2_3 = false;
            _group3_3 = false;
            _group4_3 = false;
            _group5_3 = false;
            _group6_3 = false;
            _group7_3 = false;
            _group8_3 = false;
            _group9_3 = false;
            _group10_3 = false;
            _group11_3 = false;
            _group12_3 = false;
            _group13_3 = false;
            _group14_3 = false;
            _group15_3 = false;

            // Channel 4 group flags start cleared, _group0_4 to _group15_4.
            _group0_4 = false;
            _group1_4 = false;
            _group2_4 = false;
            _group3_4 = false;
            _group4_4 = false;
            _group5_4 = false;
            _group6_4 = false;
            _group7_4 = false;
            _group8_4 = false;
            _group9_4 = false;
            _group10_4 = false;
            _group11_4 = false;
            _group12_4 = false;
            _group13_4 = false;
            _group14_4 = false;
            _group15_4 = false;
        }

        #endregion Constructor

        #region Variables

        /// <summary>
        /// Byte constant with the value 255, the same value every scene field gets in the
        /// constructor. It is a const, so its value is compiled into each place that uses it. It
        /// has no numbered copies and serves all four channels.
        /// </summary>
        private const byte MASK = 255;

        #region Controller 1

        #region Decorators

        /// <summary>
        /// Channel 1 decorators. They are readonly and set once in the constructor, so the pairing
        /// of decorator and control cannot change for the life of this control. To wrap a different
        /// control, change the constructor line, not this field.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel;
        private readonly ZentevikStatusDecorator _decoratorMinLevel;
        private readonly ZentevikStatusDecorator _decoratorMaxLevel;
        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFadeRate;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier;
        private readonly ZentevikStatusDecorator _decoratorOperatingMode;
        private readonly ZentevikStatusDecorator _decoratorShortAddress;
        private readonly ZentevikStatusDecorator _decoratorScenes;
        private readonly ZentevikStatusDecorator _decoratorGearGroups;

        #endregion Decorators

        /// <summary>
        /// Declared among the channel 1 fields but has no _2, _3 or _4 counterpart among these
        /// fields. The constructor does not set it, so it starts false.
        /// </summary>
        private bool _configuringAllowed;
        /// <summary>
        /// Starts false because the constructor leaves it at its default. Like the flag above, it
        /// has no numbered counterpart here.
        /// </summary>
        private bool _holdEvents;

        #region PowerOnLevel

        /// <summary>
        /// Power-on level for channel 1. It is stored as the value, an upper and a lower bound, a
        /// BorderStatus and a status message. The constructor does not set the bounds, so both
        /// start at 0, and any range check made before they are assigned would see a range of 0 to
        /// 0.
        /// </summary>
        private int _powerOnLevel;
        private int _powerOnLevelMax;
        private int _powerOnLevelMin;
        /// <summary>
        /// The status and message belong to this one setting, next to the decorator that wraps the
        /// setting's control. The message starts null.
        /// </summary>
        private BorderStatus _powerOnLevelStatus;
        private string _powerOnLevelStatusMessage;

        #endregion PowerOnLevel

        #region SystemFailureLevel

        /// <summary>
        /// System-failure level has the same five fields as the power-on level: value, upper bound,
        /// lower bound, status and message.
        /// </summary>
        private int _systemFailureLevel;
        private int _systemFailureLevelMax;
        private int _systemFailureLevelMin;
        private BorderStatus _systemFailureLevelStatus;
        private string _systemFailureLevelStatusMessage;

        #endregion SystemFailureLevel

        #region MaxLevel

        /// <summary>
        /// Maximum level has one field more than the power-on level: _maxLevelminInner, a second
        /// lower bound beside _maxLevelMin. Its name uses a lower-case m, and every channel spells
        /// it that way.
        /// </summary>
        private int _maxLevel;
        private int _maxLevelMax;
        private int _maxLevelMin;
        private int _maxLevelminInner;
        private BorderStatus _maxLevelStatus;
        private string _maxLevelStatusMessage;

        #endregion MaxLevel

        #region MinLevel

        /// <summary>
        /// Minimum level mirrors the maximum level. _minLevelMaxInner is a second upper bound
        /// beside _minLevelMax and is the counterpart of _maxLevelminInner.
        /// </summary>
        private int _minLevel;
        private int _minLevelMax;
        private int _minLevelMaxInner;
        private int _minLevelMin;
        private BorderStatus _minLevelStatus;
        private string _minLevelStatusMessage;

        #endregion MinLevel

        #region OperatingMode

        /// <summary>
        /// Operating mode keeps only an upper bound and has no lower-bound field, unlike the four
        /// levels above.
        /// </summary>
        private int _operatingMode;
        /// <summary>
        /// The bound is a decimal while the value is an int. The int widens to decimal implicitly
        /// in a comparison. Assigning the bound to an int needs an explicit cast, which drops any
        /// fraction: 5.9m becomes 5.
        /// </summary>
        private decimal _operatingModeMax;
        private BorderStatus _operatingModeStatus;
        private string _operatingModeStatusMessage;

        #endregion OperatingMode

        #region ShortAddress

        /// <summary>
        /// Short address has the same fields as the operating mode: an int value, a decimal upper
        /// bound, a status and a message, with no lower bound.
        /// </summary>
        private int _shortAddress;
        private decimal _shortAddressMax;
        private BorderStatus _shortAddressStatus;
        private string _shortAddressStatusMessage;

        #endregion ShortAddress

        #region FadeRate

        /// <summary>
        /// Fade rate has no bound fields, only a value, a status and a message.
        /// </summary>
        private int _fadeRate;
        private BorderStatus _fadeRateStatus;
        private string _fadeRateStatusMessage;

        #endregion FadeRate

        #region FadeTime

        /// <summary>
        /// Fade time has the same three fields as the fade rate.
        /// </summary>
        private int _fadeTime;
        private BorderStatus _fadeTimeStatus;
        private string _fadeTimeStatusMessage;

        #endregion FadeTime

        #region ExtendedFadeTimeBase

        /// <summary>
        /// Extended fade time base has the same three fields as the fade rate.
        /// </summary>
        private int _extendedFadeTimeBase;
        private BorderStatus _extendedFadeTimeBaseStatus;
        private string _extendedFadeTimeBaseStatusMessage;

        #endregion ExtendedFadeTimeBase

        #region ExtendedFadeTimeMultiplier

        /// <summary>
        /// Extended fade time multiplier has the same three fields as the fade rate.
        /// </summary>
        private int _extendedFadeTimeMultiplier;
        private BorderStatus _extendedFadeTimeMultiplierStatus;
        private string _extendedFadeTimeMultiplierStatusMessage;

        #endregion ExtendedFadeTimeMultiplier

        #region Scenes

        /// <summary>
        /// One status and one message cover all channel 1 scene fields, which matches the single
        /// decorator on grpScenes.
        /// </summary>
        private BorderStatus _sceneStatus;
        private string _sceneStatusMessage;

        /// <summary>
        /// Scene values are bytes, so each holds 0 to 255. A larger number cannot be stored without
        /// a cast, and an unchecked cast wraps it, so 256 becomes 0 and 300 becomes 44.
        /// </summary>
        private byte _scene0, _scene1, _scene2, _scene3, _scene4, _scene5, _scene6, _scene7;
        private byte _scene8, _scene13, _scene14, _scene15;

        #endregion Scenes

        #region GearGroups

        /// <summary>
        /// One status and one message cover all channel 1 group flags, which matches the single
        /// decorator on grpGearGroups.
        /// </summary>
        private BorderStatus _groupStatus;
        private string _groupStatusMessage;

        /// <summary>
        /// One bool per group, _group0 to _group15. A bool holds only true or false, so these
        /// fields cannot record a separate unknown state.
        /// </summary>
        private bool
            _group0, _group1, _group2, _group3, _group4, _group5, _group6, _group7, _group8, _group9, _group10,
            _group11, _group12, _group13, _group14, _group15;

        #endregion GearGroups

        #endregion Controller1

        #region Controller 2

        #region Decorators

        /// <summary>
        /// Channel 2 decorators, readonly and set once in the constructor like those of channel 1.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel_2;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel_2;
        private readonly ZentevikStatusDecorator _decoratorMinLevel_2;
        private readonly ZentevikStatusDecorator _decoratorMaxLevel_2;
        private readonly ZentevikStatusDecorator _decoratorFadeTime_2;
        private readonly ZentevikStatusDecorator _decoratorFadeRate_2;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase_2;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier_2;
        private readonly ZentevikStatusDecorator _decoratorOperatingMode_2;
        private readonly ZentevikStatusDecorator _decoratorShortAddress_2;
        private readonly ZentevikStatusDecorator _decoratorScenes_2;
        private readonly ZentevikStatusDecorator _decoratorGearGroups_2;

        #endregion Decorators

        #region PowerOnLevel

        /// <summary>
        /// Channel 2 fields repeat the channel 1 layout with a plain 2 at the end of each name,
        /// while the decorators above use _2. Both spellings have to be used exactly when a field
        /// is looked up.
        /// </summary>
        private int _powerOnLevel2;
        private int _powerOnLevelMax2;
        private int _powerOnLevelMin2;
        private BorderStatus _powerOnLevelStatus2;
        private string _powerOnLevelStatusMessage2;

        #endregion PowerOnLevel

        #region SystemFailureLevel

        private int _systemFailureLevel2;
        private int _systemFailureLevelMax2;
        private int _systemFailureLevelMin2;
        private BorderStatus _systemFailureLevelStatus2;
        private string _systemFailureLevelStatusMessage2;

        #endregion SystemFailureLevel

        #region MaxLevel

        private int _maxLevel2;
        private int _maxLevelMax2;
        private int _maxLevelMin2;
        /// <summary>
        /// Spelled with a lower-case m, as in channel 1.
        /// </summary>
        private int _maxLevelminInner2;
        private BorderStatus _maxLevelStatus2;
        private string _maxLevelStatusMessage2;

        #endregion MaxLevel

        #region MinLevel

        private int _minLevel2;
        private int _minLevelMax2;
        private int _minLevelMaxInner2;
        private int _minLevelMin2;
        private BorderStatus _minLevelStatus2;
        private string _minLevelStatusMessage2;

        #endregion MinLevel

        #region OperatingMode

        private int _operatingMode2;
        /// <summary>
        /// Decimal bound beside an int value, as in channel 1, so the same cast is needed when the
        /// bound is assigned to an int.
        /// </summary>
        private decimal _operatingModeMax2;
        private BorderStatus _operatingModeStatus2;
        private string _operatingModeStatusMessage2;

        #endregion OperatingMode

        #region ShortAddress

        private int _shortAddress2;
        private decimal _shortAddressMax2;
        private BorderStatus _shortAddressStatus2;
        private string _shortAddressStatusMessage2;

        #endregion ShortAddress

        #region FadeRate

        private int _fadeRate2;
        private BorderStatus _fadeRateStatus2;
        private string _fadeRateStatusMessage2;

        #endregion FadeRate

        #region FadeTime

        private int _fadeTime2;
        private BorderStatus _fadeTimeStatus2;
        private string _fadeTimeStatusMessage2;

        #endregion FadeTime

        #region ExtendedFadeTimeBase

        private int _extendedFadeTimeBase2;
        private BorderStatus _extendedFadeTimeBaseStatus2;
        private string _extendedFadeTimeBaseStatusMessage2;

        #endregion ExtendedFadeTimeBase

        #region ExtendedFadeTimeMultiplier

        private int _extendedFadeTimeMultiplier2;
        private BorderStatus _extendedFadeTimeMultiplierStatus2;
        private string _extendedFadeTimeMultiplierStatusMessage2;

        #endregion ExtendedFadeTimeMultiplier

        #region Scenes

        /// <summary>
        /// One status and one message cover all channel 2 scenes, matching _decoratorScenes_2.
        /// </summary>
        private BorderStatus _sceneStatus2;
        private string _sceneStatusMessage2;

        /// <summary>
        /// Channel 2 scene fields put _2 after the scene number, unlike the channel 2 level fields,
        /// which end in a plain 2.
        /// </summary>
        private byte
            _scene0_2, _scene1_2, _scene2_2, _scene3_2, _scene4_2, _scene5_2, _scene6_2, _scene7_2;

        private byte
            _scene8_2, _scene12_2, _scene13_2, _scene14_2, _scene15_2;

        #endregion Scenes

        #region GearGroups

        /// <summary>
        /// One status and one message cover all channel 2 group flags, matching
        /// _decoratorGearGroups_2.
        /// </summary>
        private BorderStatus _groupStatus2;
        private string _groupStatusMessage2;

        /// <summary>
        /// Channel 2 group flags, _group0_2 to _group15_2, all false after construction.
        /// </summary>
        private bool
            _group0_2, _group1_2, _group2_2, _group3_2, _group4_2, _group5_2, _group6_2, _group7_2, _group8_2,
            _group9_2, _group10_2, _group11_2, _group12_2, _group13_2, _group14_2, _group15_2;

        #endregion GearGroups

        #endregion Controller2

        #region Controller 3

        #region Decorators

        /// <summary>
        /// Channel 3 decorators, readonly and set once in the constructor.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel_3;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel_3;
        private readonly ZentevikStatusDecorator _decoratorMinLevel_3;
        private readonly ZentevikStatusDecorator _decoratorMaxLevel_3;
        private readonly ZentevikStatusDecorator _decoratorFadeTime_3;
        private readonly ZentevikStatusDecorator _decoratorFadeRate_3;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase_3;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier_3;
        private readonly ZentevikStatusDecorator _decoratorOperatingMode_3;
        private readonly ZentevikStatusDecorator _decoratorShortAddress_3;
        private readonly ZentevikStatusDecorator _decoratorScenes_3;
        private readonly ZentevikStatusDecorator _decoratorGearGroups_3;

        #endregion Decorators

        #region PowerOnLevel

        /// <summary>
        /// Channel 3 fields repeat the channel 1 layout with a plain 3 at the end of each name.
        /// </summary>
        private int _powerOnLevel3;
        private int _powerOnLevelMax3;
        private int _powerOnLevelMin3;
        private BorderStatus _powerOnLevelStatus3;
        private string _powerOnLevelStatusMessage3;

        #endregion PowerOnLevel

        #region SystemFailureLevel

        private int _systemFailureLevel3;
        private int _systemFailureLevelMax3;
        private int _systemFailureLevelMin3;
        private BorderStatus _systemFailureLevelStatus3;
        private string _systemFailureLevelStatusMessage3;

        #endregion SystemFailureLevel

        #region MaxLevel

        private int _maxLevel3;
        private int _maxLevelMax3;
        private int _maxLevelMin3;
        /// <summary>
        /// Spelled with a lower-case m, as in channels 1 and 2.
        /// </summary>
        private int _maxLevelminInner3;
        private BorderStatus _maxLevelStatus3;
        private string _maxLevelStatusMessage3;

        #endregion MaxLevel

        #region MinLevel

        private int _minLevel3;
        private int _minLevelMax3;
        private int _minLevelMaxInner3;
        private int _minLevelMin3;
        private BorderStatus _minLevelStatus3;
        private string _minLevelStatusMessage3;

        #endregion MinLevel

        #region OperatingMode

        private int _operatingMode3;
        /// <summary>
        /// Decimal bound beside an int value, as in the other channels.
        /// </summary>
        private decimal _operatingModeMax3;
        private BorderStatus _operatingModeStatus3;
        private string _operatingModeStatusMessage3;

        #endregion OperatingMode

        #region ShortAddress

        private int _shortAddress3;
        private decimal _shortAddressMax3;
        private BorderStatus _shortAddressStatus3;
        private string _shortAddressStatusMessage3;

        #endregion ShortAddress

        #region FadeRate

        private int _fadeRate3;
        private BorderStatus _fadeRateStatus3;
        private string _fadeRateStatusMessage3;

        #endregion FadeRate

        #region FadeTime

        private int _fadeTime3;
        private BorderStatus _fadeTimeStatus3;
        private string _fadeTimeStatusMessage3;

        #endregion FadeTime

        #region ExtendedFadeTimeBase

        private int _extendedFadeTimeBase3;
        private BorderStatus _extendedFadeTimeBaseStatus3;
        private string _extendedFadeTimeBaseStatusMessage3;

        #endregion ExtendedFadeTimeBase

        #region ExtendedFadeTimeMultiplier

        private int _extendedFadeTimeMultiplier3;
        private BorderStatus _extendedFadeTimeMultiplierStatus3;
        private string _extendedFadeTimeMultiplierStatusMessage3;

        #endregion ExtendedFadeTimeMultiplier

        #region Scenes

        /// <summary>
        /// One status and one message cover all channel 3 scenes, matching _decoratorScenes_3.
        /// </summary>
        private BorderStatus _sceneStatus3;
        private string _sceneStatusMessage3;

        /// <summary>
        /// Channel 3 scene bytes, with _3 after the scene number.
        /// </summary>
        private byte
            _scene0_3, _scene1_3, _scene2_3, _scene3_3, _scene4_3, _scene5_3, _scene6_3, _scene7_3;

        private byte
            _scene8_3, _scene12_3, _scene13_3, _scene14_3, _scene15_3;

        #endregion Scenes

        #region GearGroups

        private BorderStatus _groupStatus3;
        private string _groupStatusMessage3;

        /// <summary>
        /// Channel 3 group flags, _group0_3 to _group15_3.
        /// </summary>
        private bool
            _group0_3, _group1_3, _group2_3, _group3_3, _group4_3, _group5_3, _group6_3, _group7_3, _group8_3,
            _group9_3, _group10_3, _group11_3, _group12_3, _group13_3, _group14_3, _group15_3;

        #endregion GearGroups

        #endregion Controller3

        #region Controller 4

        #region Decorators

        /// <summary>
        /// Channel 4 decorators, readonly and set once in the constructor.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel_4;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel_4;
        private readonly ZentevikStatusDecorator _decoratorMinLevel_4;
        private readonly ZentevikStatusDecorator _decoratorMaxLevel_4;
        private readonly ZentevikStatusDecorator _decoratorFadeTime_4;
        private readonly ZentevikStatusDecorator _decoratorFadeRate_4;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase_4;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier_4;
        private readonly ZentevikStatusDecorator _decoratorOperatingMode_4;
        private readonly ZentevikStatusDecorator _decoratorShortAddress_4;
        private readonly ZentevikStatusDecorator _decoratorScenes_4;
        private readonly ZentevikStatusDecorator _decoratorGearGroups_4;

        #endregion Decorators

        #region PowerOnLevel

        /// <summary>
        /// Channel 4 fields repeat the channel 1 layout with a plain 4 at the end of each name.
        /// </summary>
        private int _powerOnLevel4;
        private int _powerOnLevelMax4;
        private int _powerOnLevelMin4;
        private BorderStatus _powerOnLevelStatus4;
        private string _powerOnLevelStatusMessage4;

        #endregion PowerOnLevel

        #region SystemFailureLevel

        private int _systemFailureLevel4;
        private int _systemFailureLevelMax4;
        private int _systemFailureLevelMin4;
        private BorderStatus _systemFailureLevelStatus4;
        private string _systemFailureLevelStatusMessage4;

        #endregion SystemFailureLevel

        #region MaxLevel

        private int _maxLevel4;
        private int _maxLevelMax4;
        private int _maxLevelMin4;
        /// <summary>
        /// Spelled with a lower-case m, as in the other channels.
        /// </summary>
        private int _maxLevelminInner4;
        private BorderStatus _maxLevelStatus4;
        private string _maxLevelStatusMessage4;

        #endregion MaxLevel

        #region MinLevel

        private int _minLevel4;
        private int _minLevelMax4;
        private int _minLevelMaxInner4;
        private int _minLevelMin4;
        private BorderStatus _minLevelStatus4;
        private string _minLevelStatusMessage4;

        #endregion MinLevel

        #region OperatingMode

        private int _operatingMode4;
        /// <summary>
        /// Decimal bound beside an int value, as in the other channels.
        /// </summary>
        private decimal _operatingModeMax4;
        private BorderStatus _operatingModeStatus4;
        private string _operatingModeStatusMessage4;

        #endregion OperatingMode

        #region ShortAddress

        private int _shortAddress4;
        private decimal _shortAddressMax4;
        private BorderStatus _shortAddressStatus4;
        private string _shortAddressStatusMessage4;

        #endregion ShortAddress

        #region FadeRate

        private int _fadeRate4;
        private BorderStatus _fadeRateStatus4;
        private string _fadeRateStatusMessage4;

        #endregion FadeRate

        #region FadeTime

        private int _fadeTime4;
        private BorderStatus _fadeTimeStatus4;
        private string _fadeTimeStatusMessage4;

        #endregion FadeTime

        #region ExtendedFadeTimeBase

        private int _extendedFadeTimeBase4;
        private BorderStatus _extendedFadeTimeBaseStatus4;
        private string _extendedFadeTimeBaseStatusMessage4;

        #endregion ExtendedFadeTimeBase

        #region ExtendedFadeTimeMultiplier

        private int _extendedFadeTimeMultiplier4;
        private BorderStatus _extendedFadeTimeMultiplierStatus4;
        private string _extendedFadeTimeMultiplierStatusMessage4;

        #endregion ExtendedFadeTimeMultiplier

        #region Scenes

        /// <summary>
        /// One status and one message cover all channel 4 scenes, matching _decoratorScenes_4.
        /// </summary>
        private BorderStatus _sceneStatus4;
        private string _sceneStatusMessage4;

        /// <summary>
        /// Channel 4 scene bytes, with _4 after the scene number.
        /// </summary>
        private byte
            _scene0_4, _scene1_4, _scene2_4, _scene3_4, _scene4_4, _scene5_4, _scene6_4, _scene7_4;

        /// <summary>
        /// The second half of the channel 4 scenes, _scene8_4 through _scene15_4. Each starts at
        /// 255 from the constructor.
        /// </summary>
        private byte
            _scene8_4, _scene9_4, _scene10_4, _scene11_4, _scene12_4, _scene13_4, _scene14_4, _scene15_4;

        #endregion Scenes

        #region GearGroups

        /// <summary>
        /// One status and one message cover all channel 4 group flags, matching
        /// _decoratorGearGroups_4.
        /// </summary>
        private BorderStatus _groupStatus4;
        private string _groupStatusMessage4;

        /// <summary>
        /// Channel 4 group flags, _group0_4 to _group15_4.
        /// </summary>
        private bool
            _group0_4, _group1_4, _group2_4, _group3_4, _group4_4, _group5_4, _group6_4, _group7_4, _group8_4,
            _group9_4, _group10_4, _group11_4, _group12_4, _group13_4, _group14_4, _group15_4;

        #endregion GearGroups

        #endregion Controller4

        #endregion Variables

        #region Events

        #region Controller 1

        /// <summary>
        /// Channel 1 events. A field-like event is null until a handler is attached, and this
        /// constructor attaches none. These EventHandler events pass only a sender and EventArgs,
        /// so a handler learns nothing else from the arguments.
        /// </summary>
        public event EventHandler ConfigRequested;
        public event EventHandler Initialize;
        public event EventHandler RequestIndividualSearch;
        public event EventHandler RequestMaxLevel;
        public event EventHandler RequestMinLevel;
        public event EventHandler RequestStartupConfiguration;
        public event EventHandler RequestStartupTargetConfiguration;
        public event EventHandler RequestStop;
        public event EventHandler RequestWriteMemoryLocation;
        public event EventHandler WriteMemoryLocationRequested;
        /// <summary>
        /// The two read-back events use PropertyEventArgs. In each channel they are the only events
        /// with their own argument type.
        /// </summary>
        public event EventHandler<PropertyEventArgs> LevelReadBackHasFailed;
        public event EventHandler<PropertyEventArgs> LevelReadBackHasSucceeded;

        #endregion Controller 1

        #region Controller 2

        /// <summary>
        /// Channel 2 events mirror those of channel 1 with an _2 suffix. A subscriber has to attach
        /// to the suffixed name of each channel it handles, because no unsuffixed event covers all
        /// four.
        /// </summary>
        public event EventHandler ConfigRequested_2;
        public event EventHandler Initialize_2;
        public event EventHandler RequestIndividualSearch_2;
        public event EventHandler RequestMaxLevel_2;
        public event EventHandler RequestMinLevel_2;
        public event EventHandler RequestStartupConfiguration_2;
        public event EventHandler RequestStartupTargetConfiguration_2;
        public event EventHandler RequestStop_2;
        public event EventHandler RequestWriteMemoryLocation_2;
        public event EventHandler WriteMemoryLocationRequested_2;

        /// <summary>
        /// The same PropertyEventArgs pair as channel 1, for channel 2.
        /// </summary>
        public event EventHandler<PropertyEventArgs>
            LevelReadBackHasFailed_2;

        public event EventHandler<PropertyEventArgs>
            LevelReadBackHasSucceeded_2;

        #endregion Controller 2

        #region Controller 3

        /// <summary>
        /// Channel 3 events, which mirror channel 1 with an _3 suffix.
        /// </summary>
        public event EventHandler ConfigRequested_3;
        public event EventHandler Initialize_3;
        public event EventHandler RequestIndividualSearch_3;
        public event EventHandler RequestMaxLevel_3;
        public event EventHandler RequestMinLevel_3;
        public event EventHandler RequestStartupConfiguration_3;
        public event EventHandler RequestStartupTargetConfiguration_3;
        public event EventHandler RequestStop_3;
        public event EventHandler RequestWriteMemoryLocation_3;
        public event EventHandler WriteMemoryLocationRequested_3;

        public event EventHandler<PropertyEventArgs>
            LevelReadBackHasFailed_3;

        public event EventHandler<PropertyEventArgs>
            LevelReadBackHasSucceeded_3;

        #endregion Controller 3

        #region Controller 4

        /// <summary>
        /// Channel 4 events, which mirror channel 1 with an _4 suffix.
        /// </summary>
        public event EventHandler ConfigRequested_4;
        public event EventHandler Initialize_4;
        public event EventHandler RequestIndividualSearch_4;
        public event EventHandler RequestMaxLevel_4;
        public event EventHandler RequestMinLevel_4;
        public event EventHandler RequestStartupConfiguration_4;
        public event EventHandler RequestStartupTargetConfiguration_4;
        public event EventHandler RequestStop_4;
        public event EventHandler RequestWriteMemoryLocation_4;
        public event EventHandler WriteMemoryLocationRequested_4;

        public event EventHandler<PropertyEventArgs>
            LevelReadBackHasFailed_4;

        public event EventHandler<PropertyEventArgs>
            LevelReadBackHasSucceeded_4;

        #endregion Controller 4

        #endregion Events

        #region Controls

        /// <summary>
        /// Child controls for all four channels. The name prefixes follow the control type: sl for
        /// ZentevikDali102Slider, cbo for ZentevikComboBox, nud for ZentevikNumericUpDown, chk for
        /// ZentevikCheckBox, grp for ZentevikGroupBox and lbl for ZentevikLabel.
        /// </summary>
        private GroupBox groupBox1;
        private TableLayoutPanel tlpMain;
        private ZentevikDali102Slider slMaxLevel;
        private ZentevikDali102Slider slMinLevel;
        private ZentevikDali102Slider slSystemFailureLevel;
        private ZentevikLabel lblPowerOnLevel;
        private ZentevikLabel lblMinLevel;
        private ZentevikLabel lblSystemFailureLevel;
        private ZentevikLabel lblMaxLevel;
        /// <summary>
        /// Channel 1 power-on slider, wrapped by _decoratorPowerOnLevel. The other channels name
        /// theirs slPowerOnSlider followed by the channel number.
        /// </summary>
        private ZentevikDali102Slider slPowerOnLevel;
        /// <summary>
        /// Check boxes and labels get no decorator in the constructor. Only the sliders, combo
        /// boxes, mode and address boxes, and the scene and group boxes are wrapped.
        /// </summary>
        private ZentevikCheckBox chkPowerOnLevel;
        private ZentevikCheckBox chkSystemFailureLevel;
        private ZentevikComboBox cboFadeRate;
        private ZentevikLabel lblFadeTime;
        private ZentevikComboBox cboFadeTime;
        private ZentevikLabel lblOperatingMode;
        /// <summary>
        /// Wrapped by _decoratorOperatingMode. The nudShortAddress box below is wrapped by
        /// _decoratorShortAddress.
        /// </summary>
        private ZentevikNumericUpDown nudOperatingMode;
        private ZentevikNumericUpDown nudShortAddress;
        /// <summary>
        /// Wrapped as a whole by _decoratorGearGroups. The group check boxes inside it have no
        /// decorators of their own.
        /// </summary>
        private ZentevikGroupBox grpGearGroups;
        private TableLayoutPanel tlpScenes;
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
        /// Wrapped as a whole by _decoratorScenes. The scene numeric boxes inside it have no
        /// decorators of their own.
        /// </summary>
        private ZentevikGroupBox grpScenes;
        private TableLayoutPanel tlpGroups;
        private ZentevikNumericUpDown nudScene0;
        private ZentevikNumericUpDown nudScene1;
        private ZentevikNumericUpDown nudScene2;
        private ZentevikNumericUpDown nudScene4;
        private ZentevikNumericUpDown nudScene5;
        private ZentevikNumericUpDown nudScene6;
        private ZentevikNumericUpDown nudScene7;
        private ZentevikNumericUpDown nudScene8;
        private ZentevikNumericUpDown nudScene13;
        private ZentevikNumericUpDown nudScene14;
        private ZentevikNumericUpDown nudScene15;
        private ZentevikNumericUpDown nudScene3;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier;
        private ZentevikComboBox cboExtendedFadeTimeBase;
        /// <summary>
        /// Channel 2 controls start here. Their names end in a plain 2 or in _2.
        /// </summary>
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikDali102Slider slMaxLevel2;
        private ZentevikDali102Slider slMinLevel2;
        private ZentevikDali102Slider slSystemFailureLevel2;
        private ZentevikLabel lblPowerOnLevel2;
        private ZentevikLabel lblMinLevel2;
        private ZentevikLabel lblSystemFailureLevel2;
        private ZentevikLabel lblMaxLevel2;
        /// <summary>
        /// Channel 2 power-on slider, wrapped by _decoratorPowerOnLevel_2.
        /// </summary>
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
        /// Wrapped as a whole by _decoratorGearGroups_2.
        /// </summary>
        private ZentevikGroupBox grpGroups2;
        private TableLayoutPanel tableLayoutPanel2;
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
        /// <summary>
        /// Wrapped as a whole by _decoratorScenes_2.
        /// </summary>
        private ZentevikGroupBox grpScenes2;
        private TableLayoutPanel tableLayoutPanel3;
        private ZentevikNumericUpDown nudScene0_2;
        private ZentevikNumericUpDown nudScene1_2;
        private ZentevikNumericUpDown nudScene2_2;
        private ZentevikNumericUpDown nudScene4_2;
        private ZentevikNumericUpDown nudScene5_2;
        private ZentevikNumericUpDown nudScene6_2;
        private ZentevikNumericUpDown nudScene7_2;
        private ZentevikNumericUpDown nudScene8_2;
        private ZentevikNumericUpDown nudScene12_2;
        private ZentevikNumericUpDown nudScene13_2;
        private ZentevikNumericUpDown nudScene14_2;
        private ZentevikNumericUpDown nudScene15_2;
        private ZentevikNumericUpDown nudScene3_2;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier2;
        private ZentevikComboBox cboExtendedFadeTimeBase2;
        /// <summary>
        /// These panels and note labels have no decorator and no backing field.
        /// </summary>
        private Panel panel1;
        private Panel panel2;
        private ZentevikLabel lblNote1;
        private ZentevikLabel lblNote2;
        private Panel panel3;
        /// <summary>
        /// The designer names for channels 3 and 4 labels are generic (zentevikLabelN), so they do
        /// not show which field they belong to.
        /// </summary>
        private ZentevikLabel zentevikLabel1;
        /// <summary>
        /// Channel 3 controls start here. The named ones end in a plain 3 or in _3.
        /// </summary>
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanel4;
        private ZentevikDali102Slider slMaxLevel3;
        private ZentevikDali102Slider slMinLevel3;
        private ZentevikDali102Slider slSystemFailureLevel3;
        private ZentevikLabel zentevikLabel2;
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel zentevikLabel4;
        private ZentevikLabel zentevikLabel5;
        /// <summary>
        /// Channel 3 power-on slider, wrapped by _decoratorPowerOnLevel_3.
        /// </summary>
        private ZentevikDali102Slider slPowerOnSlider3;
        private ZentevikCheckBox chkPowerOnLevel3;
        private ZentevikCheckBox chkSystemFailureLevel3;
        private ZentevikComboBox cboFadeRate3;
        private ZentevikLabel zentevikLabel7;
        private ZentevikComboBox cboFadeTime3;
        private ZentevikLabel zentevikLabel8;
        private ZentevikNumericUpDown nudOperatingMode3;
        private ZentevikNumericUpDown nudShortAddress3;
        /// <summary>
        /// Wrapped as a whole by _decoratorGearGroups_3.
        /// </summary>
        private ZentevikGroupBox grpGroups3;
        private TableLayoutPanel tableLayoutPanel5;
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
        /// <summary>
        /// Wrapped as a whole by _decoratorScenes_3.
        /// </summary>
        private ZentevikGroupBox grpScenes3;
        private TableLayoutPanel tableLayoutPanel6;
        private ZentevikNumericUpDown nudScene0_3;
        private ZentevikNumericUpDown nudScene1_3;
        private ZentevikNumericUpDown nudScene2_3;
        private ZentevikNumericUpDown nudScene4_3;
        private ZentevikNumericUpDown nudScene5_3;
        private ZentevikNumericUpDown nudScene6_3;
        private ZentevikNumericUpDown nudScene7_3;
        private ZentevikNumericUpDown nudScene8_3;
        private ZentevikNumericUpDown nudScene12_3;
        private ZentevikNumericUpDown nudScene13_3;
        private ZentevikNumericUpDown nudScene14_3;
        private ZentevikNumericUpDown nudScene15_3;
        private ZentevikNumericUpDown nudScene3_3;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier3;
        private ZentevikComboBox cboExtendedFadeTimeBase3;
        private Panel panel4;
        private ZentevikLabel zentevikLabel46;
        /// <summary>
        /// Channel 4 controls start here. The named ones end in a plain 4 or in _4.
        /// </summary>
        private GroupBox groupBox4;
        private TableLayoutPanel tableLayoutPanel7;
        private ZentevikDali102Slider slMaxLevel4;
        private ZentevikDali102Slider slMinLevel4;
        private ZentevikDali102Slider slSystemFailureLevel4;
        private ZentevikLabel zentevikLabel47;
        private ZentevikLabel zentevikLabel48;
        private ZentevikLabel zentevikLabel49;
        private ZentevikLabel zentevikLabel50;
        /// <summary>
        /// Channel 4 power-on slider, wrapped by _decoratorPowerOnLevel_4.
        /// </summary>
        private ZentevikDali102Slider slPowerOnSlider4;
        private ZentevikCheckBox chkPowerOnLevel4;
        private ZentevikCheckBox chkSystemFailureLevel4;
        private ZentevikComboBox cboFadeRate4;
        private ZentevikLabel zentevikLabel52;
        private ZentevikComboBox cboFadeTime4;
        private ZentevikLabel zentevikLabel53;
        private ZentevikNumericUpDown nudOperatingMode4;
        private ZentevikNumericUpDown nudShortAddress4;
        /// <summary>
        /// Wrapped as a whole by _decoratorGearGroups_4.
        /// </summary>
        private ZentevikGroupBox grpGroups4;
        private TableLayoutPanel tableLayoutPanel8;
        private ZentevikCheckBox chkGroup7_4;
        private ZentevikCheckBox chkGroup3_4;
        private ZentevikCheckBox chkGroup0_4;
        private ZentevikCheckBox chkGroup4_4;
        private ZentevikCheckBox chkGroup8_4;
        private ZentevikCheckBox chkGroup1_4;
        private ZentevikCheckBox chkGroup12_4;
        private ZentevikCheckBox chkGroup5_4;
        private ZentevikCheckBox chkGroup9_4;
        private ZentevikCheckBox chkGroup13_4;
        private ZentevikCheckBox chkGroup2_4;
        private ZentevikCheckBox chkGroup6_4;
        private ZentevikCheckBox chkGroup10_4;
        private ZentevikCheckBox chkGroup14_4;
        private ZentevikCheckBox chkGroup15_4;
        private ZentevikCheckBox chkGroup11_4;
        /// <summary>
        /// Wrapped as a whole by _decoratorScenes_4.
        /// </summary>
        private ZentevikGroupBox grpScenes4;
        private TableLayoutPanel tableLayoutPanel9;
        /// <summary>
        /// Channel 4 scene boxes run from nudScene0_4 to nudScene15_4, with nudScene3_4 declared
        /// last. The order of these field declarations has no effect on where each box appears.
        /// </summary>
        private ZentevikNumericUpDown nudScene0_4;
        private ZentevikNumericUpDown nudScene1_4;
        private ZentevikNumericUpDown nudScene2_4;
        private ZentevikNumericUpDown nudScene4_4;
        private ZentevikNumericUpDown nudScene5_4;
        private ZentevikNumericUpDown nudScene6_4;
        private ZentevikNumericUpDown nudScene7_4;
        private ZentevikNumericUpDown nudScene8_4;
        private ZentevikNumericUpDown nudScene9_4;
        private ZentevikNumericUpDown nudScene10_4;
        private ZentevikNumericUpDown nudScene11_4;
        private ZentevikNumericUpDown nudScene12_4;
        private ZentevikNumericUpDown nudScene13_4;
        private ZentevikNumericUpDown nudScene14_4;
        private ZentevikNumericUpDown nudScene15_4;
        private ZentevikNumericUpDown nudScene3_4;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier4;
        /// <summary>
        /// The last channel 4 control. The extended fade base and multiplier boxes are wrapped by
        /// _decoratorExtendedFadeTimeBase_4 and _decoratorExtendedFadeTimeMultiplier_4.
        /// </summary>
        private ZentevikComboBox cboExtendedFadeTimeBase4;

        #endregion Controls
    }
}
