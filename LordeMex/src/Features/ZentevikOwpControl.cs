/*
 * Hosts the OWP security settings: a column of per-feature checkboxes, or a single Access Control
 * checkbox when no features are given, plus two rows of four digit-only boxes for a password and
 * its verification. The constructor drops the OWP feature itself from the list, builds the
 * designer layout, and then adds a select-all checkbox followed by one checkbox per feature.
 * Feature checkbox handlers write the Selected flag on the shared feature objects and raise
 * FeatureEnabledChanged, and text edits raise the matching PasswordNChanged or VerifyNChanged
 * event; every one of these is raised only while FireEvents is true. Property setters hand UI
 * changes to Threading.ExecuteAction, and setters that touch feature state resync the checkboxes
 * through CheckAllFeaturesTrigger.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using static Utility.FeatureSet;
namespace LordeMex.Features {
    using System.ComponentModel;

    /// <summary>
    /// User control for the OWP security settings: feature selection and password entry
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikOwpControl : UserControl {
        /// <summary>
        /// Used as both the label and the Tag of the select-all checkbox. CheckAllFeaturesTrigger
        /// recognises that box by comparing Tag with this constant, so a feature whose id equalled
        /// it would be treated as the select-all box.
        /// </summary>
        const string SELECT_ALL = "(De)select all";

        /// <summary>
        /// Holds the same list object the caller passed in, so removing the OWP entry in
        /// Features_Read and writing Selected flags are both visible to the caller.
        /// </summary>
        readonly List<ZentevikOwpControlFeature> _features;
        /// <summary>
        /// Filled by CheckBoxForFeatures: the select-all box comes first, then one box per feature
        /// in list order. The list stays empty when there are no features.
        /// </summary>
        readonly List<ZentevikCheckBox> _checkboxes;
        /// <summary>
        /// Starts true, so all checkboxes are enabled until a caller sets ConfiguringAllowed to
        /// false.
        /// </summary>
        bool _configuringAllowed;

        /// <summary>
        /// Creates the control for the given features
        /// </summary>
        /// <param name="features"></param>
        public ZentevikOwpControl(List<ZentevikOwpControlFeature> features) {
            // The field is assigned directly rather than through ConfiguringAllowed, because the
            // property setter would call CheckAllFeaturesTrigger before any controls exist.
            _configuringAllowed = true;
            _checkboxes = new List<ZentevikCheckBox>();
            _features = features;
            // Must run before CheckBoxForFeatures so that the OWP feature is already gone when
            // checkboxes are built for the remaining features.
            Features_Read(_features);
            // CheckBoxForFeatures reads chkEnabled, featureLayoutPanel and tableLayoutPanel1, so
            // it has to come after these are created here.
            InitializeComponent();
            // initialize checkboxes
            CheckBoxForFeatures();
        }


        #region Events

        /// <summary>
        /// Event handler
        /// </summary>
        public event EventHandler 
            Password0Changed;
        /// <summary>
        /// Like Password0Changed, each of these is raised only for its own text box, and only while
        /// FireEvents is true.
        /// </summary>
        public event EventHandler 
            Password1Changed;
        public event EventHandler 
            Password2Changed;
        public event EventHandler 
            Password3Changed;

        /// <summary>
        /// Event handler
        /// </summary>
        public event EventHandler 
            Verify0Changed;
        /// <summary>
        /// Raised by TxtVerify_TextChanged for the matching verify box, under the same FireEvents
        /// rule as the password events.
        /// </summary>
        public event EventHandler 
            Verify1Changed;
        public event EventHandler 
            Verify2Changed;
        public event EventHandler 
            Verify3Changed;

        /// <summary>
        /// Event handler
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        #endregion
        #region Properties

        /// <summary>
        /// Whether the control raises its change events
        /// </summary>
        public bool FireEvents {
            // An auto-property, so it starts false: no change events are raised until a caller
            // turns it on.
            set; get;
        }

        /// <summary>
        /// Only the getter is overridden, and it ignores any assigned color, including the White
        /// set by the designer. It always reports the scheme's first background color.
        /// </summary>
        [Description("BackColor")]
        [Category("Appearance")]
        public override Color BackColor {
            get { 
                CheckDisposed();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        #endregion
        #region OwpControl-specific properties

        /// <summary>
        /// A setter call with an unchanged value does nothing. A real change enables or disables
        /// every checkbox through CheckAllFeaturesTrigger.
        /// </summary>
        [Description("Configuring allowed"), Category("Behavior"), DefaultValue(true)]
        public bool ConfiguringAllowed {
            get { CheckDisposed(); return _configuringAllowed; }
            set {
                CheckDisposed();
                if (_configuringAllowed != value) {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(new Action(CheckAllFeaturesTrigger), this);
                }
            }
        }

        /// <summary>
        /// With features, the result is true when any checkbox in _checkboxes is checked,
        /// select-all included. Without features, it simply mirrors the Access Control checkbox.
        /// </summary>
        public bool FeatureEnabled {
            get {
                CheckDisposed();
                return _features.Any() 
                    ? _checkboxes.Any(c => c.Checked) 
                    : chkEnabled.Checked;
            }
            // The value is applied only when there are no features, and only if it differs from
            // the current state. With features it is ignored, and the call just resyncs the
            // checkboxes from the feature models.
            set {
                CheckDisposed();
                bool valueIsChecked = value;
                if (!_features.Any() && chkEnabled.Checked != valueIsChecked) {
                    Threading.ExecuteAction(new Action(() => chkEnabled.Checked = valueIsChecked), this);
                }
                Threading.ExecuteAction(new Action(CheckAllFeaturesTrigger), this);
            }
        }

        /// <summary>
        /// Returns the ids of selected features in list order. For example, with A selected, B not
        /// selected and C selected, the result is [A, C].
        /// </summary>
        public List<string> EnabledFeatures {
            get {
                CheckDisposed();
                return _features.Where(f => f.Selected).Select(f => f.FeatureId).ToList();
            }
            // Every feature is overwritten, not merged. For features A, B and C and a value of [B,
            // X], only B becomes selected, A and C are cleared, and X is ignored. A null value
            // throws inside the lambda.
            set {
                CheckDisposed();
                _features.ForEach(f => f.Selected = value.Contains(f.FeatureId));
                Threading.ExecuteAction(new Action(CheckAllFeaturesTrigger), this);
            }
        }

        #endregion

        #region Checkbox 0 Properties

        /// <summary>
        /// The value is copied to a local before it is captured by the lambda. The comparison skips
        /// assigning an equal text, which would otherwise fire TextChanged and, when FireEvents is
        /// true, Password0Changed.
        /// </summary>
        public string Password0 {
            get { CheckDisposed(); return txtPassword0.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtPassword0.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtPassword0.Text = valueAsString), this);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as Password0, but the text box it writes to is wired to
        /// TxtVerify_TextChanged, so a real change can raise Verify0Changed.
        /// </summary>
        public string Verify0 {
            get { CheckDisposed(); return txtVerify0.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtVerify0.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtVerify0.Text = valueAsString), this);
                }
            }
        }
        /// <summary>
        /// Exposes the border state of the first password box, which lets the caller mark that box
        /// separately from the other three.
        /// </summary>
        public BorderStatus Password0ValueStatus {
            get { CheckDisposed(); return txtPassword0.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtPassword0.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtPassword0.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        public BorderStatus Verify0ValueStatus {
            get { CheckDisposed(); return txtVerify0.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtVerify0.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtVerify0.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        #endregion

        #region Checkbox 1 Properties

        /// <summary>
        /// Same pattern as the slot 0 properties, applied to the second box of each row. Slots 1 to
        /// 3 differ only in which text box they address.
        /// </summary>
        public string Password1 {
            get { CheckDisposed(); return txtPassword1.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtPassword1.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtPassword1.Text = valueAsString), this);
                }
            }
        }
        public string Verify1 {
            get { CheckDisposed(); return txtVerify1.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtVerify1.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtVerify1.Text = valueAsString), this);
                }
            }
        }
        public BorderStatus Password1ValueStatus {
            get { CheckDisposed(); return txtPassword1.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtPassword1.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtPassword1.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        public BorderStatus Verify1ValueStatus {
            get { CheckDisposed(); return txtVerify1.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtVerify1.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtVerify1.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        #endregion
        #region Checkbox 2 Properties

        /// <summary>
        /// Third box of each row; the layout places it in table column 3.
        /// </summary>
        public string Password2 {
            get { CheckDisposed(); return txtPassword2.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtPassword2.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtPassword2.Text = valueAsString), this);
                }
            }
        }
        public string Verify2 {
            get { CheckDisposed(); return txtVerify2.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtVerify2.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtVerify2.Text = valueAsString), this);
                }
            }
        }
        public BorderStatus Password2ValueStatus {
            get { CheckDisposed(); return txtPassword2.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtPassword2.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtPassword2.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        public BorderStatus Verify2ValueStatus {
            get { CheckDisposed(); return txtVerify2.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtVerify2.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtVerify2.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        #endregion
        #region Checkbox 3 Properties

        /// <summary>
        /// Fourth and last box of each row; the layout places it in table column 4, just left of
        /// the status labels.
        /// </summary>
        public string Password3 {
            get { CheckDisposed(); return txtPassword3.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtPassword3.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtPassword3.Text = valueAsString), this);
                }
            }
        }
        public string Verify3 {
            get { CheckDisposed(); return txtVerify3.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (txtVerify3.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => txtVerify3.Text = valueAsString), this);
                }
            }
        }
        public BorderStatus Password3ValueStatus {
            get { CheckDisposed(); return txtPassword3.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtPassword3.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtPassword3.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        public BorderStatus Verify3ValueStatus {
            get { CheckDisposed(); return txtVerify3.WidgetStatus; }
            set {
                CheckDisposed();
                BorderStatus valueAsStatus = value;
                if (txtVerify3.WidgetStatus != valueAsStatus) {
                    Threading.ExecuteAction(new Action(() => txtVerify3.WidgetStatus = valueAsStatus), this);
                }
            }
        }
        #endregion

        #region Password: General Status Label Props

        /// <summary>
        /// Writes the bold red label at the end of the password row; setting an equal text is
        /// skipped.
        /// </summary>
        public string PasswordValueStatusMessage {
            get { CheckDisposed(); return lblStatusPassword.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (lblStatusPassword.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => lblStatusPassword.Text = valueAsString), this);
                }
            }
        }
        /// <summary>
        /// Writes the matching status label at the end of the verify row.
        /// </summary>
        public string VerifyPasswordValueStatusMessage {
            get { CheckDisposed(); return lblStatusVerifyPassword.Text; }
            set {
                CheckDisposed();
                string valueAsString = value;
                if (lblStatusVerifyPassword.Text != valueAsString) {
                    Threading.ExecuteAction(new Action(() => lblStatusVerifyPassword.Text = valueAsString), this);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Checks if object has been disposed and throws an exception in this case
        /// </summary>
        void CheckDisposed() {
            // Every public getter and setter calls this first, so any access after Dispose fails
            // fast with ObjectDisposedException instead of touching disposed child controls.
            if (IsDisposed) {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }
        #region Password textboxes - TextChanged

        /// <summary>
        /// Raises the changed event of the one of the 4 Password textboxes that sent the TextChanged event
        /// </summary>
        /// <param name="sender">Needed for Password textbox type control (TextChange Event)</param>
        void TxtPassword_TextChanged(object sender) {
            if (FireEvents) {
                // The sender is matched by reference against each of the four boxes. A sender that
                // is none of them raises nothing.
                if (sender == txtPassword0)
                    Password0Changed?.Invoke(this, new EventArgs());
                else if (sender == txtPassword1)
                    Password1Changed?.Invoke(this, new EventArgs());
                else if (sender == txtPassword2)
                    Password2Changed?.Invoke(this, new EventArgs());
                else if (sender == txtPassword3)
                    Password3Changed?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// This is the signature the designer wires to the TextChanged event of all four password
        /// boxes; it just drops the event args.
        /// </summary>
        void TxtPassword_TextChanged(object sender, EventArgs e) {
            TxtPassword_TextChanged(sender);
        }
        #endregion

        #region Verify textboxes - TextChanged

        /// <summary>
        /// Raises the changed event of the one of the 4 Verify textboxes that sent the TextChanged event
        /// </summary>
        /// <param name="sender">Needed for Verify textbox type control (TextChange Event)</param>
        void TxtVerify_TextChanged(object sender) {
            if (FireEvents) {
                if (sender == txtVerify0)
                    Verify0Changed?.Invoke(this, new EventArgs());
                else if (sender == txtVerify1)
                    Verify1Changed?.Invoke(this, new EventArgs());
                else if (sender == txtVerify2)
                    Verify2Changed?.Invoke(this, new EventArgs());
                else if (sender == txtVerify3)
                    Verify3Changed?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Wired by the designer to all four verify boxes; the key filter they share is
        /// TxtPassword_KeyPress.
        /// </summary>
        void TxtVerify_TextChanged(object sender, EventArgs e) {
            TxtVerify_TextChanged(sender);
        }
        #endregion

        #region CheckboxControls creation + handling
        void CheckBoxForFeatures() {
            // Row 0 of featureLayoutPanel already holds the Features heading, so the pre-increment
            // places select-all in row 1 and features from row 2 on. With three features, rows 1
            // to 4 are filled and four 30-pixel rows are added.
            int rowIndex = 0;
            chkEnabled.Visible = !_features.Any();
            featureLayoutPanel.Visible = _features.Any();
            if (_features.Any()) {
                // Row 2 holds the Access Control checkbox, which is hidden whenever features
                // exist, so its row is shrunk to 15 pixels.
                tableLayoutPanel1.RowStyles[2].Height = 15;
                var checkAllFeatures = new ZentevikCheckBox {
                    LabelText = SELECT_ALL,
                    Tag = SELECT_ALL,
                    Style = ZentevikCheckBox.DisplayStyle.White,
                    Checked = _features.All(f => f.Selected)
                };
                checkAllFeatures.CheckChangedEvent += CheckAllFeatures_CheckChangedEvent;
                _checkboxes.Add(checkAllFeatures);
                featureLayoutPanel.Controls.Add(checkAllFeatures, 0, ++rowIndex);
                featureLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                foreach (ZentevikOwpControlFeature feature in _features) {
                    var checkbox = new ZentevikCheckBox {
                        LabelText = feature.ShortName,
                        Tag = feature.FeatureId,
                        Style = ZentevikCheckBox.DisplayStyle.White,
                        Checked = feature.Selected,
                        Width = 529
                    };
                    // Each feature box is identified later by its Tag, which holds the feature id.
                    checkbox.CheckChangedEvent += FeatureEnabledEvent;
                    _checkboxes.Add(checkbox);
                    featureLayoutPanel.Controls.Add(checkbox, 0, ++rowIndex);
                    featureLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                }
            }
        }

        void FeatureEnabledEvent(object sender, EventArgs e) {
            // While FireEvents is false, a click leaves the feature model unchanged as well as
            // raising nothing.
            if (!FireEvents) {
                return;
            }
            ZentevikCheckBox checkbox = (ZentevikCheckBox)sender;

            // The Access Control checkbox has an empty Tag, so no feature is updated for it. Any
            // other Tag must match a feature id, or First throws InvalidOperationException.
            if (!string.IsNullOrEmpty((string)checkbox.Tag))
            {
                ZentevikOwpControlFeature activeFeature = _features.First(f => f.FeatureId == (string)checkbox.Tag);
                activeFeature.Selected = checkbox.Checked;
            }
            if (_features.Any())
            {
                // The select-all handler is detached while the box is resynced. Otherwise setting
                // Checked would run CheckAllFeatures_CheckChangedEvent and overwrite every feature
                // with that single value.
                var checkboxToIgnore = _checkboxes.First(c => c.Tag.ToString() == StringLookup.ltg(12010));
                checkboxToIgnore.CheckChangedEvent -= CheckAllFeatures_CheckChangedEvent;
                checkboxToIgnore.Checked = _features.All(f => f.Selected);
                checkboxToIgnore.CheckChangedEvent += CheckAllFeatures_CheckChangedEvent;
            }
            FireFeatureEnabledChanged();
        }

        /// <summary>
        /// Copies the sender's checked state onto every checkbox other than the one whose Tag
        /// matches StringLookup.ltg(11993), and onto the matching feature models. It then raises a
        /// single FeatureEnabledChanged.
        /// </summary>
        void CheckAllFeatures_CheckChangedEvent(object sender, EventArgs e) {
            ZentevikCheckBox checkbox = (ZentevikCheckBox)sender;
            foreach (ZentevikCheckBox chk in _checkboxes) {
                if (chk != _checkboxes.First(c => c.Tag.ToString() == StringLookup.ltg(11993))) {
                    // FeatureEnabledEvent is detached while each box is set, so it does not fire
                    // once per box with repeated select-all resyncs.
                    chk.CheckChangedEvent -= FeatureEnabledEvent;
                    chk.Checked = checkbox.Checked;
                    _features.First(x => x.FeatureId == chk.Tag.ToString()).Selected = checkbox.Checked;
                    chk.CheckChangedEvent += FeatureEnabledEvent;
                }
            }
            FireFeatureEnabledChanged();
        }

        /// <summary>
        /// Brings every checkbox in line with ConfiguringAllowed and the feature models; the
        /// select-all box follows whether all features are selected. Handlers are detached while
        /// setting Checked, so nothing is echoed back.
        /// </summary>
        void CheckAllFeaturesTrigger() {
            // The Access Control checkbox is enabled or disabled here too, even though it is
            // hidden whenever features exist.
            chkEnabled.Enabled = _configuringAllowed;
            foreach (ZentevikCheckBox chk in _checkboxes) {
                chk.Enabled = _configuringAllowed;
                if (chk.Tag.ToString() == SELECT_ALL) {
                    chk.CheckChangedEvent -= CheckAllFeatures_CheckChangedEvent;
                    chk.Checked = _features.All(f => f.Selected);
                    chk.CheckChangedEvent += CheckAllFeatures_CheckChangedEvent;
                } else {
                    chk.CheckChangedEvent -= FeatureEnabledEvent;
                    // Every box other than select-all carries a feature id as its Tag, set in
                    // CheckBoxForFeatures, so First finds its feature here.
                    chk.Checked = _features.First(f => f.FeatureId == chk.Tag.ToString()).Selected;
                    chk.CheckChangedEvent += FeatureEnabledEvent;
                }
            }
        }

        /// <summary>
        /// All feature-related changes funnel through here, so FireEvents is the single switch for
        /// FeatureEnabledChanged.
        /// </summary>
        void FireFeatureEnabledChanged() {
            if (FireEvents) {
                FeatureEnabledChanged?.Invoke(this, new EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// Setting Handled drops the key. Digits pass through, and so do control characters such as
        /// Backspace; every other character is rejected. For example, '7' is kept and 'a' is
        /// discarded. With MaxLength 3, typing limits each box to three digits.
        /// </summary>
        void TxtPassword_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = (char.IsDigit(e.KeyChar)       ? false:
                        (char.IsControl(e.KeyChar)           ? false : true)); // ALLOW BACKSPACE CONTROL TO OCCUR 
        }

        void Features_Read(IEnumerable<ZentevikOwpControlFeature> features) {
            // the OWP feature itself gets no checkbox
            ZentevikOwpControlFeature owpFeature = features.Where(x => x.FeatureId == Owp.FeatureId)
                .LastOrDefault();
            // LastOrDefault picks the last matching entry, so if the OWP id appears more than
            // once, only that last entry is removed and any others keep their place in the list.
            if (owpFeature != null) _features.Remove(owpFeature);
        }

        #endregion
    }
}
