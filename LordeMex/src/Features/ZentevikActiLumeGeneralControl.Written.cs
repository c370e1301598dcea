using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Members the ZentevikActiLumeGeneralControl pieces call and no piece holds, written from
    /// their callers: the layout of the widgets the pieces declare, the name lists the Set* methods
    /// store (each fills its combo box) and the selected-index helpers.
    /// </summary>
    public partial class ZentevikActiLumeGeneralControl
    {
        private Dictionary<int, string> configurations { set { InitializeComboBox(cboConfiguration, value); } }

        private Dictionary<int, string> irChannels { set { InitializeComboBox(cboIrChannel, value); } }

        private Dictionary<int, string> regions { set { InitializeComboBox(cboRegion, value); } }

        private Dictionary<int, string> fadeTimes { set { InitializeComboBox(cboFadeTime, value); } }

        private Dictionary<int, string> modes { set { InitializeComboBox(cboMode, value); } }

        private Dictionary<int, string> occupancyModes { set { InitializeComboBox(cboOccupancySharing, value); } }

        private static bool TryGetSelectedIndex(ComboBox comboBox, out int index)
        {
            index = comboBox.SelectedIndex;
            return index > -1;
        }

        private static bool TrySetSelectedIndex(ComboBox comboBox, int index)
        {
            if (index < 0 || index >= comboBox.Items.Count)
            {
                return false;
            }

            comboBox.SelectedIndex = index;
            return true;
        }

        /// <summary>
        /// One row per setting: caption, widget and unit. Row 11 (fade time) is the percent row
        /// whose height the constructor sets to 1 or 0 to show or hide it.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblRegion = new ZentevikLabel { Text = "Region" };
            cboRegion = new ZentevikComboBox();
            lblMode = new ZentevikLabel { Text = "Mode" };
            cboMode = new ZentevikComboBox();
            lblConfiguration = new ZentevikLabel { Text = "Configuration" };
            cboConfiguration = new ZentevikComboBox();
            lblCalibrationSetpoint = new ZentevikLabel { Text = "Calibrated setpoint" };
            txtCalibratedSetpoint = new ZentevikTextBox();
            lblCalibratedSetpointUnit = new ZentevikLabel();
            chkSendHvac = new ZentevikCheckBox { LabelText = "Sends HVAC messages" };
            lblOccupancySharing = new ZentevikLabel { Text = "Occupancy sharing" };
            cboOccupancySharing = new ZentevikComboBox();
            lblIrChannel = new ZentevikLabel { Text = "IR channel" };
            cboIrChannel = new ZentevikComboBox();
            chkBurnIn = new ZentevikCheckBox { LabelText = "Burn in" };
            chkWalkTest = new ZentevikCheckBox { LabelText = "Walk test" };
            lblFadeTime = new ZentevikLabel { Text = "Fade time" };
            cboFadeTime = new ZentevikComboBox();
            lblFadeTimeUnit = new ZentevikLabel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            tableLayoutPanel1.RowCount = 12;
            for (int row = 0; row < 11; row++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            }
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 1F));
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            AddRow(0, lblRegion, cboRegion, null);
            AddRow(1, lblMode, cboMode, null);
            AddRow(2, lblConfiguration, cboConfiguration, null);
            AddRow(3, lblCalibrationSetpoint, txtCalibratedSetpoint, lblCalibratedSetpointUnit);
            AddRow(4, null, chkSendHvac, null);
            AddRow(5, lblOccupancySharing, cboOccupancySharing, null);
            AddRow(6, lblIrChannel, cboIrChannel, null);
            AddRow(7, null, chkBurnIn, null);
            AddRow(8, null, chkWalkTest, null);
            AddRow(11, lblFadeTime, cboFadeTime, lblFadeTimeUnit);

            foreach (var comboBox in new[] { cboRegion, cboMode, cboConfiguration, cboOccupancySharing, cboIrChannel, cboFadeTime })
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.SelectedIndexChanged += HandleValuesChanged;
            }
            foreach (var checkBox in new[] { chkSendHvac, chkBurnIn, chkWalkTest })
            {
                checkBox.CheckChangedEvent += HandleValuesChanged;
            }
            txtCalibratedSetpoint.Validating += ValidateTextBox;
            txtCalibratedSetpoint.KeyPress += FilterKeyPress;

            // The widgets start as configuring is: not allowed until ConfiguringAllowed says so.
            tableLayoutPanel1.Enabled = _configuringAllowed;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikActiLumeGeneralControl";
            Size = new Size(420, 360);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void AddRow(int row, Control caption, Control widget, Control unit)
        {
            if (caption != null)
            {
                caption.Dock = DockStyle.Fill;
                tableLayoutPanel1.Controls.Add(caption, 0, row);
            }
            widget.Dock = DockStyle.Fill;
            tableLayoutPanel1.Controls.Add(widget, 1, row);
            if (unit != null)
            {
                unit.Dock = DockStyle.Fill;
                tableLayoutPanel1.Controls.Add(unit, 2, row);
            }
        }
    }
}
