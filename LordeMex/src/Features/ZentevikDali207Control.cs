/*
 * Shows two drop-down lists, for fast fade time and dimming curve, in a two-column table, each
 * filled from an int-to-text dictionary. Callers first load the options with
 * FadeTimeConfigurations and DimmingCurveConfigurations, then set or read values through the
 * properties. Each setter caches the value in a field, skips repeats, and applies the change
 * through Utility.Threading.ExecuteAction. A selection change in either list raises
 * ChangedFastFadeTime or ChangedDimmingCurve, unless SuspentEvents has set the hold flag that
 * ResumeEvents clears. The status properties pass border status and messages to the combos and to
 * the status decorators that wrap them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikDali207Control : UserControl
    {
        #region Attributes (10) 

        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        private readonly ZentevikStatusDecorator _decoratorDimCurve;
        /// <summary>
        /// While true, both SelectedIndexChanged handlers return before raising the public events;
        /// changes made meanwhile are dropped, not queued.
        /// </summary>
        private bool _holdEvents;
        /// <summary>
        /// Holds the last requested value for the setter's repeat check, which can differ from the
        /// combo's selection after SetConfigurations falls back to the first key.
        /// </summary>
        private int _dimmingCurve;
        private BorderStatus _dimmingCurveStatus;
        private string _dimmingCurveStatusMessage;
        private int _fastfadeTime;
        private BorderStatus _fastfadeTimeStatus;
        private string _fastfadeTimeStatusMessage;
        private bool _configuringAllowed;

        #endregion Attributes 

        #region Controls (6) 

        private ZentevikLabel zentevikLabel2;
        private ZentevikComboBox cboDimmingCurve;
        private ZentevikLabel zentevikLabel1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikComboBox cboFastFadeTime;
        private ZentevikLabel lblNote;

        #endregion Controls 

        /// <summary>
        /// Written for the constructor no file holds, in the form of ZentevikDali207DCControl's:
        /// the decorators wrap the combo boxes, so they come after InitializeComponent.
        /// </summary>
        public ZentevikDali207Control()
        {
            // Set before InitializeComponent so the field agrees with the table panel, which
            // starts enabled; a later ConfiguringAllowed = true is then skipped as no change.
            _configuringAllowed = true;

            InitializeComponent();

            _decoratorDimCurve = new ZentevikStatusDecorator(cboDimmingCurve);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFastFadeTime);
        }

        #region Events (2) 

        public event EventHandler ChangedFastFadeTime;

        public event EventHandler ChangedDimmingCurve;

        #endregion Events 

        #region Properties (7) 

        public int FastFadeTime
        {
            get
            {
                CheckIfDisposed();
                // Reads the combo rather than the cached field, so it reports what is actually
                // selected, which only holds an option once FadeTimeConfigurations has bound the
                // list.
                return (int)cboFastFadeTime.SelectedValue;
            }
            set
            {
                // The field is updated before the action runs,
                // so equality checks see the new value at once.
                // The check uses the cached field, not the combo. A value the combo fell back from
                // is still skipped when set again, because the field keeps the requested value.
                if (_fastfadeTime == value) return;
                CheckIfDisposed();
                _fastfadeTime = value;
                // Changing the selection here goes through the SelectedIndexChanged handler, so
                // ChangedFastFadeTime is raised for programmatic sets too, unless events are held.
                Utility.Threading.ExecuteAction(() => SetConfigurations(cboFastFadeTime, value), this);
            }
        }

        public int DimmingCurve
        {
            get
            {
                CheckIfDisposed();
                return (int)cboDimmingCurve.SelectedValue;
            }
            set
            {
                // Same caching and repeat rule as FastFadeTime, applied to the dimming curve
                // combo.
                if (_dimmingCurve == value) return;
                CheckIfDisposed();
                _dimmingCurve = value;
                Utility.Threading.ExecuteAction(() => SetConfigurations(cboDimmingCurve, value), this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                if (_configuringAllowed == value) return;
                CheckIfDisposed();
                _configuringAllowed = value;
                // A disabled parent disables its children, so both combos and their labels go
                // inactive together; lblNote sits outside the panel and keeps its state.
                Utility.Threading.ExecuteAction(() => tableLayoutPanel1.Enabled = value, this);
            }
        }

        public BorderStatus FastFadeTimeStatus
        {
            get
            {
                CheckIfDisposed();
                return cboFastFadeTime.WidgetStatus;
            }
            set
            {
                // The repeat check uses the cached field while the getter reads the widget, so a
                // status set on the combo by other means is not seen by this comparison.
                if (_fastfadeTimeStatus == value) return;
                CheckIfDisposed();
                _fastfadeTimeStatus = value;
                Utility.Threading.ExecuteAction(() => cboFastFadeTime.WidgetStatus = value, this);
            }
        }

        public string FadeTimeStatusMessage
        {
            get
            {
                CheckIfDisposed();
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                // The decorator holds the message that the getter returns; the field only serves
                // the repeat check.
                if (_fastfadeTimeStatusMessage == value) return;
                CheckIfDisposed();
                _fastfadeTimeStatusMessage = value;
                Utility.Threading.ExecuteAction(() => _decoratorFadeTime.StatusMessage = value, this);
            }
        }

        public BorderStatus DimmingCurveStatus
        {
            get
            {
                CheckIfDisposed();
                return cboDimmingCurve.WidgetStatus;
            }
            set
            {
                if (_dimmingCurveStatus == value) return;
                CheckIfDisposed();
                _dimmingCurveStatus = value;
                Utility.Threading.ExecuteAction(() => cboDimmingCurve.WidgetStatus = value, this);
            }
        }

        public string DimmingCurveStatusMessage
        {
            get
            {
                CheckIfDisposed();
                return _decoratorDimCurve.StatusMessage;
            }
            set
            {
                if (_dimmingCurveStatusMessage == value) return;
                CheckIfDisposed();
                _dimmingCurveStatusMessage = value;
                Utility.Threading.ExecuteAction(() => _decoratorDimCurve.StatusMessage = value, this);
            }
        }

        #endregion Properties 

        #region Methods (11) 

        // Public Methods (4) 

        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            // The combo now shows the first key and the field is set to match it. With
            // {5:"a",10:"b"}, FastFadeTime = 5 then does nothing, while FastFadeTime = 10 selects
            // "b".
            InitializationComboBox(cboFastFadeTime, configurations);
            _fastfadeTime = configurations.Keys.First();
        }

        public void DimmingCurveConfigurations(Dictionary<int, string> configurations)
        {
            InitializationComboBox(cboDimmingCurve, configurations);
            _dimmingCurve = configurations.Keys.First();
        }

        /// <summary>
        /// Not counted: one ResumeEvents undoes any number of SuspentEvents calls.
        /// </summary>
        public void SuspentEvents()
        {
            CheckIfDisposed();
            _holdEvents = true;
        }

        public void ResumeEvents()
        {
            CheckIfDisposed();
            _holdEvents = false;
        }

        // Protected Methods (1) 

        protected override void Dispose(bool disposing)
        {
            // The decorators are released before base.Dispose tears down the child controls they
            // wrap.
            _decoratorFadeTime.Dispose();
            _decoratorDimCurve.Dispose();
            base.Dispose(disposing);
        }

        // Private Methods (6) 

        private static void SetEnabled(Control parent, Action<Control> action)
        {
            // Walks depth first: each child gets the action, then its own children; the parent
            // itself is not passed to the action.
            foreach (var item in parent.Controls.OfType<Control>())
            {
                action(item);
                SetEnabled(item, action);
            }
        }

        private void CheckIfDisposed()
        {
            // The exception message is the runtime type name, so a subclass reports its own name.
            if (IsDisposed)
                throw new ObjectDisposedException(this.GetType().Name);
        }

        private void InitializationComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            // Both null and empty dictionaries are rejected, because the first entry becomes the
            // default selection.
            if (dataSource == null)
                throw new ArgumentNullException(Strings.ParameterCanNotBeNull);
            var count = dataSource.Count;
            if (count == 0)
                throw new ArgumentOutOfRangeException(Strings.ParameterCanNotBeNull, Strings.ParameterIsInvalid);
            // Copies the pairs into a List<KeyValuePair<int,string>>, the exact type
            // SetConfigurations casts DataSource back to.
            var items = dataSource.ToList();
            comboBox.ValueMember = Strings.Key;
            comboBox.DisplayMember = Strings.Value;
            comboBox.DataSource = items;
            // Picks the first pair in the dictionary's enumeration order, which is the same order
            // the callers' Keys.First() sees, so field and selection agree.
            SetConfigurations(comboBox, items[0].Key);
        }

        private void SetConfigurations(ComboBox comboBox, int value)
        {
            var index = value;
            // A key that is not in the list falls back to the first key. With keys {5,10}, a value
            // of 7 selects 5, while the property's cached field still holds 7.
            if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(x => x.Key == index))
                comboBox.SelectedValue = index;
            else
                comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
        }

        private void SetConfigurations(ComboBox comboBox, string value)
        {
            var index = value;
            if (((List<KeyValuePair<string, string>>)comboBox.DataSource).Any(x => x.Key == index))
                comboBox.SelectedValue = index;
            else
                comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
        }

        /// <summary>
        /// Labels go in column 0 and combos in column 1 of the table. The selection handlers are
        /// wired here, so later selection changes, including those from loading options, pass
        /// through them.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            cboFastFadeTime = new ZentevikComboBox();
            zentevikLabel1 = new ZentevikLabel();
            zentevikLabel2 = new ZentevikLabel();
            cboDimmingCurve = new ZentevikComboBox();
            lblNote = new ZentevikLabel();
            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(zentevikLabel1, 0, 0);
            tableLayoutPanel1.Controls.Add(cboFastFadeTime, 1, 0);
            tableLayoutPanel1.Controls.Add(zentevikLabel2, 0, 1);
            tableLayoutPanel1.Controls.Add(cboDimmingCurve, 1, 1);
            tableLayoutPanel1.Location = new Point(0, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(300, 64);
            tableLayoutPanel1.TabIndex = 12;
            // 
            // cboFastFadeTime
            // 
            cboFastFadeTime.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cboFastFadeTime.BackColor = Color.White;
            cboFastFadeTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFastFadeTime.DropDownWidth = 200;
            cboFastFadeTime.Font = new Font("Segoe UI", 9F);
            cboFastFadeTime.ForeColor = Color.FromArgb(51, 51, 51);
            cboFastFadeTime.FormattingEnabled = true;
            cboFastFadeTime.Location = new Point(153, 5);
            cboFastFadeTime.Name = "cboFastFadeTime";
            cboFastFadeTime.Size = new Size(144, 21);
            cboFastFadeTime.TabIndex = 2;
            cboFastFadeTime.WidgetStatus = BorderStatus.Normal;
            cboFastFadeTime.SelectedIndexChanged += cboFastFadeTime_SelectedIndexChanged;
            // 
            // zentevikLabel1
            // 
            zentevikLabel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            zentevikLabel1.AutoSize = true;
            zentevikLabel1.BackColor = Color.FromArgb(255, 255, 255);
            zentevikLabel1.Font = new Font("Segoe UI", 9F);
            zentevikLabel1.ForeColor = Color.FromArgb(64, 64, 64);
            zentevikLabel1.Location = new Point(3, 8);
            zentevikLabel1.Name = "zentevikLabel1";
            zentevikLabel1.Size = new Size(144, 15);
            zentevikLabel1.TabIndex = 0;
            zentevikLabel1.Text = "Fast fade time";
            zentevikLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel2
            // 
            zentevikLabel2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            zentevikLabel2.AutoSize = true;
            zentevikLabel2.BackColor = Color.FromArgb(255, 255, 255);
            zentevikLabel2.Font = new Font("Segoe UI", 9F);
            zentevikLabel2.ForeColor = Color.FromArgb(64, 64, 64);
            zentevikLabel2.Location = new Point(3, 40);
            zentevikLabel2.Name = "zentevikLabel2";
            zentevikLabel2.Size = new Size(144, 15);
            zentevikLabel2.TabIndex = 1;
            zentevikLabel2.Text = "Dimming curve";
            zentevikLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cboDimmingCurve
            // 
            cboDimmingCurve.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cboDimmingCurve.BackColor = Color.White;
            cboDimmingCurve.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDimmingCurve.Font = new Font("Segoe UI", 9F);
            cboDimmingCurve.ForeColor = Color.FromArgb(51, 51, 51);
            cboDimmingCurve.FormattingEnabled = true;
            cboDimmingCurve.Location = new Point(153, 37);
            cboDimmingCurve.Name = "cboDimmingCurve";
            cboDimmingCurve.Size = new Size(144, 21);
            cboDimmingCurve.TabIndex = 3;
            cboDimmingCurve.WidgetStatus = BorderStatus.Normal;
            cboDimmingCurve.SelectedIndexChanged += cboDimmingCurve_SelectedIndexChanged;
            // 
            // lblNote
            // 
            lblNote.AutoSize = true;
            lblNote.BackColor = Color.FromArgb(255, 255, 255);
            lblNote.Font = new Font("Segoe UI", 9F);
            lblNote.ForeColor = Color.FromArgb(64, 64, 64);
            lblNote.Location = new Point(3, 70);
            lblNote.Name = "lblNote";
            lblNote.Size = new Size(294, 15);
            lblNote.TabIndex = 11;
            lblNote.Text = "Note";
            lblNote.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ZentevikDali207Control
            // 
            this.BackColor = Color.White;
            this.Controls.Add(lblNote);
            this.Controls.Add(tableLayoutPanel1);
            this.Name = "ZentevikDali207Control";
            this.Size = new Size(300, 90);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Methods 

        #region Handlers (2) 

        private void cboFastFadeTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_holdEvents) return;
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            var handler = ChangedFastFadeTime;
            if (handler == null) return;
            handler.Invoke(this, EventArgs.Empty);
        }

        private void cboDimmingCurve_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rule as the fast fade handler: while events are held, dimming curve changes
            // raise nothing and are not replayed on resume.
            if (_holdEvents) return;
            var handler = ChangedDimmingCurve;
            if (handler == null) return;
            handler.Invoke(this, EventArgs.Empty);
        }

        #endregion Handlers 
    }
}
