using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// What the other pieces of this control call but no file held: construction and the layout
    /// (one row of caption and widget per setting), the thread check and the switching key of a
    /// text.
    /// </summary>
    public partial class ZentevikComBoxControl : UserControl
    {
        public ZentevikComBoxControl()
        {
            _fireEvents = true;
            _configuringAllowed = true;
            InitializeComponent();

            _invalbetoLuminairDecorator = new ZentevikStatusDecorator(slrInvalbetoLuminair);
            _switchingDecorator = new ZentevikStatusDecorator(cboSwitching);
            _photocellOnLevelDecorator = new ZentevikStatusDecorator(slrPhotocellOnLevel);
            _photocellOffLevelDecorator = new ZentevikStatusDecorator(slrPhotocellOffLevel);
            _lampLifeTimeDecorator = new ZentevikStatusDecorator(slrLampLifeTime);
            _dimmingInterfaceDecorator = new ZentevikStatusDecorator(slrDimmingInterface);
            _numberOfDriversDecorator = new ZentevikStatusDecorator(slrNumberOfDrivers);
            _numberOfLampsDecorator = new ZentevikStatusDecorator(slrNumberOfLamps);
            _lampTechnologyDecorator = new ZentevikStatusDecorator(slrLampTechnology);
            _luxLumGainDecorator = new ZentevikStatusDecorator(slrLuxLumGain);
        }

        /// <summary>
        /// Getters and setters are for the thread that owns the control.
        /// </summary>
        private void ThrowExceptionIfNotOnUiThread()
        {
            ThrowIfDisposed();
            if (InvokeRequired)
            {
                throw new InvalidOperationException(GetType().Name + " is used from a thread that does not own it.");
            }
        }

        /// <summary>
        /// The key of the switching option shown as the text; the first option's key when no
        /// option shows it.
        /// </summary>
        private int GetSlrInvalbetoLuminairComboKey(string text)
        {
            var options = (List<KeyValuePair<int, string>>)cboSwitching.DataSource;
            return options.Where(option => option.Value == text).DefaultIfEmpty(options.First()).First().Key;
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            cboSwitching = new ZentevikComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Name = "cboSwitching" };
            slrInvalbetoLuminair = NewSlider("slrInvalbetoLuminair");
            slrPhotocellOnLevel = NewSlider("slrPhotocellOnLevel");
            slrPhotocellOffLevel = NewSlider("slrPhotocellOffLevel");
            slrLampLifeTime = NewSlider("slrLampLifeTime");
            slrDimmingInterface = NewSlider("slrDimmingInterface");
            slrNumberOfDrivers = NewSlider("slrNumberOfDrivers");
            slrNumberOfLamps = NewSlider("slrNumberOfLamps");
            slrLampTechnology = NewSlider("slrLampTechnology");
            slrLuxLumGain = NewSlider("slrLuxLumGain");
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            lblInvalbetoLuminair = AddRow("Invalbeto luminaire", slrInvalbetoLuminair);
            lblSwitching = AddRow("Switching", cboSwitching);
            lblPhotocellOnLevel = AddRow("Photocell on level", slrPhotocellOnLevel);
            lblPhotocellOffLevel = AddRow("Photocell off level", slrPhotocellOffLevel);
            lblLampLifeTime = AddRow("Lamp life time", slrLampLifeTime);
            lblDimmingInterface = AddRow("Dimming interface", slrDimmingInterface);
            lblNumberOfDrivers = AddRow("Number of drivers", slrNumberOfDrivers);
            lblNumberOfLamps = AddRow("Number of lamps", slrNumberOfLamps);
            lblLampTechnology = AddRow("Lamp technology", slrLampTechnology);
            lblLuxLumGain = AddRow("Lux/lum gain", slrLuxLumGain);
            cboSwitching.SelectedIndexChanged += HandleSwitchingOptionChanged;

            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikComBoxControl";
            Size = new System.Drawing.Size(500, tableLayoutPanel1.RowCount * 30);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private ZentevikSlider NewSlider(string name)
        {
            var slider = new ZentevikSlider { Dock = DockStyle.Fill, Name = name };
            slider.ValueChangedEvent += HandleFireEventsChanged;
            return slider;
        }

        private ZentevikLabel AddRow(string caption, Control widget)
        {
            int row = tableLayoutPanel1.RowCount++;
            var label = new ZentevikLabel { Text = caption, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Controls.Add(label, 0, row);
            tableLayoutPanel1.Controls.Add(widget, 1, row);
            return label;
        }
    }
}
