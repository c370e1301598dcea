/*
 * A user control for editing one device's addressing: a numeric address text box, a grouping
 * checkbox with group size and group address lists, and an optional personality list. Public
 * properties read and write these child controls. Each property first calls CheckDispose, and each
 * UI write is passed to Utility.Threading.ExecuteAction together with this control. User edits
 * raise DmxAddressChanged, GroupingChanged or PersonalityChanged, but only while _fireEvents is
 * true. That flag starts false, so nothing is raised until ResumeEvents is called. Each list is
 * filled by InitializeComboBox, which SetComboBoxValue relies on for its key list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Control to manage the Driver Addressing Tabcontrol Panel.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikDriverAddressingControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikDriverAddressingControl"/> class.
        /// </summary>
        public ZentevikDriverAddressingControl()
        {
            // This is set before InitializeComponent so the control starts enabled for
            // configuring; the decorator is built afterwards because it needs the text box to
            // exist.
            _configuringAllowed = true;
            InitializeComponent();
            _valueDecorator = new ZentevikStatusDecorator(tbDMXAddressValue);
        }

        /// <summary>
        /// Occurs when [DMX address changed].
        /// </summary>
        public event EventHandler<EventArgs> DmxAddressChanged;

        /// <summary>
        /// Occurs when [grouping changed].
        /// </summary>
        public event EventHandler<EventArgs> GroupingChanged;

        /// <summary>
        /// Occurs when [personality changed].
        /// </summary>
        public event EventHandler<EventArgs> PersonalityChanged;

        /// <summary>
        /// Gets or sets the DMX address.
        /// </summary>
        /// <value>The DMX address.</value>
        public int DmxAddress
        {
            get
            {
                CheckDispose();

                // int.Parse throws on text that is not a whole number. The leave and validating
                // handlers reset such text to the default value.
                return int.Parse(tbDMXAddressValue.Text);
            }
            set
            {
                var temp = value;

                CheckDispose();
                // The new value is compared with the current one, read back through the getter, so
                // an equal value leaves the text box untouched. Writing the text never raises
                // DmxAddressChanged; only leaving the box does.
                if (temp != DmxAddress)
                {
                    Utility.Threading.ExecuteAction(() =>
                    {
                        tbDMXAddressValue.Text = temp.ToString(CultureInfo.InvariantCulture);
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [grouping enabled].
        /// </summary>
        /// <value><c>true</c> if [grouping enabled]; otherwise, <c>false</c>.</value>
        public bool GroupingEnabled
        {
            get
            {
                CheckDispose();

                return chkEnabledGrouping.Checked;
            }
            set
            {
                var temp = value;

                CheckDispose();
                // The checkbox and the enabled state of the two combo boxes go through
                // ExecuteAction.
                Utility.Threading.ExecuteAction(() => chkEnabledGrouping.Checked = temp, this);

                // Both group lists follow the checkbox, so turning grouping off also locks group
                // size and group address.
                Utility.Threading.ExecuteAction(() => cbGroupSize.Enabled = temp, this);
                Utility.Threading.ExecuteAction(() => cbGroupAddress.Enabled = temp, this);
            }
        }

        /// <summary>
        /// Gets or sets the size of the group.
        /// </summary>
        /// <value>The size of the group.</value>
        public int GroupSize
        {
            get
            {
                CheckDispose();

                return (int)cbGroupSize.SelectedValue;
            }
            set
            {
                var temp = value;

                CheckDispose();
                // With grouping on, the group address list is rebuilt with keys 1 to the size. For
                // example, a size of 4 gives keys 1, 2, 3 and 4. Selecting key 0 in that list then
                // falls back to key 1. A size of 0 or less gives an empty dictionary, which
                // InitializeComboBox rejects.
                if (GroupingEnabled)
                {
                    var addresses = new Dictionary<int, string>();
                    for (var address = 1; address < temp + 1; address++)
                    {
                        addresses.Add(address, address.ToString(CultureInfo.InvariantCulture));
                    }
                    InitializeGroupAddress(addresses);

                    Utility.Threading.ExecuteAction(() => SetComboBoxValue(cbGroupSize, temp), this);
                    Utility.Threading.ExecuteAction(() => SetComboBoxValue(cbGroupAddress, 0), this);
                    return;
                }

                // With grouping off, the address list holds only key 0 shown as "-". The size list
                // is asked for key 0 and falls back to its first key if it has none.
                var noGroupAddress = new Dictionary<int, string>();
                noGroupAddress.Add(0, "-");
                InitializeGroupAddress(noGroupAddress);

                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cbGroupSize, 0), this);
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cbGroupAddress, 0), this);
            }
        }

        /// <summary>
        /// Gets or sets the group address.
        /// </summary>
        /// <value>The group address.</value>
        public int GroupAddress
        {
            get
            {
                CheckDispose();

                return (int)cbGroupAddress.SelectedValue;
            }
            set
            {
                var temp = value;

                CheckDispose();
                // While grouping is off the value is ignored, so the address list keeps its single
                // "-" entry.
                if (GroupingEnabled)
                {
                    Utility.Threading.ExecuteAction(() => SetComboBoxValue(cbGroupAddress, temp), this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the personality.
        /// </summary>
        /// <value>The personality.</value>
        public byte Personality
        {
            get
            {
                CheckDispose();

                // Keys come from an int dictionary, so a key outside 0 to 255 makes byte.Parse
                // throw OverflowException.
                return byte.Parse(cboPersonality.SelectedValue.ToString());
            }

            set
            {
                var temp = value;

                CheckDispose();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboPersonality, temp), this);
            }
        }

        public bool HasPersonality
        {
            get
            {
                CheckDispose();
                // Only the list's visibility is read, though the setter changes both the list and
                // its label.
                return cboPersonality.Visible;
            }

            set
            {
                var temp = value;

                CheckDispose();
                Utility.Threading.ExecuteAction(() => cboPersonality.Visible = temp, this);
                Utility.Threading.ExecuteAction(() => lbPersonality.Visible = temp, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckDispose();
                return _configuringAllowed;
            }

            set
            {
                CheckDispose();
                // The panel is updated only on a real change. Disabling tableLayoutPanel1 disables
                // every input, because all of them sit inside it.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(ConfiguresAllowedUpdate, this);
                }
            }
        }

        /// <summary>
        /// Replaces the group size choices; each dictionary key becomes an item value and each
        /// string its displayed text.
        /// </summary>
        public void InitializeGroupSize(Dictionary<int, string> configurations)
        {
            CheckDispose();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cbGroupSize, configurations), this);
        }

        public void InitializePersonality(Dictionary<int, string> configurations)
        {
            CheckDispose();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cboPersonality, configurations), this);
        }

        public void InitializeGroupAddress(Dictionary<int, string> configurations)
        {
            CheckDispose();
            Utility.Threading.ExecuteAction(() => InitializeComboBox(cbGroupAddress, configurations), this);
        }

        /// <summary>
        /// Method to suspend all events fromthe control
        /// </summary>
        public void SuspendEvents()
        {
            CheckDispose();
            // This is a plain flag, not a counter, so a single ResumeEvents undoes any number of
            // SuspendEvents calls.
            _fireEvents = false;
        }

        /// <summary>
        /// Method to resume all events from the control
        /// </summary>
        public void ResumeEvents()
        {
            CheckDispose();
            _fireEvents = true;
        }

        /// <summary>
        /// Sets the combo box value.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="value">The value.</param>
        protected void SetComboBoxValue(ComboBox comboBox, int value)
        {
            // The data source must be the list set by InitializeComboBox. A value missing from its
            // keys is swapped for the first key, which is always present, so the loop runs at most
            // once. For example, asking for 7 in a 1 to 4 list selects 1.
            while (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(x => x.Key == value) == false)
            {
                value = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
            }

            // Changing the selection raises the list's SelectedValueChanged handler, which raises
            // the matching public event while _fireEvents is true.
            comboBox.SelectedValue = value;
        }

        /// <summary>
        /// Initializes the combo box.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="dataSource">The data source.</param>
        /// <exception cref="System.ArgumentNullException">configurations</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">configurations</exception>
        protected void InitializeComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("configurations");
            }
            if (dataSource.Count == 0)
            {
                throw new ArgumentOutOfRangeException("configurations", "Argument value can not be empty");
            }
            // The data source is cleared before the new list is bound, so the previous binding and
            // selection are dropped.
            comboBox.DataSource = null;

            // ToList copies the pairs in the dictionary's enumeration order. That order becomes
            // the item order, and its first pair is the fallback in SetComboBoxValue.
            var values = dataSource.ToList();
            comboBox.DataSource = values;
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
        }

        protected override void Dispose(bool disposing)
        {
            // The decorator is disposed for both values of disposing, before the base control
            // releases its children.
            _valueDecorator.Dispose();

            base.Dispose(disposing);
        }

        #region Private & Protected Methods

        private void CheckDispose()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
        private void ConfiguresAllowedUpdate()
        {
            tableLayoutPanel1.Enabled = _configuringAllowed;
        }

        #region Events DmxChanged

        private void TbDMXAddressValue_Validating(object sender, CancelEventArgs e)
        {
            // Only parseability is checked. Any int, including negative or large values, clears
            // the status message, and e.Cancel is never set, so focus is never held.
            CheckDmxAddressValue();
        }

        private void TbDMXAddressValue_Leave(object sender, EventArgs e)
        {
            CheckDmxAddressValue();
            // DmxAddressChanged is raised on every leave, even if the text did not change. It runs
            // after the check, so listeners see either a parseable value or the default.
            FireDMXChangedEvent();
        }

        private void CheckDmxAddressValue()
        {
            int value;
            bool isNumeric = int.TryParse(tbDMXAddressValue.Text, out value);

            if (!isNumeric)
            {
                tbDMXAddressValue.Text = General.DmxDefaultValue;
                _valueDecorator.StatusMessage = General.DmxNotValid;
                return;
            }
            _valueDecorator.StatusMessage = string.Empty;
        }

        private void ChkEnabledGrouping_CheckedChanged(object sender, EventArgs e)
        {
            // All three grouping inputs raise the same event with empty arguments, so listeners
            // must read GroupingEnabled, GroupSize and GroupAddress to learn what changed.
            FireGroupingChangedEvent();
        }

        private void CbGroupSize_SelectedValueChanged(object sender, EventArgs e)
        {
            FireGroupingChangedEvent();
        }

        private void CbGroupAddress_SelectedValueChanged(object sender, EventArgs e)
        {
            FireGroupingChangedEvent();
        }

        private void CboPersonality_SelectedValueChanged(object sender, EventArgs e)
        {
            FirePersonalityChangedEvent();
        }

        private void FireDMXChangedEvent()
        {
            // While events are suspended, the change is dropped rather than queued, so nothing is
            // raised later on ResumeEvents.
            if (!_fireEvents) return;

            if (DmxAddressChanged != null)
            {
                DmxAddressChanged(this, new EventArgs());
            }
        }

        private void FireGroupingChangedEvent()
        {
            if (!_fireEvents) return;

            if (GroupingChanged != null)
            {
                GroupingChanged(this, new EventArgs());
            }
        }

        private void FirePersonalityChangedEvent()
        {
            if (!_fireEvents) return;

            if (PersonalityChanged != null)
            {
                PersonalityChanged(this, new EventArgs());
            }
        }
        #endregion

        #endregion
    }
}
