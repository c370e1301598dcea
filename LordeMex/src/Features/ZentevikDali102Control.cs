/*
 * Holds the state behind a WinForms user control for a set of settings: power-on, system-failure,
 * minimum and maximum levels, fade time and rate, extended fade time base and multiplier,
 * operating mode, short address, sixteen scene values and sixteen group memberships. Most settings
 * keep a current value, a BorderStatus and a status message, and the four levels also keep their
 * own bounds. Each setting, or each block of scenes and groups, has a ZentevikStatusDecorator of
 * its own. The on-screen editors are sliders, combo boxes, numeric up-downs and check boxes. Four
 * public events report changes to the power-on, system-failure, minimum and maximum levels.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikDali102Control : UserControl
    {
        #region Constants and Fields

        /// <summary>
        /// A byte-wide mask with all eight bits set, which is 255.
        /// </summary>
        private const byte MASK = 0xFF;

        /// <summary>
        /// These are readonly, so each can be assigned only in its declaration or a constructor,
        /// and each setting keeps the same decorator for the control's whole lifetime.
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

        private bool _configuringAllowed;
        private bool _holdEvents;

        /// <summary>
        /// Each level follows one pattern: the current value, its Max and Min bounds, and a
        /// BorderStatus with a matching message. The system-failure, maximum and minimum levels
        /// below repeat this pattern.
        /// </summary>
        private int _powerOnLevel;
        private int _powerOnLevelMax;
        private int _powerOnLevelMin;
        private BorderStatus _powerOnLevelStatus;
        private string _powerOnLevelStatusMessage;

        private int _systemFailureLevel;
        private int _systemFailureLevelMax;
        private int _systemFailureLevelMin;
        private BorderStatus _systemFailureLevelStatus;
        private string _systemFailureLevelStatusMessage;

        private int _maxLevel;
        private int _maxLevelMax;
        private int _maxLevelMin;
        /// <summary>
        /// Besides its Max and Min pair, the maximum level keeps a third bound, _maxLevelminInner.
        /// The minimum level mirrors this with _minLevelMaxInner.
        /// </summary>
        private int _maxLevelminInner;
        private BorderStatus _maxLevelStatus;
        private string _maxLevelStatusMessage;

        private int _minLevel;
        private int _minLevelMax;
        private int _minLevelMaxInner;
        private int _minLevelMin;
        private BorderStatus _minLevelStatus;
        private string _minLevelStatusMessage;

        /// <summary>
        /// The operating mode and short address keep only an upper bound, with no lower-bound
        /// field. That bound is typed decimal, unlike the int bounds of the levels.
        /// </summary>
        private int _operatingMode;
        private decimal _operatingModeMax;
        private BorderStatus _operatingModeStatus;
        private string _operatingModeStatusMessage;

        private int _shortAddress;
        private decimal _shortAddressMax;
        private BorderStatus _shortAddressStatus;
        private string _shortAddressStatusMessage;

        /// <summary>
        /// The fade rate, fade time and both extended fade time settings hold just a value, a
        /// status and a message, with no bounds fields of their own.
        /// </summary>
        private int _fadeRate;
        private BorderStatus _fadeRateStatus;
        private string _fadeRateStatusMessage;

        private int _fadeTime;
        private BorderStatus _fadeTimeStatus;
        private string _fadeTimeStatusMessage;

        private int _extendedFadeTimeBase;
        private BorderStatus _extendedFadeTimeBaseStatus;
        private string _extendedFadeTimeBaseStatusMessage;

        private int _extendedFadeTimeMultiplier;
        private BorderStatus _extendedFadeTimeMultiplierStatus;
        private string _extendedFadeTimeMultiplierStatusMessage;

        /// <summary>
        /// All sixteen scenes share one status and one message. Each scene value is a byte, so it
        /// can only hold 0 to 255.
        /// </summary>
        private BorderStatus _sceneStatus;
        private string _sceneStatusMessage;
        private byte _scene0;
        private byte _scene1;
        private byte _scene2;
        private byte _scene3;
        private byte _scene4;
        private byte _scene5;
        private byte _scene6;
        private byte _scene7;
        private byte _scene8;
        private byte _scene9;
        private byte _scene10;
        private byte _scene11;
        private byte _scene12;
        private byte _scene13;
        private byte _scene14;
        private byte _scene15;

        /// <summary>
        /// Group membership is one bool per group, sixteen in all, and the groups also share a
        /// single status and message.
        /// </summary>
        private BorderStatus _groupStatus;
        private string _groupStatusMessage;
        private bool _group0;
        private bool _group1;
        private bool _group2;
        private bool _group3;
        private bool _group4;
        private bool _group5;
        private bool _group6;
        private bool _group7;
        private bool _group8;
        private bool _group9;
        private bool _group10;
        private bool _group11;
        private bool _group12;
        private bool _group13;
        private bool _group14;
        private bool _group15;

        /// <summary>
        /// These are the child controls. The nudScene fields are not declared in numeric order
        /// (nudScene3 comes last), and neither are the chkGroup fields, so match them by name
        /// rather than by position.
        /// </summary>
        private GroupBox groupBox1;
        private TableLayoutPanel tlpMain;
        private ZentevikDali102Slider slMaxLevel;
        private ZentevikDali102Slider slMinLevel;
        private ZentevikLabel lblPowerOnLevel;
        private ZentevikLabel lblMinLevel;
        private ZentevikLabel lblMaxLevel;
        private ZentevikDali102Slider slPowerOnLevel;
        private ZentevikComboBox cboFadeRate;
        private ZentevikLabel lblFadeTime;
        private ZentevikComboBox cboFadeTime;
        private ZentevikLabel lblOperatingMode;
        private ZentevikNumericUpDown nudOperatingMode;
        private ZentevikNumericUpDown nudShortAddress;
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
        private ZentevikNumericUpDown nudScene9;
        private ZentevikNumericUpDown nudScene10;
        private ZentevikNumericUpDown nudScene11;
        private ZentevikNumericUpDown nudScene12;
        private ZentevikNumericUpDown nudScene13;
        private ZentevikNumericUpDown nudScene14;
        private ZentevikNumericUpDown nudScene15;
        private ZentevikNumericUpDown nudScene3;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier;
        private ZentevikComboBox cboExtendedFadeTimeBase;
        private Panel panel1;
        private ZentevikDali102Slider slSystemFailureLevel;
        private ZentevikLabel lblSystemFailureLevel;
        private ZentevikCheckBox chkPowerOnLevel;
        private ZentevikCheckBox chkSystemFailureLevel;
        private ZentevikLabel lblNote;

        #endregion

        #region Events

        /// <summary>
        /// A field-like event stays null until something subscribes. Because it uses plain
        /// EventHandler, subscribers receive only the sender and EventArgs, with no new value
        /// attached.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel;

        #region ChangedSystemFailureLevel

        /// <summary>
        /// This is raised for system-failure level changes and has the same EventHandler shape as
        /// the power-on event.
        /// </summary>
        public event EventHandler ChangedSystemFailureLevel;

        #endregion

        #region ChangedMinLevel

        /// <summary>
        /// This is the change notification for the minimum level.
        /// </summary>
        public event EventHandler ChangedMinLevel;

        #endregion

        #region ChangedMaxLevel

        /// <summary>
        /// This is the change notification for the maximum level.
        /// </summary>
        public event EventHandler ChangedMaxLevel;

        #endregion
       
        #endregion
    }
}
