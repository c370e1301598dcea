namespace LordeMex.Features
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Utility;

    /// <summary>
    /// Construction and layout of the lineswitch widget, the fade on time display helpers and the
    /// small updaters the property setters hand to <see cref="Threading.ExecuteAction(Action, Control)"/>.
    /// Rows 1 and 10 hold the fade options, row 2 the enabled checkbox and rows 12 to 14 the level
    /// two values; those rows are Absolute so their heights can be changed.
    /// </summary>
    public partial class ZentevikLineswitchControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikLineswitchControl"/> class.
        /// </summary>
        public ZentevikLineswitchControl()
        {
            InitializeComponent();

            _activeLevelTip = new ToolTip();
            _inactiveLevelTip = new ToolTip();

            // Each decorator wraps a control created in InitializeComponent.
            _highVoltageLevelDecorator = new ZentevikStatusDecorator(highVoltageLevel);
            _lowVoltageLevelDecorator = new ZentevikStatusDecorator(lowVoltageLevel);
            _fadeOnTimeDecorator = new ZentevikStatusDecorator(zentevikSliderFadeOnTime);
            _switchOffDelayTimeDecorator = new ZentevikStatusDecorator(zentevikSliderSwitchOffDelayTime);
            _fadeOffTimeDecorator = new ZentevikStatusDecorator(zentevikSliderFadeOffTime);
            _levelTwoDelayDecorator = new ZentevikStatusDecorator(zentevikSliderLevelTwoDelay);
            _levelTwoDecorator = new ZentevikStatusDecorator(zentevikSliderLevelTwo);

            UpdateControls();
        }

        /// <summary>
        /// The fade on time accessors may only be used while the control is not disposed.
        /// </summary>
        private void EnsureControlShown()
        {
            CheckDisposed();
        }

        private void UpdateShownData(int value)
        {
            zentevikSliderFadeOnTime.Value = value;
        }

        private void UpdateShownMinFadeOnTime(int value)
        {
            zentevikSliderFadeOnTime.Minimum = value;
        }

        private void UpdateShownMaxFadeOnTime(int value)
        {
            zentevikSliderFadeOnTime.Maximum = value;
        }

        private void UpdateShownFadeOnTimeStatus(BorderStatus value)
        {
            zentevikSliderFadeOnTime.WidgetStatus = value;
        }

        private void UpdateShownFadeOnTimeStatusMessage(string value)
        {
            _fadeOnTimeDecorator.StatusMessage = value;
        }

        private void ZentevikSliderLevelTwoDelay_ValueChanged(object sender, EventArgs e)
        {
            InvokeLevelTwoDelayValueChanged();
        }

        private void InvokeLevelTwoDelayValueChanged()
        {
            var handler = levelTwoChangedHandler;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #region Updaters

        /// <summary>
        /// Carries a new level two value to the UI thread.
        /// </summary>
        private sealed class LevelTwoUpdater
        {
            public ZentevikLineswitchControl Owner;
            public int value;

            public void Apply()
            {
                Owner.zentevikSliderLevelTwo.Value = value;
            }
        }

        /// <summary>
        /// Carries a new border status of the level two slider to the UI thread.
        /// </summary>
        private sealed class BorderStatusUpdater
        {
            public ZentevikLineswitchControl Owner;
            public BorderStatus value;

            public void Apply()
            {
                Owner.zentevikSliderLevelTwo.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Carries a new level two status message to the UI thread.
        /// </summary>
        private sealed class LevelTwoMessageUpdater
        {
            public ZentevikLineswitchControl Owner;
            public string value;

            public void Apply()
            {
                Owner._levelTwoDecorator.StatusMessage = value;
            }
        }

        /// <summary>
        /// Carries a new state of the enabled checkbox to the UI thread.
        /// </summary>
        private sealed class EnabledCheckUpdater
        {
            public ZentevikLineswitchControl Owner;
            public bool value;

            public void Apply()
            {
                Owner.cbEnabled.Checked = value;
            }
        }

        /// <summary>
        /// Carries a new state of the level two enabled checkbox to the UI thread.
        /// </summary>
        private sealed class LevelTwoEnabledCheckUpdater
        {
            public ZentevikLineswitchControl Owner;
            public bool value;

            public void Apply()
            {
                Owner.zentevikCheckBoxLevelTwoEnabled.Checked = value;
            }
        }

        /// <summary>
        /// Carries the visibility of the second note to the UI thread.
        /// </summary>
        private sealed class NoteVisibilityUpdater
        {
            public ZentevikLineswitchControl Owner;
            public bool value;

            public void Apply()
            {
                Owner.lblNote2.Visible = value;
            }
        }

        #endregion Updaters

        #region Component Designer generated code

        private static ZentevikLabel NewLabel(string name, string text)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                Dock = DockStyle.Fill,
                Name = name,
                Text = text,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        private static ZentevikSlider NewSlider(string name, string unit)
        {
            return new ZentevikSlider
            {
                BackColor = Color.FromArgb(33, 33, 33),
                Dock = DockStyle.Fill,
                Name = name,
                Size = new Size(437, 88),
                Unit = unit,
                WidgetStatus = BorderStatus.Normal
            };
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblNote1 = NewLabel("lblNote1", "Note 1");
            lblNote2 = NewLabel("lblNote2", "Note 2");
            zentevikLabelFadeOnTime = NewLabel("zentevikLabelFadeOnTime", "Fade on time");
            zentevikSliderFadeOnTime = NewSlider("zentevikSliderFadeOnTime", "s");
            cbEnabled = new ZentevikCheckBox { Dock = DockStyle.Fill, LabelText = "Enabled", Name = "cbEnabled" };
            activeLevelLabel = NewLabel("activeLevelLabel", "Active level");
            highVoltageLevel = NewSlider("highVoltageLevel", "%");
            warningPictureBox1 = new PictureBox { Name = "warningPictureBox1", Size = new Size(24, 24), Visible = false };
            inactiveLevelLabel = NewLabel("inactiveLevelLabel", "Inactive level");
            lowVoltageLevel = NewSlider("lowVoltageLevel", "%");
            warningPictureBox2 = new PictureBox { Name = "warningPictureBox2", Size = new Size(24, 24), Visible = false };
            zentevikLabelSwitchOffDelayTime = NewLabel("zentevikLabelSwitchOffDelayTime", "Switch off delay time");
            zentevikSliderSwitchOffDelayTime = NewSlider("zentevikSliderSwitchOffDelayTime", "s");
            zentevikLabelFadeOffTime = NewLabel("zentevikLabelFadeOffTime", "Fade off time");
            zentevikSliderFadeOffTime = NewSlider("zentevikSliderFadeOffTime", "s");
            zentevikCheckBoxLabelLevelTwoEnabled = NewLabel("zentevikCheckBoxLabelLevelTwoEnabled", "Level two enabled");
            zentevikCheckBoxLevelTwoEnabled = new ZentevikCheckBox { Dock = DockStyle.Fill, LabelText = "", Name = "zentevikCheckBoxLevelTwoEnabled" };
            zentevikLabelLevelTwo = NewLabel("zentevikLabelLevelTwo", "Level two");
            zentevikSliderLevelTwo = NewSlider("zentevikSliderLevelTwo", "%");
            zentevikLabelLevelTwoDelay = NewLabel("zentevikLabelLevelTwoDelay", "Level two delay time");
            zentevikSliderLevelTwoDelay = NewSlider("zentevikSliderLevelTwoDelay", "s");
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 142F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Controls.Add(lblNote1, 0, 0);
            tableLayoutPanel1.SetColumnSpan(lblNote1, 3);
            tableLayoutPanel1.Controls.Add(zentevikLabelFadeOnTime, 0, 1);
            tableLayoutPanel1.Controls.Add(zentevikSliderFadeOnTime, 1, 1);
            tableLayoutPanel1.Controls.Add(cbEnabled, 0, 2);
            tableLayoutPanel1.Controls.Add(activeLevelLabel, 0, 3);
            tableLayoutPanel1.Controls.Add(highVoltageLevel, 1, 3);
            tableLayoutPanel1.Controls.Add(warningPictureBox1, 2, 3);
            tableLayoutPanel1.Controls.Add(inactiveLevelLabel, 0, 4);
            tableLayoutPanel1.Controls.Add(lowVoltageLevel, 1, 4);
            tableLayoutPanel1.Controls.Add(warningPictureBox2, 2, 4);
            tableLayoutPanel1.Controls.Add(lblNote2, 0, 5);
            tableLayoutPanel1.SetColumnSpan(lblNote2, 3);
            tableLayoutPanel1.Controls.Add(zentevikLabelSwitchOffDelayTime, 0, 6);
            tableLayoutPanel1.Controls.Add(zentevikSliderSwitchOffDelayTime, 1, 6);
            tableLayoutPanel1.Controls.Add(zentevikLabelFadeOffTime, 0, 10);
            tableLayoutPanel1.Controls.Add(zentevikSliderFadeOffTime, 1, 10);
            tableLayoutPanel1.Controls.Add(zentevikCheckBoxLabelLevelTwoEnabled, 0, 11);
            tableLayoutPanel1.Controls.Add(zentevikCheckBoxLevelTwoEnabled, 1, 11);
            tableLayoutPanel1.Controls.Add(zentevikLabelLevelTwo, 0, 12);
            tableLayoutPanel1.Controls.Add(zentevikSliderLevelTwo, 1, 12);
            tableLayoutPanel1.Controls.Add(zentevikLabelLevelTwoDelay, 0, 13);
            tableLayoutPanel1.Controls.Add(zentevikSliderLevelTwoDelay, 1, 13);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 16;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 88F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 11F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.TabIndex = 0;
            // 
            // event wiring
            // 
            cbEnabled.CheckChangedEvent += CbEnabled_CheckedChanged;
            highVoltageLevel.ValueChangedEvent += ZentevikSliderHigh_ValueChanged;
            lowVoltageLevel.ValueChangedEvent += ZentevikSliderLow_ValueChanged;
            zentevikSliderFadeOnTime.ValueChangedEvent += ZentevikSliderFadeOnTime_ValueChanged;
            zentevikSliderSwitchOffDelayTime.ValueChangedEvent += ZentevikSliderSwitchOffDelayTime_ValueChanged;
            zentevikSliderFadeOffTime.ValueChangedEvent += ZentevikSliderFadeOffTime_ValueChanged;
            zentevikSliderLevelTwo.ValueChangedEvent += ZentevikSliderLevelTwo_ValueChanged;
            zentevikSliderLevelTwoDelay.ValueChangedEvent += ZentevikSliderLevelTwoDelay_ValueChanged;
            zentevikCheckBoxLevelTwoEnabled.CheckChangedEvent += CbLevelTwoEnabled_CheckedChanged;
            // 
            // ZentevikLineswitchControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikLineswitchControl";
            Size = new Size(620, 900);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
