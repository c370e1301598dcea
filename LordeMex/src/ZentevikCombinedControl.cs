/*
 * Builds a one-row labelled editor with a label in the first column, a caller-supplied editing
 * control in the second, and optional unit controls side by side in a nested table in the third.
 * The constructors chain, so the designer layout exists before the label, the editing control and
 * then the units are set. Each setup step checks disposal before passing its change to
 * Threading.ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex
{
    [ComVisible(false)]
    public partial class ZentevikCombinedControl : UserControl
    {
        /// <summary>
        /// These are cell positions in tlpControlMain, whose column 0 holds lblItem and column 2
        /// holds tlpUnits.
        /// </summary>
        private const int CONTROL_ROW_IDX = 0;
        private const int MODIFY_CONTROL_COLUMN_IDX = 1;

        #region Constructors

        public ZentevikCombinedControl()
        {
            InitializeComponent();
        }

        public ZentevikCombinedControl(String itemLabel, Control modifyControl) : this()
        {
            SetItemLabel(itemLabel);
            SetModifyControl(modifyControl);
        }

        public ZentevikCombinedControl(String itemLabel, Control modifyControl, List<Control> unitItems)
            : this(itemLabel, modifyControl)
        {
            SetUnitItems(unitItems);
        }

        #endregion
        #region Setup methods

        private void SetItemLabel(string labelText)
        {
            ThrowIfDisposed();
            // The call is skipped when the text already matches.
            if (lblItem.Text != labelText)
            {
                Threading.ExecuteAction(() => lblItem.Text = labelText, this);
            }
        }

        private void SetModifyControl(Control control)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => tlpControlMain.Controls.Add(control, MODIFY_CONTROL_COLUMN_IDX, CONTROL_ROW_IDX),
                                    this);
        }

        private void SetUnitItems(List<Control> unitItems)
        {
            // An empty list adds nothing and skips the disposal check.
            if (unitItems.Any())
            {
                ThrowIfDisposed();
                // Units fill tlpUnits from left to right, so three items land in columns 0, 1 and
                // 2, and the AddColumns grow style supplies the columns beyond the first.
                var controlColumnIdx = 0;

                foreach (var control in unitItems)
                {
                    control.AutoSize = true;
                    // This per-iteration copy lets each lambda keep its own index if it runs
                    // later, rather than the loop's final count.
                    var columnIdx = controlColumnIdx;
                    Threading.ExecuteAction(() => tlpUnits.Controls.Add(control, columnIdx, CONTROL_ROW_IDX), this);
                    controlColumnIdx += 1;
                }
            }
        }

        #endregion
        #region Private methods

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #endregion
        #region Disposing

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true, while the base class runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
