/*
 * A WinForms user control for picking an output curve from a combo box and for editing a
 * user-specified curve of 19 points, each pairing an input-voltage spinner with a dim-level
 * spinner. The host fills the combo box through InitializeZtvCurveSelectionComboBox and sets the
 * spinner ranges with InitializeUserSpecifiedCurveDefaults. After that it reads and writes the
 * selection, status borders, messages and curve points through the public properties. Curve writes
 * are compared against per-point backing fields and pushed to the spinners through
 * Threading.ExecuteAction. Spinner and combo changes come back out as the two public events unless
 * SuspendEvents is in force. updateControlStates enables the point editor only when configuring is
 * allowed and the 0xFF key is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikSrBridgeZtvOutputControl : UserControl
    {
        #region Constructors

        /// <summary>
        /// The order matters here: the two decorators wrap the combo box and the group box, so they
        /// can only be built after InitializeComponent has created those controls.
        /// updateControlStates runs last, while the combo box has no data source yet, so the group
        /// starts disabled.
        /// </summary>
        public ZentevikSrBridgeZtvOutputControl()
        {
            // Set before InitializeComponent so that the first updateControlStates call enables
            // the combo box.
            _configuringAllowed = true;

            InitializeComponent();

            _ztvCurveSelectionDecorator = new ZentevikStatusDecorator(cboZtvCurveSelection);
            _ztvUserSpecifiedCurveDecorator = new ZentevikStatusDecorator(grpUserSpecifiedCurve);

            updateControlStates();
        }
        #endregion

        #region User properties

        /// <summary>
        /// ZtvCurveSelectionChanged follows the combo box's SelectedIndexChanged, and
        /// UserSpecifiedCurveChanged follows the ValueChanged of any of the 38 spinners; both are
        /// muted while _suspendEvents is set.
        /// </summary>
        public event EventHandler                   ZtvCurveSelectionChanged;
        public event EventHandler<PropertyEventArgs> UserSpecifiedCurveChanged;

        /// <summary>
        /// The selection is the byte Key of the chosen KeyValuePair in the combo box's data source,
        /// not its list position.
        /// </summary>
        public byte ZtvCurveSelection
        {
            get
            {
                validateAccessibility();

                // Throws IndexOutOfRangeException when nothing is selected, for example before
                // InitializeZtvCurveSelectionComboBox has run.
                return GetZtvCurveSelectionComboBoxValue();
            }
            set
            {
                validateAccessibility();

                // A key that is not in the list falls back to the first entry instead of failing.
                Threading.ExecuteAction(() => SetZtvCurveSelectionComboBoxValue(value), this);

                // Enabling the point group depends on the new selection. With configuring allowed,
                // setting 0xFF enables the group, and setting any other key disables it again.
                Threading.ExecuteAction(() => updateControlStates(), this);
            }
        }

        /// <summary>
        /// Unlike UserSpecifiedCurveStatus, this setter writes the widget directly on every call,
        /// with no change check and no Threading.ExecuteAction.
        /// </summary>
        public BorderStatus ZtvCurveSelectionStatus
        {
            get
            {
                validateAccessibility();

                return cboZtvCurveSelection.WidgetStatus;
            }
            set
            {
                validateAccessibility();

                cboZtvCurveSelection.WidgetStatus = value;
            }
        }

        /// <summary>
        /// The message is held by the decorator built around the combo box in the constructor.
        /// </summary>
        public string ZtvCurveSelectionStatusMessage
        {
            get
            {
                validateAccessibility();

                return _ztvCurveSelectionDecorator.StatusMessage;
            }
            set
            {
                validateAccessibility();

                _ztvCurveSelectionDecorator.StatusMessage = value;
            }
        }

        /// <summary>
        /// The getter reads the group box itself, while the setter compares against the cached
        /// _uscStatus, so assigning the same status twice touches the widget only once.
        /// </summary>
        public BorderStatus UserSpecifiedCurveStatus
        {
            get
            {
                validateAccessibility();

                return grpUserSpecifiedCurve.WidgetStatus;
            }
            set
            {
                validateAccessibility();

                if (_uscStatus != value)
                {
                    _uscStatus = value;

                    Threading.ExecuteAction(() => grpUserSpecifiedCurve.WidgetStatus = value,
                                            this);
                }
            }
        }

        /// <summary>
        /// Same change check as the status, against _uscStatusMessage. Because that field starts as
        /// null, a first assignment of null is skipped.
        /// </summary>
        public string UserSpecifiedCurveStatusMessage
        {
            get
            {
                validateAccessibility();

                return _ztvUserSpecifiedCurveDecorator.StatusMessage;
            }
            set
            {
                validateAccessibility();

                if (_uscStatusMessage != value)
                {
                    _uscStatusMessage = value;

                    Threading.ExecuteAction(() => _ztvUserSpecifiedCurveDecorator.StatusMessage = value, this);
                }
            }
        }
        #endregion

        #region USC viewless records

        /// <summary>
        /// Points 0 through 18 all follow one pattern. The getter reads the two spinners live,
        /// without going through the backing field or Threading.ExecuteAction. The setter routes
        /// through setUserSpecifiedCurveBacking with this point's backing field and spinner pair.
        /// </summary>
        public KeyValuePair<double, int> UserSpecifiedCurve0
        {
            get
            {
                             validateAccessibility();
                // Convert.ToInt32 on a decimal rounds to the nearest integer with ties to even, so
                // a dim spinner showing 2.5 reads as 2 and one showing 3.5 reads as 4.
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage0.Value), Convert.ToInt32(nudDimlevel0.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve0,
                                             nudInputVoltage0,
                                             nudDimlevel0);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve1
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage1.Value), Convert.ToInt32(nudDimlevel1.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve1,
                                             nudInputVoltage1,
                                             nudDimlevel1);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve2
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage2.Value), Convert.ToInt32(nudDimlevel2.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve2,
                                             nudInputVoltage2,
                                             nudDimlevel2);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve3
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage3.Value), Convert.ToInt32(nudDimlevel3.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve3,
                                             nudInputVoltage3,
                                             nudDimlevel3);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve4
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage4.Value), Convert.ToInt32(nudDimlevel4.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve4,
                                             nudInputVoltage4,
                                             nudDimlevel4);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve5
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage5.Value), Convert.ToInt32(nudDimlevel5.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve5,
                                             nudInputVoltage5,
                                             nudDimlevel5);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve6
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage6.Value), Convert.ToInt32(nudDimlevel6.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve6,
                                             nudInputVoltage6,
                                             nudDimlevel6);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve7
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage7.Value), Convert.ToInt32(nudDimlevel7.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve7,
                                             nudInputVoltage7,
                                             nudDimlevel7);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve8
        {
            get
            {
                                             validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage8.Value), Convert.ToInt32(nudDimlevel8.Value));
            }
            set
            {
                                             validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve8,
                                             nudInputVoltage8,
                                             nudDimlevel8);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve9
        {
            get
            {
                    validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage9.Value), Convert.ToInt32(nudDimlevel9.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve9,
                                             nudInputVoltage9,
                                             nudDimlevel9);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve10
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage10.Value), Convert.ToInt32(nudDimlevel10.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve10,
                                             nudInputVoltage10,
                                             nudDimlevel10);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve11
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage11.Value), Convert.ToInt32(nudDimlevel11.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve11,
                                             nudInputVoltage11,
                                             nudDimlevel11);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve12
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage12.Value), Convert.ToInt32(nudDimlevel12.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve12,
                                             nudInputVoltage12,
                                             nudDimlevel12);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve13
        {
            get
            {
                                             validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage13.Value), Convert.ToInt32(nudDimlevel13.Value));
            }
            set
            {
                                             validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve13,
                                             nudInputVoltage13,
                                             nudDimlevel13);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve14
        {
            get
            {
                                             validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage14.Value), Convert.ToInt32(nudDimlevel14.Value));
            }
            set
            {
                                             validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve14,
                                             nudInputVoltage14,
                                             nudDimlevel14);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve15
        {
            get
            {
                                             validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage15.Value), Convert.ToInt32(nudDimlevel15.Value));
            }
            set
            {
                                             validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve15,
                                             nudInputVoltage15,
                                             nudDimlevel15);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve16
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage16.Value), Convert.ToInt32(nudDimlevel16.Value));
            }
            set
            {
                                             validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve16,
                                             nudInputVoltage16,
                                             nudDimlevel16);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve17
        {
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage17.Value), Convert.ToInt32(nudDimlevel17.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve17,
                                             nudInputVoltage17,
                                             nudDimlevel17);
            }
        }

        public KeyValuePair<double, int> UserSpecifiedCurve18
        {
            // UserSpecifiedCurve18 is the last of the 19 points; nothing beyond index 18 has a
            // spinner pair or backing field.
            get
            {
                validateAccessibility();
                return new KeyValuePair<double, int>(Convert.ToDouble(nudInputVoltage18.Value), Convert.ToInt32(nudDimlevel18.Value));
            }
            set
            {
                validateAccessibility();

                setUserSpecifiedCurveBacking(value,
                                             ref _userSpecifiedCurve18,
                                             nudInputVoltage18,
                                             nudDimlevel18);
            }
        }
        #endregion

        #region User methods

        /// <summary>
        /// Defaults to true from the constructor. Only a real change re-runs updateControlStates,
        /// which drives both the combo box and the point group.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                validateAccessibility();

                return _configuringAllowed;
            }
            set
            {
                validateAccessibility();

                if (_configuringAllowed != value)
                {
                    _configuringAllowed           = value;

                    Threading.ExecuteAction(() => updateControlStates(),
                                            this);
                }
            }
        }

        /// <summary>
        /// Neither this method nor InitializeZtvCurveSelectionComboBox checks for disposal first.
        /// This one applies the dim range to every nudDimlevel spinner and the voltage range, zero
        /// decimal places and a 0.1 step to every nudInputVoltage spinner.
        /// </summary>
        public void InitializeUserSpecifiedCurveDefaults(int minDimLevel,
                                                         int maxDimLevel,
                                                         int minInputVoltage,
                                                         int maxInputVoltage)
        {
            // The walk covers the whole control tree, so it reaches spinners nested inside
            // grpUserSpecifiedCurve and uscLayoutPanel. Matching depends on the Name strings set
            // in InitializeComponent.
            ExecuteConsistently(this,
                                c =>
                                {
                                    // This is an exact type match, so a subclass of
                                    // ZentevikNumericUpDown is skipped. It also keeps out labels
                                    // such as lblInputVoltageLabel, whose names would otherwise
                                    // match.
                                    var isNumericUpDown = c.GetType() == typeof(ZentevikNumericUpDown);

                                    // Contains is an ordinal, case-sensitive match. "Dimlevel"
                                    // therefore hits nudDimlevel0 through nudDimlevel18 but not
                                    // lblDimmerLevelLabel, whose name spells "DimmerLevel".
                                    var isUscControl    = c.Name.Contains("Dimlevel") ||
                                                          c.Name.Contains("InputVoltage");

                                    if (isNumericUpDown &&
                                        isUscControl)
                                    {
                                        // No control name contains both substrings, so checking
                                        // "Dimlevel" first decides the branch.
                                        if (c.Name.Contains("Dimlevel"))
                                        {
                                            var nudDimLevel = c as ZentevikNumericUpDown;

                                            if (nudDimLevel != null)
                                            {
                                                nudDimLevel.Minimum = minDimLevel;

                                                nudDimLevel.Maximum = maxDimLevel;
                                            }
                                        }
                                        else
                                        {
                                            var nudInputVoltage = c as ZentevikNumericUpDown;

                                            if (nudInputVoltage != null)
                                            {
                                                nudInputVoltage.Minimum = minInputVoltage;

                                                nudInputVoltage.Maximum = maxInputVoltage;

                                                nudInputVoltage.DecimalPlaces = 0;

                                                nudInputVoltage.Increment = (decimal)0.1;
                                            }
                                        }
                                    }
                                });
        }

        /// <summary>
        /// This is a plain flag, not a counter. After Suspend, Suspend, Resume, events fire again.
        /// </summary>
        public void SuspendEvents()
        {
            validateAccessibility();

            _suspendEvents = true;
        }

        public void ResumeEvents()
        {
            validateAccessibility();

            _suspendEvents = false;
        }

        /// <summary>
        /// The list built here must stay a List&lt;KeyValuePair&lt;byte, string&gt;&gt;, because
        /// SetZtvCurveSelectionComboBoxValue casts DataSource back to that type. An empty
        /// dictionary makes First throw InvalidOperationException.
        /// </summary>
        public void InitializeZtvCurveSelectionComboBox(Dictionary<byte, string> curves)
        {
            // Assigning a data source can raise SelectedIndexChanged, and with it
            // ZtvCurveSelectionChanged, unless events are suspended.
            cboZtvCurveSelection.DataSource    = curves.ToList();

            // With ValueMember "Key", SelectedValue becomes the boxed byte key.
            // GetZtvCurveSelectionComboBoxValue unboxes it with a byte cast.
            cboZtvCurveSelection.ValueMember   = "Key";

            cboZtvCurveSelection.DisplayMember = "Value";

            cboZtvCurveSelection.SelectedIndex = curves.First().Key;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// The unboxing cast needs SelectedValue to hold exactly a byte, which the Key of a
        /// KeyValuePair&lt;byte, string&gt; provides.
        /// </summary>
        protected byte GetZtvCurveSelectionComboBoxValue()
        {
            if (cboZtvCurveSelection.SelectedIndex > -1)
            {
                return (byte)cboZtvCurveSelection.SelectedValue;
            }

            throw new IndexOutOfRangeException("No selected index available.");
        }

        /// <summary>
        /// Precondition: InitializeZtvCurveSelectionComboBox has run. Without a data source the
        /// cast yields null and Any throws. The same applies to First on an empty list.
        /// </summary>
        protected void SetZtvCurveSelectionComboBoxValue(byte value)
        {
            // For keys {0, 1, 0xFF}, a value of 1 selects key 1, while a value of 7 matches
            // nothing and selects key 0.
            if (((List<KeyValuePair<byte, string>>)cboZtvCurveSelection.DataSource).Any(x => x.Key == value))
            {
                cboZtvCurveSelection.SelectedValue = value;
            }
            else
            {
                cboZtvCurveSelection.SelectedValue = ((List<KeyValuePair<byte, string>>)cboZtvCurveSelection.DataSource).First().Key;
            }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Releases the two decorators created in the constructor before the base disposal. From
        /// then on IsDisposed is true, so the guarded members throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _ztvCurveSelectionDecorator.Dispose();

            _ztvUserSpecifiedCurveDecorator.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Pre-order, depth-first walk. The action runs on each child before its descendants, and
        /// the parent passed in is never itself visited.
        /// </summary>
        private static void ExecuteConsistently(Control parent,
                                                Action<Control> action)
        {
            foreach (Control c in parent.Controls)
            {
                action(c);

                ExecuteConsistently(c, action);
            }
        }

        /// <summary>
        /// Called first by every property and by SuspendEvents and ResumeEvents, so use after
        /// disposal fails with ObjectDisposedException naming the runtime type.
        /// </summary>
        private void validateAccessibility()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// The curve selection follows ConfiguringAllowed; the user-specified points can be edited
        /// only while the user-specified curve is selected. Runs before the combo box has items,
        /// so the selection is read from SelectedValue rather than through ZtvCurveSelection.
        /// </summary>
        private void updateControlStates()
        {
            cboZtvCurveSelection.Enabled = _configuringAllowed;

            // When SelectedValue is null or not a byte, the pattern fails and the group stays
            // disabled even with configuring allowed.
            grpUserSpecifiedCurve.Enabled = _configuringAllowed
                                            && cboZtvCurveSelection.SelectedValue is byte selection
                                            && selection == USER_SPECIFIED_CURVE;
        }

        /// <summary>
        /// Change detection is against the backing field, not against what the spinner currently
        /// shows. Each half is compared and written on its own, so only the spinner whose half
        /// changed receives a new Value.
        /// </summary>
        private void setUserSpecifiedCurveBacking(KeyValuePair<double, int> valueToSet,
                                                  ref KeyValuePair<double, int> variableToStore,
                                                  ZentevikNumericUpDown nudInputVoltage,
                                                  ZentevikNumericUpDown nudDimLevel)
        {
            // Voltages are compared within Constants.DIFFERENCE_TOLERANCE, so a difference no
            // larger than the tolerance counts as unchanged and leaves both the field and the
            // spinner alone.
            var voltageHasChanged  = Math.Abs(variableToStore.Key - valueToSet.Key) > Constants.DIFFERENCE_TOLERANCE;

            // Example: with a backing of (0, 0), setting (0, 50) leaves the voltage branch skipped
            // and writes only the dim-level spinner, giving a backing of (0, 50).
            var dimLevelHasChanged  = variableToStore.Value != valueToSet.Value;

            if (voltageHasChanged)
            {
                // KeyValuePair is immutable, so a new pair is built that keeps the stored dim
                // level. The later dim branch then keeps this new voltage.
                variableToStore = new KeyValuePair<double, int> (valueToSet.Key, variableToStore.Value);

                // The spinner write runs through Threading.ExecuteAction. Its ValueChanged handler
                // leads to onNumericalUpDownValueChanged, so SuspendEvents keeps such loads from
                // raising UserSpecifiedCurveChanged.
                Threading.ExecuteAction(() => nudInputVoltage.Value = Convert.ToDecimal(valueToSet.Key), this);
            }

            if (dimLevelHasChanged)
            {
                variableToStore = new KeyValuePair<double, int> (variableToStore.Key, valueToSet.Value);

                Threading.ExecuteAction(() => nudDimLevel.Value = Convert.ToDecimal(valueToSet.Value),
                                        this);
            }
        }

        /// <summary>
        /// This handler fires for programmatic selection changes too, such as those made by
        /// SetZtvCurveSelectionComboBoxValue.
        /// </summary>
        private void onZtvCurveSelectionIndexChanged(object sender, EventArgs e)
        {
            onZtvCurveSelectionChanged();
        }

        private void onNumericalUpDownValueChanged(object sender, EventArgs e)
        {
            // Only ZentevikNumericUpDown senders are reported; any other sender is ignored
            // silently.
            var numericUpDown = sender as ZentevikNumericUpDown;

            if (numericUpDown == null)
            {
                return;
            }

            // The event carries the spinner's Name, such as nudDimlevel3 or nudInputVoltage12,
            // which is how listeners tell the 38 spinners apart.
            onUserSpecifiedCurveChanged(new PropertyEventArgs(numericUpDown.Name));
        }

        /// <summary>
        /// Checked at raise time, so changes made while suspended are dropped rather than queued
        /// for ResumeEvents.
        /// </summary>
        private void onUserSpecifiedCurveChanged(PropertyEventArgs e)
        {
            if (!_suspendEvents)
            {
                if (UserSpecifiedCurveChanged != null)
                {
                    UserSpecifiedCurveChanged(this, e);
                }
            }
        }

        /// <summary>
        /// The event sends no selection with it; listeners read ZtvCurveSelection, which throws if
        /// nothing is selected.
        /// </summary>
        private void onZtvCurveSelectionChanged()
        {
            if (!_suspendEvents)
            {
                if (ZtvCurveSelectionChanged != null)
                {
                    ZtvCurveSelectionChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Component initialization

        /// <summary>
        /// Builds the outer table holding the combo box, the voltage header and the group box, plus
        /// the inner table holding the 19 spinner pairs and two headers. Each spinner is wired to
        /// onNumericalUpDownValueChanged and the combo box to onZtvCurveSelectionIndexChanged. The
        /// spinners are bracketed by BeginInit/EndInit and the panels by
        /// SuspendLayout/ResumeLayout. The Name values set here are matched by
        /// InitializeUserSpecifiedCurveDefaults and reported in PropertyEventArgs, so renaming a
        /// spinner changes both behaviours.
        /// </summary>
        private void InitializeComponent()
        {
            controlLayoutPanel = new TableLayoutPanel();

            cboZtvCurveSelection = new ZentevikComboBox();

            grpUserSpecifiedCurve = new ZentevikGroupBox();

            uscLayoutPanel = new TableLayoutPanel();

            nudDimlevel0 = new ZentevikNumericUpDown();

            nudDimlevel1 = new ZentevikNumericUpDown();

            nudDimlevel2 = new ZentevikNumericUpDown();

            nudDimlevel3 = new ZentevikNumericUpDown();

            nudDimlevel4 = new ZentevikNumericUpDown();

            nudDimlevel5 = new ZentevikNumericUpDown();

            nudDimlevel6 = new ZentevikNumericUpDown();

            nudDimlevel7 = new ZentevikNumericUpDown();

            nudDimlevel8 = new ZentevikNumericUpDown();

            nudDimlevel9 = new ZentevikNumericUpDown();

            nudDimlevel10 = new ZentevikNumericUpDown();

            nudDimlevel11 = new ZentevikNumericUpDown();

            nudDimlevel12 = new ZentevikNumericUpDown();

            nudDimlevel13 = new ZentevikNumericUpDown();

            nudDimlevel14 = new ZentevikNumericUpDown();

            nudDimlevel15 = new ZentevikNumericUpDown();

            nudDimlevel16 = new ZentevikNumericUpDown();

            nudDimlevel17 = new ZentevikNumericUpDown();

            nudDimlevel18 = new ZentevikNumericUpDown();

            nudInputVoltage0 = new ZentevikNumericUpDown();

            nudInputVoltage1 = new ZentevikNumericUpDown();

            nudInputVoltage2 = new ZentevikNumericUpDown();

            nudInputVoltage3 = new ZentevikNumericUpDown();

            nudInputVoltage4 = new ZentevikNumericUpDown();

            nudInputVoltage5 = new ZentevikNumericUpDown();

            nudInputVoltage6 = new ZentevikNumericUpDown();

            nudInputVoltage7 = new ZentevikNumericUpDown();

            nudInputVoltage8 = new ZentevikNumericUpDown();

            nudInputVoltage9 = new ZentevikNumericUpDown();

            nudInputVoltage10 = new ZentevikNumericUpDown();

            nudInputVoltage11 = new ZentevikNumericUpDown();

            nudInputVoltage12 = new ZentevikNumericUpDown();

            nudInputVoltage13 = new ZentevikNumericUpDown();

            nudInputVoltage14 = new ZentevikNumericUpDown();

            nudInputVoltage15 = new ZentevikNumericUpDown();

            nudInputVoltage16 = new ZentevikNumericUpDown();

            nudInputVoltage17 = new ZentevikNumericUpDown();

            nudInputVoltage18 = new ZentevikNumericUpDown();

            var lblLowerDAMLabel = new ZentevikLabel();

            var lblDimmerLevelLabel = new ZentevikLabel();

            var lblInputVoltageLabel = new ZentevikLabel();

            controlLayoutPanel.SuspendLayout();

            grpUserSpecifiedCurve.SuspendLayout();

            uscLayoutPanel.SuspendLayout();

            ((ISupportInitialize)(nudDimlevel0)).BeginInit();

            ((ISupportInitialize)(nudDimlevel1)).BeginInit();

            ((ISupportInitialize)(nudDimlevel2)).BeginInit();

            ((ISupportInitialize)(nudDimlevel3)).BeginInit();

            ((ISupportInitialize)(nudDimlevel4)).BeginInit();

            ((ISupportInitialize)(nudDimlevel5)).BeginInit();

            ((ISupportInitialize)(nudDimlevel6)).BeginInit();

            ((ISupportInitialize)(nudDimlevel7)).BeginInit();

            ((ISupportInitialize)(nudDimlevel8)).BeginInit();

            ((ISupportInitialize)(nudDimlevel9)).BeginInit();

            ((ISupportInitialize)(nudDimlevel10)).BeginInit();

            ((ISupportInitialize)(nudDimlevel11)).BeginInit();

            ((ISupportInitialize)(nudDimlevel12)).BeginInit();

            ((ISupportInitialize)(nudDimlevel13)).BeginInit();

            ((ISupportInitialize)(nudDimlevel14)).BeginInit();

            ((ISupportInitialize)(nudDimlevel15)).BeginInit();

            ((ISupportInitialize)(nudDimlevel16)).BeginInit();

            ((ISupportInitialize)(nudDimlevel17)).BeginInit();

            ((ISupportInitialize)(nudDimlevel18)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage0)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage1)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage2)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage3)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage4)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage5)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage6)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage7)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage8)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage9)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage10)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage11)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage12)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage13)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage14)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage15)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage16)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage17)).BeginInit();

            ((ISupportInitialize)(nudInputVoltage18)).BeginInit();

            SuspendLayout();

            controlLayoutPanel.BackColor = Color.Transparent;

            controlLayoutPanel.ColumnCount = 11;

            controlLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                                175F));

            controlLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                                35F));

            controlLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                                40F));

            controlLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,
                                                                5F));

            controlLayoutPanel.Controls.Add(cboZtvCurveSelection,
                                            0,
                                            0);

            controlLayoutPanel.Controls.Add(lblInputVoltageLabel,
                                            2,
                                            0);

            controlLayoutPanel.Controls.Add(grpUserSpecifiedCurve,
                                            2,
                                            3);

            controlLayoutPanel.Dock = DockStyle.Fill;

            controlLayoutPanel.Location = new Point(2,
                                                    2);

            controlLayoutPanel.Name = "controlLayoutPanel";

            controlLayoutPanel.RowCount = 11;

            controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                          13F));

            controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                          16F));

            controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                          176F));

            controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent,
                                                          5F));

            controlLayoutPanel.Size = new Size(389,
                                               601);

            controlLayoutPanel.TabIndex = 2;

            cboZtvCurveSelection.Anchor = AnchorStyles.Left |
                                          AnchorStyles.Right;

            cboZtvCurveSelection.BackColor = Color.White;

            controlLayoutPanel.SetColumnSpan(cboZtvCurveSelection,
                                             3);

            cboZtvCurveSelection.DropDownStyle = ComboBoxStyle.DropDownList;

            cboZtvCurveSelection.Font = new Font("Frutiger UCR",
                                                 10.0F);

            cboZtvCurveSelection.ForeColor = Color.FromArgb(27,
                                                            27,
                                                            27);

            cboZtvCurveSelection.FormattingEnabled = true;

            cboZtvCurveSelection.Location = new Point(483,
                                                      230);

            cboZtvCurveSelection.Margin = new Padding(18,
                                                      10,
                                                      10,
                                                      10);

            cboZtvCurveSelection.Name = "cboZtvCurveSelection";

            cboZtvCurveSelection.Size = new Size(129,
                                                 76);

            cboZtvCurveSelection.TabIndex = 2;

            cboZtvCurveSelection.WidgetStatus = BorderStatus.Normal;

            cboZtvCurveSelection.SelectedIndexChanged += onZtvCurveSelectionIndexChanged;

            lblInputVoltageLabel.AutoSize = true;

            lblInputVoltageLabel.BackColor = Color.FromArgb(33,
                                                            33,
                                                            33);

            lblInputVoltageLabel.Dock = DockStyle.Fill;

            lblInputVoltageLabel.Font = new Font("Frutiger UCR",
                                                 10.0F);

            lblInputVoltageLabel.ForeColor = Color.FromArgb(28,
                                                            28,
                                                            28);

            lblInputVoltageLabel.Location = new Point(10,
                                                      16);

            lblInputVoltageLabel.Name = "lblInputVoltageLabel";

            lblInputVoltageLabel.Size = new Size(322,
                                                 23);

            lblInputVoltageLabel.TabIndex = 2;

            lblInputVoltageLabel.Text = "Input Voltage (Vrms)";

            lblInputVoltageLabel.TextAlign = ContentAlignment.MiddleCenter;

            controlLayoutPanel.SetColumnSpan(grpUserSpecifiedCurve, 3);

            grpUserSpecifiedCurve.Controls.Add(uscLayoutPanel);

            grpUserSpecifiedCurve.Dock = DockStyle.Fill;

            grpUserSpecifiedCurve.Font = new Font("Frutiger UCR",
                                                  10F,
                                                  FontStyle.Regular);

            grpUserSpecifiedCurve.Location = new Point(10,
                                                       304);

            grpUserSpecifiedCurve.Name = "grpUserSpecifiedCurve";

            grpUserSpecifiedCurve.Size = new Size(44,
                                                  479);

            grpUserSpecifiedCurve.TabIndex = 10;

            grpUserSpecifiedCurve.TabStop = false;

            grpUserSpecifiedCurve.Text = "Specified Brightness Curve";

            grpUserSpecifiedCurve.WidgetStatus = BorderStatus.Normal;

            uscLayoutPanel.ColumnCount = 10;

            uscLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                            21F));

            uscLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                            21F));

            uscLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,
                                                            5F));

            uscLayoutPanel.Controls.Add(lblDimmerLevelLabel,
                                        2,
                                        2);

            uscLayoutPanel.Controls.Add(lblLowerDAMLabel,
                                        0,
                                        2);

            uscLayoutPanel.Controls.Add(nudDimlevel0,
                                        2,
                                        0);

            uscLayoutPanel.Controls.Add(nudDimlevel1,
                                        2,
                                        3);

            uscLayoutPanel.Controls.Add(nudDimlevel2,
                                        2,
                                        10);

            uscLayoutPanel.Controls.Add(nudDimlevel3,
                                        2,
                                        11);

            uscLayoutPanel.Controls.Add(nudDimlevel4,
                                        2,
                                        1);

            uscLayoutPanel.Controls.Add(nudDimlevel5,
                                        2,
                                        12);

            uscLayoutPanel.Controls.Add(nudDimlevel6,
                                        2,
                                        13);

            uscLayoutPanel.Controls.Add(nudDimlevel7,
                                        2,
                                        14);

            uscLayoutPanel.Controls.Add(nudDimlevel8,
                                        2,
                                        15);

            uscLayoutPanel.Controls.Add(nudDimlevel9,
                                        2,
                                        16);

            uscLayoutPanel.Controls.Add(nudDimlevel10,
                                        2,
                                        17);

            uscLayoutPanel.Controls.Add(nudDimlevel11,
                                        2,
                                        18);

            uscLayoutPanel.Controls.Add(nudDimlevel12,
                                        2,
                                        87);

            uscLayoutPanel.Controls.Add(nudDimlevel13,
                                        2,
                                        69);

            uscLayoutPanel.Controls.Add(nudDimlevel14,
                                        2,
                                        66);

            uscLayoutPanel.Controls.Add(nudDimlevel15,
                                        2,
                                        5);

            uscLayoutPanel.Controls.Add(nudDimlevel16,
                                        2,
                                        78);

            uscLayoutPanel.Controls.Add(nudDimlevel17,
                                        2,
                                        79);

            uscLayoutPanel.Controls.Add(nudDimlevel18,
                                        2,
                                        230);

            uscLayoutPanel.Controls.Add(nudInputVoltage0,
                                        0,
                                        0);

            uscLayoutPanel.Controls.Add(nudInputVoltage1,
                                        0,
                                        3);

            uscLayoutPanel.Controls.Add(nudInputVoltage2,
                                        0,
                                        10);

            uscLayoutPanel.Controls.Add(nudInputVoltage3,
                                        0,
                                        11);

            uscLayoutPanel.Controls.Add(nudInputVoltage4,
                                        0,
                                        1);

            uscLayoutPanel.Controls.Add(nudInputVoltage5,
                                        0,
                                        12);

            uscLayoutPanel.Controls.Add(nudInputVoltage6,
                                        0,
                                        13);

            uscLayoutPanel.Controls.Add(nudInputVoltage7,
                                        0,
                                        14);

            uscLayoutPanel.Controls.Add(nudInputVoltage8,
                                        0,
                                        15);

            uscLayoutPanel.Controls.Add(nudInputVoltage9,
                                        0,
                                        16);

            uscLayoutPanel.Controls.Add(nudInputVoltage10,
                                        0,
                                        17);

            uscLayoutPanel.Controls.Add(nudInputVoltage11,
                                        0,
                                        18);

            uscLayoutPanel.Controls.Add(nudInputVoltage12,
                                        0,
                                        87);

            uscLayoutPanel.Controls.Add(nudInputVoltage13,
                                        0,
                                        69);

            uscLayoutPanel.Controls.Add(nudInputVoltage14,
                                        0,
                                        66);

            uscLayoutPanel.Controls.Add(nudInputVoltage15,
                                        0,
                                        5);

            uscLayoutPanel.Controls.Add(nudInputVoltage16,
                                        0,
                                        78);

            uscLayoutPanel.Controls.Add(nudInputVoltage17,
                                        0,
                                        79);

            uscLayoutPanel.Controls.Add(nudInputVoltage18,
                                        0,
                                        230);

            uscLayoutPanel.Dock = DockStyle.Fill;

            uscLayoutPanel.Location = new Point(10,
                                                5);

            uscLayoutPanel.Name = "uscLayoutPanel";

            uscLayoutPanel.RowCount = 76;

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      15F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                      20F));

            uscLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent,
                                                      5F));

            uscLayoutPanel.Size = new Size(426,
                                           602);

            uscLayoutPanel.TabIndex = 2;

            lblDimmerLevelLabel.AutoSize = true;

            lblDimmerLevelLabel.BackColor =
                Color.FromArgb(33, 33, 33);

            lblDimmerLevelLabel.Dock = DockStyle.Fill;

            lblDimmerLevelLabel.Font = new Font("Frutiger UCR",
                                                10F);

            lblDimmerLevelLabel.ForeColor =
                Color.FromArgb(28, 28, 28);

            lblDimmerLevelLabel.Location = new Point(10,
                                                     2);

            lblDimmerLevelLabel.Name = "lblDimmerLevelLabel";

            lblDimmerLevelLabel.Size = new Size(288,
                                                24);

            lblDimmerLevelLabel.TabIndex = 10;

            lblDimmerLevelLabel.Text = "Brightness";

            lblDimmerLevelLabel.TextAlign =
                ContentAlignment.MiddleCenter;

            lblLowerDAMLabel.AutoSize = true;

            lblLowerDAMLabel.BackColor = Color.FromArgb(33,
                                                        33,
                                                        33);

            lblLowerDAMLabel.Dock = DockStyle.Fill;

            lblLowerDAMLabel.Font = new Font("Frutiger UCR",
                                             10.0F);

            lblLowerDAMLabel.ForeColor = Color.FromArgb(28,
                                                        28,
                                                        28);

            lblLowerDAMLabel.Location = new Point(84,
                                                  2);

            lblLowerDAMLabel.Name = "lblLowerDAMLabel";

            lblLowerDAMLabel.Size = new Size(288,
                                             24);

            lblLowerDAMLabel.TabIndex = 2;

            lblLowerDAMLabel.Text = "Dimmer Level";

            lblLowerDAMLabel.TextAlign = ContentAlignment.MiddleCenter;

            nudDimlevel0.BackColor = Color.White;

            nudDimlevel0.Dock = DockStyle.Fill;

            nudDimlevel0.Location = new Point(10,
                                              154);

            nudDimlevel0.Name = "nudDimlevel0";

            nudDimlevel0.Size = new Size(288,
                                         21);

            nudDimlevel0.TabIndex = 2;

            nudDimlevel0.WidgetStatus = BorderStatus.Normal;

            nudDimlevel0.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel1.BackColor = Color.White;

            nudDimlevel1.Dock = DockStyle.Fill;

            nudDimlevel1.Location = new Point(10,
                                              53);

            nudDimlevel1.Name = "nudDimlevel1";

            nudDimlevel1.Size = new Size(288,
                                         21);

            nudDimlevel1.TabIndex = 3;

            nudDimlevel1.WidgetStatus = BorderStatus.Normal;

            nudDimlevel1.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel2.BackColor = Color.White;

            nudDimlevel2.Dock = DockStyle.Fill;

            nudDimlevel2.Location = new Point(10,
                                              371);

            nudDimlevel2.Name = "nudDimlevel2";

            nudDimlevel2.Size = new Size(288,
                                         21);

            nudDimlevel2.TabIndex = 11;

            nudDimlevel2.WidgetStatus = BorderStatus.Normal;

            nudDimlevel2.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel3.BackColor = Color.White;

            nudDimlevel3.Dock = DockStyle.Fill;

            nudDimlevel3.Location = new Point(10,
                                              288);

            nudDimlevel3.Name = "nudDimlevel3";

            nudDimlevel3.Size = new Size(288,
                                         21);

            nudDimlevel3.TabIndex = 12;

            nudDimlevel3.WidgetStatus = BorderStatus.Normal;

            nudDimlevel3.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel4.BackColor = Color.White;

            nudDimlevel4.Dock = DockStyle.Fill;

            nudDimlevel4.Location = new Point(10,
                                              283);

            nudDimlevel4.Name = "nudDimlevel4";

            nudDimlevel4.Size = new Size(288,
                                         21);

            nudDimlevel4.TabIndex = 14;

            nudDimlevel4.WidgetStatus = BorderStatus.Normal;

            nudDimlevel4.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel5.BackColor = Color.White;

            nudDimlevel5.Dock = DockStyle.Fill;

            nudDimlevel5.Location = new Point(10,
                                              603);

            nudDimlevel5.Name = "nudDimlevel5";

            nudDimlevel5.Size = new Size(288,
                                         21);

            nudDimlevel5.TabIndex = 16;

            nudDimlevel5.WidgetStatus = BorderStatus.Normal;

            nudDimlevel5.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel6.BackColor = Color.White;

            nudDimlevel6.Dock = DockStyle.Fill;

            nudDimlevel6.Location = new Point(10,
                                              431);

            nudDimlevel6.Name = "nudDimlevel6";

            nudDimlevel6.Size = new Size(288,
                                         21);

            nudDimlevel6.TabIndex = 18;

            nudDimlevel6.WidgetStatus = BorderStatus.Normal;

            nudDimlevel6.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel7.BackColor = Color.White;

            nudDimlevel7.Dock = DockStyle.Fill;

            nudDimlevel7.Location = new Point(10,
                                              179);

            nudDimlevel7.Name = "nudDimlevel7";

            nudDimlevel7.Size = new Size(288,
                                         21);

            nudDimlevel7.TabIndex = 69;

            nudDimlevel7.WidgetStatus = BorderStatus.Normal;

            nudDimlevel7.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel8.BackColor = Color.White;

            nudDimlevel8.Dock = DockStyle.Fill;

            nudDimlevel8.Location = new Point(10,
                                              604);

            nudDimlevel8.Name = "nudDimlevel8";

            nudDimlevel8.Size = new Size(288,
                                         21);

            nudDimlevel8.TabIndex = 5;

            nudDimlevel8.WidgetStatus = BorderStatus.Normal;

            nudDimlevel8.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel9.BackColor = Color.White;

            nudDimlevel9.Dock = DockStyle.Fill;

            nudDimlevel9.Location = new Point(10,
                                              605);

            nudDimlevel9.Name = "nudDimlevel9";

            nudDimlevel9.Size = new Size(288,
                                         21);

            nudDimlevel9.TabIndex = 79;

            nudDimlevel9.WidgetStatus = BorderStatus.Normal;

            nudDimlevel9.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel10.BackColor = Color.White;

            nudDimlevel10.Dock = DockStyle.Fill;

            nudDimlevel10.Location = new Point(10,
                                               566);

            nudDimlevel10.Name = "nudDimlevel10";

            nudDimlevel10.Size = new Size(288,
                                          21);

            nudDimlevel10.TabIndex = 21;

            nudDimlevel10.WidgetStatus = BorderStatus.Normal;

            nudDimlevel10.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel11.BackColor = Color.White;

            nudDimlevel11.Dock = DockStyle.Fill;

            nudDimlevel11.Location = new Point(10,
                                               408);

            nudDimlevel11.Name = "nudDimlevel11";

            nudDimlevel11.Size = new Size(288,
                                          21);

            nudDimlevel11.TabIndex = 165;

            nudDimlevel11.WidgetStatus = BorderStatus.Normal;

            nudDimlevel11.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel12.BackColor = Color.White;

            nudDimlevel12.Dock = DockStyle.Fill;

            nudDimlevel12.Location = new Point(10,
                                               335);

            nudDimlevel12.Name = "nudDimlevel12";

            nudDimlevel12.Size = new Size(288,
                                          21);

            nudDimlevel12.TabIndex = 89;

            nudDimlevel12.WidgetStatus = BorderStatus.Normal;

            nudDimlevel12.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel13.BackColor = Color.White;

            nudDimlevel13.Dock = DockStyle.Fill;

            nudDimlevel13.Location = new Point(10,
                                               606);

            nudDimlevel13.Name = "nudDimlevel13";

            nudDimlevel13.Size = new Size(288,
                                          21);

            nudDimlevel13.TabIndex = 186;

            nudDimlevel13.WidgetStatus = BorderStatus.Normal;

            nudDimlevel13.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel14.BackColor = Color.White;

            nudDimlevel14.Dock = DockStyle.Fill;

            nudDimlevel14.Location = new Point(10,
                                               243);

            nudDimlevel14.Name = "nudDimlevel14";

            nudDimlevel14.Size = new Size(288,
                                          21);

            nudDimlevel14.TabIndex = 130;

            nudDimlevel14.WidgetStatus = BorderStatus.Normal;

            nudDimlevel14.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel15.BackColor = Color.White;

            nudDimlevel15.Dock = DockStyle.Fill;

            nudDimlevel15.Location = new Point(10,
                                               399);

            nudDimlevel15.Name = "nudDimlevel15";

            nudDimlevel15.Size = new Size(288,
                                          21);

            nudDimlevel15.TabIndex = 24;

            nudDimlevel15.WidgetStatus = BorderStatus.Normal;

            nudDimlevel15.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel16.BackColor = Color.White;

            nudDimlevel16.Dock = DockStyle.Fill;

            nudDimlevel16.Location = new Point(10,
                                               607);

            nudDimlevel16.Name = "nudDimlevel16";

            nudDimlevel16.Size = new Size(288,
                                          21);

            nudDimlevel16.TabIndex = 4;

            nudDimlevel16.WidgetStatus = BorderStatus.Normal;

            nudDimlevel16.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel17.BackColor = Color.White;

            nudDimlevel17.Dock = DockStyle.Fill;

            nudDimlevel17.Location = new Point(10,
                                               331);

            nudDimlevel17.Name = "nudDimlevel17";

            nudDimlevel17.Size = new Size(288,
                                          21);

            nudDimlevel17.TabIndex = 184;

            nudDimlevel17.WidgetStatus = BorderStatus.Normal;

            nudDimlevel17.ValueChanged += onNumericalUpDownValueChanged;

            nudDimlevel18.BackColor = Color.White;

            nudDimlevel18.Dock = DockStyle.Fill;

            nudDimlevel18.Location = new Point(10,
                                               608);

            nudDimlevel18.Name = "nudDimlevel18";

            nudDimlevel18.Size = new Size(288,
                                          21);

            nudDimlevel18.TabIndex = 91;

            nudDimlevel18.WidgetStatus = BorderStatus.Normal;

            nudDimlevel18.ValueChanged += onNumericalUpDownValueChanged;
            
            nudInputVoltage0.BackColor = Color.White;
            
            nudInputVoltage0.Dock = DockStyle.Fill;
            
            nudInputVoltage0.Location = new Point(84,
                                                  154);

            nudInputVoltage0.Name = "nudInputVoltage0";

            nudInputVoltage0.Size = new Size(288,
                                             21);
            
            nudInputVoltage0.TabIndex = 0;
            
            nudInputVoltage0.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage0.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage1.BackColor = Color.White;

            nudInputVoltage1.Dock = DockStyle.Fill;

            nudInputVoltage1.Location = new Point(84,
                                                  53);

            nudInputVoltage1.Name = "nudInputVoltage1";

            nudInputVoltage1.Size = new Size(288,
                                             21);

            nudInputVoltage1.TabIndex = 10;

            nudInputVoltage1.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage1.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage2.BackColor = Color.White;

            nudInputVoltage2.Dock = DockStyle.Fill;

            nudInputVoltage2.Location = new Point(84,
                                                  371);

            nudInputVoltage2.Name = "nudInputVoltage2";

            nudInputVoltage2.Size = new Size(288,
                                             21);

            nudInputVoltage2.TabIndex = 1;

            nudInputVoltage2.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage2.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage3.BackColor = Color.White;

            nudInputVoltage3.Dock = DockStyle.Fill;

            nudInputVoltage3.Location = new Point(84,
                                                  288);

            nudInputVoltage3.Name = "nudInputVoltage3";

            nudInputVoltage3.Size = new Size(288,
                                             21);

            nudInputVoltage3.TabIndex = 13;

            nudInputVoltage3.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage3.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage4.BackColor = Color.White;

            nudInputVoltage4.Dock = DockStyle.Fill;

            nudInputVoltage4.Location = new Point(84,
                                                  283);

            nudInputVoltage4.Name = "nudInputVoltage4";

            nudInputVoltage4.Size = new Size(288,
                                             21);

            nudInputVoltage4.TabIndex = 15;

            nudInputVoltage4.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage4.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage5.BackColor = Color.White;

            nudInputVoltage5.Dock = DockStyle.Fill;

            nudInputVoltage5.Location = new Point(84,
                                                  603);

            nudInputVoltage5.Name = "nudInputVoltage5";

            nudInputVoltage5.Size = new Size(288,
                                             21);

            nudInputVoltage5.TabIndex = 17;

            nudInputVoltage5.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage5.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage6.BackColor = Color.White;

            nudInputVoltage6.Dock = DockStyle.Fill;

            nudInputVoltage6.Location = new Point(84,
                                                  431);

            nudInputVoltage6.Name = "nudInputVoltage6";

            nudInputVoltage6.Size = new Size(288,
                                             21);

            nudInputVoltage6.TabIndex = 87;

            nudInputVoltage6.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage6.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage7.BackColor = Color.White;

            nudInputVoltage7.Dock = DockStyle.Fill;

            nudInputVoltage7.Location = new Point(84,
                                                  179);

            nudInputVoltage7.Name = "nudInputVoltage7";

            nudInputVoltage7.Size = new Size(288,
                                             21);

            nudInputVoltage7.TabIndex = 66;

            nudInputVoltage7.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage7.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage8.BackColor = Color.White;

            nudInputVoltage8.Dock = DockStyle.Fill;

            nudInputVoltage8.Location = new Point(84,
                                                  604);

            nudInputVoltage8.Name = "nudInputVoltage8";

            nudInputVoltage8.Size = new Size(288,
                                             21);

            nudInputVoltage8.TabIndex = 78;

            nudInputVoltage8.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage8.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage9.BackColor = Color.White;

            nudInputVoltage9.Dock = DockStyle.Fill;

            nudInputVoltage9.Location = new Point(84,
                                                  605);

            nudInputVoltage9.Name = "nudInputVoltage9";

            nudInputVoltage9.Size = new Size(288,
                                             21);

            nudInputVoltage9.TabIndex = 230;

            nudInputVoltage9.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage9.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage10.BackColor = Color.White;

            nudInputVoltage10.Dock = DockStyle.Fill;

            nudInputVoltage10.Location = new Point(84,
                                                   566);

            nudInputVoltage10.Name = "nudInputVoltage10";

            nudInputVoltage10.Size = new Size(288,
                                              21);

            nudInputVoltage10.TabIndex = 76;

            nudInputVoltage10.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage10.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage11.BackColor = Color.White;

            nudInputVoltage11.Dock = DockStyle.Fill;

            nudInputVoltage11.Location = new Point(84,
                                                   408);

            nudInputVoltage11.Name = "nudInputVoltage11";

            nudInputVoltage11.Size = new Size(288,
                                              21);

            nudInputVoltage11.TabIndex = 98;

            nudInputVoltage11.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage11.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage12.BackColor = Color.White;

            nudInputVoltage12.Dock = DockStyle.Fill;

            nudInputVoltage12.Location = new Point(84,
                                                   335);

            nudInputVoltage12.Name = "nudInputVoltage12";

            nudInputVoltage12.Size = new Size(288,
                                              21);

            nudInputVoltage12.TabIndex = 27;

            nudInputVoltage12.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage12.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage13.BackColor = Color.White;

            nudInputVoltage13.Dock = DockStyle.Fill;

            nudInputVoltage13.Location = new Point(84,
                                                   606);

            nudInputVoltage13.Name = "nudInputVoltage13";

            nudInputVoltage13.Size = new Size(288,
                                              21);

            nudInputVoltage13.TabIndex = 73;

            nudInputVoltage13.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage13.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage14.BackColor = Color.White;

            nudInputVoltage14.Dock = DockStyle.Fill;

            nudInputVoltage14.Location = new Point(84,
                                                   243);

            nudInputVoltage14.Name = "nudInputVoltage14";

            nudInputVoltage14.Size = new Size(288,
                                              21);

            nudInputVoltage14.TabIndex = 83;

            nudInputVoltage14.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage14.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage15.BackColor = Color.White;

            nudInputVoltage15.Dock = DockStyle.Fill;

            nudInputVoltage15.Location = new Point(84,
                                                   399);

            nudInputVoltage15.Name = "nudInputVoltage15";

            nudInputVoltage15.Size = new Size(288,
                                              21);

            nudInputVoltage15.TabIndex = 185;

            nudInputVoltage15.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage15.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage16.BackColor = Color.White;

            nudInputVoltage16.Dock = DockStyle.Fill;

            nudInputVoltage16.Location = new Point(84,
                                                   607);

            nudInputVoltage16.Name = "nudInputVoltage16";

            nudInputVoltage16.Size = new Size(288,
                                              21);

            nudInputVoltage16.TabIndex = 154;

            nudInputVoltage16.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage16.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage17.BackColor = Color.White;

            nudInputVoltage17.Dock = DockStyle.Fill;

            nudInputVoltage17.Location = new Point(84,
                                                   331);

            nudInputVoltage17.Name = "nudInputVoltage17";

            nudInputVoltage17.Size = new Size(288,
                                              21);

            nudInputVoltage17.TabIndex = 119;

            nudInputVoltage17.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage17.ValueChanged += onNumericalUpDownValueChanged;

            nudInputVoltage18.BackColor = Color.White;

            nudInputVoltage18.Dock = DockStyle.Fill;

            nudInputVoltage18.Location = new Point(84,
                                                   608);

            nudInputVoltage18.Name = "nudInputVoltage18";

            nudInputVoltage18.Size = new Size(288,
                                              21);

            nudInputVoltage18.TabIndex = 94;

            nudInputVoltage18.WidgetStatus = BorderStatus.Normal;

            nudInputVoltage18.ValueChanged += onNumericalUpDownValueChanged;

            AutoScaleDimensions = new SizeF(8F,
                                            9F);

            AutoScaleMode = AutoScaleMode.Font;

            Controls.Add(controlLayoutPanel);

            Name = "ZentevikSrBridgeZtvOutputControl";

            Size = new Size(389,
                            601);

            controlLayoutPanel.ResumeLayout(false);

            controlLayoutPanel.PerformLayout();

            grpUserSpecifiedCurve.ResumeLayout(false);

            uscLayoutPanel.ResumeLayout(false);

            uscLayoutPanel.PerformLayout();

            ((ISupportInitialize)(nudDimlevel0)).EndInit();

            ((ISupportInitialize)(nudDimlevel1)).EndInit();

            ((ISupportInitialize)(nudDimlevel2)).EndInit();

            ((ISupportInitialize)(nudDimlevel3)).EndInit();

            ((ISupportInitialize)(nudDimlevel4)).EndInit();

            ((ISupportInitialize)(nudDimlevel5)).EndInit();

            ((ISupportInitialize)(nudDimlevel6)).EndInit();

            ((ISupportInitialize)(nudDimlevel7)).EndInit();

            ((ISupportInitialize)(nudDimlevel8)).EndInit();

            ((ISupportInitialize)(nudDimlevel9)).EndInit();

            ((ISupportInitialize)(nudDimlevel10)).EndInit();

            ((ISupportInitialize)(nudDimlevel11)).EndInit();

            ((ISupportInitialize)(nudDimlevel12)).EndInit();

            ((ISupportInitialize)(nudDimlevel13)).EndInit();

            ((ISupportInitialize)(nudDimlevel14)).EndInit();

            ((ISupportInitialize)(nudDimlevel15)).EndInit();

            ((ISupportInitialize)(nudDimlevel16)).EndInit();

            ((ISupportInitialize)(nudDimlevel17)).EndInit();

            ((ISupportInitialize)(nudDimlevel18)).EndInit();

            ((ISupportInitialize)(nudInputVoltage0)).EndInit();

            ((ISupportInitialize)(nudInputVoltage1)).EndInit();

            ((ISupportInitialize)(nudInputVoltage2)).EndInit();

            ((ISupportInitialize)(nudInputVoltage3)).EndInit();

            ((ISupportInitialize)(nudInputVoltage4)).EndInit();

            ((ISupportInitialize)(nudInputVoltage5)).EndInit();

            ((ISupportInitialize)(nudInputVoltage6)).EndInit();

            ((ISupportInitialize)(nudInputVoltage7)).EndInit();

            ((ISupportInitialize)(nudInputVoltage8)).EndInit();

            ((ISupportInitialize)(nudInputVoltage9)).EndInit();

            ((ISupportInitialize)(nudInputVoltage10)).EndInit();

            ((ISupportInitialize)(nudInputVoltage11)).EndInit();

            ((ISupportInitialize)(nudInputVoltage12)).EndInit();

            ((ISupportInitialize)(nudInputVoltage13)).EndInit();

            ((ISupportInitialize)(nudInputVoltage14)).EndInit();

            ((ISupportInitialize)(nudInputVoltage15)).EndInit();

            ((ISupportInitialize)(nudInputVoltage16)).EndInit();

            ((ISupportInitialize)(nudInputVoltage17)).EndInit();

            ((ISupportInitialize)(nudInputVoltage18)).EndInit();

            ResumeLayout(false);
        }
        #endregion

        #region Fields

        /// <summary>
        /// The selection key (255) that enables the user-specified point group in
        /// updateControlStates.
        /// </summary>
        private const    byte USER_SPECIFIED_CURVE     = 0xFF;

        /// <summary>
        /// Wraps cboZtvCurveSelection and holds its status message; created in the constructor and
        /// disposed in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _ztvCurveSelectionDecorator;

        /// <summary>
        /// Wraps grpUserSpecifiedCurve for UserSpecifiedCurveStatusMessage, with the same lifetime
        /// as the combo box decorator.
        /// </summary>
        private readonly ZentevikStatusDecorator _ztvUserSpecifiedCurveDecorator;

        /// <summary>
        /// Shared by both enabled states in updateControlStates.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// Read by onUserSpecifiedCurveChanged and onZtvCurveSelectionChanged; set and cleared only
        /// by SuspendEvents and ResumeEvents.
        /// </summary>
        private bool _suspendEvents;

        /// <summary>
        /// Last status passed to the UserSpecifiedCurveStatus setter, used only for its change
        /// check.
        /// </summary>
        private BorderStatus _uscStatus;

        /// <summary>
        /// Last message passed to the UserSpecifiedCurveStatusMessage setter; starts as null.
        /// </summary>
        private string _uscStatusMessage;

        /// <summary>
        /// The nineteen backing fields hold the last point written through each setter and start as
        /// (0, 0). Edits made in the spinners do not update them; only setUserSpecifiedCurveBacking
        /// does.
        /// </summary>
        private KeyValuePair<double, int> _userSpecifiedCurve0;

        private KeyValuePair<double, int> _userSpecifiedCurve1;

        private KeyValuePair<double, int> _userSpecifiedCurve2;

        private KeyValuePair<double, int> _userSpecifiedCurve3;

        private KeyValuePair<double, int> _userSpecifiedCurve4;

        private KeyValuePair<double, int> _userSpecifiedCurve5;

        private KeyValuePair<double, int> _userSpecifiedCurve6;

        private KeyValuePair<double, int> _userSpecifiedCurve7;

        private KeyValuePair<double, int> _userSpecifiedCurve8;

        private KeyValuePair<double, int> _userSpecifiedCurve9;

        private KeyValuePair<double, int> _userSpecifiedCurve10;

        private KeyValuePair<double, int> _userSpecifiedCurve11;

        private KeyValuePair<double, int> _userSpecifiedCurve12;

        private KeyValuePair<double, int> _userSpecifiedCurve13;

        private KeyValuePair<double, int> _userSpecifiedCurve14;

        private KeyValuePair<double, int> _userSpecifiedCurve15;

        private KeyValuePair<double, int> _userSpecifiedCurve16;

        private KeyValuePair<double, int> _userSpecifiedCurve17;

        private KeyValuePair<double, int> _userSpecifiedCurve18;
        #endregion

        #region Designer

        /// <summary>
        /// Its data source is the List&lt;KeyValuePair&lt;byte, string&gt;&gt; set by
        /// InitializeZtvCurveSelectionComboBox.
        /// </summary>
        private ZentevikComboBox       cboZtvCurveSelection;

        private TableLayoutPanel      controlLayoutPanel;

        private ZentevikGroupBox       grpUserSpecifiedCurve;

        private TableLayoutPanel      uscLayoutPanel;

        /// <summary>
        /// Dim-level spinners for points 0 to 18, each paired by index with the nudInputVoltage
        /// spinner of the same number.
        /// </summary>
        private ZentevikNumericUpDown  nudDimlevel0;

        private ZentevikNumericUpDown  nudDimlevel1;

        private ZentevikNumericUpDown  nudDimlevel2;

        private ZentevikNumericUpDown  nudDimlevel3;

        private ZentevikNumericUpDown  nudDimlevel4;

        private ZentevikNumericUpDown  nudDimlevel5;

        private ZentevikNumericUpDown  nudDimlevel6;

        private ZentevikNumericUpDown  nudDimlevel7;

        private ZentevikNumericUpDown  nudDimlevel8;

        private ZentevikNumericUpDown  nudDimlevel9;

        private ZentevikNumericUpDown  nudDimlevel10;

        private ZentevikNumericUpDown  nudDimlevel11;

        private ZentevikNumericUpDown  nudDimlevel12;

        private ZentevikNumericUpDown  nudDimlevel13;

        private ZentevikNumericUpDown  nudDimlevel14;

        private ZentevikNumericUpDown  nudDimlevel15;

        private ZentevikNumericUpDown  nudDimlevel16;

        private ZentevikNumericUpDown  nudDimlevel17;

        private ZentevikNumericUpDown  nudDimlevel18;

        /// <summary>
        /// Input-voltage spinners for points 0 to 18, read as the Key half of each
        /// UserSpecifiedCurve pair.
        /// </summary>
        private ZentevikNumericUpDown  nudInputVoltage0;

        private ZentevikNumericUpDown  nudInputVoltage1;

        private ZentevikNumericUpDown  nudInputVoltage2;

        private ZentevikNumericUpDown  nudInputVoltage3;

        private ZentevikNumericUpDown  nudInputVoltage4;

        private ZentevikNumericUpDown  nudInputVoltage5;

        private ZentevikNumericUpDown  nudInputVoltage6;

        private ZentevikNumericUpDown  nudInputVoltage7;

        private ZentevikNumericUpDown  nudInputVoltage8;

        private ZentevikNumericUpDown  nudInputVoltage9;

        private ZentevikNumericUpDown  nudInputVoltage10;

        private ZentevikNumericUpDown  nudInputVoltage11;

        private ZentevikNumericUpDown  nudInputVoltage12;

        private ZentevikNumericUpDown  nudInputVoltage13;

        private ZentevikNumericUpDown  nudInputVoltage14;

        private ZentevikNumericUpDown  nudInputVoltage15;

        private ZentevikNumericUpDown  nudInputVoltage16;

        private ZentevikNumericUpDown  nudInputVoltage17;

        private ZentevikNumericUpDown  nudInputVoltage18;
        #endregion
    }
}
