using System;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control
    {
        // Backing delegates of the events declared in the other parts of this class; each Raise*
        // method of the Methods part reads one of them.
        private EventHandler fadeTimeHandler;
        private EventHandler fadeRateHandler;
        private EventHandler extendedFadeTimeBaseHandler;
        private EventHandler extendedFadeTimeMultiplierHandler;
        private EventHandler operatingModeHandler;
        private EventHandler changedShortAddressHandler;
        private EventHandler<PropertyEventArgs> NumericPropertyChanged;
        private EventHandler<PropertyEventArgs> CheckBoxPropertyChanged;

        public ZentevikDali102Control()
        {
            // Matches the initial enabled state of panel1, because the setter skips any value
            // equal to this field.
            _configuringAllowed = true;

            InitializeComponent();
            // Must follow InitializeComponent, which creates the decorated controls.
            _decoratorPowerOnLevel = new ZentevikStatusDecorator(slPowerOnLevel);
            _decoratorSystemFailureLevel = new ZentevikStatusDecorator(slSystemFailureLevel);
            _decoratorMinLevel = new ZentevikStatusDecorator(slMinLevel);
            _decoratorMaxLevel = new ZentevikStatusDecorator(slMaxLevel);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFadeTime);
            _decoratorFadeRate = new ZentevikStatusDecorator(cboFadeRate);
            _decoratorExtendedFadeTimeBase = new ZentevikStatusDecorator(cboExtendedFadeTimeBase);
            _decoratorExtendedFadeTimeMultiplier = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier);
            _decoratorOperatingMode = new ZentevikStatusDecorator(nudOperatingMode);
            _decoratorShortAddress = new ZentevikStatusDecorator(nudShortAddress);
            _decoratorScenes = new ZentevikStatusDecorator(grpScenes);
            _decoratorGearGroups = new ZentevikStatusDecorator(grpGearGroups);
        }

        /// <summary>
        /// Lays out the level sliders, the fade combo boxes, operating mode and short address, the
        /// sixteen scenes and the sixteen gear groups. The scene and group controls are named
        /// nudScene0.. and chkGroup0.., the names the Changed events report.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            panel1 = new Panel();
            tlpMain = new TableLayoutPanel();
            lblPowerOnLevel = new ZentevikLabel { Text = "Power on level" };
            lblSystemFailureLevel = new ZentevikLabel { Text = "System failure level" };
            lblMaxLevel = new ZentevikLabel { Text = "Max level" };
            lblMinLevel = new ZentevikLabel { Text = "Min level" };
            lblFadeTime = new ZentevikLabel { Text = "Fade time / rate" };
            lblOperatingMode = new ZentevikLabel { Text = "Operating mode / short address" };
            lblNote = new ZentevikLabel();
            slPowerOnLevel = new ZentevikDali102Slider { Name = "slPowerOnLevel" };
            slSystemFailureLevel = new ZentevikDali102Slider { Name = "slSystemFailureLevel" };
            slMaxLevel = new ZentevikDali102Slider { Name = "slMaxLevel" };
            slMinLevel = new ZentevikDali102Slider { Name = "slMinLevel" };
            chkPowerOnLevel = new ZentevikCheckBox { Name = "chkPowerOnLevel", LabelText = "MASK" };
            chkSystemFailureLevel = new ZentevikCheckBox { Name = "chkSystemFailureLevel", LabelText = "MASK" };
            cboFadeTime = new ZentevikComboBox { Name = "cboFadeTime", DropDownStyle = ComboBoxStyle.DropDownList };
            cboFadeRate = new ZentevikComboBox { Name = "cboFadeRate", DropDownStyle = ComboBoxStyle.DropDownList };
            cboExtendedFadeTimeBase = new ZentevikComboBox { Name = "cboExtendedFadeTimeBase", DropDownStyle = ComboBoxStyle.DropDownList };
            cboExtendedFadeTimeMultiplier = new ZentevikComboBox { Name = "cboExtendedFadeTimeMultiplier", DropDownStyle = ComboBoxStyle.DropDownList };
            nudOperatingMode = new ZentevikNumericUpDown { Name = "nudOperatingMode", Maximum = 255 };
            nudShortAddress = new ZentevikNumericUpDown { Name = "nudShortAddress", Maximum = 255 };
            grpScenes = new ZentevikGroupBox { Name = "grpScenes", Text = "Scenes", Dock = DockStyle.Fill, Height = 150 };
            grpGearGroups = new ZentevikGroupBox { Name = "grpGearGroups", Text = "Gear groups", Dock = DockStyle.Fill, Height = 150 };
            // As declared: tlpGroups holds the scene fields, tlpScenes the group boxes.
            tlpGroups = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 8, RowCount = 2 };
            tlpScenes = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 8, RowCount = 2 };
            ZentevikNumericUpDown[] scenes = new ZentevikNumericUpDown[16];
            ZentevikCheckBox[] groups = new ZentevikCheckBox[16];
            for (int i = 0; i < 16; i++)
            {
                scenes[i] = new ZentevikNumericUpDown { Name = "nudScene" + i, Maximum = 255, Width = 50 };
                scenes[i].ValueChanged += OnNumericValueChanged;
                tlpGroups.Controls.Add(scenes[i], i % 8, i / 8);
                groups[i] = new ZentevikCheckBox { Name = "chkGroup" + i, LabelText = i.ToString(), Width = 50 };
                groups[i].CheckChangedEvent += OnCheckBoxCheckedChanged;
                tlpScenes.Controls.Add(groups[i], i % 8, i / 8);
            }
            nudScene0 = scenes[0]; nudScene1 = scenes[1]; nudScene2 = scenes[2]; nudScene3 = scenes[3];
            nudScene4 = scenes[4]; nudScene5 = scenes[5]; nudScene6 = scenes[6]; nudScene7 = scenes[7];
            nudScene8 = scenes[8]; nudScene9 = scenes[9]; nudScene10 = scenes[10]; nudScene11 = scenes[11];
            nudScene12 = scenes[12]; nudScene13 = scenes[13]; nudScene14 = scenes[14]; nudScene15 = scenes[15];
            chkGroup0 = groups[0]; chkGroup1 = groups[1]; chkGroup2 = groups[2]; chkGroup3 = groups[3];
            chkGroup4 = groups[4]; chkGroup5 = groups[5]; chkGroup6 = groups[6]; chkGroup7 = groups[7];
            chkGroup8 = groups[8]; chkGroup9 = groups[9]; chkGroup10 = groups[10]; chkGroup11 = groups[11];
            chkGroup12 = groups[12]; chkGroup13 = groups[13]; chkGroup14 = groups[14]; chkGroup15 = groups[15];
            grpScenes.Controls.Add(tlpGroups);
            grpGearGroups.Controls.Add(tlpScenes);

            SuspendLayout();
            // Each handler raises the Changed event of the control it is attached to.
            slPowerOnLevel.ValueChangedEvent += OnPowerOnLevelSliderChanged;
            slSystemFailureLevel.ValueChangedEvent += OnSystemFailureLevelSliderChanged;
            slMaxLevel.ValueChangedEvent += OnMaxLevelSliderChanged;
            slMinLevel.ValueChangedEvent += OnMinLevelSliderChanged;
            chkPowerOnLevel.CheckChangedEvent += OnPowerOnCheckedChanged;
            chkSystemFailureLevel.CheckChangedEvent += OnSystemFailureCheckedChanged;
            cboFadeTime.SelectedIndexChanged += OnPowerOnLevelStateChanged;
            cboFadeRate.SelectedIndexChanged += OnMinLevelStateChanged;
            cboExtendedFadeTimeBase.SelectedIndexChanged += OnMaxLevelStateChanged;
            cboExtendedFadeTimeMultiplier.SelectedIndexChanged += OnShortAddressStateChanged;
            nudOperatingMode.ValueChanged += ValidateOperatingMode;
            nudOperatingMode.Validating += OnOperatingModeValidating;
            nudShortAddress.ValueChanged += ValidateShortAddress;
            nudShortAddress.Validating += OnOperatingModeValidating;

            tlpMain.ColumnCount = 3;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpMain.Dock = DockStyle.Top;
            tlpMain.AutoSize = true;
            tlpMain.Controls.Add(lblPowerOnLevel, 0, 0);
            tlpMain.Controls.Add(slPowerOnLevel, 1, 0);
            tlpMain.Controls.Add(chkPowerOnLevel, 2, 0);
            tlpMain.Controls.Add(lblSystemFailureLevel, 0, 1);
            tlpMain.Controls.Add(slSystemFailureLevel, 1, 1);
            tlpMain.Controls.Add(chkSystemFailureLevel, 2, 1);
            tlpMain.Controls.Add(lblMaxLevel, 0, 2);
            tlpMain.Controls.Add(slMaxLevel, 1, 2);
            tlpMain.Controls.Add(lblMinLevel, 0, 3);
            tlpMain.Controls.Add(slMinLevel, 1, 3);
            tlpMain.Controls.Add(lblFadeTime, 0, 4);
            tlpMain.Controls.Add(cboFadeTime, 1, 4);
            tlpMain.Controls.Add(cboFadeRate, 2, 4);
            tlpMain.Controls.Add(cboExtendedFadeTimeBase, 1, 5);
            tlpMain.Controls.Add(cboExtendedFadeTimeMultiplier, 2, 5);
            tlpMain.Controls.Add(lblOperatingMode, 0, 6);
            tlpMain.Controls.Add(nudOperatingMode, 1, 6);
            tlpMain.Controls.Add(nudShortAddress, 2, 6);
            tlpMain.Controls.Add(grpScenes, 0, 7);
            tlpMain.SetColumnSpan(grpScenes, 3);
            tlpMain.Controls.Add(grpGearGroups, 0, 8);
            tlpMain.SetColumnSpan(grpGearGroups, 3);
            tlpMain.Controls.Add(lblNote, 0, 9);
            tlpMain.SetColumnSpan(lblNote, 3);
            tlpMain.RowCount = 10;

            panel1.Dock = DockStyle.Fill;
            panel1.Controls.Add(tlpMain);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Text = "DALI 102";
            groupBox1.Controls.Add(panel1);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(groupBox1);
            Name = "ZentevikDali102Control";
            Size = new Size(700, 620);
            ResumeLayout(false);
        }

        // Each binding carries the control and the new level of one scene to the UI thread; the
        // SceneN setters of the Scenes0To9 part create them.
        private sealed class Scene0Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene0Value() { Owner.nudScene0.Value = value; } }
        private sealed class Scene1Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene1Value() { Owner.nudScene1.Value = value; } }
        private sealed class Scene2Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene2Value() { Owner.nudScene2.Value = value; } }
        private sealed class Scene3Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene3Value() { Owner.nudScene3.Value = value; } }
        private sealed class Scene4Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene4Value() { Owner.nudScene4.Value = value; } }
        private sealed class Scene5Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene5Value() { Owner.nudScene5.Value = value; } }
        private sealed class Scene6Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene6Value() { Owner.nudScene6.Value = value; } }
        private sealed class Scene7Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene7Value() { Owner.nudScene7.Value = value; } }
        private sealed class Scene8Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene8Value() { Owner.nudScene8.Value = value; } }
        private sealed class Scene9Binding { public ZentevikDali102Control Owner; public byte value; public void SetScene9Value() { Owner.nudScene9.Value = value; } }
    }
}
