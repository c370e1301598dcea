/*
 * Abstract WinForms control that shows a description label, read and write check boxes and a unit
 * label around a value held as raw bytes, and leaves drawing that value to derived classes through
 * UpdateControl. Most property setters first reject use after disposal, then store the field, then
 * call UpdateControl. Several setters pass both steps to Threading.ExecuteAction with this
 * control. A right-click menu built by InitContextMenu switches the display style, the Show and
 * width properties resize layoutPanel columns through InitDisplay, and check-box changes are
 * raised again as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace MelriVo
{
    /// <summary>
    /// The description provider maps this abstract type to UserControl for design-time description,
    /// since an abstract class cannot be created as a design surface.
    /// </summary>
    [ComVisible(false)]
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<ZentevikStatusBaseControl, UserControl>))]
    public abstract class ZentevikStatusBaseControl : UserControl
    {
        #region Events

        /// <summary>
        /// Derived classes raise this through InvokeValueChanged, which sends this control as the
        /// sender.
        /// </summary>
        public event EventHandler ValueChanged;

        public event EventHandler ReadCheckBoxCheckedChanged;

        public event EventHandler WriteCheckBoxCheckedChanged;

        #endregion Events

        /// <summary>
        /// UpdateControl can read the state chosen here; setting State also forces a repaint.
        /// </summary>
        public enum ControlState
        {
            Normal,
            Busy,
            Error,
            Warning
        }

        /// <summary>
        /// Only Text, Dec and Hex get context-menu entries, so Ascii can be chosen only by setting
        /// Style in code.
        /// </summary>
        public enum DisplayStyle
        {
            Dec,
            Ascii,
            Hex,
            Text
        }

        /// <summary>
        /// These three formatting constants are protected so derived classes can use them when they
        /// render Value.
        /// </summary>
        protected const string HEX_SEPARATOR = " - ";

        protected const string DEC_SEPARATOR = ",";

        protected const string HEX_PREFIX = "0x";

        /// <summary>
        /// LabelWidth never stores less than this, so the description column is at least 120 pixels
        /// wide when shown.
        /// </summary>
        private const int MIN_LABEL_WIDTH = 120;

        private const int MIN_UNIT_LABEL_WIDTH = 10;

        /// <summary>
        /// InitDisplay gives the check-box column this width when ShowCheckBox is true, and 2
        /// pixels when it is false.
        /// </summary>
        private const int CHECKBOX_WIDTH = 65;
        private readonly ToolTip _toolTip;

        private bool _showLabel;

        private bool _showCheckBox;

        private bool _showUnitLabel;

        private string _toolTipText;

        private string _statusText;

        private double _conversionFactor;

        private double _conversionOffset;

        /// <summary>
        /// The byte array reference is stored exactly as passed to Value, so later edits to that
        /// array redraw nothing until Value is set again.
        /// </summary>
        private byte[] _value;

        private double? _minValue = null;

        private double? _maxValue = null;

        /// <summary>
        /// Maps integer keys to display strings; the setter ignores null, so once assigned this
        /// field is never set back to null through EnumItems.
        /// </summary>
        private Dictionary<int, string> _enumItems;

        private DisplayStyle _displayStyle;

        private ControlState _controlState;

        private int _labelWidth;

        private int _unitLabelWidth;

        protected TableLayoutPanel layoutPanel;

        protected ZentevikCheckBox writeCheckBox;

        protected ZentevikCheckBox readCheckBox;

        private ZentevikLabel descriptionLabel;

        private ZentevikLabel unitLabel;

        private TableLayoutPanel tableLayoutPanel1;

        #region Properties

        public override Color BackColor
        {
            get
            {
                CheckDisposedStatus();

                return ColorScheme.GeneralColors.BackgroundColor1;
            }
            set
            {
                CheckDisposedStatus();

                base.BackColor = value;
            }
        }

        public double ConversionFactor
        {
            get
            {
                CheckDisposedStatus();

                return _conversionFactor;
            }
            set
            {
                CheckDisposedStatus();

                // double.Equals treats NaN as equal to NaN. Setting 1.5 when the factor is already
                // 1.5 returns here without calling UpdateControl.
                if (_conversionFactor.Equals(value)) return;

                _conversionFactor = value;

                UpdateControl();
            }
        }

        public double ConversionOffset
        {
            get
            {
                CheckDisposedStatus();

                return _conversionOffset;
            }
            set
            {
                CheckDisposedStatus();

                if (_conversionOffset.Equals(value)) return;

                _conversionOffset = value;

                UpdateControl();
            }
        }

        public DisplayStyle Style
        {
            get
            {
                CheckDisposedStatus();

                return _displayStyle;
            }
            set
            {
                CheckDisposedStatus();

                if (_displayStyle == value) return;

                _displayStyle = value;

                // The menu is rebuilt before the redraw so its check marks follow the new style.
                InitContextMenu();

                UpdateControl();
            }
        }

        [Browsable(false)]
        public byte[] Value
        {
            get
            {
                CheckDisposedStatus();

                descriptionLabel.Focus();
                
                return _value;
            }
            set
            {
                CheckDisposedStatus();

                // The assignment is passed before the UpdateControl call, so when the two run in
                // order the redraw reads the new bytes.
                Threading.ExecuteAction(() => _value = value, this);

                Threading.ExecuteAction(UpdateControl, this);
            }
        }

        [Browsable(false)]
        public Dictionary<int, string> EnumItems
        {
            get
            {
                CheckDisposedStatus();

                return _enumItems;
            }
            set
            {
                CheckDisposedStatus();

                // A null dictionary is ignored and the old items stay in place.
                if (value == null) return;

                // SequenceEqual compares the key/value pairs in enumeration order. A dictionary
                // with the same entries in the same order skips the refresh.
                if (_enumItems.SequenceEqual(value)) return;

                Threading.ExecuteAction(() => _enumItems = value, this);

                Threading.ExecuteAction(UpdateControl, this);
            }
        }

        public string LabelText
        {
            get
            {
                CheckDisposedStatus();

                return descriptionLabel.Text;
            }
            set
            {
                CheckDisposedStatus();

                Threading.ExecuteAction(() => descriptionLabel.Text = value, this);
            }
        }

        public string StatusText
        {
            get
            {
                CheckDisposedStatus();

                return _statusText;
            }
            set
            {
                CheckDisposedStatus();

                // String == compares by content, so setting the same text again does no work.
                if (_statusText == value) return;

                Threading.ExecuteAction(() => _statusText = value, this);

                Threading.ExecuteAction(UpdateControl, this);
            }
        }

        public string UnitLabelText
        {
            get
            {
                CheckDisposedStatus();

                return unitLabel.Text;
            }
            set
            {
                CheckDisposedStatus();

                Threading.ExecuteAction(() => unitLabel.Text = value, this);
            }
        }

        public string ToolTipText
        {
            get
            {
                CheckDisposedStatus();

                return _toolTipText;
            }
            set
            {
                CheckDisposedStatus();

                Threading.ExecuteAction(() => _toolTipText = value, this);

                // Rebuilding the tooltip after storing the text replaces any earlier tooltip on
                // the description label.
                Threading.ExecuteAction(() => InitToolTipControl(), this);
            }
        }

        public bool ShowCheckBox
        {
            get
            {
                CheckDisposedStatus();

                return _showCheckBox;
            }
            set
            {
                CheckDisposedStatus();

                // No equality check here, so every set reapplies all three column widths.
                _showCheckBox = value;
                InitDisplay();
            }
        }

        public bool ShowLabel
        {
            get
            {
                CheckDisposedStatus();

                return _showLabel;
            }
            set
            {
                CheckDisposedStatus();

                _showLabel = value;
                InitDisplay();
            }
        }

        public bool ShowUnitLabel
        {
            get
            {
                CheckDisposedStatus();

                return _showUnitLabel;
            }
            set
            {
                CheckDisposedStatus();

                _showUnitLabel = value;
                InitDisplay();
            }
        }

        public int LabelWidth
        {
            get
            {
                CheckDisposedStatus();

                return _labelWidth;
            }
            set
            {
                CheckDisposedStatus();

                // The value is clamped upward: 80 becomes 120 and 200 stays 200. The new width
                // only reaches the layout at the next InitDisplay call, for example when a Show
                // property is set.
                var minLabelWidth = Math.Max(MIN_LABEL_WIDTH, value);

                _labelWidth = minLabelWidth;
            }
        }

        public int UnitLabelWidth
        {
            get
            {
                CheckDisposedStatus();

                return _unitLabelWidth;
            }
            set
            {
                CheckDisposedStatus();

                // Clamped to at least 10 pixels, for example 4 becomes 10, and applied at once
                // through InitDisplay.
                var minUnitLabelWidth = Math.Max(MIN_UNIT_LABEL_WIDTH, value);

                _unitLabelWidth = minUnitLabelWidth;

                InitDisplay();
            }
        }

        public Size MinimumControlSize
        {
            get
            {
                CheckDisposedStatus();

                return MinimumSize;
            }
            set
            {
                CheckDisposedStatus();

                // UpdateControl runs after the size changes so the derived class can redraw for
                // the new minimum.
                MinimumSize = value;

                UpdateControl();
            }
        }

        public ControlState State
        {
            get
            {
                CheckDisposedStatus();

                return _controlState;
            }
            set
            {
                CheckDisposedStatus();

                if (_controlState == value) return;

                Threading.ExecuteAction(() => _controlState = value, this);

                Threading.ExecuteAction(UpdateControl, this);

                // Invalidate runs after UpdateControl so the repaint uses the state the derived
                // class has just applied.
                Threading.ExecuteAction(Invalidate, this);
            }
        }

        public bool ReadEnabled
        {
            get
            {
                CheckDisposedStatus();

                return readCheckBox.Checked;
            }
            set
            {
                CheckDisposedStatus();

                // Passes straight through to the check box, so the read check box holds the state
                // and this class stores none of its own.
                readCheckBox.Checked = value;
            }
        }

        public virtual bool WriteEnabled
        {
            get
            {
                CheckDisposedStatus();

                return writeCheckBox.Checked;
            }
            set
            {
                CheckDisposedStatus();

                writeCheckBox.Checked = value;
            }
        }

        public double? MaxValue
        {
            get
            {
                CheckDisposedStatus();

                return _maxValue;
            }
            set
            {
                CheckDisposedStatus();

                // Only stored; setting MaxValue neither validates Value nor redraws the control.
                _maxValue = value;
            }
        }

        public double? MinValue
        {
            get
            {
                CheckDisposedStatus();

                return _minValue;
            }
            set
            {
                CheckDisposedStatus();

                _minValue = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Derived classes decide this; nothing in this base class calls it.
        /// </summary>
        public abstract bool IsValueCorrectToWrite();

        public abstract bool ValidateValues();

        /// <summary>
        /// Each setter that changes displayed data calls this, so derived classes must be able to
        /// redraw from the current fields at any time.
        /// </summary>
        protected abstract void UpdateControl();

        /// <summary>
        /// Throws with the runtime type name, so the message names the concrete derived control
        /// rather than this base class.
        /// </summary>
        protected void CheckDisposedStatus()
        {
            if (IsDisposed) 
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// The tooltip is disposed before the base disposal runs, whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _toolTip.Dispose();

            base.Dispose(disposing);
        }

        protected void InitContextMenu()
        {
            // Clearing ContextMenu first means UpdateContextMenu cannot touch an old menu while
            // the new one is being built.
            ContextMenu = null;

            var contextMenu = new ContextMenu();

            var itemText = new MenuItem { Text = LordeMex.Properties.Resources.STR_TEXT};
            // Each Tag holds the enum name as a string; OnContextMenuItemClicked parses it back,
            // and UpdateContextMenu compares against it.
            itemText.Tag = DisplayStyle.Text.ToString();
            itemText.Click += OnContextMenuItemClicked;
            contextMenu.MenuItems.Add(itemText);

            var itemDec = new MenuItem { Text = LordeMex.Properties.Resources.STR_DEC};
            itemDec.Tag = DisplayStyle.Dec.ToString();
            itemDec.Click += OnContextMenuItemClicked;
            contextMenu.MenuItems.Add(itemDec);

            var itemHex = new MenuItem { Text = LordeMex.Properties.Resources.STR_HEX};
            itemHex.Tag = DisplayStyle.Hex.ToString();
            itemHex.Click += OnContextMenuItemClicked;
            contextMenu.MenuItems.Add(itemHex);

            ContextMenu = contextMenu;

            UpdateContextMenu();
        }

        protected void InvokeValueChanged()
        {
            // Nothing happens when no handler is attached.
            if (ValueChanged == null) return;

            ValueChanged(this, new EventArgs());
        }

        private void OnContextMenuItemClicked(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;

            // Enum.Parse turns the tag "Hex" back into DisplayStyle.Hex. If the clicked style is
            // already current, the Style setter returns early and the menu is not rebuilt.
            Style = (DisplayStyle)Enum.Parse(typeof(DisplayStyle), (string)menuItem.Tag);

            // This marks the clicked entry even when the Style setter returned early and
            // InitContextMenu did not run.
            UpdateContextMenu();
        }

        private void UpdateContextMenu()
        {
            if (ContextMenu == null) return;

            foreach (MenuItem item in ContextMenu.MenuItems)
            {
                // At most one entry is checked: the one whose tag matches the current style. When
                // Style is Ascii, no entry is checked.
                item.Checked = (string)item.Tag == Style.ToString();
            }
        }

        private void InitDisplay()
        {
            // A hidden part shrinks to 2 pixels instead of 0. Column 0 takes the label width,
            // column 1 the check-box width and column 2 the unit-label width.
            var checkBoxWidth = _showCheckBox ? CHECKBOX_WIDTH : 2;

            layoutPanel.ColumnStyles[0].Width = _showLabel ? _labelWidth : 2;

            layoutPanel.ColumnStyles[1].Width = checkBoxWidth;

            layoutPanel.ColumnStyles[2].Width = _showUnitLabel ? _unitLabelWidth : 2;
        }

        private void InitToolTipControl()
        {
            // Old captions are removed first, so an empty text leaves the control with no tooltip
            // at all.
            _toolTip.RemoveAll();

            if (_toolTipText == string.Empty) return;

            _toolTip.SetToolTip(descriptionLabel, _toolTipText);
        }

        private void OnReadCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed in
            // between cannot cause a null call; the event is sent with this control, not the check
            // box, as its sender.
            var handler = ReadCheckBoxCheckedChanged;

            if (handler == null) return;

            handler(this, new EventArgs());
        }

        private void layoutPanel_Click(object sender, EventArgs e)
        {
            // Clicking any part of the control moves focus to layoutPanel; the label, check-box
            // and inner-panel click handlers below do the same.
            layoutPanel.Focus();
        }

        private void descriptionLabel_Click(object sender, EventArgs e)
        {
            layoutPanel.Focus();
        }

        private void unitLabel_Click(object sender, EventArgs e)
        {
            layoutPanel.Focus();
        }

        private void tableLayoutPanel1_Click(object sender, EventArgs e)
        {
            layoutPanel.Focus();
        }

        private void readCheckBox_Click(object sender, EventArgs e)
        {
            layoutPanel.Focus();
        }

        private void writeCheckBox_Click(object sender, EventArgs e)
        {
            layoutPanel.Focus();
        }

        private void OnWriteCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            var handler = WriteCheckBoxCheckedChanged;

            if (handler == null) return;

            handler(this, new EventArgs());
        }

        #region Designer partial code

        /// <summary>
        /// Builds the child controls. layoutPanel places descriptionLabel in column 0, the inner
        /// check-box panel in column 2 and unitLabel in column 10. The inner panel holds
        /// writeCheckBox in its column 0 and readCheckBox in its column 2. Both check boxes feed
        /// CheckChangedEvent into the two re-raise handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.descriptionLabel = new LordeMex.ZentevikLabel();
            this.unitLabel = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.readCheckBox = new LordeMex.ZentevikCheckBox();
            this.writeCheckBox = new LordeMex.ZentevikCheckBox();
            this.layoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 11;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 202F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.layoutPanel.Controls.Add(this.descriptionLabel, 0, 2);
            this.layoutPanel.Controls.Add(this.unitLabel, 10, 2);
            this.layoutPanel.Controls.Add(this.tableLayoutPanel1, 2, 2);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(2, 2);
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.RowCount = 0;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.Size = new System.Drawing.Size(677, 91);
            this.layoutPanel.TabIndex = 1;
            this.layoutPanel.Click += new System.EventHandler(this.layoutPanel_Click);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSize = false;
            this.descriptionLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.descriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.descriptionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.descriptionLabel.Location = new System.Drawing.Point(78, 2);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(440, 91);
            this.descriptionLabel.TabIndex = 2;
            this.descriptionLabel.Text = null;
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.descriptionLabel.Click += new System.EventHandler(this.descriptionLabel_Click);
            // 
            // unitLabel
            // 
            this.unitLabel.AutoSize = false;
            this.unitLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.unitLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unitLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.unitLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.unitLabel.Location = new System.Drawing.Point(678, 2);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(62, 91);
            this.unitLabel.TabIndex = 0;
            this.unitLabel.Text = null;
            this.unitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.unitLabel.Click += new System.EventHandler(this.unitLabel_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tableLayoutPanel1.Controls.Add(this.readCheckBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.writeCheckBox, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(531, 22);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 0;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(50, 24);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.tableLayoutPanel1_Click); 
            // 
            // readCheckBox
            // 
            this.readCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.readCheckBox.Checked = false;
            this.readCheckBox.ChildTag = null;
            this.readCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.readCheckBox.LabelText = null;
            this.readCheckBox.Location = new System.Drawing.Point(185, 2);
            this.readCheckBox.Name = "readCheckBox";
            this.readCheckBox.ParentTag = null;
            this.readCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.readCheckBox.Size = new System.Drawing.Size(165, 89);
            this.readCheckBox.TabIndex = 1;
            this.readCheckBox.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.readCheckBox.CheckChangedEvent += new System.EventHandler(this.OnReadCheckBoxCheckedChanged);
            this.readCheckBox.Click += new System.EventHandler(readCheckBox_Click);
            // 
            // writeCheckBox
            // 
            this.writeCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.writeCheckBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.writeCheckBox.Checked = false;
            this.writeCheckBox.ChildTag = null;
            this.writeCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.writeCheckBox.LabelText = null;
            this.writeCheckBox.Location = new System.Drawing.Point(0, 2);
            this.writeCheckBox.Name = "writeCheckBox";
            this.writeCheckBox.ParentTag = null;
            this.writeCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.writeCheckBox.Size = new System.Drawing.Size(165, 89);
            this.writeCheckBox.TabIndex = 0;
            this.writeCheckBox.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.writeCheckBox.CheckChangedEvent += new System.EventHandler(this.OnWriteCheckBoxCheckedChanged);
            this.writeCheckBox.Click += new System.EventHandler(writeCheckBox_Click);
            // 
            // ZentevikStatusBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F); 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = false;
            this.Controls.Add(this.layoutPanel);
            this.Name = "ZentevikStatusBaseControl";
            this.Size = new System.Drawing.Size(677, 91);
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Designer partial code
    }

    #endregion Methods
}
