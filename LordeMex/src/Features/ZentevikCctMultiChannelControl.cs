/*
 * Builds a Windows Forms user control with five sliders and a grid of thirty rows. Each row holds
 * three ZentevikNumericUpDown boxes: a CCT curve value, a warm percentage and a cold percentage. A
 * separate box holds the number of curves. The constructor first lets InitializeComponent create
 * the controls. It then wraps each slider and each row box in its own ZentevikStatusDecorator and
 * files the row boxes and their decorators into six lists of thirty. Position i in every list
 * belongs to row i + 1, so one row index can be used across all six lists. Four public events are
 * declared for callers to subscribe to.
 */
namespace LordeMex.Features
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;



    /// <summary>
    /// User control that encapsulates controlling multi channel CCT.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        #region FIELDS...

        /// <summary>
        /// Each slider gets one decorator, built in the constructor around the slider it is named
        /// after. They are kept in separate fields rather than a list, so each is reached by name
        /// and not by index.
        /// </summary>
        private readonly ZentevikStatusDecorator _sliderMinCctStatusDecorator;
        /// <summary>
        /// Wraps sldMaxCctValue. It is readonly, so only the constructor can assign it, and the
        /// control keeps the same decorator for its whole lifetime.
        /// </summary>
        private readonly ZentevikStatusDecorator _sliderMaxCctStatusDecorator;
        private readonly ZentevikStatusDecorator _sliderCctValueStatusDecorator;
        /// <summary>
        /// The warm and cold efficacy decorators wrap sldWarmEfficacy and sldColdEfficacy. Both
        /// arguments are ZentevikSlider, so swapping them in the constructor would still compile
        /// but leave each decorator acting on the other slider.
        /// </summary>
        private readonly ZentevikStatusDecorator _sliderWarmEfficacyStatusDecorator;
        private readonly ZentevikStatusDecorator _sliderColdEfficacyStatusDecorator;

        /// <summary>
        /// Holds the row CCT boxes in row order, from nudCctCurveValue01 at index 0 to
        /// nudCctCurveValue30 at index 29. The field is readonly but the List is not, so the
        /// reference is fixed while its contents could still change.
        /// </summary>
        private readonly List<ZentevikNumericUpDown> _numericUpDownCctValue;
        /// <summary>
        /// Holds the warm percentage boxes in the same row order as the CCT list, so index 4 here
        /// and index 4 there are both row 05. A box inserted out of place would pair a warm value
        /// with the wrong curve.
        /// </summary>
        private readonly List<ZentevikNumericUpDown> _numericUpDownWarmPercentage;
        /// <summary>
        /// Holds the cold percentage boxes, the third list of the row triple. Together with the two
        /// lists above, any shared index from 0 to 29 gives the three boxes of one row.
        /// </summary>
        private readonly List<ZentevikNumericUpDown> _numericUpDownColdPercentage;
        /// <summary>
        /// Holds decorators parallel to the CCT box list: entry i wraps the same control as
        /// _numericUpDownCctValue[i]. The two lists are filled by separate initializers, so adding
        /// or reordering a row means editing both to keep that pairing.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _numericUpDownCctValueStatusDecorators;
        /// <summary>
        /// Holds decorators for the warm boxes, index-aligned with _numericUpDownWarmPercentage in
        /// the same way.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _numericUpDownWarmPercentageStatusDecorators;
        /// <summary>
        /// Holds decorators for the cold boxes. After construction all six lists hold thirty
        /// entries, and indexing any of them past 29 throws ArgumentOutOfRangeException.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _numericUpDownColdPercentageStatusDecorators;

        /// <summary>
        /// The constructor does not assign this, so it starts at the int default of zero.
        /// </summary>
        private int _maxNumberOfActiveCurves;
        /// <summary>
        /// The constructor sets this to zero explicitly, which is the same value the field would
        /// hold by default.
        /// </summary>
        private int _numberOfActiveCurves;
        /// <summary>
        /// The constructor does not touch this, so it starts at false, the bool default.
        /// </summary>
        private bool _suspendEvents;

        /// <summary>
        /// Three int fields per row, numbered 01 to 30 to match the rows of boxes, in the order CCT
        /// curve, warm percentage, cold percentage. The constructor assigns none of them, so all
        /// ninety start at zero.
        /// </summary>
        private int _numericUpDownCctCurveValue01;
        private int _numericUpDownWarmPercentageValue01;
        private int _numericUpDownColdPercentageValue01;
        /// <summary>
        /// Row 02 begins here, and each following group of three repeats the pattern for the next
        /// row number.
        /// </summary>
        private int _numericUpDownCctCurveValue02;
        private int _numericUpDownWarmPercentageValue02;
        private int _numericUpDownColdPercentageValue02;
        private int _numericUpDownCctCurveValue03;
        private int _numericUpDownWarmPercentageValue03;
        private int _numericUpDownColdPercentageValue03;
        private int _numericUpDownCctCurveValue04;
        private int _numericUpDownWarmPercentageValue04;
        private int _numericUpDownColdPercentageValue04;
        private int _numericUpDownCctCurveValue05;
        private int _numericUpDownWarmPercentageValue05;
        private int _numericUpDownColdPercentageValue05;
        private int _numericUpDownCctCurveValue06;
        private int _numericUpDownWarmPercentageValue06;
        private int _numericUpDownColdPercentageValue06;
        private int _numericUpDownCctCurveValue07;
        private int _numericUpDownWarmPercentageValue07;
        private int _numericUpDownColdPercentageValue07;
        private int _numericUpDownCctCurveValue08;
        private int _numericUpDownWarmPercentageValue08;
        private int _numericUpDownColdPercentageValue08;
        private int _numericUpDownCctCurveValue09;
        private int _numericUpDownWarmPercentageValue09;
        private int _numericUpDownColdPercentageValue09;
        /// <summary>
        /// Row 10. Rows use two-digit numbers, so names 01 through 30 sort in row order.
        /// </summary>
        private int _numericUpDownCctCurveValue10;
        private int _numericUpDownWarmPercentageValue10;
        private int _numericUpDownColdPercentageValue10;
        private int _numericUpDownCctCurveValue11;
        private int _numericUpDownWarmPercentageValue11;
        private int _numericUpDownColdPercentageValue11;
        private int _numericUpDownCctCurveValue12;
        private int _numericUpDownWarmPercentageValue12;
        private int _numericUpDownColdPercentageValue12;
        private int _numericUpDownCctCurveValue13;
        private int _numericUpDownWarmPercentageValue13;
        private int _numericUpDownColdPercentageValue13;
        private int _numericUpDownCctCurveValue14;
        private int _numericUpDownWarmPercentageValue14;
        private int _numericUpDownColdPercentageValue14;
        private int _numericUpDownCctCurveValue15;
        private int _numericUpDownWarmPercentageValue15;
        private int _numericUpDownColdPercentageValue15;
        private int _numericUpDownCctCurveValue16;
        private int _numericUpDownWarmPercentageValue16;
        private int _numericUpDownColdPercentageValue16;
        private int _numericUpDownCctCurveValue17;
        private int _numericUpDownWarmPercentageValue17;
        private int _numericUpDownColdPercentageValue17;
        private int _numericUpDownCctCurveValue18;
        private int _numericUpDownWarmPercentageValue18;
        private int _numericUpDownColdPercentageValue18;
        private int _numericUpDownCctCurveValue19;
        private int _numericUpDownWarmPercentageValue19;
        private int _numericUpDownColdPercentageValue19;
        private int _numericUpDownCctCurveValue20;
        private int _numericUpDownWarmPercentageValue20;
        private int _numericUpDownColdPercentageValue20;
        private int _numericUpDownCctCurveValue21;
        private int _numericUpDownWarmPercentageValue21;
        private int _numericUpDownColdPercentageValue21;
        private int _numericUpDownCctCurveValue22;
        private int _numericUpDownWarmPercentageValue22;
        private int _numericUpDownColdPercentageValue22;
        private int _numericUpDownCctCurveValue23;
        private int _numericUpDownWarmPercentageValue23;
        private int _numericUpDownColdPercentageValue23;
        private int _numericUpDownCctCurveValue24;
        private int _numericUpDownWarmPercentageValue24;
        private int _numericUpDownColdPercentageValue24;
        private int _numericUpDownCctCurveValue25;
        private int _numericUpDownWarmPercentageValue25;
        private int _numericUpDownColdPercentageValue25;
        private int _numericUpDownCctCurveValue26;
        private int _numericUpDownWarmPercentageValue26;
        private int _numericUpDownColdPercentageValue26;
        private int _numericUpDownCctCurveValue27;
        private int _numericUpDownWarmPercentageValue27;
        private int _numericUpDownColdPercentageValue27;
        private int _numericUpDownCctCurveValue28;
        private int _numericUpDownWarmPercentageValue28;
        private int _numericUpDownColdPercentageValue28;
        private int _numericUpDownCctCurveValue29;
        private int _numericUpDownWarmPercentageValue29;
        private int _numericUpDownColdPercentageValue29;
        private int _numericUpDownCctCurveValue30;
        private int _numericUpDownWarmPercentageValue30;
        /// <summary>
        /// Last field of row 30, the same upper bound as the thirty-entry control lists.
        /// </summary>
        private int _numericUpDownColdPercentageValue30;

        /// <summary>
        /// The constructor sets this to false before InitializeComponent runs.
        /// </summary>
        private bool _configuringAllowed;

        #endregion

        #region CONTROLS...

        /// <summary>
        /// The constructor reads neither this layout table nor any label. It only reads the sliders
        /// and numeric boxes.
        /// </summary>
        private TableLayoutPanel tlpCctMultiChannel;
        /// <summary>
        /// The constructor never wraps labels in a decorator, unlike the sliders and numeric boxes.
        /// </summary>
        private ZentevikLabel lblMinCctValueTitle;
        /// <summary>
        /// The five sliders are declared in the reverse of the order the constructor wraps them.
        /// Declaration order has no effect, since each decorator is tied to its slider by field
        /// name.
        /// </summary>
        private ZentevikSlider sldColdEfficacy;
        private ZentevikSlider sldWarmEfficacy;
        private ZentevikSlider sldCctValue;
        private ZentevikSlider sldMaxCctValue;
        private ZentevikSlider sldMinCctValue;
        private ZentevikLabel lblColdEfficacyTitle;
        private ZentevikLabel lblWarmEfficacyTitle;
        private ZentevikLabel lblCctValueTitle;
        private ZentevikLabel lblMaxCctValueTitle;
        /// <summary>
        /// The row boxes are declared in no row order; only the constructor's lists set row order.
        /// A new row box must be placed in both its control list and its decorator list at its row
        /// position.
        /// </summary>
        private ZentevikNumericUpDown nudWarmValue01;
        private ZentevikNumericUpDown nudWarmValue07;
        private ZentevikNumericUpDown nudColdValue03;
        private ZentevikNumericUpDown nudWarmValue10;
        private ZentevikNumericUpDown nudCctCurveValue03;
        private ZentevikNumericUpDown nudColdValue09;
        private ZentevikNumericUpDown nudColdValue10;
        private ZentevikNumericUpDown nudCctCurveValue08;
        private ZentevikNumericUpDown nudCctCurveValue06;
        private ZentevikNumericUpDown nudCctCurveValue07;
        private ZentevikNumericUpDown nudColdValue07;
        private ZentevikNumericUpDown nudColdValue08;
        private ZentevikNumericUpDown nudCctCurveValue05;
        private ZentevikNumericUpDown nudCctCurveValue09;
        private ZentevikNumericUpDown nudWarmValue08;
        private ZentevikNumericUpDown nudCctCurveValue02;
        private ZentevikNumericUpDown nudCctCurveValue10;
        private ZentevikNumericUpDown nudWarmValue09;
        private ZentevikNumericUpDown nudCctCurveValue01;
        private ZentevikNumericUpDown nudColdValue02;
        private ZentevikNumericUpDown nudColdValue01;
        private ZentevikNumericUpDown nudWarmValue03;
        private ZentevikNumericUpDown nudColdValue04;
        private ZentevikNumericUpDown nudWarmValue05;
        private ZentevikNumericUpDown nudColdValue06;
        private ZentevikNumericUpDown nudWarmValue04;
        private ZentevikNumericUpDown nudColdValue05;
        private ZentevikNumericUpDown nudCctCurveValue04;
        private ZentevikNumericUpDown nudWarmValue02;
        private ZentevikLabel lblCctCurveValueTitle;
        private ZentevikLabel lblWarmPercentageTitle;
        private ZentevikLabel lblColdPercentageTitle;
        private ZentevikLabel lblMinCct;
        /// <summary>
        /// The number-of-curves box is outside the thirty-row lists, and the constructor gives it
        /// no decorator.
        /// </summary>
        private ZentevikNumericUpDown nudNumberOfCurves;
        private ZentevikLabel lblNumberOfCurvesTitle;
        private ZentevikNumericUpDown nudWarmValue06;
        /// <summary>
        /// A plain Panel rather than a Zentevik control, and the constructor does not reference it.
        /// </summary>
        private Panel pnlNeededForScrollBar;
        /// <summary>
        /// Rows 25 down to 12 are declared in descending order, cold then warm then CCT per row,
        /// the opposite of the list order.
        /// </summary>
        private ZentevikNumericUpDown nudColdValue25;
        private ZentevikNumericUpDown nudWarmValue25;
        private ZentevikNumericUpDown nudCctCurveValue25;
        private ZentevikNumericUpDown nudColdValue24;
        private ZentevikNumericUpDown nudWarmValue24;
        private ZentevikNumericUpDown nudCctCurveValue24;
        private ZentevikNumericUpDown nudColdValue23;
        private ZentevikNumericUpDown nudWarmValue23;
        private ZentevikNumericUpDown nudCctCurveValue23;
        private ZentevikNumericUpDown nudColdValue22;
        private ZentevikNumericUpDown nudWarmValue22;
        private ZentevikNumericUpDown nudCctCurveValue22;
        private ZentevikNumericUpDown nudColdValue21;
        private ZentevikNumericUpDown nudWarmValue21;
        private ZentevikNumericUpDown nudCctCurveValue21;
        private ZentevikNumericUpDown nudColdValue20;
        private ZentevikNumericUpDown nudWarmValue20;
        private ZentevikNumericUpDown nudCctCurveValue20;
        private ZentevikNumericUpDown nudColdValue19;
        private ZentevikNumericUpDown nudWarmValue19;
        private ZentevikNumericUpDown nudCctCurveValue19;
        private ZentevikNumericUpDown nudColdValue18;
        private ZentevikNumericUpDown nudWarmValue18;
        private ZentevikNumericUpDown nudCctCurveValue18;
        private ZentevikNumericUpDown nudColdValue17;
        private ZentevikNumericUpDown nudWarmValue17;
        private ZentevikNumericUpDown nudCctCurveValue17;
        private ZentevikNumericUpDown nudColdValue16;
        private ZentevikNumericUpDown nudWarmValue16;
        private ZentevikNumericUpDown nudCctCurveValue16;
        private ZentevikNumericUpDown nudColdValue15;
        private ZentevikNumericUpDown nudWarmValue15;
        private ZentevikNumericUpDown nudCctCurveValue15;
        private ZentevikNumericUpDown nudColdValue14;
        private ZentevikNumericUpDown nudWarmValue14;
        private ZentevikNumericUpDown nudCctCurveValue14;
        private ZentevikNumericUpDown nudColdValue13;
        private ZentevikNumericUpDown nudWarmValue13;
        private ZentevikNumericUpDown nudCctCurveValue13;
        private ZentevikNumericUpDown nudColdValue12;
        private ZentevikNumericUpDown nudWarmValue12;
        private ZentevikNumericUpDown nudCctCurveValue12;
        /// <summary>
        /// From here, rows 26 to 30 are declared mixed together with row 11. This has no effect on
        /// row order, which comes from the lists.
        /// </summary>
        private ZentevikNumericUpDown nudWarmValue29;
        private ZentevikNumericUpDown nudCctCurveValue29;
        private ZentevikNumericUpDown nudColdValue28;
        private ZentevikNumericUpDown nudCctCurveValue28;
        private ZentevikNumericUpDown nudColdValue27;
        private ZentevikNumericUpDown nudCctCurveValue27;
        private ZentevikNumericUpDown nudColdValue30;
        private ZentevikNumericUpDown nudWarmValue30;
        private ZentevikNumericUpDown nudCctCurveValue30;
        private ZentevikNumericUpDown nudColdValue29;
        private ZentevikNumericUpDown nudWarmValue28;
        private ZentevikNumericUpDown nudWarmValue27;
        private ZentevikNumericUpDown nudColdValue26;
        private ZentevikNumericUpDown nudWarmValue26;
        private ZentevikNumericUpDown nudCctCurveValue26;
        private ZentevikNumericUpDown nudCctCurveValue11;
        private ZentevikNumericUpDown nudColdValue11;
        private ZentevikNumericUpDown nudWarmValue11;

        #endregion

        #region EVENTS...

        /// <summary>
        /// Event for the 'Minimum CCT value' change.
        /// </summary>
        public event EventHandler MinCctValueChanged;

        /// <summary>
        /// Event for the 'Warm efficacy' change.
        /// </summary>
        public event EventHandler WarmEfficacyChanged;

        /// <summary>
        /// Event for the 'Cold efficacy' change.
        /// </summary>
        public event EventHandler ColdEfficacyChanged;

        /// <summary>
        /// Event for the property value change.
        /// </summary>
        public event EventHandler<PropertyEventArgs> PropertyValueChanged;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikCctMultiChannelControl" /> class.
        /// </summary>
        public ZentevikCctMultiChannelControl()
        {
            // Sets the active curve count before the controls exist. The value equals the int
            // default, so this line states the starting count rather than changing it.
            _numberOfActiveCurves = 0;
            // Configuring starts out not allowed and stays that way through construction.
            _configuringAllowed = false;

            // This call must run before the decorator and list code below, which reads the control
            // fields. Until it runs those fields are still null, so wrapping or listing them
            // earlier would capture null instead of the controls.
            InitializeComponent();

            // Creates one decorator per slider, in the order minimum, maximum, CCT value, warm
            // efficacy, cold efficacy. Each goes into a readonly field, which only a constructor
            // or field initializer may assign.
            _sliderMinCctStatusDecorator = new ZentevikStatusDecorator(sldMinCctValue);
            _sliderMaxCctStatusDecorator = new ZentevikStatusDecorator(sldMaxCctValue);
            _sliderCctValueStatusDecorator = new ZentevikStatusDecorator(sldCctValue);
            _sliderWarmEfficacyStatusDecorator = new ZentevikStatusDecorator(sldWarmEfficacy);
            _sliderColdEfficacyStatusDecorator = new ZentevikStatusDecorator(sldColdEfficacy);

            // The collection initializer adds items in the written order, so index 0 is row 01 and
            // index 29 is row 30. For example, the CCT box of row 17 is
            // _numericUpDownCctValue[16].
            _numericUpDownCctValue = new List<ZentevikNumericUpDown>
                                 {
                                     nudCctCurveValue01, nudCctCurveValue02, nudCctCurveValue03, nudCctCurveValue04,
                                     nudCctCurveValue05, nudCctCurveValue06, nudCctCurveValue07, nudCctCurveValue08,
                                     nudCctCurveValue09, nudCctCurveValue10, nudCctCurveValue11, nudCctCurveValue12,
                                     nudCctCurveValue13, nudCctCurveValue14, nudCctCurveValue15, nudCctCurveValue16,
                                     nudCctCurveValue17, nudCctCurveValue18, nudCctCurveValue19, nudCctCurveValue20,
                                     nudCctCurveValue21, nudCctCurveValue22, nudCctCurveValue23, nudCctCurveValue24,
                                     nudCctCurveValue25, nudCctCurveValue26, nudCctCurveValue27, nudCctCurveValue28,
                                     nudCctCurveValue29, nudCctCurveValue30
                                 };

            // Uses the same thirty-entry layout for the warm boxes. nudWarmValue17 lands at index
            // 16, pairing with the CCT box at the same index in the list above.
            _numericUpDownWarmPercentage = new List<ZentevikNumericUpDown>
                                       {
                                           nudWarmValue01, nudWarmValue02, nudWarmValue03, nudWarmValue04,
                                           nudWarmValue05, nudWarmValue06, nudWarmValue07, nudWarmValue08,
                                           nudWarmValue09, nudWarmValue10, nudWarmValue11, nudWarmValue12,
                                           nudWarmValue13, nudWarmValue14, nudWarmValue15, nudWarmValue16,
                                           nudWarmValue17, nudWarmValue18, nudWarmValue19, nudWarmValue20,
                                           nudWarmValue21, nudWarmValue22, nudWarmValue23, nudWarmValue24,
                                           nudWarmValue25, nudWarmValue26, nudWarmValue27, nudWarmValue28,
                                           nudWarmValue29, nudWarmValue30
                                       };

            // Adds the cold boxes in the same order, completing the three lists that share one
            // index per row.
            _numericUpDownColdPercentage = new List<ZentevikNumericUpDown>
                                       {
                                           nudColdValue01, nudColdValue02, nudColdValue03, nudColdValue04,
                                           nudColdValue05, nudColdValue06, nudColdValue07, nudColdValue08,
                                           nudColdValue09, nudColdValue10, nudColdValue11, nudColdValue12,
                                           nudColdValue13, nudColdValue14, nudColdValue15, nudColdValue16,
                                           nudColdValue17, nudColdValue18, nudColdValue19, nudColdValue20,
                                           nudColdValue21, nudColdValue22, nudColdValue23, nudColdValue24,
                                           nudColdValue25, nudColdValue26, nudColdValue27, nudColdValue28,
                                           nudColdValue29, nudColdValue30
                                       };

            // Creates thirty new decorators, one per CCT box, in the same order as
            // _numericUpDownCctValue, so index i of both lists refers to one control. Index 0 here
            // wraps nudCctCurveValue01 and index 29 wraps nudCctCurveValue30.
            _numericUpDownCctValueStatusDecorators = new List<ZentevikStatusDecorator>
                                                 {
                                                     new ZentevikStatusDecorator(nudCctCurveValue01),
                                                     new ZentevikStatusDecorator(nudCctCurveValue02),
                                                     new ZentevikStatusDecorator(nudCctCurveValue03),
                                                     new ZentevikStatusDecorator(nudCctCurveValue04),
                                                     new ZentevikStatusDecorator(nudCctCurveValue05),
                                                     new ZentevikStatusDecorator(nudCctCurveValue06),
                                                     new ZentevikStatusDecorator(nudCctCurveValue07),
                                                     new ZentevikStatusDecorator(nudCctCurveValue08),
                                                     new ZentevikStatusDecorator(nudCctCurveValue09),
                                                     new ZentevikStatusDecorator(nudCctCurveValue10),
                                                     new ZentevikStatusDecorator(nudCctCurveValue11),
                                                     new ZentevikStatusDecorator(nudCctCurveValue12),
                                                     new ZentevikStatusDecorator(nudCctCurveValue13),
                                                     new ZentevikStatusDecorator(nudCctCurveValue14),
                                                     new ZentevikStatusDecorator(nudCctCurveValue15),
                                                     new ZentevikStatusDecorator(nudCctCurveValue16),
                                                     new ZentevikStatusDecorator(nudCctCurveValue17),
                                                     new ZentevikStatusDecorator(nudCctCurveValue18),
                                                     new ZentevikStatusDecorator(nudCctCurveValue19),
                                                     new ZentevikStatusDecorator(nudCctCurveValue20),
                                                     new ZentevikStatusDecorator(nudCctCurveValue21),
                                                     new ZentevikStatusDecorator(nudCctCurveValue22),
                                                     new ZentevikStatusDecorator(nudCctCurveValue23),
                                                     new ZentevikStatusDecorator(nudCctCurveValue24),
                                                     new ZentevikStatusDecorator(nudCctCurveValue25),
                                                     new ZentevikStatusDecorator(nudCctCurveValue26),
                                                     new ZentevikStatusDecorator(nudCctCurveValue27),
                                                     new ZentevikStatusDecorator(nudCctCurveValue28),
                                                     new ZentevikStatusDecorator(nudCctCurveValue29),
                                                     new ZentevikStatusDecorator(nudCctCurveValue30)
                                                 };

            // Builds the warm box decorators the same way. The row numbers in the arguments must
            // stay ascending, or decorator i would wrap a different box than
            // _numericUpDownWarmPercentage[i].
            _numericUpDownWarmPercentageStatusDecorators = new List<ZentevikStatusDecorator>
                                                       {
                                                           new ZentevikStatusDecorator(nudWarmValue01),
                                                           new ZentevikStatusDecorator(nudWarmValue02),
                                                           new ZentevikStatusDecorator(nudWarmValue03),
                                                           new ZentevikStatusDecorator(nudWarmValue04),
                                                           new ZentevikStatusDecorator(nudWarmValue05),
                                                           new ZentevikStatusDecorator(nudWarmValue06),
                                                           new ZentevikStatusDecorator(nudWarmValue07),
                                                           new ZentevikStatusDecorator(nudWarmValue08),
                                                           new ZentevikStatusDecorator(nudWarmValue09),
                                                           new ZentevikStatusDecorator(nudWarmValue10),
                                                           new ZentevikStatusDecorator(nudWarmValue11),
                                                           new ZentevikStatusDecorator(nudWarmValue12),
                                                           new ZentevikStatusDecorator(nudWarmValue13),
                                                           new ZentevikStatusDecorator(nudWarmValue14),
                                                           new ZentevikStatusDecorator(nudWarmValue15),
                                                           new ZentevikStatusDecorator(nudWarmValue16),
                                                           new ZentevikStatusDecorator(nudWarmValue17),
                                                           new ZentevikStatusDecorator(nudWarmValue18),
                                                           new ZentevikStatusDecorator(nudWarmValue19),
                                                           new ZentevikStatusDecorator(nudWarmValue20),
                                                           new ZentevikStatusDecorator(nudWarmValue21),
                                                           new ZentevikStatusDecorator(nudWarmValue22),
                                                           new ZentevikStatusDecorator(nudWarmValue23),
                                                           new ZentevikStatusDecorator(nudWarmValue24),
                                                           new ZentevikStatusDecorator(nudWarmValue25),
                                                           new ZentevikStatusDecorator(nudWarmValue26),
                                                           new ZentevikStatusDecorator(nudWarmValue27),
                                                           new ZentevikStatusDecorator(nudWarmValue28),
                                                           new ZentevikStatusDecorator(nudWarmValue29),
                                                           new ZentevikStatusDecorator(nudWarmValue30)
                                                       };

            // Builds the cold box decorators, the last of the six lists. Once this completes, each
            // of the ninety row boxes has exactly one decorator created in this constructor.
            _numericUpDownColdPercentageStatusDecorators = new List<ZentevikStatusDecorator>
                                                       {
                                                           new ZentevikStatusDecorator(nudColdValue01),
                                                           new ZentevikStatusDecorator(nudColdValue02),
                                                           new ZentevikStatusDecorator(nudColdValue03),
                                                           new ZentevikStatusDecorator(nudColdValue04),
                                                           new ZentevikStatusDecorator(nudColdValue05),
                                                           new ZentevikStatusDecorator(nudColdValue06),
                                                           new ZentevikStatusDecorator(nudColdValue07),
                                                           new ZentevikStatusDecorator(nudColdValue08),
                                                           new ZentevikStatusDecorator(nudColdValue09),
                                                           new ZentevikStatusDecorator(nudColdValue10),
                                                           new ZentevikStatusDecorator(nudColdValue11),
                                                           new ZentevikStatusDecorator(nudColdValue12),
                                                           new ZentevikStatusDecorator(nudColdValue13),
                                                           new ZentevikStatusDecorator(nudColdValue14),
                                                           new ZentevikStatusDecorator(nudColdValue15),
                                                           new ZentevikStatusDecorator(nudColdValue16),
                                                           new ZentevikStatusDecorator(nudColdValue17),
                                                           new ZentevikStatusDecorator(nudColdValue18),
                                                           new ZentevikStatusDecorator(nudColdValue19),
                                                           new ZentevikStatusDecorator(nudColdValue20),
                                                           new ZentevikStatusDecorator(nudColdValue21),
                                                           new ZentevikStatusDecorator(nudColdValue22),
                                                           new ZentevikStatusDecorator(nudColdValue23),
                                                           new ZentevikStatusDecorator(nudColdValue24),
                                                           new ZentevikStatusDecorator(nudColdValue25),
                                                           new ZentevikStatusDecorator(nudColdValue26),
                                                           new ZentevikStatusDecorator(nudColdValue27),
                                                           new ZentevikStatusDecorator(nudColdValue28),
                                                           new ZentevikStatusDecorator(nudColdValue29),
                                                           new ZentevikStatusDecorator(nudColdValue30)
                                                       };
        }
    }
}
