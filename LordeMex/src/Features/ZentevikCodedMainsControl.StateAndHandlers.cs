/*
 * Holds the state and event plumbing of a user control that edits a scene number, a feature
 * enabled flag and two fade time choices. Public properties first check that the control is not
 * disposed, update cached fields, and hand changes to child controls and to UpdateControlStates
 * through Threading.ExecuteAction, with this control as parent. Fade time combo boxes are bound
 * from integer-keyed dictionaries and start on the first entry. Child control handlers funnel into
 * private Raise methods, and each of those drops its notification while SuspendEvents is in effect
 * and otherwise fires one event.
 */
using System;

namespace LordeMex.Features {
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Utility;

    public partial class ZentevikCodedMainsControl : UserControl {

        /// <summary>
        /// The getter reads the spinner directly, while the setter compares against the cached
        /// _scene12. So if _scene12 is 5 and the user turns the spinner to 7, setting Scene12 to 5
        /// changes nothing and the spinner stays at 7.
        /// </summary>
        public byte Scene12 {
            get {
                this.EnsureNotDisposed();
                return (Byte)this.nudScene12.Value;
            }
            set {
                this.EnsureNotDisposed();

                if (this._scene12 != value) {

                    this._scene12 = value;

                    Control parent = this;
                    // The action checks disposal again, so the control is also verified at the
                    // point the spinner is written.
                    Threading.ExecuteAction(() => {
                        this.EnsureNotDisposed();

                        this.nudScene12.Value = value;
                    }, parent);
                }
            }
        }

        /// <summary>
        /// There is no equality check here, so every set writes the check box and requests
        /// UpdateControlStates, even when the value is unchanged.
        /// </summary>
        public bool FeatureEnabled {

            get {
                this.EnsureNotDisposed();
                return this.enabledCheckBox.Checked;
            }
            set {
                this.EnsureNotDisposed();

                Control parent = this;
                Threading.ExecuteAction(() => {
                    this.EnsureNotDisposed();
                    this.enabledCheckBox.Checked = value;
                }, parent);
                Threading.ExecuteAction(new Action(this.UpdateControlStates), parent);
            }
        }

        public bool ShowEnabled {
            get {
                this.EnsureNotDisposed();
                return this._showEnabled;
            }
            set {
                this.EnsureNotDisposed();

                if (value != this._showEnabled) {
                    this._showEnabled = value;

                    Control parent = this;
                    Threading.ExecuteAction(new Action(this.UpdateControlStates), parent);
                }
            }
        }

        public bool EnablingAllowed {
            get {
                this.EnsureNotDisposed();
                return this._enablingAllowed;
            }
            set {
                this.EnsureNotDisposed();

                if (this._enablingAllowed != value) {
                    this._enablingAllowed = value;

                    Control parent = this;
                    Threading.ExecuteAction(new Action(this.UpdateControlStates), parent);
                }
            }
        }

        /// <summary>
        /// When the value changes, the spinner and both fade time combo boxes take the new enabled
        /// state. UpdateControlStates is requested only after that.
        /// </summary>
        public bool ConfiguringAllowed {

            get {
                this.EnsureNotDisposed();
                return this._configuringAllowed;
            }

            set {
                this.EnsureNotDisposed();

                if (this._configuringAllowed != value) {
                    this._configuringAllowed = value;

                    Control parent = this;
                    Threading.ExecuteAction(() => {
                        this.EnsureNotDisposed();

                        this.nudScene12.Enabled = value;
                        this.cboFadeTime.Enabled = value;
                        this.cboFastFadeTime.Enabled = value;
                    }, parent);
                    Threading.ExecuteAction(new Action(this.UpdateControlStates), parent);
                }
            }
        }

        /// <summary>
        /// ForEachControl visits every descendant, but the action inspects only the children of
        /// each visited control. Controls placed directly on this control are therefore never
        /// type-checked themselves. Spinners get min as both their minimum and their value. For
        /// example, InitializeSceneDefaults(100, 0) passes (0, 100, 0).
        /// </summary>
        public void InitializeSceneDefaults(Int32 max, Int32 min) {
            ZentevikCodedMainsControl.ForEachControl(this,
                (parent => {

                    Control control1 = parent;

                    Threading.ExecuteAction(() => {

                        foreach (Control e in control1.Controls) {

                            // Check boxes get the fixed pair 1 and 0, independent of the max and
                            // min arguments.
                            if (e is ZentevikPrimaryCheckBox) {
                                ((ZentevikPrimaryCheckBox)e).InitializeValueDefaults(1, 0);

                            } else if (e is ZentevikNumericUpDown) {
                                ((ZentevikNumericUpDown)e).InitializeValueAndRangeDefaults(min, max, min);
                            }
                        }
                    }, control1);
                })
            );
        }

        /// <summary>
        /// The seconds dictionary is only stored here. The index dictionary feeds the combo box and
        /// must be non-null and non-empty, or BindFadeTimeOptions throws.
        /// </summary>
        public void FadeTimeConfigurations(Dictionary<int, string> fadeTimeIndexes, Dictionary<int, string> fadeTimeSeconds) {
            this._fadeTimeSeconds = fadeTimeSeconds;
            this.BindFadeTimeOptions(this.cboFadeTime, fadeTimeIndexes);
        }

        /// <summary>
        /// This mirrors FadeTimeConfigurations for the fast fade combo box and has the same null
        /// and empty rules.
        /// </summary>
        public void FastFadeTimeConfigurations(Dictionary<int, string> configurations, Dictionary<int, string> fastFadeTimeSeconds) {
            this._fastFadeTimeSeconds = fastFadeTimeSeconds;
            this.BindFadeTimeOptions(this.cboFastFadeTime, configurations);
        }

        /// <summary>
        /// _holdEvents is a single flag, not a counter. Two SuspendEvents calls are undone by one
        /// ResumeEvents, and events raised while held are dropped, not queued.
        /// </summary>
        public void SuspendEvents() {
            this.EnsureNotDisposed();
            this._holdEvents = true;
        }

        public void ResumeEvents() {
            this.EnsureNotDisposed();
            this._holdEvents = false;
        }

        /// <summary>
        /// The six decorators are disposed whether or not disposing is true, and always before the
        /// base control is disposed.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            this._decoratorOverride.Dispose();
            this._decoratorFadeTime.Dispose();
            this._decoratorFastFadeTime.Dispose();
            this._decoratorFallbackDetectionTime.Dispose();
            this._decoratorPowerOnLevel.Dispose();
            this._decoratorScenes.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// This is a depth-first walk: the action runs on a child before that child's own children.
        /// The parent passed in is never given to the action.
        /// </summary>
        private static void ForEachControl(Control parent, Action<Control> action) {
            foreach (Control c in from e in parent.Controls.Cast<Control>() select e) {
                action(c);

                ZentevikCodedMainsControl.ForEachControl(c, action);
            }
        }

        private void EnsureNotDisposed() {
            if (this.IsDisposed) {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Entries are copied to a list in the dictionary's enumeration order, and that list
        /// becomes the DataSource that SelectFadeTimeValue later casts back.
        /// </summary>
        private void BindFadeTimeOptions(ComboBox comboBox, Dictionary<int, string> dataSource) {

            if (dataSource == null) {
                throw new ArgumentNullException("dataSource");
            }

            Int32 count = dataSource.Count;
            if (count == 0) {
                throw new ArgumentOutOfRangeException("dataSource", "dataSource.Count == 0");
            }

            List<KeyValuePair<Int32, String>> list = dataSource.ToList();

            // The Key becomes SelectedValue and the Value string is what the user sees.
            comboBox.ValueMember = nameof(KeyValuePair<Int32, String>.Key);
            comboBox.DisplayMember = nameof(KeyValuePair<Int32, String>.Value);
            comboBox.DataSource = list;

            // Because list[0].Key is always present, the combo box starts on the first entry in
            // enumeration order.
            this.SelectFadeTimeValue(comboBox, list[0].Key);
        }

        /// <summary>
        /// This works only after BindFadeTimeOptions has set a List of KeyValuePair as the
        /// DataSource, because otherwise the cast fails. An unknown value falls back to the first
        /// key. For example, asking for key 9 when the keys are 0, 1 and 2 selects 0.
        /// </summary>
        private void SelectFadeTimeValue(ComboBox comboBox, Int32 value) {

            Int32 comboValue = value;

            if (((List<KeyValuePair<Int32, String>>)comboBox.DataSource).Any(k => k.Key == comboValue)) {
                comboBox.SelectedValue = comboValue;
            } else {
                comboBox.SelectedValue = ((List<KeyValuePair<Int32, String>>)comboBox.DataSource).First().Key;
            }
        }

        /// <summary>
        /// This fires ChangedEnable. Reading the delegate into a local first means a handler
        /// removed after the null check cannot cause a null reference.
        /// </summary>
        private void RaiseSceneChanged() {

            if (this._holdEvents) {
                return;
            }

            EventHandler copy = this.ChangedEnable;
            if (copy == null) {
                return;
            }

            copy(this, EventArgs.Empty);
        }

        /// <summary>
        /// This follows the same hold, copy and null check steps, and fires ChangedOverride.
        /// </summary>
        private void RaiseFeatureEnabledChanged() {

            if (this._holdEvents) {
                return;
            }

            EventHandler copy = this.ChangedOverride;
            if (copy == null) {
                return;
            }

            copy(this, EventArgs.Empty);
        }

        /// <summary>
        /// This fires ChangedFadeTime, after the same hold and null checks.
        /// </summary>
        private void RaiseShowEnabledChanged() {

            if (this._holdEvents) {
                return;
            }

            EventHandler copy = this.ChangedFadeTime;
            if (copy == null) {
                return;
            }

            copy(this, EventArgs.Empty);
        }

        /// <summary>
        /// This fires ChangedFastFadeTime, after the same hold and null checks.
        /// </summary>
        private void RaiseEnablingAllowedChanged() {

            if (this._holdEvents) {
                return;
            }

            EventHandler copy = this.ChangedFastFadeTime;
            if (copy == null) {
                return;
            }

            copy(this, EventArgs.Empty);
        }

        /// <summary>
        /// This fires configuringAllowedChanged, after the same hold and null checks.
        /// </summary>
        private void RaiseConfiguringAllowedChanged() {

            if (this._holdEvents) {
                return;
            }

            EventHandler copy = this.configuringAllowedChanged;
            if (copy == null) {
                return;
            }

            copy(this, EventArgs.Empty);
        }

        /// <summary>
        /// This fires fadeTimeChanged, after the same hold and null checks.
        /// </summary>
        private void RaiseFadeTimeChanged() {

            if (this._holdEvents) {
                return;
            }

            EventHandler copy = this.fadeTimeChanged;
            if (copy == null) {
                return;
            }

            copy(this, EventArgs.Empty);
        }

        /// <summary>
        /// The only Raise method that passes caller-supplied arguments to propertyChanged instead
        /// of EventArgs.Empty.
        /// </summary>
        private void RaisePropertyChanged(PropertyEventArgs e) {

            if (this._holdEvents) {
                return;
            }

            EventHandler<PropertyEventArgs> copy = this.propertyChanged;
            if (copy == null) {
                return;
            }

            copy(this, e);
        }

        private void OnEnabledCheckChanged(object sender, EventArgs e) {
            this.RaiseSceneChanged();
        }

        private void OnOverrideCheckChanged(object sender, EventArgs e) {
            this.RaiseFeatureEnabledChanged();
        }

        /// <summary>
        /// Number formatting is updated before listeners are notified, so they see the formatting
        /// for the new selection.
        /// </summary>
        private void OnFadeTimeSelectionChanged(object sender, EventArgs e) {
            this.FadeTimeUpdateNumberFormatting();
            this.RaiseShowEnabledChanged();
        }

        /// <summary>
        /// This follows the same order as the normal fade handler: fast fade formatting is updated
        /// first, then ChangedFastFadeTime is raised.
        /// </summary>
        private void OnFastFadeTimeSelectionChanged(object sender, EventArgs e) {
            this.FastFadeTimeUpdateNumberFormatting();
            this.RaiseEnablingAllowedChanged();
        }
    }
}
