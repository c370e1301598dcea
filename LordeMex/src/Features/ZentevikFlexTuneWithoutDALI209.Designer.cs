using LordeMex.Features;

namespace LordeMex.Features
{
    public partial class ZentevikFlexTuneWithoutDALI209 : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZentevikFlexTuneWithoutDALI209));
            tlpMain = new System.Windows.Forms.TableLayoutPanel();
            tlpTop = new System.Windows.Forms.TableLayoutPanel();
            lblCoolLed = new ZentevikLabel();
            lblWarmLed = new ZentevikLabel();
            lblX = new ZentevikLabel();
            lblY = new ZentevikLabel();
            lblTc = new ZentevikLabel();
            lblCoolUnit = new ZentevikLabel();
            lblWarmUnit = new ZentevikLabel();
            lblRatedLumen = new ZentevikLabel();
            lblCoolRatedLumenUnit = new ZentevikLabel();
            lblWarmRatedLumenUnit = new ZentevikLabel();
            lblCoolAt = new ZentevikLabel();
            lblWarmAt = new ZentevikLabel();
            tbCoolRatedCurrent = new ZentevikTextBox();
            tbWarmRatedCurrent = new ZentevikTextBox();
            lblCoolRatedCurrentUnit = new ZentevikLabel();
            lblWarmRatedCurrentUnit = new ZentevikLabel();
            lblRatedCurrent = new ZentevikLabel();
            tbCoolX = new ZentevikTextBox();
            tbWarmX = new ZentevikTextBox();
            tbCoolY = new ZentevikTextBox();
            tbWarmY = new ZentevikTextBox();
            tbCoolTc = new ZentevikTextBox();
            tbWarmTc = new ZentevikTextBox();
            tbCoolRatedLumen = new ZentevikTextBox();
            tbWarmRatedLumen = new ZentevikTextBox();
            lblConfigurationByTcNote = new ZentevikLabel();
            lblLedStringConfiguration = new ZentevikLabel();
            cbsLedStringConfiguration = new ZentevikComboBoxSelection();
            tlpMiddle = new System.Windows.Forms.TableLayoutPanel();
            lblLightLevelConfiguration = (new ZentevikLabel());
            cbsLightOutputOverTcRange = (new ZentevikComboBoxSelection());
            gbLlcCool = (new ZentevikGroupBox());
            tlpLlcCool = (new System.Windows.Forms.TableLayoutPanel());
            slCoolLedLanralin = (new ZentevikSlider());
            lblCoolLedUnit = (new ZentevikLabel());
            tbCoolLedLm = (new ZentevikTextBox());
            lblCoolLanralin = (new ZentevikLabel());
            lblCoolLedLm = (new ZentevikLabel());
            gbLlcWarm = (new ZentevikGroupBox());
            tlpLlcWarm = (new System.Windows.Forms.TableLayoutPanel());
            slWarmLedLanralin = (new ZentevikSlider());
            lblWarmLedUnit = (new ZentevikLabel());
            tbWarmLedLm = (new ZentevikTextBox());
            lblWarmLanralin = (new ZentevikLabel());
            lblWarmLedLm = (new ZentevikLabel());
            tlpBottom = (new System.Windows.Forms.TableLayoutPanel());
            lblAdditionalColorConfiguration = (new ZentevikLabel());
            lblTcOffset = (new ZentevikLabel());
            slTcOffset = (new ZentevikSlider());
            tlpMain.SuspendLayout();
            tlpTop.SuspendLayout();
            tlpMiddle.SuspendLayout();
            gbLlcCool.SuspendLayout();
            tlpLlcCool.SuspendLayout();
            gbLlcWarm.SuspendLayout();
            tlpLlcWarm.SuspendLayout();
            tlpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 0;
            tlpMain.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F)));
            tlpMain.Controls.Add(tlpTop, 2, 2);
            tlpMain.Controls.Add(tlpMiddle, 2, 0);
            tlpMain.Controls.Add(tlpBottom, 2, 3);
            tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpMain.Location = new System.Drawing.Point(2, 2);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 11;
            tlpMain.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71F)));
            tlpMain.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 72F)));
            tlpMain.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 73F)));
            tlpMain.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F)));
            tlpMain.Size = new System.Drawing.Size(253, 254);
            tlpMain.TabIndex = 2;
            // 
            // tlpTop
            // 
            tlpTop.ColumnCount = 16;
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F)));
            tlpTop.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74F)));
            tlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpTop.Controls.Add(lblCoolLed, 2, 10);
            tlpTop.Controls.Add(lblWarmLed, 2, 1);
            tlpTop.Controls.Add(lblX, 0, 3);
            tlpTop.Controls.Add(lblY, 3, 3);
            tlpTop.Controls.Add(lblTc, 10, 3);
            tlpTop.Controls.Add(lblCoolUnit, 11, 10);
            tlpTop.Controls.Add(lblWarmUnit, 11, 1);
            tlpTop.Controls.Add(lblRatedLumen, 1, 3);
            tlpTop.Controls.Add(lblCoolRatedLumenUnit, 12, 10);
            tlpTop.Controls.Add(lblWarmRatedLumenUnit, 12, 1);
            tlpTop.Controls.Add(lblCoolAt, 13, 10);
            tlpTop.Controls.Add(lblWarmAt, 13, 1);
            tlpTop.Controls.Add(tbCoolRatedCurrent, 14, 10);
            tlpTop.Controls.Add(tbWarmRatedCurrent, 14, 1);
            tlpTop.Controls.Add(lblCoolRatedCurrentUnit, 15, 10);
            tlpTop.Controls.Add(lblWarmRatedCurrentUnit, 15, 1);
            tlpTop.Controls.Add(lblRatedCurrent, 14, 3);
            tlpTop.Controls.Add(tbCoolX, 0, 10);
            tlpTop.Controls.Add(tbWarmX, 0, 1);
            tlpTop.Controls.Add(tbCoolY, 3, 10);
            tlpTop.Controls.Add(tbWarmY, 3, 1);
            tlpTop.Controls.Add(tbCoolTc, 10, 10);
            tlpTop.Controls.Add(tbWarmTc, 10, 1);
            tlpTop.Controls.Add(tbCoolRatedLumen, 1, 10);
            tlpTop.Controls.Add(tbWarmRatedLumen, 1, 1);
            tlpTop.Controls.Add(lblConfigurationByTcNote, 0, 12);
            tlpTop.Controls.Add(lblLedStringConfiguration, 2, 2);
            tlpTop.Controls.Add(cbsLedStringConfiguration, 2, 0);
            tlpTop.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpTop.Location = new System.Drawing.Point(2, 2);
            tlpTop.Margin = new System.Windows.Forms.Padding(2);
            tlpTop.MaximumSize = new System.Drawing.Size(255, 2);
            tlpTop.MinimumSize = new System.Drawing.Size(256, 2);
            tlpTop.Name = "tlpTop";
            tlpTop.RowCount = 13;
            tlpTop.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F)));
            tlpTop.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F)));
            tlpTop.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6F)));
            tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6F));
            tlpTop.Size = new System.Drawing.Size(255, 150);
            tlpTop.TabIndex = 2;
            // 
            // lblCoolLed
            // 
            lblCoolLed.AutoSize = false;
            lblCoolLed.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolLed.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolLed.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolLed.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolLed.Location = new System.Drawing.Point(10, 135);
            lblCoolLed.Name = "lblCoolLed";
            lblCoolLed.Size = new System.Drawing.Size(97, 186);
            lblCoolLed.TabIndex = 2;
            lblCoolLed.Text = "lbl_LED_CLR_TXT";
            lblCoolLed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarmLed
            // 
            lblWarmLed.AutoSize = false;
            lblWarmLed.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmLed.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmLed.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmLed.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmLed.Location = new System.Drawing.Point(10, 109);
            lblWarmLed.Name = "lblWarmLed";
            lblWarmLed.Size = new System.Drawing.Size(97, 186);
            lblWarmLed.TabIndex = 0;
            lblWarmLed.Text = "lbl_CT_OUTPUT_TXT";
            lblWarmLed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX
            // 
            lblX.AutoSize = false;
            lblX.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblX.Dock = System.Windows.Forms.DockStyle.Fill;
            lblX.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblX.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblX.Location = new System.Drawing.Point(196, 25);
            lblX.Name = "lblX";
            lblX.Size = new System.Drawing.Size(257, 21);
            lblX.TabIndex = 3;
            lblX.Text = "lbl_X_TXT";
            lblX.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblY
            // 
            lblY.AutoSize = false;
            lblY.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblY.Dock = System.Windows.Forms.DockStyle.Fill;
            lblY.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblY.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblY.Location = new System.Drawing.Point(85, 25);
            lblY.Name = "lblY";
            lblY.Size = new System.Drawing.Size(257, 21);
            lblY.TabIndex = 10;
            lblY.Text = "lbl_Y_TXT";
            lblY.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblTc
            // 
            lblTc.AutoSize = false;
            lblTc.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblTc.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTc.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblTc.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblTc.Location = new System.Drawing.Point(258, 25);
            lblTc.Name = "lblTc";
            lblTc.Size = new System.Drawing.Size(257, 21);
            lblTc.TabIndex = 11;
            lblTc.Text = "lbl_TC_TXT";
            lblTc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblCoolUnit
            // 
            lblCoolUnit.AutoSize = false;
            lblCoolUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolUnit.Location = new System.Drawing.Point(259, 135);
            lblCoolUnit.Name = "lblCoolUnit";
            lblCoolUnit.Size = new System.Drawing.Size(257, 186);
            lblCoolUnit.TabIndex = 1;
            lblCoolUnit.Text = "°C";
            lblCoolUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarmUnit
            // 
            lblWarmUnit.AutoSize = false;
            lblWarmUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmUnit.Location = new System.Drawing.Point(259, 109);
            lblWarmUnit.Name = "lblWarmUnit";
            lblWarmUnit.Size = new System.Drawing.Size(257, 186);
            lblWarmUnit.TabIndex = 12;
            lblWarmUnit.Text = "°C";
            lblWarmUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRatedLumen
            // 
            lblRatedLumen.AutoSize = false;
            lblRatedLumen.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblRatedLumen.Dock = System.Windows.Forms.DockStyle.Fill;
            lblRatedLumen.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblRatedLumen.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblRatedLumen.Location = new System.Drawing.Point(115, 25);
            lblRatedLumen.Name = "lblRatedLumen";
            lblRatedLumen.Size = new System.Drawing.Size(257, 21);
            lblRatedLumen.TabIndex = 13;
            lblRatedLumen.Text = "lbl_RATED_TC_RANGE_RG2";
            lblRatedLumen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblCoolRatedLumenUnit
            // 
            lblCoolRatedLumenUnit.AutoSize = false;
            lblCoolRatedLumenUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolRatedLumenUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolRatedLumenUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolRatedLumenUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolRatedLumenUnit.Location = new System.Drawing.Point(260, 135);
            lblCoolRatedLumenUnit.Name = "lblCoolRatedLumenUnit";
            lblCoolRatedLumenUnit.Size = new System.Drawing.Size(89, 186);
            lblCoolRatedLumenUnit.TabIndex = 14;
            lblCoolRatedLumenUnit.Text = "lbl_RATED_TC_RANGE_UNIT";
            lblCoolRatedLumenUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarmRatedLumenUnit
            // 
            lblWarmRatedLumenUnit.AutoSize = false;
            lblWarmRatedLumenUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmRatedLumenUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmRatedLumenUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmRatedLumenUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmRatedLumenUnit.Location = new System.Drawing.Point(260, 109);
            lblWarmRatedLumenUnit.Name = "lblWarmRatedLumenUnit";
            lblWarmRatedLumenUnit.Size = new System.Drawing.Size(89, 186);
            lblWarmRatedLumenUnit.TabIndex = 15;
            lblWarmRatedLumenUnit.Text = "lbl_RATED_TC_RANGE_UNIT";
            lblWarmRatedLumenUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCoolAt
            // 
            lblCoolAt.AutoSize = false;
            lblCoolAt.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolAt.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolAt.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolAt.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolAt.Location = new System.Drawing.Point(261, 135);
            lblCoolAt.Name = "lblCoolAt";
            lblCoolAt.Size = new System.Drawing.Size(89, 186);
            lblCoolAt.TabIndex = 16;
            lblCoolAt.Text = "lbl_LANRALIN_TXT";
            lblCoolAt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarmAt
            // 
            lblWarmAt.AutoSize = false;
            lblWarmAt.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmAt.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmAt.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmAt.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmAt.Location = new System.Drawing.Point(261, 109);
            lblWarmAt.Name = "lblWarmAt";
            lblWarmAt.Size = new System.Drawing.Size(89, 186);
            lblWarmAt.TabIndex = 17;
            lblWarmAt.Text = "lbl_LANRALIN_TXT";
            lblWarmAt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbCoolRatedCurrent
            // 
            tbCoolRatedCurrent.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbCoolRatedCurrent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbCoolRatedCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            tbCoolRatedCurrent.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbCoolRatedCurrent.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbCoolRatedCurrent.Location = new System.Drawing.Point(262, 263);
            tbCoolRatedCurrent.MaxLength = 1;
            tbCoolRatedCurrent.MinimumSize = new System.Drawing.Size(48, 3);
            tbCoolRatedCurrent.Name = "tbCoolRatedCurrent";
            tbCoolRatedCurrent.Size = new System.Drawing.Size(257, 21);
            tbCoolRatedCurrent.TabIndex = 12;
            tbCoolRatedCurrent.WidgetStatus = BorderStatus.Configuration;
            tbCoolRatedCurrent.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            tbCoolRatedCurrent.Leave += (new System.EventHandler(tb_XYTcRatedCurrentsRatedLumen_OnLeave));
            // 
            // tbWarmRatedCurrent
            // 
            tbWarmRatedCurrent.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbWarmRatedCurrent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbWarmRatedCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            tbWarmRatedCurrent.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbWarmRatedCurrent.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbWarmRatedCurrent.Location = new System.Drawing.Point(262, 169);
            tbWarmRatedCurrent.MaxLength = 1;
            tbWarmRatedCurrent.MinimumSize = new System.Drawing.Size(48, 3);
            tbWarmRatedCurrent.Name = "tbWarmRatedCurrent";
            tbWarmRatedCurrent.Size = new System.Drawing.Size(257, 21);
            tbWarmRatedCurrent.TabIndex = 17;
            tbWarmRatedCurrent.WidgetStatus = BorderStatus.Configuration;
            tbWarmRatedCurrent.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            tbWarmRatedCurrent.Leave += (new System.EventHandler(tbWarmRatedCurrent_OnLeave));
            // 
            // lblCoolRatedCurrentUnit
            // 
            lblCoolRatedCurrentUnit.AutoSize = false;
            lblCoolRatedCurrentUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolRatedCurrentUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolRatedCurrentUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolRatedCurrentUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolRatedCurrentUnit.Location = new System.Drawing.Point(264, 135);
            lblCoolRatedCurrentUnit.Name = "lblCoolRatedCurrentUnit";
            lblCoolRatedCurrentUnit.Size = new System.Drawing.Size(4, 186);
            lblCoolRatedCurrentUnit.TabIndex = 69;
            lblCoolRatedCurrentUnit.Text = "°C";
            lblCoolRatedCurrentUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarmRatedCurrentUnit
            // 
            lblWarmRatedCurrentUnit.AutoSize = false;
            lblWarmRatedCurrentUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmRatedCurrentUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmRatedCurrentUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmRatedCurrentUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmRatedCurrentUnit.Location = new System.Drawing.Point(264, 109);
            lblWarmRatedCurrentUnit.Name = "lblWarmRatedCurrentUnit";
            lblWarmRatedCurrentUnit.Size = new System.Drawing.Size(4, 186);
            lblWarmRatedCurrentUnit.TabIndex = 66;
            lblWarmRatedCurrentUnit.Text = "°C";
            lblWarmRatedCurrentUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRatedCurrent
            // 
            lblRatedCurrent.AutoSize = false;
            lblRatedCurrent.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblRatedCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            lblRatedCurrent.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblRatedCurrent.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblRatedCurrent.Location = new System.Drawing.Point(262, 25);
            lblRatedCurrent.Name = "lblRatedCurrent";
            lblRatedCurrent.Size = new System.Drawing.Size(257, 21);
            lblRatedCurrent.TabIndex = 5;
            lblRatedCurrent.Text = "lbl_RATED_CURRENT_RG3";
            lblRatedCurrent.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // tbCoolX
            // 
            tbCoolX.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbCoolX.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbCoolX.Dock = System.Windows.Forms.DockStyle.Fill;
            tbCoolX.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbCoolX.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbCoolX.Location = new System.Drawing.Point(196, 263);
            tbCoolX.MaxLength = 13;
            tbCoolX.MinimumSize = new System.Drawing.Size(48, 3);
            tbCoolX.Name = "tbCoolX";
            tbCoolX.Size = new System.Drawing.Size(257, 21);
            tbCoolX.TabIndex = 3;
            tbCoolX.WidgetStatus = BorderStatus.Configuration;
            tbCoolX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tb_XY_KeyPress);
            tbCoolX.Leave += new System.EventHandler(tbCoolX_OnLeave);
            // 
            // tbWarmX
            // 
            tbWarmX.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbWarmX.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbWarmX.Dock = System.Windows.Forms.DockStyle.Fill;
            tbWarmX.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbWarmX.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbWarmX.Location = new System.Drawing.Point(196, 169);
            tbWarmX.MaxLength = 13;
            tbWarmX.MinimumSize = new System.Drawing.Size(48, 3);
            tbWarmX.Name = "tbWarmX";
            tbWarmX.Size = new System.Drawing.Size(257, 21);
            tbWarmX.TabIndex = 13;
            tbWarmX.WidgetStatus = BorderStatus.Configuration;
            tbWarmX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tb_XY_KeyPress);
            tbWarmX.Leave += new System.EventHandler(tbWarmX_OnLeave);
            // 
            // tbCoolY
            // 
            tbCoolY.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbCoolY.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbCoolY.Dock = System.Windows.Forms.DockStyle.Fill;
            tbCoolY.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbCoolY.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbCoolY.Location = new System.Drawing.Point(85, 263);
            tbCoolY.MaxLength = 13;
            tbCoolY.MinimumSize = new System.Drawing.Size(48, 3);
            tbCoolY.Name = "tbCoolY";
            tbCoolY.Size = new System.Drawing.Size(257, 21);
            tbCoolY.TabIndex = 10;
            tbCoolY.WidgetStatus = BorderStatus.Configuration;
            tbCoolY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tb_XY_KeyPress);
            tbCoolY.Leave += new System.EventHandler(tbCoolY_OnLeave);
            // 
            // tbWarmY
            // 
            tbWarmY.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbWarmY.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbWarmY.Dock = System.Windows.Forms.DockStyle.Fill;
            tbWarmY.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbWarmY.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbWarmY.Location = new System.Drawing.Point(85, 169);
            tbWarmY.MaxLength = 13;
            tbWarmY.MinimumSize = new System.Drawing.Size(48, 3);
            tbWarmY.Name = "tbWarmY";
            tbWarmY.Size = new System.Drawing.Size(257, 21);
            tbWarmY.TabIndex = 14;
            tbWarmY.WidgetStatus = BorderStatus.Configuration;
            tbWarmY.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_XY_KeyPress));
            tbWarmY.Leave += (new System.EventHandler(tbWarmY_OnLeave));
            // 
            // tbCoolTc
            // 
            tbCoolTc.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbCoolTc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbCoolTc.Dock = System.Windows.Forms.DockStyle.Fill;
            tbCoolTc.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbCoolTc.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbCoolTc.Location = new System.Drawing.Point(258, 263);
            tbCoolTc.MaxLength = 1;
            tbCoolTc.MinimumSize = new System.Drawing.Size(48, 3);
            tbCoolTc.Name = "tbCoolTc";
            tbCoolTc.Size = new System.Drawing.Size(257, 21);
            tbCoolTc.TabIndex = 11;
            tbCoolTc.WidgetStatus = BorderStatus.Configuration;
            tbCoolTc.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            tbCoolTc.Leave += (new System.EventHandler(tbCoolTc_OnLeave));
            // 
            // tbWarmTc
            // 
            tbWarmTc.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbWarmTc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbWarmTc.Dock = System.Windows.Forms.DockStyle.Fill;
            tbWarmTc.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbWarmTc.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbWarmTc.Location = new System.Drawing.Point(258, 169);
            tbWarmTc.MaxLength = 1;
            tbWarmTc.MinimumSize = new System.Drawing.Size(48, 3);
            tbWarmTc.Name = "tbWarmTc";
            tbWarmTc.Size = new System.Drawing.Size(257, 21);
            tbWarmTc.TabIndex = 15;
            tbWarmTc.WidgetStatus = BorderStatus.Configuration;
            tbWarmTc.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            tbWarmTc.Leave += (new System.EventHandler(tbWarmTc_OnLeave));
            // 
            // tbCoolRatedLumen
            // 
            tbCoolRatedLumen.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbCoolRatedLumen.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbCoolRatedLumen.Dock = System.Windows.Forms.DockStyle.Fill;
            tbCoolRatedLumen.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbCoolRatedLumen.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbCoolRatedLumen.Location = new System.Drawing.Point(115, 263);
            tbCoolRatedLumen.MaxLength = 1;
            tbCoolRatedLumen.MinimumSize = new System.Drawing.Size(48, 3);
            tbCoolRatedLumen.Name = "tbCoolRatedLumen";
            tbCoolRatedLumen.Size = new System.Drawing.Size(257, 21);
            tbCoolRatedLumen.TabIndex = 1;
            tbCoolRatedLumen.WidgetStatus = BorderStatus.Configuration;
            tbCoolRatedLumen.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            tbCoolRatedLumen.Leave += (new System.EventHandler(tbCoolRatedLumen_OnLeave));
            // 
            // tbWarmRatedLumen
            // 
            tbWarmRatedLumen.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbWarmRatedLumen.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbWarmRatedLumen.Dock = System.Windows.Forms.DockStyle.Fill;
            tbWarmRatedLumen.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbWarmRatedLumen.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbWarmRatedLumen.Location = new System.Drawing.Point(115, 169);
            tbWarmRatedLumen.MaxLength = 1;
            tbWarmRatedLumen.MinimumSize = new System.Drawing.Size(48, 3);
            tbWarmRatedLumen.Name = "tbWarmRatedLumen";
            tbWarmRatedLumen.Size = new System.Drawing.Size(257, 21);
            tbWarmRatedLumen.TabIndex = 16;
            tbWarmRatedLumen.WidgetStatus = BorderStatus.Configuration;
            tbWarmRatedLumen.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            tbWarmRatedLumen.Leave += (new System.EventHandler(tbWarmRatedLumen_OnLeave));
            // 
            // lblConfigurationByTcNote
            // 
            lblConfigurationByTcNote.AutoSize = false;
            lblConfigurationByTcNote.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tlpTop.SetColumnSpan(lblConfigurationByTcNote, 16);
            lblConfigurationByTcNote.Dock = System.Windows.Forms.DockStyle.Fill;
            lblConfigurationByTcNote.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblConfigurationByTcNote.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblConfigurationByTcNote.Location = new System.Drawing.Point(10, 30);
            lblConfigurationByTcNote.Name = "lblConfigurationByTcNote";
            lblConfigurationByTcNote.Size = new System.Drawing.Size(265, 94);
            lblConfigurationByTcNote.TabIndex = 186;
            lblConfigurationByTcNote.Text = "lbl_CFGBYCOLORTEMP_NOTE_01";
            lblConfigurationByTcNote.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLedStringConfiguration
            // 
            lblLedStringConfiguration.AutoSize = false;
            lblLedStringConfiguration.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblLedStringConfiguration.Bold = true;
            tlpTop.SetColumnSpan(lblLedStringConfiguration, 16);
            lblLedStringConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLedStringConfiguration.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            lblLedStringConfiguration.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblLedStringConfiguration.Location = new System.Drawing.Point(10, 2);
            lblLedStringConfiguration.Name = "lblLedStringConfiguration";
            lblLedStringConfiguration.Size = new System.Drawing.Size(265, 24);
            lblLedStringConfiguration.TabIndex = 73;
            lblLedStringConfiguration.Text = "lbl_LedStringConfiguration";
            lblLedStringConfiguration.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbsLedStringConfiguration
            // 
            cbsLedStringConfiguration.BackColor = System.Drawing.Color.Transparent;
            tlpTop.SetColumnSpan(cbsLedStringConfiguration, 16);
            cbsLedStringConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            cbsLedStringConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbsLedStringConfiguration.LabelText = "lbl_LedStringConfiguration";
            cbsLedStringConfiguration.Location = new System.Drawing.Point(10, 154);
            cbsLedStringConfiguration.Name = "cbsLedStringConfiguration";
            cbsLedStringConfiguration.SelectedIndex = -1;
            cbsLedStringConfiguration.SelectedItem = "";
            cbsLedStringConfiguration.Size = new System.Drawing.Size(265, 184);
            cbsLedStringConfiguration.TabIndex = 0;
            cbsLedStringConfiguration.Values = ((System.Collections.Generic.List<string>)(resources.GetObject("cbsLedStringConfiguration.Values")));
            cbsLedStringConfiguration.WidgetStatus = BorderStatus.Configuration;
            cbsLedStringConfiguration.SelectionChanged += (new System.EventHandler(cbsLedStringConfiguration_SelectionChanged));
            // 
            // tlpMiddle
            // 
            tlpMiddle.ColumnCount = 0;
            tlpMiddle.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F)));
            tlpMiddle.Controls.Add(lblLightLevelConfiguration, 2, 2);
            tlpMiddle.Controls.Add(cbsLightOutputOverTcRange, 2, 0);
            tlpMiddle.Controls.Add(gbLlcCool, 2, 3);
            tlpMiddle.Controls.Add(gbLlcWarm, 2, 10);
            tlpMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpMiddle.Location = new System.Drawing.Point(2, 150);
            tlpMiddle.Margin = new System.Windows.Forms.Padding(2);
            tlpMiddle.Name = "tlpMiddle";
            tlpMiddle.RowCount = 11;
            tlpMiddle.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F)));
            tlpMiddle.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F)));
            tlpMiddle.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 76F)));
            tlpMiddle.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 76F)));
            tlpMiddle.Size = new System.Drawing.Size(253, 266);
            tlpMiddle.TabIndex = 0;
            // 
            // lblLightLevelConfiguration
            // 
            lblLightLevelConfiguration.AutoSize = false;
            lblLightLevelConfiguration.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblLightLevelConfiguration.Bold = false;
            lblLightLevelConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLightLevelConfiguration.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
            lblLightLevelConfiguration.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblLightLevelConfiguration.Location = new System.Drawing.Point(10, 2);
            lblLightLevelConfiguration.Name = "lblLightLevelConfiguration";
            lblLightLevelConfiguration.Size = new System.Drawing.Size(267, 24);
            lblLightLevelConfiguration.TabIndex = 11;
            lblLightLevelConfiguration.Text = "lbl_ColorTemperatureOutputs";
            lblLightLevelConfiguration.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbsLightOutputOverTcRange
            // 
            cbsLightOutputOverTcRange.BackColor = System.Drawing.Color.Transparent;
            cbsLightOutputOverTcRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbsLightOutputOverTcRange.LabelText = "lbl_LLC_OUTPUT_TC_RANGE_TXT";
            cbsLightOutputOverTcRange.Location = new System.Drawing.Point(10, 154);
            cbsLightOutputOverTcRange.Name = "cbsLightOutputOverTcRange";
            cbsLightOutputOverTcRange.SelectedIndex = -1;
            cbsLightOutputOverTcRange.SelectedItem = "";
            cbsLightOutputOverTcRange.Size = new System.Drawing.Size(268, 184);
            cbsLightOutputOverTcRange.TabIndex = 18;
            cbsLightOutputOverTcRange.Values = ((System.Collections.Generic.List<string>)(resources.GetObject("cbsLightOutputOverTcRange.Values")));
            cbsLightOutputOverTcRange.WidgetStatus = BorderStatus.Configuration;
            cbsLightOutputOverTcRange.SelectionChanged += (new System.EventHandler(cbsLightOutputOverTcRange_SelectionChanged));
            // 
            // gbLlcCool
            // 
            gbLlcCool.Controls.Add(tlpLlcCool);
            gbLlcCool.Dock = System.Windows.Forms.DockStyle.Fill;
            gbLlcCool.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            gbLlcCool.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            gbLlcCool.Location = new System.Drawing.Point(10, 269);
            gbLlcCool.Name = "gbLlcCool";
            gbLlcCool.Size = new System.Drawing.Size(267, 135);
            gbLlcCool.TabIndex = 21;
            gbLlcCool.TabStop = false;
            gbLlcCool.WidgetStatus = BorderStatus.Configuration;
            // 
            // tlpLlcCool
            // 
            tlpLlcCool.ColumnCount = 10;
            tlpLlcCool.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77F)));
            tlpLlcCool.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F)));
            tlpLlcCool.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F)));
            tlpLlcCool.Controls.Add(slCoolLedLanralin, 3, 0);
            tlpLlcCool.Controls.Add(lblCoolLedUnit, 3, 2);
            tlpLlcCool.Controls.Add(tbCoolLedLm, 0, 2);
            tlpLlcCool.Controls.Add(lblCoolLanralin, 2, 0);
            tlpLlcCool.Controls.Add(lblCoolLedLm, 2, 2);
            tlpLlcCool.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpLlcCool.Location = new System.Drawing.Point(10, 5);
            tlpLlcCool.Margin = new System.Windows.Forms.Padding(2);
            tlpLlcCool.Name = "tlpLlcCool";
            tlpLlcCool.RowCount = 3;
            tlpLlcCool.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F)));
            tlpLlcCool.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F)));
            tlpLlcCool.Size = new System.Drawing.Size(270, 235);
            tlpLlcCool.TabIndex = 2;
            // 
            // slCoolLedLanralin
            // 
            slCoolLedLanralin.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            slCoolLedLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            slCoolLedLanralin.Location = new System.Drawing.Point(271, 83);
            slCoolLedLanralin.Margin = new System.Windows.Forms.Padding(10, 10, 2, 10);
            slCoolLedLanralin.Name = "slCoolLedLanralin";
            slCoolLedLanralin.Size = new System.Drawing.Size(272, 126);
            slCoolLedLanralin.TabIndex = 69;
            slCoolLedLanralin.Unit = "°C";
            slCoolLedLanralin.WidgetStatus = BorderStatus.Configuration;
            slCoolLedLanralin.ValueChangedEvent += (new System.EventHandler(slCoolLedLanralin_OnValueChanged));
            // 
            // lblCoolLedUnit
            // 
            lblCoolLedUnit.AutoSize = false;
            lblCoolLedUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolLedUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolLedUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolLedUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolLedUnit.Location = new System.Drawing.Point(271, 2);
            lblCoolLedUnit.Name = "lblCoolLedUnit";
            lblCoolLedUnit.Size = new System.Drawing.Size(273, 186);
            lblCoolLedUnit.TabIndex = 5;
            lblCoolLedUnit.Text = "lbl_LED_CLR_CHROMA_xy";
            lblCoolLedUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbCoolLedLm
            // 
            tbCoolLedLm.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbCoolLedLm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbCoolLedLm.Dock = System.Windows.Forms.DockStyle.Fill;
            tbCoolLedLm.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbCoolLedLm.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbCoolLedLm.Location = new System.Drawing.Point(237, 10);
            tbCoolLedLm.Name = "tbCoolLedLm";
            tbCoolLedLm.Size = new System.Drawing.Size(210, 21);
            tbCoolLedLm.TabIndex = 87;
            tbCoolLedLm.WidgetStatus = BorderStatus.Configuration;
            tbCoolLedLm.TextChanged += (new System.EventHandler(tbCoolLedLm_TextChanged));
            tbCoolLedLm.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            // 
            // lblCoolLanralin
            // 
            lblCoolLanralin.AutoSize = false;
            lblCoolLanralin.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolLanralin.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolLanralin.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolLanralin.Location = new System.Drawing.Point(10, 186);
            lblCoolLanralin.Name = "lblCoolLanralin";
            lblCoolLanralin.Size = new System.Drawing.Size(220, 104);
            lblCoolLanralin.TabIndex = 3;
            lblCoolLanralin.Text = "lbl_LANRALIN_TXT";
            lblCoolLanralin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCoolLedLm
            // 
            lblCoolLedLm.AutoSize = false;
            lblCoolLedLm.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCoolLedLm.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCoolLedLm.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblCoolLedLm.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCoolLedLm.Location = new System.Drawing.Point(10, 2);
            lblCoolLedLm.Name = "lblCoolLedLm";
            lblCoolLedLm.Size = new System.Drawing.Size(220, 186);
            lblCoolLedLm.TabIndex = 0;
            lblCoolLedLm.Text = "lbl_CT_OUTPUT_TXT";
            lblCoolLedLm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // gbLlcWarm
            // 
            gbLlcWarm.Controls.Add(tlpLlcWarm);
            gbLlcWarm.Dock = System.Windows.Forms.DockStyle.Fill;
            gbLlcWarm.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            gbLlcWarm.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            gbLlcWarm.Location = new System.Drawing.Point(10, 274);
            gbLlcWarm.Name = "gbLlcWarm";
            gbLlcWarm.Size = new System.Drawing.Size(267, 135);
            gbLlcWarm.TabIndex = 76;
            gbLlcWarm.TabStop = false;
            gbLlcWarm.WidgetStatus = BorderStatus.Configuration;
            // 
            // tlpLlcWarm
            // 
            tlpLlcWarm.ColumnCount = 10;
            tlpLlcWarm.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77F)));
            tlpLlcWarm.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F)));
            tlpLlcWarm.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F)));
            tlpLlcWarm.Controls.Add(slWarmLedLanralin, 3, 0);
            tlpLlcWarm.Controls.Add(lblWarmLedUnit, 3, 2);
            tlpLlcWarm.Controls.Add(tbWarmLedLm, 0, 2);
            tlpLlcWarm.Controls.Add(lblWarmLanralin, 2, 0);
            tlpLlcWarm.Controls.Add(lblWarmLedLm, 2, 2);
            tlpLlcWarm.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpLlcWarm.Location = new System.Drawing.Point(10, 5);
            tlpLlcWarm.Margin = new System.Windows.Forms.Padding(2);
            tlpLlcWarm.Name = "tlpLlcWarm";
            tlpLlcWarm.RowCount = 3;
            tlpLlcWarm.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F)));
            tlpLlcWarm.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F)));
            tlpLlcWarm.Size = new System.Drawing.Size(270, 235);
            tlpLlcWarm.TabIndex = 2;
            // 
            // slWarmLedLanralin
            // 
            slWarmLedLanralin.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            slWarmLedLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            slWarmLedLanralin.Location = new System.Drawing.Point(271, 83);
            slWarmLedLanralin.Margin = new System.Windows.Forms.Padding(10, 10, 2, 10);
            slWarmLedLanralin.Name = "slWarmLedLanralin";
            slWarmLedLanralin.Size = new System.Drawing.Size(272, 126);
            slWarmLedLanralin.TabIndex = 5;
            slWarmLedLanralin.Unit = "°C";
            slWarmLedLanralin.WidgetStatus = BorderStatus.Configuration;
            slWarmLedLanralin.ValueChangedEvent += (new System.EventHandler(slWarmLedLanralin_OnValueChanged));
            // 
            // lblWarmLedUnit
            // 
            lblWarmLedUnit.AutoSize = false;
            lblWarmLedUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmLedUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmLedUnit.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmLedUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmLedUnit.Location = new System.Drawing.Point(271, 2);
            lblWarmLedUnit.Name = "lblWarmLedUnit";
            lblWarmLedUnit.Size = new System.Drawing.Size(273, 186);
            lblWarmLedUnit.TabIndex = 79;
            lblWarmLedUnit.Text = "lbl_LED_CLR_CHROMA_xy";
            lblWarmLedUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbWarmLedLm
            // 
            tbWarmLedLm.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tbWarmLedLm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbWarmLedLm.Dock = System.Windows.Forms.DockStyle.Fill;
            tbWarmLedLm.Font = new System.Drawing.Font("Verdana", 8.25F);
            tbWarmLedLm.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
            tbWarmLedLm.Location = new System.Drawing.Point(237, 10);
            tbWarmLedLm.Name = "tbWarmLedLm";
            tbWarmLedLm.Size = new System.Drawing.Size(210, 21);
            tbWarmLedLm.TabIndex = 66;
            tbWarmLedLm.WidgetStatus = BorderStatus.Configuration;
            tbWarmLedLm.TextChanged += (new System.EventHandler(tbWarmLedLm_TextChanged));
            tbWarmLedLm.KeyPress += (new System.Windows.Forms.KeyPressEventHandler(tb_TcRatedCurrentsRatedLumen_KeyPress));
            // 
            // lblWarmLanralin
            // 
            lblWarmLanralin.AutoSize = false;
            lblWarmLanralin.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmLanralin.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmLanralin.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmLanralin.Location = new System.Drawing.Point(10, 186);
            lblWarmLanralin.Name = "lblWarmLanralin";
            lblWarmLanralin.Size = new System.Drawing.Size(220, 104);
            lblWarmLanralin.TabIndex = 15;
            lblWarmLanralin.Text = "lbl_LANRALIN_TXT";
            lblWarmLanralin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarmLedLm
            // 
            lblWarmLedLm.AutoSize = false;
            lblWarmLedLm.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblWarmLedLm.Dock = System.Windows.Forms.DockStyle.Fill;
            lblWarmLedLm.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblWarmLedLm.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblWarmLedLm.Location = new System.Drawing.Point(10, 2);
            lblWarmLedLm.Name = "lblWarmLedLm";
            lblWarmLedLm.Size = new System.Drawing.Size(220, 186);
            lblWarmLedLm.TabIndex = 14;
            lblWarmLedLm.Text = "lbl_CT_OUTPUT_TXT";
            lblWarmLedLm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tlpBottom
            // 
            tlpBottom.ColumnCount = 3;
            tlpBottom.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78F)));
            tlpBottom.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F)));
            tlpBottom.Controls.Add(lblAdditionalColorConfiguration, 0, 2);
            tlpBottom.Controls.Add(lblTcOffset, 2, 0);
            tlpBottom.Controls.Add(slTcOffset, 0, 0);
            tlpBottom.Location = new System.Drawing.Point(2, 275);
            tlpBottom.Margin = new System.Windows.Forms.Padding(2);
            tlpBottom.Name = "tlpBottom";
            tlpBottom.RowCount = 3;
            tlpBottom.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F)));
            tlpBottom.RowStyles.Add((new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F)));
            tlpBottom.Size = new System.Drawing.Size(276, 28);
            tlpBottom.TabIndex = 3;
            // 
            // lblAdditionalColorConfiguration
            // 
            lblAdditionalColorConfiguration.AutoSize = false;
            lblAdditionalColorConfiguration.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblAdditionalColorConfiguration.Bold = true;
            tlpBottom.SetColumnSpan(lblAdditionalColorConfiguration, 3);
            lblAdditionalColorConfiguration.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            lblAdditionalColorConfiguration.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblAdditionalColorConfiguration.Location = new System.Drawing.Point(10, 2);
            lblAdditionalColorConfiguration.Name = "lblAdditionalColorConfiguration";
            lblAdditionalColorConfiguration.Size = new System.Drawing.Size(277, 87);
            lblAdditionalColorConfiguration.TabIndex = 2;
            lblAdditionalColorConfiguration.Text = "lbl_MAIN_TITLE_TXT";
            lblAdditionalColorConfiguration.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTcOffset
            // 
            lblTcOffset.AutoSize = false;
            lblTcOffset.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblTcOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTcOffset.Font = new System.Drawing.Font("Verdana", 8.25F);
            lblTcOffset.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblTcOffset.Location = new System.Drawing.Point(10, 24);
            lblTcOffset.Name = "lblTcOffset";
            lblTcOffset.Size = new System.Drawing.Size(278, 104);
            lblTcOffset.TabIndex = 1;
            lblTcOffset.Text = "lbl_TC_OFFSET_TXT";
            lblTcOffset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // slTcOffset
            // 
            slTcOffset.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            slTcOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            slTcOffset.InnerMaxValue = 280;
            slTcOffset.InnerMinValue = 279;
            slTcOffset.Location = new System.Drawing.Point(198, 154);
            slTcOffset.Margin = new System.Windows.Forms.Padding(10, 10, 12, 10);
            slTcOffset.Maximum = 280;
            slTcOffset.Minimum = 279;
            slTcOffset.Name = "slTcOffset";
            slTcOffset.Size = new System.Drawing.Size(273, 126);
            slTcOffset.TabIndex = 76;
            slTcOffset.Unit = "°C";
            slTcOffset.WidgetStatus = BorderStatus.Configuration;
            slTcOffset.ValueChangedEvent += (new System.EventHandler(sl_TcOffset_OnValueChanged));
            // 
            // ZentevikFlexTuneWithoutDALI209
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 7.5F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(tlpMain);
            this.Name = "ZentevikFlexTuneWithoutDALI209";
            this.Size = new System.Drawing.Size(253, 281);
            tlpMain.ResumeLayout(false);
            tlpTop.ResumeLayout(false);
            tlpTop.PerformLayout();
            tlpMiddle.ResumeLayout(false);
            tlpMiddle.PerformLayout();
            gbLlcCool.ResumeLayout(false);
            tlpLlcCool.ResumeLayout(false);
            tlpLlcCool.PerformLayout();
            gbLlcWarm.ResumeLayout(false);
            tlpLlcWarm.ResumeLayout(false);
            tlpLlcWarm.PerformLayout();
            tlpBottom.ResumeLayout(false);
            tlpBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
