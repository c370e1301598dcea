/*
 * Shows three groups, each holding a fast fade time and a dimming curve drop-down list, and
 * exposes each selection as an int property alongside a border status and a status message.
 * Callers first load the choices with FadeTimeConfigurations and DimmingCurveConfigurations, which
 * bind one key/label dictionary to all three boxes of a kind and select its first key; only after
 * that can values be read or set. Value setters keep a cached copy of the last value written and
 * push the selection into the combo box through Utility.Threading.ExecuteAction. Status setters do
 * the same for a box's WidgetStatus or a decorator's StatusMessage. A selection change reaches a
 * box's SelectedIndexChanged handler, which raises the matching Changed event with empty arguments
 * unless SuspentEvents has set the hold flag, so subscribers read the property for the new value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDali207MCControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Each StatusMessage property reads and writes one of these decorators; the "3" pair
        /// serves the group whose combo boxes carry the MC2 suffix.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFadeTime2;
        private readonly ZentevikStatusDecorator _decoratorDimCurve;
        private readonly ZentevikStatusDecorator _decoratorDimCurve2;

        private readonly ZentevikStatusDecorator _decoratorFadeTime3;
        private readonly ZentevikStatusDecorator _decoratorDimCurve3;

        /// <summary>
        /// While true, every OnChanged method returns without raising its event. It is a plain
        /// flag, not a counter, so one ResumeEvents ends any number of SuspentEvents calls, and
        /// changes made while it is set are never raised afterwards.
        /// </summary>
        private bool _holdEvents;

        /// <summary>
        /// Each value field caches the last value passed to its property setter, not the box's
        /// current selection. It can differ from the box when the value was missing from the list
        /// or when the list was reloaded.
        /// </summary>
        private int _dimmingCurve;
        /// <summary>
        /// Status and message fields likewise cache only what their setters last wrote; the getters
        /// ignore them and read the widget or decorator instead.
        /// </summary>
        private BorderStatus _dimmingCurveStatus;
        private string _dimmingCurveStatusMessage;

        private int _dimmingCurve2;
        private BorderStatus _dimmingCurveStatus2;
        private string _dimmingCurveStatusMessage2;

        private int _fastfadeTime;
        private BorderStatus _fastfadeTimeStatus;
        private string _fastfadeTimeStatusMessage;

        private int _fastfadeTime2;
        private BorderStatus _fastfadeTimeStatus2;
        private string _fastfadeTimeStatusMessage2;

        /// <summary>
        /// These MC3 fields back FastFadeTime3, DimmingCurve3 and their status members, which act
        /// on the combo boxes named with MC2.
        /// </summary>
        private int _dimmingCurveMC3;
        private BorderStatus _dimmingCurveStatusMC3;
        private string _dimmingCurveStatusMessageMC3;

        private int _fastfadeTimeMC3;
        private BorderStatus _fastfadeTimeStatusMC3;
        private string _fastfadeTimeStatusMessageMC3;

        /// <summary>
        /// Starts false, so a first assignment of false is skipped and the panel keeps the Enabled
        /// state the designer gave it.
        /// </summary>
        private bool _configuringAllowed;

        #endregion

        /// <summary>
        /// Each event fires when its box's selection changes, whether through the user, a value
        /// setter or a list load, and carries EventArgs.Empty.
        /// </summary>
        public event EventHandler ChangedFastFadeTime;
        public event EventHandler ChangedDimmingCurve;

        public event EventHandler ChangedFastFadeTime2;
        public event EventHandler ChangedDimmingCurve2;

        public event EventHandler ChangedFastFadeTimeMC3;
        public event EventHandler ChangedDimmingCurveMC3;

        #region Properties

        public int FastFadeTime
        {
            get
            {
                ThrowIfObjectDisposed();
                // The cast needs a selected item, so read this only after FadeTimeConfigurations
                // has bound the list.
                return (int)cboFastFadeTime.SelectedValue;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                // The check compares against the value last written through this setter and
                // against the combo box's current selection. Only the cached field is updated
                // here. The combo box itself is changed inside the ExecuteAction call.
                if (_fastfadeTime == tempValue && ShowsValue(cboFastFadeTime, tempValue)) return;
                // Example: keys 5 and 10 are loaded and 10 was set last; reloading the list
                // selects 5 while the cache still holds 10, so setting 10 again passes the check
                // because the box shows 5, and the selection is restored.
                _fastfadeTime = tempValue;
                // If the value is not among the keys, SetComboBoxValue selects the first key,
                // leaving the cache holding a value the box does not show.
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboFastFadeTime, tempValue), this);
            }
        }

        /// <summary>
        /// Same pattern as FastFadeTime, applied to cboDimmingCurve and its own cache.
        /// </summary>
        public int DimmingCurve
        {
            get
            {
                ThrowIfObjectDisposed();
                return (int)cboDimmingCurve.SelectedValue;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurve == tempValue && ShowsValue(cboDimmingCurve, tempValue)) return;
                _dimmingCurve = tempValue;
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboDimmingCurve, tempValue), this);
            }
        }

        /// <summary>
        /// Same pattern, applied to the second group's fast fade time box.
        /// </summary>
        public int FastFadeTime2
        {
            get
            {
                ThrowIfObjectDisposed();
                return (int)cboFastFadeTime2.SelectedValue;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_fastfadeTime2 == tempValue && ShowsValue(cboFastFadeTime2, tempValue)) return;
                _fastfadeTime2 = tempValue;
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboFastFadeTime2, tempValue), this);
            }
        }

        public int DimmingCurve2
        {
            get
            {
                ThrowIfObjectDisposed();
                return (int)cboDimmingCurve2.SelectedValue;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurve2 == tempValue && ShowsValue(cboDimmingCurve2, tempValue)) return;
                _dimmingCurve2 = tempValue;
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboDimmingCurve2, tempValue), this);
            }
        }

        /// <summary>
        /// Reads and writes cboFastFadeTimeMC2, caching in _fastfadeTimeMC3; selection changes are
        /// reported through ChangedFastFadeTimeMC3.
        /// </summary>
        public int FastFadeTime3
        {
            get
            {
                ThrowIfObjectDisposed();
                return (int)cboFastFadeTimeMC2.SelectedValue;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_fastfadeTimeMC3 == tempValue && ShowsValue(cboFastFadeTimeMC2, tempValue)) return;
                _fastfadeTimeMC3 = tempValue;
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboFastFadeTimeMC2, tempValue), this);
            }
        }

        /// <summary>
        /// Reads and writes cboDimmingCurveMC2, caching in _dimmingCurveMC3; changes are reported
        /// through ChangedDimmingCurveMC3.
        /// </summary>
        public int DimmingCurve3
        {
            get
            {
                ThrowIfObjectDisposed();
                return (int)cboDimmingCurveMC2.SelectedValue;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveMC3 == tempValue && ShowsValue(cboDimmingCurveMC2, tempValue)) return;
                _dimmingCurveMC3 = tempValue;
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboDimmingCurveMC2, tempValue), this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfObjectDisposed();
                return _configuringAllowed;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_configuringAllowed == tempValue) return;
                _configuringAllowed = tempValue;
                // Only tableLayoutPanel1, the first group's panel, is enabled or disabled; the
                // boxes of the other two groups are left as they are.
                Utility.Threading.ExecuteAction(() => tableLayoutPanel1.Enabled = tempValue, this);
            }
        }

        public BorderStatus FastFadeTimeStatus
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboFastFadeTime.WidgetStatus;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                // A status repeat is judged by the cached field alone, so if WidgetStatus was
                // changed some other way, writing the same status again does not reapply it.
                if (_fastfadeTimeStatus == tempValue) return;
                _fastfadeTimeStatus = tempValue;
                Utility.Threading.ExecuteAction(() => cboFastFadeTime.WidgetStatus = tempValue, this);
            }
        }

        public BorderStatus FastFadeTimeStatus2
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboFastFadeTime2.WidgetStatus;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_fastfadeTimeStatus2 == tempValue) return;
                _fastfadeTimeStatus2 = tempValue;
                Utility.Threading.ExecuteAction(() => cboFastFadeTime2.WidgetStatus = tempValue, this);
            }
        }

        public BorderStatus FastFadeTimeStatus3
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboFastFadeTimeMC2.WidgetStatus;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_fastfadeTimeStatusMC3 == tempValue) return;
                _fastfadeTimeStatusMC3 = tempValue;
                Utility.Threading.ExecuteAction(() => cboFastFadeTimeMC2.WidgetStatus = tempValue, this);
            }
        }

        public string FadeTimeStatusMessage
        {
            get
            {
                ThrowIfObjectDisposed();
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                // The field starts as null, so a first write of null is skipped and the decorator
                // keeps its own message.
                if (_fastfadeTimeStatusMessage == tempValue) return;
                _fastfadeTimeStatusMessage = tempValue;
                Utility.Threading.ExecuteAction(() => _decoratorFadeTime.StatusMessage = tempValue, this);
            }
        }

        public string FadeTimeStatusMessage2
        {
            get
            {
                ThrowIfObjectDisposed();
                return _decoratorFadeTime2.StatusMessage;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_fastfadeTimeStatusMessage2 == tempValue) return;
                _fastfadeTimeStatusMessage2 = tempValue;
                Utility.Threading.ExecuteAction(() => _decoratorFadeTime2.StatusMessage = tempValue, this);
            }
        }

        public string FadeTimeStatusMessageMC2
        {
            get
            {
                ThrowIfObjectDisposed();
                return _decoratorFadeTime3.StatusMessage;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_fastfadeTimeStatusMessageMC3 == tempValue) return;
                _fastfadeTimeStatusMessageMC3 = tempValue;
                Utility.Threading.ExecuteAction(() => _decoratorFadeTime3.StatusMessage = tempValue, this);
            }
        }

        public BorderStatus DimmingCurveStatus
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboDimmingCurve.WidgetStatus;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveStatus == tempValue) return;
                _dimmingCurveStatus = tempValue;
                Utility.Threading.ExecuteAction(() => cboDimmingCurve.WidgetStatus = tempValue, this);
            }
        }

        public BorderStatus DimmingCurveStatus2
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboDimmingCurve2.WidgetStatus;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveStatus2 == tempValue) return;
                _dimmingCurveStatus2 = tempValue;
                Utility.Threading.ExecuteAction(() => cboDimmingCurve2.WidgetStatus = tempValue, this);
            }
        }

        public BorderStatus DimmingCurveStatus3
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboDimmingCurveMC2.WidgetStatus;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveStatusMC3 == tempValue) return;
                _dimmingCurveStatusMC3 = tempValue;
                Utility.Threading.ExecuteAction(() => cboDimmingCurveMC2.WidgetStatus = tempValue, this);
            }
        }

        public string DimmingCurveStatusMessage
        {
            get
            {
                ThrowIfObjectDisposed();
                return _decoratorDimCurve.StatusMessage;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveStatusMessage == tempValue) return;
                _dimmingCurveStatusMessage = tempValue;
                Utility.Threading.ExecuteAction(() => _decoratorDimCurve.StatusMessage = tempValue, this);
            }
        }

        public string DimmingCurveStatusMessage2
        {
            get
            {
                ThrowIfObjectDisposed();
                return _decoratorDimCurve2.StatusMessage;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveStatusMessage2 == tempValue) return;
                _dimmingCurveStatusMessage2 = tempValue;
                Utility.Threading.ExecuteAction(() => _decoratorDimCurve2.StatusMessage = tempValue, this);
            }
        }

        public string DimmingCurveStatusMessageMC2
        {
            get
            {
                ThrowIfObjectDisposed();
                return _decoratorDimCurve3.StatusMessage;
            }
            set
            {
                var tempValue = value;
                ThrowIfObjectDisposed();
                if (_dimmingCurveStatusMessageMC3 == tempValue) return;
                _dimmingCurveStatusMessageMC3 = tempValue;
                Utility.Threading.ExecuteAction(() => _decoratorDimCurve3.StatusMessage = tempValue, this);
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Each box gets its own list copy and selects the dictionary's first key. A null or empty
        /// dictionary throws on the first box, before any box changes. Selecting raises
        /// SelectedIndexChanged, so callers can wrap this in SuspentEvents and ResumeEvents to keep
        /// the Changed events quiet.
        /// </summary>
        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            SetComboBox(cboFastFadeTime, configurations);
            SetComboBox(cboFastFadeTimeMC2, configurations);
            SetComboBox(cboFastFadeTime2, configurations);
        }

        /// <summary>
        /// Loads cboDimmingCurve, then cboDimmingCurveMC2, then cboDimmingCurve2, under the same
        /// rules as the fade time lists.
        /// </summary>
        public void DimmingCurveConfigurations(Dictionary<int, string> configurations)
        {
            SetComboBox(cboDimmingCurve, configurations);
            SetComboBox(cboDimmingCurveMC2, configurations);
            SetComboBox(cboDimmingCurve2, configurations);
        }

        /// <summary>
        /// Holds only this control's Changed events; the boxes still change and their
        /// SelectedIndexChanged handlers still run.
        /// </summary>
        public void SuspentEvents() { ThrowIfObjectDisposed(); _holdEvents = true; }
        public void ResumeEvents() { ThrowIfObjectDisposed(); _holdEvents = false; }

        #endregion

        #region Helpers

        /// <summary>
        /// All property accessors and both suspend and resume methods call this first, so using the
        /// control after disposal throws with the concrete type's name.
        /// </summary>
        private void ThrowIfObjectDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void SetComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException(nameof(dataSource));
            if (dataSource.Count == 0)
                throw new ArgumentOutOfRangeException(nameof(dataSource), "The data source is empty.");

            // ToList yields a List<KeyValuePair<int, string>>, the exact type SetComboBoxValue
            // casts DataSource back to, so lists must be bound only through this method. The
            // dictionary's enumeration order sets both the display order and which key comes
            // first.
            var items = dataSource.ToList();
            // The members are set before DataSource, so the binding exposes each pair's Key as
            // SelectedValue and its Value as text from the start.
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
            comboBox.DataSource = items;
            // Example: for {5: "a", 10: "b"} the box shows "a" and SelectedValue is 5. The cached
            // value fields are not touched here.
            SetComboBoxValue(comboBox, items[0].Key);
        }

        /// <summary>
        /// A setter skips a value it set before only while the combo box still shows it, or has no
        /// list yet.
        /// </summary>
        private static bool ShowsValue(ComboBox comboBox, int value)
        {
            // With no list bound this returns true, so a repeat of the cached value does nothing.
            // Equals boxes the int and compares it with the boxed Key in SelectedValue; a null
            // selection gives false.
            return comboBox.DataSource == null || Equals(comboBox.SelectedValue, value);
        }

        private void SetComboBoxValue(ComboBox comboBox, int value)
        {
            // Requires a list bound by SetComboBox, because the cast and the Any call both work on
            // it.
            var items = (List<KeyValuePair<int, string>>)comboBox.DataSource;
            // Example: with keys 5 and 10, a value of 10 selects 10, while a value of 7 selects 5,
            // the first key.
            if (items.Any(x => x.Key == value))
            {
                comboBox.SelectedValue = value;
                return;
            }
            comboBox.SelectedValue = items.First().Key;
        }

        #endregion

        #region Callers

        private void OnChangedFastFadeTime()
        {
            // The flag is checked when the change happens, so a change made while held is dropped,
            // not queued.
            if (_holdEvents) return;
            // Copying the delegate to a local before the null check keeps a handler removed in
            // between from leaving a null to invoke.
            var p = ChangedFastFadeTime;
            p?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangedDimmingCurve()
        {
            if (_holdEvents) return;
            var p = ChangedDimmingCurve;
            p?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangedFastFadeTime2()
        {
            if (_holdEvents) return;
            var p = ChangedFastFadeTime2;
            p?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangedDimmingCurve2()
        {
            if (_holdEvents) return;
            var p = ChangedDimmingCurve2;
            p?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangedFastFadeTimeMC3()
        {
            if (_holdEvents) return;
            var p = ChangedFastFadeTimeMC3;
            p?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangedDimmingCurveMC3()
        {
            if (_holdEvents) return;
            var p = ChangedDimmingCurveMC3;
            p?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        /// <summary>
        /// The designer wires each box's SelectedIndexChanged to one of these handlers. Each only
        /// forwards to its OnChanged method, and the MC2 boxes map to the MC3 events.
        /// </summary>
        private void cboFastFadeTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangedFastFadeTime();
        }

        private void CboDimmingCurve_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangedDimmingCurve();
        }

        private void CboFastFadeTime2_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangedFastFadeTime2();
        }

        private void CboDimmingCurve2_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangedDimmingCurve2();
        }

        private void CboFastFadeTimeMC2_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangedFastFadeTimeMC3();
        }

        private void CboDimmingCurveMC2_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangedDimmingCurveMC3();
        }

        #endregion
    }
}
