using System;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>Base user control providing suspendable change notification and combo box helpers.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikActiLumeParentControl : UserControl
    {
        /// <summary>
        /// Protected field indicating whether raising the <see cref="ValuesChanged"/> event is suspended.
        /// </summary>
        protected bool _fireEvents;

        /// <summary>
        /// Constructs a <see cref="ZentevikActiLumeParentControl"/> control.
        /// </summary>
        public ZentevikActiLumeParentControl()
        {
            this.InitializeComponent();

            // The field is true while events are suspended, despite its name; false here means a
            // new control raises ValuesChanged at once.
            _fireEvents = (0 != 0);
        }

        /// <summary>
        /// Occurs when the values of this control change, and when the <see cref="ResumeEvents"/> method is called.
        /// </summary>
        public event EventHandler ValuesChanged;

        /// <summary>
        /// Stops the <see cref="ValuesChanged"/> event from being raised until <see cref="ResumeEvents"/> is called.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">The object has already been disposed.</exception>
        public void SuspendEvents()
        {
            this.VerifyNotDisposed();

            // Setting the flag to true suspends; no count is kept, so two suspends are undone by
            // one resume.
            _fireEvents = (2 != 0);
        }

        /// <summary>
        /// Resumes the <see cref="ValuesChanged"/> event and raises it.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">The object has already been disposed.</exception>
        /// <seealso cref="InvokeValuesChanged"/>
        public void ResumeEvents()
        {
            this.VerifyNotDisposed();

            _fireEvents = (0 != 0);

            // Resuming always raises one ValuesChanged, so a bulk update made while suspended is
            // reported once at the end.
            this.InvokeValuesChanged();
        }

        /// <summary>
        /// Protected method to initialize a combo box on this control.
        /// </summary>
        /// <param name="comboBox">A <c>ComboBox</c> that needs to be filled with the values and names passed through <para>dataSource.</para></param>
        /// <param name="dataSource">A dictionary that contains a set of numeric values mapped to string values.</param>
        /// <exception cref="System.ArgumentNullException">The dataSource is a null reference.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The dataSource does not contain any values.</exception>
        protected void InitializeComboBox(ComboBox comboBox, System.Collections.Generic.Dictionary<int, string> dataSource)
        {
            if (dataSource == null)
            {
                throw new System.ArgumentNullException("dataSource");
            }
            if (dataSource.Count == 0)
            {
                throw new System.ArgumentOutOfRangeException("dataSource", "Parameter can not be empty");
            }

            // Copying into a list gives the combo box a fixed, indexable source whose key order is
            // the dictionary's enumeration order.
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> newDataSource = dataSource.ToList();

            comboBox.DataSource = newDataSource;
            // Member names are set after DataSource, so they bind to the key and value of each
            // pair.
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
            // Selecting index 0 is valid because an empty table was rejected above.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Called in response to get the selected value from the given combo box.
        /// </summary>
        /// <param name="comboBox">A <c>ComboBox</c> from which to fetch the selected value.</param>
        /// <returns>Integer containing the selected value.</returns>
        /// <exception cref="System.IndexOutOfRangeException">Combo box SelectedIndex is out of range.</exception>
        protected int GetComboBoxValue(ComboBox comboBox)
        {
            // SelectedIndex is -1 when nothing is selected; SelectedValue would then be null and
            // the cast to int would fail.
            if (comboBox.SelectedIndex > (-1))
            {
                // The unboxing cast relies on ValueMember being the int key set by
                // InitializeComboBox.
                return (int)comboBox.SelectedValue;
            }
            throw new System.IndexOutOfRangeException("Invalid selected index value");
        }

        /// <summary>
        /// Called in response to set the selected value from the given combo box.
        /// </summary>
        /// <param name="comboBox">A <c>ComboBox</c> for setting the selected value.</param>
        /// <param name="value">Integer containing the value to be selected.</param>
        protected void SetComboBoxValue(ComboBox comboBox, int value)
        {
            // The cast holds only when DataSource was set by InitializeComboBox; any other list
            // type makes this cast throw InvalidCastException.
            if (((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>)(comboBox.DataSource)).Any(x => x.Key == value))
            {
                comboBox.SelectedValue = value;
            }
            else
            {
                // A value not in the table falls back to the first entry's key, so the box always
                // ends on a listed item instead of showing no selection.
                comboBox.SelectedValue = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
            }
        }

        /// <summary>
        /// Called in response to ensure that the <see cref="ValuesChanged"/> event is raised from user interface elements.
        /// </summary>
        /// <remarks>This method only raises the <see cref="ValuesChanged"/> event if at least one valid handler exists and the <see cref="SuspendEvents"/> method
        /// has not been called.</remarks>
        protected void InvokeValuesChanged()
        {
            if (!_fireEvents)
            {
                // Copying the delegate first means a handler removed on another thread between the
                // null check and the call cannot cause a null invocation.
                EventHandler currentEventHandler = ValuesChanged;
                if (currentEventHandler != null)
                {
                    currentEventHandler(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Called in response to ensure the object has not been disposed.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">The object has already been disposed.</exception>
        private void VerifyNotDisposed()
        {
            if (this.IsDisposed)
            {
                throw new System.ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Called in response to dispose the control.
        /// </summary>
        /// <param name="disposing">Indication whether to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }
    }
}
