using System;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// The designer part no file holds: the constructor, the widgets the pieces name, their layout
    /// and the handlers .EventHandling holds for them. The step box raises ChangedCCTStep, every text box raises
    /// ChangedScenes with its name (the view acts on scene0Textbox..scene15Textbox only) and passes
    /// on its focus and validation; the four colour temperature boxes also raise ChangedPowerOnCCT,
    /// ChangedSystemFailureCCT, ChangedCCTCoolest and ChangedCCTWarmest, which no piece raises.
    /// </summary>
    public partial class ZentevikDali209Control
    {
        public ZentevikDali209Control()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the decorated controls.
            _decoratorPowerOnCCT = new ZentevikStatusDecorator(powerOnCCTTextbox);
            _decoratorSystemFailureCCT = new ZentevikStatusDecorator(systemFailureCCTTextbox);
            _decoratorCCTCoolest = new ZentevikStatusDecorator(cctCoolestTextbox);
            _decoratorCCTWarmest = new ZentevikStatusDecorator(cctWarmestTextbox);
            _decoratorScenes = new ZentevikStatusDecorator(grpScenes209);
            _decoratorCCTStep = new ZentevikStatusDecorator(numericCCTStep209);
            _decoratorScene0 = new ZentevikStatusDecorator(scene0Textbox);
            _decoratorScene1 = new ZentevikStatusDecorator(scene1Textbox);
            _decoratorScene2 = new ZentevikStatusDecorator(scene2Textbox);
            _decoratorScene3 = new ZentevikStatusDecorator(scene3Textbox);
            _decoratorScene4 = new ZentevikStatusDecorator(scene4Textbox);
            _decoratorScene5 = new ZentevikStatusDecorator(scene5Textbox);
            _decoratorScene6 = new ZentevikStatusDecorator(scene6Textbox);
            _decoratorScene7 = new ZentevikStatusDecorator(scene7Textbox);
            _decoratorScene8 = new ZentevikStatusDecorator(scene8Textbox);
            _decoratorScene9 = new ZentevikStatusDecorator(scene9Textbox);
            _decoratorScene10 = new ZentevikStatusDecorator(scene10Textbox);
            _decoratorScene11 = new ZentevikStatusDecorator(scene11Textbox);
            _decoratorScene12 = new ZentevikStatusDecorator(scene12Textbox);
            _decoratorScene13 = new ZentevikStatusDecorator(scene13Textbox);
            _decoratorScene14 = new ZentevikStatusDecorator(scene14Textbox);
            _decoratorScene15 = new ZentevikStatusDecorator(scene15Textbox);
        }

        /// <summary>
        /// MainTableLayout209 holds every editable widget: the four colour temperatures
        /// (tableLayoutPanel1), the step (tableLayoutCCT), the warning line and the sixteen scenes
        /// (grpScenes209, two columns of eight in tableLayoutPanel2). Each value has a label before
        /// it and its unit after it.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            ZentevikLabel Label(string name, string text) => new ZentevikLabel { Name = name, Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            ZentevikNumericTextbox Box(string name)
            {
                var box = new ZentevikNumericTextbox { Name = name, Dock = DockStyle.Fill };
                box.TextChanged += HandleNameChanged;
                box.Enter += HandleEnter;
                box.Leave += HandleLeave;
                box.Validating += HandleClosing;
                box.Validated += HandleValidated;
                return box;
            }
            TableLayoutPanel Table(string name, int columns, int rows, params Control[] cells)
            {
                var table = new TableLayoutPanel { Name = name, Dock = DockStyle.Top, AutoSize = true, ColumnCount = columns, RowCount = rows };
                for (int i = 0; i < cells.Length; i++) table.Controls.Add(cells[i], i % columns, i / columns);
                return table;
            }

            lblPowerOnCCT209 = Label("lblPowerOnCCT209", "Power on colour temperature");
            lblSystemFailureCCT209 = Label("lblSystemFailureCCT209", "System failure colour temperature");
            lblCCTCoolest209 = Label("lblCCTCoolest209", "Coolest colour temperature");
            lblCCTWarmest209 = Label("lblCCTWarmest209", "Warmest colour temperature");
            powerOnCCTTextbox = Box("powerOnCCTTextbox");
            systemFailureCCTTextbox = Box("systemFailureCCTTextbox");
            cctCoolestTextbox = Box("cctCoolestTextbox");
            cctWarmestTextbox = Box("cctWarmestTextbox");
            // The four colour temperature boxes raise their own change event, which no piece raises.
            void RaiseOnTextChanged(Control box, Func<EventHandler> changed) => box.TextChanged += (sender, e) =>
            {
                if (!_holdEvents)
                    changed()?.Invoke(this, e);
            };
            RaiseOnTextChanged(powerOnCCTTextbox, () => ChangedPowerOnCCT);
            RaiseOnTextChanged(systemFailureCCTTextbox, () => ChangedSystemFailureCCT);
            RaiseOnTextChanged(cctCoolestTextbox, () => ChangedCCTCoolest);
            RaiseOnTextChanged(cctWarmestTextbox, () => ChangedCCTWarmest);
            lblPowerOnCCTUnit = Label("lblPowerOnCCTUnit", "K");
            lblSystemFailureUnit = Label("lblSystemFailureUnit", "K");
            lblCCTCoolestUnit = Label("lblCCTCoolestUnit", "K");
            lblCCTWarmestUnit = Label("lblCCTWarmestUnit", "K");
            tableLayoutPanel1 = Table("tableLayoutPanel1", 3, 4,
                lblPowerOnCCT209, powerOnCCTTextbox, lblPowerOnCCTUnit,
                lblSystemFailureCCT209, systemFailureCCTTextbox, lblSystemFailureUnit,
                lblCCTCoolest209, cctCoolestTextbox, lblCCTCoolestUnit,
                lblCCTWarmest209, cctWarmestTextbox, lblCCTWarmestUnit);

            lblCCTIncrement209 = Label("lblCCTIncrement209", "Colour temperature step");
            numericCCTStep209 = new ZentevikNumericUpDown { Name = "numericCCTStep209" };
            numericCCTStep209.ValueChanged += HandleChanged;
            numericCCTStep209.Validating += RestoreTextFromValue;
            lblCCTIncrementUnit209 = Label("lblCCTIncrementUnit209", "K");
            tableLayoutCCT = Table("tableLayoutCCT", 3, 1, lblCCTIncrement209, numericCCTStep209, lblCCTIncrementUnit209);

            // No file gives the warning's text; nothing sets it.
            lblCCTWarningMessage = new ZentevikLabel(true) { Name = "lblCCTWarningMessage", Dock = DockStyle.Top };

            ZentevikLabel[] sl = new ZentevikLabel[16], su = new ZentevikLabel[16];
            var sb = new ZentevikNumericTextbox[16];
            var scenes = new Control[48];
            for (int i = 0; i < 16; i++)
            {
                // Scenes 0-7 fill the left three columns, 8-15 the right three.
                int cell = i % 8 * 6 + i / 8 * 3;
                scenes[cell] = sl[i] = Label("lblScene" + i + "209", "Scene " + i);
                scenes[cell + 1] = sb[i] = Box("scene" + i + "Textbox");
                scenes[cell + 2] = su[i] = Label("lblScene" + i + "209Unit", "K");
            }
            lblScene0209 = sl[0]; lblScene1209 = sl[1]; lblScene2209 = sl[2]; lblScene3209 = sl[3]; lblScene4209 = sl[4]; lblScene5209 = sl[5]; lblScene6209 = sl[6]; lblScene7209 = sl[7];
            lblScene8209 = sl[8]; lblScene9209 = sl[9]; lblScene10209 = sl[10]; lblScene11209 = sl[11]; lblScene12209 = sl[12]; lblScene13209 = sl[13]; lblScene14209 = sl[14]; lblScene15209 = sl[15];
            scene0Textbox = sb[0]; scene1Textbox = sb[1]; scene2Textbox = sb[2]; scene3Textbox = sb[3]; scene4Textbox = sb[4]; scene5Textbox = sb[5]; scene6Textbox = sb[6]; scene7Textbox = sb[7];
            scene8Textbox = sb[8]; scene9Textbox = sb[9]; scene10Textbox = sb[10]; scene11Textbox = sb[11]; scene12Textbox = sb[12]; scene13Textbox = sb[13]; scene14Textbox = sb[14]; scene15Textbox = sb[15];
            lblScene0209Unit = su[0]; lblScene1209Unit = su[1]; lblScene2209Unit = su[2]; lblScene3209Unit = su[3]; lblScene4209Unit = su[4]; lblScene5209Unit = su[5]; lblScene6209Unit = su[6]; lblScene7209Unit = su[7];
            lblScene8209Unit = su[8]; lblScene9209Unit = su[9]; lblScene10209Unit = su[10]; lblScene11209Unit = su[11]; lblScene12209Unit = su[12]; lblScene13209Unit = su[13]; lblScene14209Unit = su[14]; lblScene15209Unit = su[15];
            tableLayoutPanel2 = Table("tableLayoutPanel2", 6, 8, scenes);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            grpScenes209 = new ZentevikGroupBox { Name = "grpScenes209", Text = "Scenes", Dock = DockStyle.Top, AutoSize = true };
            grpScenes209.Controls.Add(tableLayoutPanel2);

            // The editable widgets start as ConfiguringAllowed (still false) has them.
            MainTableLayout209 = Table("MainTableLayout209", 1, 4, tableLayoutPanel1, tableLayoutCCT, lblCCTWarningMessage, grpScenes209);
            MainTableLayout209.Enabled = false;
            Controls.Add(MainTableLayout209);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = Color.White;
            Name = "ZentevikDali209Control";
            Size = new Size(600, 420);
            ResumeLayout(false);
        }
    }
}
