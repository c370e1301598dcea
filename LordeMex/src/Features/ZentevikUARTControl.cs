/*
 * Builds a WinForms user control for UART settings with six per-channel group boxes. Each box
 * holds a power-on level slider, a system failure level slider, a checkbox beside each slider and
 * a channel address box. The constructor reads the percent unit text and runs InitializeComponent.
 * It then gathers the per-channel controls into lists that share one index, so entry i of each
 * list belongs to channel i+1. Each slider gets the unit text and its own status decorator, and
 * public events report changes of channel count, control protocol and failure detection timeout.
 */
using System;
using System.Windows.Forms;
using LordeMex.Languages;
using System.Collections.Generic;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikUARTControl : UserControl
    {
        private const byte MASK = 0xFF;
        /// <summary>
        /// Starts as false, since 0x00 != 0 evaluates to false; the constructor assigns it again.
        /// </summary>
        private bool _configuringAllowed = (0x00 != 0);
        /// <summary>
        /// 0x00: Startup
        /// 0x01: Daten einlesen
        /// 0x02: normaler Betriebsmodus, keine Welle greift ein
        /// 0x03: Event handled by Parent
        /// </summary>
        private int _configMode = 0x00;
        /// <summary>
        /// don't fire events
        /// </summary>
        private bool _holdEvents = (0x00 != 0);
        /// <summary>
        /// Starts at zero and is not set by the constructor.
        /// </summary>
        private int _powerOnLevelMax = (0x00);
        /// <summary>
        /// Set in the constructor: the active count starts at the maximum, and the minimum and
        /// maximum come from ConfigurationsLimits. Each value is cast to byte before being stored
        /// as int, so an enum value above 255 would wrap in that cast.
        /// </summary>
        private int _numberOfActiveChannels;
        private int _minNumberOfChannels;
        private int _maxNumberOfChannels;
        /// <summary>
        /// Per-channel control lists filled by the constructor in the same order, so index 0 is
        /// always channel 1 and index 5 channel 6 in each of them.
        /// </summary>
        private List<ZentevikSlider> _powersliders;
        private List<ZentevikSlider> _systemsliders;
        private List<ZentevikCheckBox> _powerdonothing;
        private List<ZentevikCheckBox> _systemdonothing;
        private List<ZentevikStatusDecorator> _decorators;
        private List<GroupBox> _groupBox;
        private List<ZentevikNumericTextbox> _channelAddress;
        private string _unit;
        /// <summary>
        /// Value lists that start empty in the constructor and are kept apart from the control
        /// lists above.
        /// </summary>
        private List<bool> _powerdonothingList;
        private List<bool> _systemdonothingList;
        private List<int> _channelAddressList;

        /// <summary>
        /// Control fields for the layout; in the constructor's lists the unsuffixed controls take
        /// index 0 and the suffixes 2 to 6 take indices 1 to 5.
        /// </summary>
        private TableLayoutPanel tlpMainTableLayout;
        private TableLayoutPanel tlpUART;
        private ZentevikLabel lblNumberOfChannels;
        private ZentevikComboBox cboNumberOfChannels;
        private ZentevikLabel lblControlProtocol;
        private ZentevikComboBox cboControlProtocol;
        private ZentevikLabel lblFailureDetectionTimeout;
        private ZentevikNumericTextbox txtFailureDetectionTimeout;
        private ZentevikLabel lblFailureDetectionTimeoutUnit;
        private ZentevikLabel lblSlaveAddress;
        private ZentevikNumericTextbox txtSlaveAddress;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel6;
        private ZentevikLabel lblPowerOnLevel;
        private ZentevikSlider slPowerOnLevel;
        private ZentevikCheckBox chkPowerOnLevel;
        private ZentevikLabel lblSystemFailureLevel;
        private ZentevikSlider slSystemFailureLevel;
        private ZentevikCheckBox chkSystemFailureLevel;
        private ZentevikLabel lblChannelAddress;
        private ZentevikNumericTextbox txtChannelAddress;
        private ZentevikLabel lblPowerOnLevel2;
        private ZentevikSlider slPowerOnLevel2;
        private ZentevikCheckBox chkPowerOnLevel2;
        private ZentevikLabel lblSystemFailureLevel2;
        private ZentevikSlider slSystemFailureLevel2;
        private ZentevikCheckBox chkSystemFailureLevel2;
        private ZentevikLabel lblChannelAddress2;
        private ZentevikNumericTextbox txtChannelAddress2;
        private ZentevikLabel lblPowerOnLevel3;
        private ZentevikSlider slPowerOnLevel3;
        private ZentevikCheckBox chkPowerOnLevel3;
        private ZentevikLabel lblSystemFailureLevel3;
        private ZentevikSlider slSystemFailureLevel3;
        private ZentevikCheckBox chkSystemFailureLevel3;
        private ZentevikLabel lblChannelAddress3;
        private ZentevikNumericTextbox txtChannelAddress3;
        private ZentevikLabel lblPowerOnLevel4;
        private ZentevikSlider slPowerOnLevel4;
        private ZentevikCheckBox chkPowerOnLevel4;
        private ZentevikLabel lblSystemFailureLevel4;
        private ZentevikSlider slSystemFailureLevel4;
        private ZentevikCheckBox chkSystemFailureLevel4;
        private ZentevikLabel lblChannelAddress4;
        private ZentevikNumericTextbox txtChannelAddress4;
        private ZentevikLabel lblPowerOnLevel5;
        private ZentevikSlider slPowerOnLevel5;
        private ZentevikCheckBox chkPowerOnLevel5;
        private ZentevikLabel lblSystemFailureLevel5;
        private ZentevikSlider slSystemFailureLevel5;
        private ZentevikCheckBox chkSystemFailureLevel5;
        private ZentevikLabel lblChannelAddress5;
        private ZentevikNumericTextbox txtChannelAddress5;
        private ZentevikLabel lblPowerOnLevel6;
        private ZentevikSlider slPowerOnLevel6;
        private ZentevikCheckBox chkPowerOnLevel6;
        private ZentevikLabel lblSystemFailureLevel6;
        private ZentevikSlider slSystemFailureLevel6;
        private ZentevikCheckBox chkSystemFailureLevel6;
        private ZentevikLabel lblChannelAddress6;
        private ZentevikNumericTextbox txtChannelAddress6;

        public ZentevikUARTControl()
        {
            // _configuringAllowed is true only when ConfigBool.False has a nonzero value.
            _configuringAllowed = (ConfigBool.False != 00);
            _numberOfActiveChannels = (byte)ConfigurationsLimits.Max; //default
            _minNumberOfChannels = (byte)ConfigurationsLimits.Min;
            _maxNumberOfChannels = (byte)ConfigurationsLimits.Max;
            // The unit text is read once here and copied onto every slider by the loops at the end
            // of the constructor.
            _unit = LocalizationHandler.ReadTextByCode(LocalizationHandler.PC_LIGHT_UNIT_PERCENT);
            _powerdonothingList = new List<bool>();
            _systemdonothingList =  new List<bool>();
            _channelAddressList = new List<int>();
            // Must run before the lists below are built. Each list copies the field references
            // current at that moment, so building it earlier would store whatever the fields held
            // then, which is null for any field not yet assigned.
            InitializeComponent();
            _channelAddress = new List<ZentevikNumericTextbox>()
            {
                txtChannelAddress,
                txtChannelAddress2,
                txtChannelAddress3,
                txtChannelAddress4,
                txtChannelAddress5,
                txtChannelAddress6
            };

            _groupBox = new List<GroupBox>()
            {
                groupBox1,
                groupBox2,
                groupBox3,
                groupBox4,
                groupBox5,
                groupBox6
            };

            _systemsliders = new List<ZentevikSlider>()
            {
                slSystemFailureLevel,
                slSystemFailureLevel2,
                slSystemFailureLevel3,
                slSystemFailureLevel4,
                slSystemFailureLevel5,
                slSystemFailureLevel6
            };

            _powersliders = new List<ZentevikSlider>()
            {
                slPowerOnLevel,
                slPowerOnLevel2,
                slPowerOnLevel3,
                slPowerOnLevel4,
                slPowerOnLevel5,
                slPowerOnLevel6
            };

            _powerdonothing = new List<ZentevikCheckBox>()
            {
                chkPowerOnLevel,
                chkPowerOnLevel2,
                chkPowerOnLevel3,
                chkPowerOnLevel4,
                chkPowerOnLevel5,
                chkPowerOnLevel6
            };

            _systemdonothing = new List<ZentevikCheckBox>()
            {
                chkSystemFailureLevel,
                chkSystemFailureLevel2,
                chkSystemFailureLevel3,
                chkSystemFailureLevel4,
                chkSystemFailureLevel5,
                chkSystemFailureLevel6
            };
            // Ends up holding twelve decorators, one per slider. Indices 0 to 5 wrap the power-on
            // sliders of channels 1 to 6, and indices 6 to 11 wrap the system failure sliders in
            // the same channel order.
            _decorators = new List<ZentevikStatusDecorator>();
            // The power-on loop runs first, which is what places those decorators at indices 0 to
            // 5.
            foreach (ZentevikSlider pSlider in _powersliders)
            {
                pSlider.Unit = _unit;
                this._decorators.Add(new ZentevikStatusDecorator(pSlider));
            }
            // Appends after the power-on decorators, so channel 3's system failure slider, at
            // index 2 of _systemsliders, gets decorator index 6 + 2 = 8.
            foreach (ZentevikSlider pSlider in _systemsliders)
            {
                pSlider.Unit = _unit;
                this._decorators.Add(new ZentevikStatusDecorator(pSlider));
            }
        }

        /// <summary>
        /// Fired on changes of NumberOfActiveChannels value
        /// </summary>
        public event EventHandler NumberOfActiveChannelsChanged;

        /// <summary>
        /// Fired on changes of ControlProtocol value
        /// </summary>
        public event EventHandler ControlProtocolChanged;

        /// <summary>
        /// Fired on changes of failure detection timeout value
        /// </summary>
        public event EventHandler ChangedFailureDetectionTimeout;
    }
}
