/*
 * Exposes status-message properties, fills the fade-time and dimming-curve combo boxes with
 * options, and raises this control's change events. Each property setter caches the new text in a
 * field and passes it to a decorator through Utility.Threading.ExecuteAction. Each configuration
 * method binds one dictionary to four combo boxes and selects the first key in each. Each
 * selection-changed handler calls a raise method. A raise method does nothing after SuspentEvents
 * is called and until ResumeEvents is called, so callers can update the boxes without notifying
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali207MC4CControl : UserControl
    {
        #region Public Properties

        public string DimmingCurveStatusMessageMC2
        {
            get
            {
                ThrowIfDisposed(); return this._decoratorDimCurve3.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                // Returns early when the text equals the cached field, so writing the same string
                // again does not post another update. The getter reads the decorator, not this
                // field.
                if (_dimmingCurveStatusMessageMC3 == value) return;
                _dimmingCurveStatusMessageMC3 = value;
                // The assignment runs through Utility.Threading.ExecuteAction with this control
                // passed in. The lambda captures value rather than reading the field again.
                Utility.Threading.ExecuteAction(new Action(() =>
                {
                    _decoratorDimCurve3.StatusMessage = value;
                }), this);
            }
        }

        public string DimmingCurveStatusMessageMC4
        {
            get
            {
                ThrowIfDisposed(); return this._decoratorDimCurve4.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                // Same early return as the property above. It compares against this property's own
                // cached field.
                if (_dimmingCurveStatusMessageMC4 == value) return;
                _dimmingCurveStatusMessageMC4 = value;
                Utility.Threading.ExecuteAction(new Action(() =>
                {
                    _decoratorDimCurve4.StatusMessage = value;
                }), this);
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Binds the same dictionary to all four boxes. A null or empty dictionary throws from the
        /// first BindDataSource call, and the remaining boxes are left unbound.
        /// </summary>
        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            BindDataSource(cboFastFadeTime, configurations);
            BindDataSource(cboFastFadeTime2, configurations);
            BindDataSource(cboFastFadeTimeMC2, configurations);
            BindDataSource(cboFastFadeTimeMC4, configurations);
        }

        public void DimmingCurveConfigurations(Dictionary<int, string> configurations)
        {
            BindDataSource(cboDimmingCurve, configurations);
            BindDataSource(cboDimmingCurve2, configurations);
            BindDataSource(cboDimmingCurveMC2, configurations);
            BindDataSource(cboDimmingCurveMC4, configurations);
        }

        /// <summary>
        /// Sets the flag that every raise method checks. It is a plain bool, not a counter, so one
        /// ResumeEvents undoes any number of suspend calls.
        /// </summary>
        public void SuspentEvents()
        {
            ThrowIfDisposed();
            _holdEvents = true;
        }

        public void ResumeEvents()
        {
            ThrowIfDisposed();
            _holdEvents = false;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Disposes the two decorators before the base control, whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _decoratorFadeTime.Dispose();
            _decoratorDimCurve.Dispose();
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        /// <summary>
        /// Visits every descendant depth-first. The action runs on a child before the code recurses
        /// into that child's Controls, so a parent is always handled before its children. The root
        /// passed in is not visited.
        /// </summary>
        private static void ForEachControl(Control parent,
Action<Control> action)
        {
            foreach (Control control in parent.Controls)
            {
                action(control);
                ForEachControl(control, action);
            }
        }

        /// <summary>
        /// Once IsDisposed is true, the members that call this throw ObjectDisposedException with
        /// the runtime type's name.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void BindDataSource(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException(nameof(dataSource));

            // An empty dictionary is rejected because the first entry's key is selected right
            // after binding.
            if (dataSource.Count == 0)
                throw new ArgumentOutOfRangeException(nameof(dataSource), nameof(dataSource));

            // Copies the dictionary into a List. SelectValue casts DataSource back to
            // List<KeyValuePair<int, string>>, so the two types must stay in step.
            var source = dataSource.ToList();
            // Each item shows its Value and yields its Key as SelectedValue. For example, an entry
            // with key 3 shows its text and gives SelectedValue 3.
            comboBox.ValueMember = nameof(KeyValuePair<int, string>.Key);
            comboBox.DisplayMember = "Value";
            comboBox.DataSource = source;
            SelectValue(comboBox, source[0].Key);
        }

        private void SelectValue(ComboBox comboBox, int value)
        {
            // Selects value when some entry has that key, and otherwise falls back to the first
            // entry's key. With keys {0, 5, 10}, value 5 selects 5 and value 7 selects 0. The cast
            // throws if DataSource is a different type.
            if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(e => e.Key == value))
                comboBox.SelectedValue = value;
            else
                comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
        }

        private void SelectValue(ComboBox comboBox, string value)
        {
            // Matches the requested text against each entry's Value. On a match that text is
            // assigned to SelectedValue; otherwise the first entry's Key is.
            if (((List<KeyValuePair<string, string>>)comboBox.DataSource).Any(e => e.Value == value))
                comboBox.SelectedValue = value;
            else
                comboBox.SelectedValue = ((List<KeyValuePair<string, string>>)comboBox.DataSource).First().Key;
        }

        private void RaiseFadeTimeChanged()
        {
            // Returns before reading the event while events are held. A held change is dropped,
            // not queued, and ResumeEvents does not replay it.
            if (_holdEvents) return;

            // Copies the delegate to a local so that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = ChangedFastFadeTimeMC3;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void OnFadeTimeSelectionChanged(object sender, EventArgs e)
        {
            // Subscribers receive EventArgs.Empty and must read the selected value from the box
            // themselves.
            RaiseFadeTimeChanged();
        }

        private void RaiseDimmingCurveChanged()
        {
            if (_holdEvents) return;

            var handler = ChangedDimmingCurve;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void RaiseDimmingCurveMC3Changed()
        {
            if (_holdEvents) return;

            var handler = ChangedDimmingCurveMC3;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void RaiseDimmingCurveMC4Changed()
        {
            if (_holdEvents) return;

            var handler = ChangedDimmingCurveMC4;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void OnDimmingCurveSelectionChanged(object sender, EventArgs e)
        {
            RaiseDimmingCurveChanged();
        }

        private void OnDimmingCurveMC3SelectionChanged(object sender, EventArgs e)
        {
            RaiseDimmingCurveMC3Changed();
        }

        private void RaiseFastFadeTimeChanged()
        {
            if (_holdEvents) return;

            var handler = ChangedFastFadeTime;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void OnFastFadeTimeSelectionChanged(object sender, EventArgs e)
        {
            RaiseFastFadeTimeChanged();
        }

        private void RaiseFastFadeTime2Changed()
        {
            if (_holdEvents) return;

            var handler = ChangedFastFadeTime2;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void RaiseFastFadeTimeMC4Changed()
        {
            if (_holdEvents) return;

            var handler = ChangedFastFadeTimeMC4;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void RaiseDimmingCurveMC2Changed()
        {
            if (_holdEvents) return;

            var handler = ChangedDimmingCurve2;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void OnFastFadeTime2SelectionChanged(object sender, EventArgs e)
        {
            RaiseFastFadeTime2Changed();
        }

        private void OnFastFadeTimeMC4SelectionChanged(object sender, EventArgs e)
        {
            RaiseFastFadeTimeMC4Changed();
        }

        private void OnDimmingCurveMC4SelectionChanged(object sender, EventArgs e)
        {
            RaiseDimmingCurveMC4Changed();
        }

        /// <summary>
        /// Forwards without checking sender, so every control wired to this handler raises the same
        /// event.
        /// </summary>
        private void OnDimmingCurveMC2SelectionChanged(object sender, EventArgs e)
        {
            RaiseDimmingCurveMC2Changed();
        }
    }
}
