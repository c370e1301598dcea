/*
 * A Windows Forms user control that fills itself with a single ZentevikComboBoxSelection and
 * exposes that box's values, selected index and border status, plus a status message held by a
 * decorator around it. Every property getter and setter first checks whether the control is
 * disposed. Setters pass their assignment to Threading.ExecuteAction along with this control. The
 * inner box's SelectionChanged is raised again as this control's own event. The combo box must
 * exist before the decorator wraps it, and the decorator is disposed with the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using Utility;


namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikLampSelectionControl : UserControl
    {
        #region Private data
        private readonly ZentevikStatusDecorator _valueStatusDecorator;
        /// <summary>
        /// Starts true to match the combo box, which InitializeComponent leaves enabled by default.
        /// The setter only updates the box when this flag changes, so the two must agree from the
        /// start.
        /// </summary>
        private bool _configuringAllowed;
        private ZentevikComboBoxSelection zentevikComboBoxSelection1;
        #endregion
        #region Constructor
        public ZentevikLampSelectionControl()
        {
            _configuringAllowed = true;

            InitializeComponent();

            // This runs after InitializeComponent because the combo box field is still null before
            // that call.
            _valueStatusDecorator = new ZentevikStatusDecorator(zentevikComboBoxSelection1);

            // Init. default values:
            Values = new List<string> {string.Empty};
        }

        #endregion

        #region Properties
        #region Values

        /// <summary>
        /// Hidden stops the designer from writing the list into generated InitializeComponent code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> Values
        {
            get 
            {
                ThrowExceptionIfDisposed();

                return zentevikComboBoxSelection1.Values; 
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => zentevikComboBoxSelection1.Values = value, this);
            }
        }
        #endregion
        #region SelectedIndex
        public int SelectedIndex
        {
            get 
            {
                ThrowExceptionIfDisposed();

                return zentevikComboBoxSelection1.SelectedIndex; 
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => zentevikComboBoxSelection1.SelectedIndex = value, this);
            }
        }
        #endregion
        #region SelectedIndexStatus

        public BorderStatus SelectedIndexStatus
        {
            get 
            {
                ThrowExceptionIfDisposed();

                return zentevikComboBoxSelection1.WidgetStatus; 
            }
            set
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => zentevikComboBoxSelection1.WidgetStatus = value, this);
            }
        }


        public string SelectedIndexStatusMessage
        {
            get 
            {
                ThrowExceptionIfDisposed();

                return _valueStatusDecorator.StatusMessage; 
            }
            set 
            {
                ThrowExceptionIfDisposed();

                Threading.ExecuteAction(() => _valueStatusDecorator.StatusMessage = value, this);
            }
        }
        #endregion
        #region ConfiguringAllowed

        public bool ConfiguringAllowed
        {
            get
            {
                ThrowExceptionIfDisposed();

                return _configuringAllowed;
            }
            set
            {
                ThrowExceptionIfDisposed();

                // Setting the current value again, such as true when it is already true, makes no
                // ExecuteAction call.
                if (_configuringAllowed == value)
                    return;

                _configuringAllowed = value; 

                // SetConfiguringAllowedControlProperty reads the field when it runs, so the field
                // is assigned before this call.
                Threading.ExecuteAction(SetConfiguringAllowedControlProperty, this);
            }
        }

        #endregion
        #endregion
        #region Events
        #region Event: SelectionChanged

        public event EventHandler SelectionChanged;

        #endregion
        #endregion
        #region Protected overrides

        protected override void Dispose(bool disposing)
        {
            // The decorator is disposed whatever the disposing flag is, and before base disposal
            // tears down the child combo box.
            _valueStatusDecorator.Dispose();

            base.Dispose(disposing);
        }
        #endregion
        #region Private methods

        private void ThrowExceptionIfDisposed()
        {
            // After Dispose, every property access here throws an ObjectDisposedException named
            // after the runtime type.
            if (IsDisposed == false)
                return;

            throw new ObjectDisposedException(GetType().Name);
        }

        private void SetConfiguringAllowedControlProperty()
        {
            zentevikComboBoxSelection1.Enabled = _configuringAllowed;
        }

        #region Event handling
        /// <summary>
        /// Note: this private method does nothing if &quot;SelectionChanged&quot; event has no subscriber.
        /// </summary>
        private void zentevikComboBoxSelection1_SelectionChanged(object sender, EventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call can't cause a null invocation.
            EventHandler handler = SelectionChanged;
            if (handler == null)
                return;

            // Subscribers get this control as sender, not the inner combo box, and receive the
            // same event args.
            handler(this, e);
        }
        #endregion

        #endregion

        #region Component designer
        private void InitializeComponent()
        {
            this.zentevikComboBoxSelection1 = new ZentevikComboBoxSelection();
            this.SuspendLayout();
            // 
            // zentevikComboBoxSelection1
            // 
            this.zentevikComboBoxSelection1.BackColor = Color.Transparent;
            this.zentevikComboBoxSelection1.Dock = DockStyle.Fill;
            this.zentevikComboBoxSelection1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.zentevikComboBoxSelection1.LabelText = "Lamp";
            this.zentevikComboBoxSelection1.Location = new Point(0, 0);
            this.zentevikComboBoxSelection1.Name = "zentevikComboBoxSelection1";
            this.zentevikComboBoxSelection1.SelectedIndex = -1;
            this.zentevikComboBoxSelection1.SelectedItem = "";
            this.zentevikComboBoxSelection1.Size = new Size(200, 40);
            this.zentevikComboBoxSelection1.TabIndex = 0;
            this.zentevikComboBoxSelection1.WidgetStatus = BorderStatus.None;
            this.zentevikComboBoxSelection1.SelectionChanged += new EventHandler(this.zentevikComboBoxSelection1_SelectionChanged);
            // 
            // ZentevikLampSelectionControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.zentevikComboBoxSelection1);
            this.Name = "ZentevikLampSelectionControl";
            this.Size = new Size(200, 40);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
