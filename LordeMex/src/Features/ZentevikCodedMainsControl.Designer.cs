using LordeMex.Features;
using LordeMex;
namespace LordeMex.Features {
	public partial class ZentevikCodedMainsControl : System.Windows.Forms.UserControl {

		#region Component Designer generated code  

		/// <summary>  
		/// Required method for Designer support - do not modify  
		/// the contents of this method with the code editor.  
		/// </summary>  
		private void InitializeComponent() {
			ZentevikLabel lblScene0;
			ZentevikLabel label6;
			ZentevikLabel label4;
			ZentevikLabel label23;
			ZentevikLabel label24;
			ZentevikLabel label14;
			ZentevikLabel label13;
			ZentevikLabel label1;
			ZentevikLabel label25;
			ZentevikLabel label12;
			ZentevikLabel label26;
			ZentevikLabel label2;
			ZentevikLabel label3;
			ZentevikLabel label27;
			ZentevikLabel label28;
			ZentevikLabel label29;
			ZentevikLabel label30;
			ZentevikLabel label9;
			ZentevikLabel label10;
			ZentevikLabel label31;
			ZentevikLabel label32;
			ZentevikLabel label11;
			ZentevikLabel label5;
			ZentevikLabel label7;
			ZentevikLabel label8;
			ZentevikLabel label33;
			ZentevikLabel lblFadeTime;
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.tlpOverrideNote = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBoxOverrideNote = new System.Windows.Forms.PictureBox();
			this.grpScenes = new ZentevikGroupBox();
			this.tlpGroups = new System.Windows.Forms.TableLayoutPanel();
			this.nudScene12 = new ZentevikNumericUpDown();
			this.nudScene2 = new ZentevikNumericUpDown();
			this.nudScene1 = new ZentevikNumericUpDown();
			this.nudScene3 = new ZentevikNumericUpDown();
			this.nudScene4 = new ZentevikNumericUpDown();
			this.nudScene5 = new ZentevikNumericUpDown();
			this.nudScene6 = new ZentevikNumericUpDown();
			this.nudScene7 = new ZentevikNumericUpDown();
			this.nudScene8 = new ZentevikNumericUpDown();
			this.nudScene9 = new ZentevikNumericUpDown();
			this.nudScene10 = new ZentevikNumericUpDown();
			this.nudScene11 = new ZentevikNumericUpDown();
			this.cbScene0KeepLastDimLevel = new ZentevikCheckBox();
			this.nudScene0 = new ZentevikNumericUpDown();
			this.enabledCheckBox = new ZentevikCheckBox();
			this.overrideCheckBox = new ZentevikCheckBox();
			this.lblPowerOnLevel = new ZentevikLabel();
			this.lblFallbackDetectionTime = new ZentevikLabel();
			this.lblFastFadeTime = new ZentevikLabel();
			this.cboFastFadeTime = new ZentevikComboBox();
			this.cboFadeTime = new ZentevikComboBox();
			this.slFallbackDetectionTime = new ZentevikSlider();
			this.slPowerOnLevel = new ZentevikSlider();
			this.lblFadeTimeValue = new ZentevikLabel();
			this.lblFastFadeTimeValue = new ZentevikLabel();
			this.lblOverrideNote = new ZentevikLabel();
			lblScene0 = new ZentevikLabel();
			label6 = new ZentevikLabel();
			label4 = new ZentevikLabel();
			label23 = new ZentevikLabel();
			label24 = new ZentevikLabel();
			label14 = new ZentevikLabel();
			label13 = new ZentevikLabel();
			label1 = new ZentevikLabel();
			label25 = new ZentevikLabel();
			label12 = new ZentevikLabel();
			label26 = new ZentevikLabel();
			label2 = new ZentevikLabel();
			label3 = new ZentevikLabel();
			label27 = new ZentevikLabel();
			label28 = new ZentevikLabel();
			label29 = new ZentevikLabel();
			label30 = new ZentevikLabel();
			label9 = new ZentevikLabel();
			label10 = new ZentevikLabel();
			label31 = new ZentevikLabel();
			label32 = new ZentevikLabel();
			label11 = new ZentevikLabel();
			label5 = new ZentevikLabel();
			label7 = new ZentevikLabel();
			label8 = new ZentevikLabel();
			label33 = new ZentevikLabel();
			lblFadeTime = new ZentevikLabel();
			this.tlpMain.SuspendLayout();
			this.tlpOverrideNote.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideNote)).BeginInit();
			this.grpScenes.SuspendLayout();
			this.tlpGroups.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScene12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene0)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.BackColor = System.Drawing.Color.Transparent;
			this.tlpMain.ColumnCount = 5;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
			this.tlpMain.Controls.Add(this.grpScenes, 0, 10);
			this.tlpMain.Controls.Add(this.enabledCheckBox, 0, 0);
			this.tlpMain.Controls.Add(this.overrideCheckBox, 0, 1);
			this.tlpMain.Controls.Add(this.lblPowerOnLevel, 0, 8);
			this.tlpMain.Controls.Add(this.lblFallbackDetectionTime, 0, 7);
			this.tlpMain.Controls.Add(this.lblFastFadeTime, 0, 5);
			this.tlpMain.Controls.Add(lblFadeTime, 0, 4);
			this.tlpMain.Controls.Add(this.cboFastFadeTime, 1, 5);
			this.tlpMain.Controls.Add(this.cboFadeTime, 1, 4);
			this.tlpMain.Controls.Add(this.slFallbackDetectionTime, 1, 7);
			this.tlpMain.Controls.Add(this.slPowerOnLevel, 1, 8);
			this.tlpMain.Controls.Add(this.lblFadeTimeValue, 2, 4);
			this.tlpMain.Controls.Add(this.lblFastFadeTimeValue, 2, 5);
			this.tlpMain.Controls.Add(this.tlpOverrideNote, 0, 2);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 12;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(423, 424);
			this.tlpMain.TabIndex = 1;
			// 
			// tlpOverrideNote
			// 
			this.tlpOverrideNote.ColumnCount = 2;
			this.tlpMain.SetColumnSpan(this.tlpOverrideNote, 4);
			this.tlpOverrideNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
			this.tlpOverrideNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
			this.tlpOverrideNote.Controls.Add(this.pictureBoxOverrideNote, 0, 0);
			this.tlpOverrideNote.Controls.Add(this.lblOverrideNote, 1, 0);
			this.tlpOverrideNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpOverrideNote.Location = new System.Drawing.Point(3, 182);
			this.tlpOverrideNote.Name = "tlpOverrideNote";
			this.tlpOverrideNote.RowCount = 1;
			this.tlpOverrideNote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
			this.tlpOverrideNote.Size = new System.Drawing.Size(425, 76);
			this.tlpOverrideNote.TabIndex = 24;
			// 
			// pictureBoxOverrideNote
			// 
			this.pictureBoxOverrideNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxOverrideNote.Image = global::LordeMex.Properties.Resources._1118050_app__11_;
			this.pictureBoxOverrideNote.Location = new System.Drawing.Point(3, 3);
			this.pictureBoxOverrideNote.Name = "pictureBoxOverrideNote";
			this.pictureBoxOverrideNote.Size = new System.Drawing.Size(69, 66);
			this.pictureBoxOverrideNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxOverrideNote.TabIndex = 0;
			this.pictureBoxOverrideNote.TabStop = false;
			this.pictureBoxOverrideNote.Visible = false;
			// 
			// grpScenes
			// 
			this.tlpMain.SetColumnSpan(this.grpScenes, 4);
			this.grpScenes.Controls.Add(this.tlpGroups);
			this.grpScenes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpScenes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpScenes.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Bold);
			this.grpScenes.Location = new System.Drawing.Point(3, 426);
			this.grpScenes.Name = "grpScenes";
			this.grpScenes.Size = new System.Drawing.Size(425, 107);
			this.grpScenes.TabIndex = 76;
			this.grpScenes.TabStop = false;
			this.grpScenes.Text = "Scene Levels (%)";
			this.grpScenes.WidgetStatus = BorderStatus.Inactive;
			// 
			// tlpGroups
			// 
			this.tlpGroups.ColumnCount = 9;
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 121F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 122F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 123F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 121F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 122F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 123F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 121F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 122F));
			this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 124F));
			this.tlpGroups.Controls.Add(lblScene0, 0, 0);
			this.tlpGroups.Controls.Add(label6, 0, 1);
			this.tlpGroups.Controls.Add(label4, 0, 2);
			this.tlpGroups.Controls.Add(label23, 0, 3);
			this.tlpGroups.Controls.Add(label24, 0, 4);
			this.tlpGroups.Controls.Add(label14, 3, 3);
			this.tlpGroups.Controls.Add(label13, 3, 2);
			this.tlpGroups.Controls.Add(label1, 3, 1);
			this.tlpGroups.Controls.Add(label25, 3, 4);
			this.tlpGroups.Controls.Add(label12, 6, 1);
			this.tlpGroups.Controls.Add(label26, 6, 4);
			this.tlpGroups.Controls.Add(this.nudScene12, 7, 4);
			this.tlpGroups.Controls.Add(label2, 6, 3);
			this.tlpGroups.Controls.Add(label3, 6, 2);
			this.tlpGroups.Controls.Add(label27, 2, 1);
			this.tlpGroups.Controls.Add(label28, 2, 2);
			this.tlpGroups.Controls.Add(label29, 2, 3);
			this.tlpGroups.Controls.Add(label30, 2, 4);
			this.tlpGroups.Controls.Add(label9, 5, 1);
			this.tlpGroups.Controls.Add(label10, 5, 2);
			this.tlpGroups.Controls.Add(label31, 5, 3);
			this.tlpGroups.Controls.Add(label32, 5, 4);
			this.tlpGroups.Controls.Add(label11, 8, 1);
			this.tlpGroups.Controls.Add(label5, 8, 2);
			this.tlpGroups.Controls.Add(label7, 8, 3);
			this.tlpGroups.Controls.Add(label8, 8, 4);
			this.tlpGroups.Controls.Add(this.nudScene2, 1, 2);
			this.tlpGroups.Controls.Add(this.nudScene1, 1, 1);
			this.tlpGroups.Controls.Add(this.nudScene3, 1, 3);
			this.tlpGroups.Controls.Add(this.nudScene4, 1, 4);
			this.tlpGroups.Controls.Add(this.nudScene5, 4, 1);
			this.tlpGroups.Controls.Add(this.nudScene6, 4, 2);
			this.tlpGroups.Controls.Add(this.nudScene7, 4, 3);
			this.tlpGroups.Controls.Add(this.nudScene8, 4, 4);
			this.tlpGroups.Controls.Add(this.nudScene9, 7, 1);
			this.tlpGroups.Controls.Add(this.nudScene10, 7, 2);
			this.tlpGroups.Controls.Add(this.nudScene11, 7, 3);
			this.tlpGroups.Controls.Add(this.cbScene0KeepLastDimLevel, 3, 0);
			this.tlpGroups.Controls.Add(label33, 2, 0);
			this.tlpGroups.Controls.Add(this.nudScene0, 1, 0);
			this.tlpGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpGroups.Location = new System.Drawing.Point(3, 5);
			this.tlpGroups.Name = "tlpGroups";
			this.tlpGroups.RowCount = 6;
			this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpGroups.Size = new System.Drawing.Size(427, 141);
			this.tlpGroups.TabIndex = 0;
			// 
			// lblScene0
			// 
			lblScene0.AutoSize = true;
			lblScene0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			lblScene0.Dock = System.Windows.Forms.DockStyle.Fill;
			lblScene0.Font = new System.Drawing.Font("Open Sans", 8.25F);
			lblScene0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			lblScene0.Location = new System.Drawing.Point(3, 0);
			lblScene0.Name = "lblScene0";
			lblScene0.Size = new System.Drawing.Size(43, 24);
			lblScene0.TabIndex = 130;
			lblScene0.Text = "Scene";
			lblScene0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label6.Dock = System.Windows.Forms.DockStyle.Fill;
			label6.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label6.Location = new System.Drawing.Point(3, 24);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(43, 73);
			label6.TabIndex = 83;
			label6.Text = "1";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label4.Dock = System.Windows.Forms.DockStyle.Fill;
			label4.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label4.Location = new System.Drawing.Point(3, 182);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(43, 73);
			label4.TabIndex = 24;
			label4.Text = "10";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label23
			// 
			label23.AutoSize = true;
			label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label23.Dock = System.Windows.Forms.DockStyle.Fill;
			label23.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label23.Location = new System.Drawing.Point(3, 210);
			label23.Name = "label23";
			label23.Size = new System.Drawing.Size(43, 73);
			label23.TabIndex = 185;
			label23.Text = "";
			label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label24
			// 
			label24.AutoSize = true;
			label24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label24.Dock = System.Windows.Forms.DockStyle.Fill;
			label24.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label24.Location = new System.Drawing.Point(3, 238);
			label24.Name = "label24";
			label24.Size = new System.Drawing.Size(43, 73);
			label24.TabIndex = 4;
			label24.Text = "";
			label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label14
			// 
			label14.AutoSize = true;
			label14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label14.Dock = System.Windows.Forms.DockStyle.Fill;
			label14.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label14.Location = new System.Drawing.Point(271, 210);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(43, 73);
			label14.TabIndex = 119;
			label14.Text = "OFF";
			label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label13
			// 
			label13.AutoSize = true;
			label13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label13.Dock = System.Windows.Forms.DockStyle.Fill;
			label13.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label13.Location = new System.Drawing.Point(271, 182);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(43, 73);
			label13.TabIndex = 184;
			label13.Text = "2";
			label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label1.Dock = System.Windows.Forms.DockStyle.Fill;
			label1.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label1.Location = new System.Drawing.Point(271, 24);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(43, 73);
			label1.TabIndex = 154;
			label1.Text = "3";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label25
			// 
			label25.AutoSize = true;
			label25.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label25.Dock = System.Windows.Forms.DockStyle.Fill;
			label25.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label25.Location = new System.Drawing.Point(271, 238);
			label25.Name = "label25";
			label25.Size = new System.Drawing.Size(43, 73);
			label25.TabIndex = 91;
			label25.Text = "";
			label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label12
			// 
			label12.AutoSize = true;
			label12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label12.Dock = System.Windows.Forms.DockStyle.Fill;
			label12.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label12.Location = new System.Drawing.Point(428, 24);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(43, 73);
			label12.TabIndex = 94;
			label12.Text = "0";
			label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label26
			// 
			label26.AutoSize = true;
			label26.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label26.Dock = System.Windows.Forms.DockStyle.Fill;
			label26.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label26.Location = new System.Drawing.Point(428, 238);
			label26.Name = "label26";
			label26.Size = new System.Drawing.Size(43, 73);
			label26.TabIndex = 23;
			label26.Text = "";
			label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// nudScene12
			// 
			this.nudScene12.BackColor = System.Drawing.Color.White;
			this.nudScene12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene12.Location = new System.Drawing.Point(429, 288);
			this.nudScene12.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene12.Name = "nudScene12";
			this.nudScene12.Size = new System.Drawing.Size(93, 21);
			this.nudScene12.TabIndex = 87;
			this.nudScene12.WidgetStatus = BorderStatus.Inactive;
			this.nudScene12.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label2.Dock = System.Windows.Forms.DockStyle.Fill;
			label2.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label2.Location = new System.Drawing.Point(428, 210);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(43, 73);
			label2.TabIndex = 125;
			label2.Text = "7";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label3.Dock = System.Windows.Forms.DockStyle.Fill;
			label3.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label3.Location = new System.Drawing.Point(428, 182);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(43, 73);
			label3.TabIndex = 126;
			label3.Text = "6";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label27
			// 
			label27.AutoSize = true;
			label27.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label27.Dock = System.Windows.Forms.DockStyle.Fill;
			label27.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label27.Location = new System.Drawing.Point(168, 24);
			label27.Name = "label27";
			label27.Size = new System.Drawing.Size(119, 73);
			label27.TabIndex = 86;
			label27.Text = "%";
			label27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label28
			// 
			label28.AutoSize = true;
			label28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label28.Dock = System.Windows.Forms.DockStyle.Fill;
			label28.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label28.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label28.Location = new System.Drawing.Point(168, 182);
			label28.Name = "label28";
			label28.Size = new System.Drawing.Size(119, 73);
			label28.TabIndex = 93;
			label28.Text = "%";
			label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label29
			// 
			label29.AutoSize = true;
			label29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label29.Dock = System.Windows.Forms.DockStyle.Fill;
			label29.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label29.Location = new System.Drawing.Point(168, 210);
			label29.Name = "label29";
			label29.Size = new System.Drawing.Size(119, 73);
			label29.TabIndex = 197;
			label29.Text = "%";
			label29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label30
			// 
			label30.AutoSize = true;
			label30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label30.Dock = System.Windows.Forms.DockStyle.Fill;
			label30.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label30.Location = new System.Drawing.Point(168, 238);
			label30.Name = "label30";
			label30.Size = new System.Drawing.Size(119, 73);
			label30.TabIndex = 62;
			label30.Text = "%";
			label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label9.Dock = System.Windows.Forms.DockStyle.Fill;
			label9.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label9.Location = new System.Drawing.Point(211, 24);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(119, 73);
			label9.TabIndex = 104;
			label9.Text = "%";
			label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label10.Dock = System.Windows.Forms.DockStyle.Fill;
			label10.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label10.Location = new System.Drawing.Point(211, 182);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(119, 73);
			label10.TabIndex = 63;
			label10.Text = "%";
			label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label31
			// 
			label31.AutoSize = true;
			label31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label31.Dock = System.Windows.Forms.DockStyle.Fill;
			label31.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label31.Location = new System.Drawing.Point(211, 210);
			label31.Name = "label31";
			label31.Size = new System.Drawing.Size(119, 73);
			label31.TabIndex = 244;
			label31.Text = "%";
			label31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label32
			// 
			label32.AutoSize = true;
			label32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label32.Dock = System.Windows.Forms.DockStyle.Fill;
			label32.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label32.Location = new System.Drawing.Point(211, 238);
			label32.Name = "label32";
			label32.Size = new System.Drawing.Size(119, 73);
			label32.TabIndex = 45;
			label32.Text = "%";
			label32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label11.Dock = System.Windows.Forms.DockStyle.Fill;
			label11.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label11.Location = new System.Drawing.Point(203, 24);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(86, 73);
			label11.TabIndex = 147;
			label11.Text = "%";
			label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label5.Dock = System.Windows.Forms.DockStyle.Fill;
			label5.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label5.Location = new System.Drawing.Point(203, 182);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(86, 73);
			label5.TabIndex = 20;
			label5.Text = "%";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label7.Dock = System.Windows.Forms.DockStyle.Fill;
			label7.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label7.Location = new System.Drawing.Point(203, 210);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(86, 73);
			label7.TabIndex = 40;
			label7.Text = "%";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label8.Dock = System.Windows.Forms.DockStyle.Fill;
			label8.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label8.Location = new System.Drawing.Point(203, 238);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(86, 73);
			label8.TabIndex = 41;
			label8.Text = "%";
			label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// nudScene2
			// 
			this.nudScene2.BackColor = System.Drawing.Color.White;
			this.nudScene2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene2.Location = new System.Drawing.Point(232, 53);
			this.nudScene2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene2.Name = "nudScene2";
			this.nudScene2.Size = new System.Drawing.Size(93, 21);
			this.nudScene2.TabIndex = 48;
			this.nudScene2.WidgetStatus = BorderStatus.Inactive;
			this.nudScene2.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene1
			// 
			this.nudScene1.BackColor = System.Drawing.Color.White;
			this.nudScene1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene1.Location = new System.Drawing.Point(232, 154);
			this.nudScene1.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene1.Name = "nudScene1";
			this.nudScene1.Size = new System.Drawing.Size(93, 21);
			this.nudScene1.TabIndex = 108;
			this.nudScene1.WidgetStatus = BorderStatus.Inactive;
			this.nudScene1.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene3
			// 
			this.nudScene3.BackColor = System.Drawing.Color.White;
			this.nudScene3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene3.Location = new System.Drawing.Point(232, 371);
			this.nudScene3.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene3.Name = "nudScene3";
			this.nudScene3.Size = new System.Drawing.Size(93, 21);
			this.nudScene3.TabIndex = 50;
			this.nudScene3.WidgetStatus = BorderStatus.Inactive;
			this.nudScene3.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene4
			// 
			this.nudScene4.BackColor = System.Drawing.Color.White;
			this.nudScene4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene4.Location = new System.Drawing.Point(232, 288);
			this.nudScene4.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene4.Name = "nudScene4";
			this.nudScene4.Size = new System.Drawing.Size(93, 21);
			this.nudScene4.TabIndex = 182;
			this.nudScene4.WidgetStatus = BorderStatus.Inactive;
			this.nudScene4.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene5
			// 
			this.nudScene5.BackColor = System.Drawing.Color.White;
			this.nudScene5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene5.Location = new System.Drawing.Point(92, 154);
			this.nudScene5.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene5.Name = "nudScene5";
			this.nudScene5.Size = new System.Drawing.Size(93, 21);
			this.nudScene5.TabIndex = 180;
			this.nudScene5.WidgetStatus = BorderStatus.Inactive;
			this.nudScene5.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene6
			// 
			this.nudScene6.BackColor = System.Drawing.Color.White;
			this.nudScene6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene6.Location = new System.Drawing.Point(92, 53);
			this.nudScene6.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene6.Name = "nudScene6";
			this.nudScene6.Size = new System.Drawing.Size(93, 21);
			this.nudScene6.TabIndex = 183;
			this.nudScene6.WidgetStatus = BorderStatus.Inactive;
			this.nudScene6.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene7
			// 
			this.nudScene7.BackColor = System.Drawing.Color.White;
			this.nudScene7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene7.Location = new System.Drawing.Point(92, 371);
			this.nudScene7.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene7.Name = "nudScene7";
			this.nudScene7.Size = new System.Drawing.Size(93, 21);
			this.nudScene7.TabIndex = 53;
			this.nudScene7.WidgetStatus = BorderStatus.Inactive;
			this.nudScene7.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene8
			// 
			this.nudScene8.BackColor = System.Drawing.Color.White;
			this.nudScene8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene8.Location = new System.Drawing.Point(92, 288);
			this.nudScene8.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene8.Name = "nudScene8";
			this.nudScene8.Size = new System.Drawing.Size(93, 21);
			this.nudScene8.TabIndex = 51;
			this.nudScene8.WidgetStatus = BorderStatus.Inactive;
			this.nudScene8.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene9
			// 
			this.nudScene9.BackColor = System.Drawing.Color.White;
			this.nudScene9.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene9.Location = new System.Drawing.Point(429, 154);
			this.nudScene9.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene9.Name = "nudScene9";
			this.nudScene9.Size = new System.Drawing.Size(93, 21);
			this.nudScene9.TabIndex = 178;
			this.nudScene9.WidgetStatus = BorderStatus.Inactive;
			this.nudScene9.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene10
			// 
			this.nudScene10.BackColor = System.Drawing.Color.White;
			this.nudScene10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene10.Location = new System.Drawing.Point(429, 53);
			this.nudScene10.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene10.Name = "nudScene10";
			this.nudScene10.Size = new System.Drawing.Size(93, 21);
			this.nudScene10.TabIndex = 157;
			this.nudScene10.WidgetStatus = BorderStatus.Inactive;
			this.nudScene10.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// nudScene11
			// 
			this.nudScene11.BackColor = System.Drawing.Color.White;
			this.nudScene11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nudScene11.Location = new System.Drawing.Point(429, 371);
			this.nudScene11.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene11.Name = "nudScene11";
			this.nudScene11.Size = new System.Drawing.Size(93, 21);
			this.nudScene11.TabIndex = 7;
			this.nudScene11.WidgetStatus = BorderStatus.Inactive;
			this.nudScene11.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// cbScene0KeepLastDimLevel
			// 
			this.cbScene0KeepLastDimLevel.Checked = false;
			this.cbScene0KeepLastDimLevel.ChildTag = null;
			this.tlpGroups.SetColumnSpan(this.cbScene0KeepLastDimLevel, 4);
			this.cbScene0KeepLastDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbScene0KeepLastDimLevel.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.cbScene0KeepLastDimLevel.LabelText = "Keep last dim level on recall";
			this.cbScene0KeepLastDimLevel.Location = new System.Drawing.Point(271, 3);
			this.cbScene0KeepLastDimLevel.Name = "cbScene0KeepLastDimLevel";
			this.cbScene0KeepLastDimLevel.ParentTag = null;
			this.cbScene0KeepLastDimLevel.Size = new System.Drawing.Size(430, 89);
			this.cbScene0KeepLastDimLevel.TabIndex = 65;
			this.cbScene0KeepLastDimLevel.WidgetStatus = BorderStatus.Inactive;
			this.cbScene0KeepLastDimLevel.CheckChangedEvent += new System.EventHandler(this.Scene0KeepLastDimLevelCheckedChanged);
			// 
			// label33
			// 
			label33.AutoSize = true;
			label33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			label33.Dock = System.Windows.Forms.DockStyle.Fill;
			label33.Font = new System.Drawing.Font("Open Sans", 8.25F);
			label33.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			label33.Location = new System.Drawing.Point(168, 0);
			label33.Name = "label33";
			label33.Size = new System.Drawing.Size(119, 24);
			label33.TabIndex = 246;
			label33.Text = "%";
			label33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// nudScene0
			// 
			this.nudScene0.BackColor = System.Drawing.Color.White;
			this.nudScene0.Location = new System.Drawing.Point(232, 6);
			this.nudScene0.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.nudScene0.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
			this.nudScene0.Name = "nudScene0";
			this.nudScene0.Size = new System.Drawing.Size(93, 21);
			this.nudScene0.TabIndex = 304;
			this.nudScene0.WidgetStatus = BorderStatus.Inactive;
			this.nudScene0.ValueChanged += new System.EventHandler(this.NumericValueChanged);
			// 
			// enabledCheckBox
			// 
			this.enabledCheckBox.Checked = false;
			this.enabledCheckBox.ChildTag = null;
			this.enabledCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.enabledCheckBox.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.enabledCheckBox.LabelText = "Enabled";
			this.enabledCheckBox.Location = new System.Drawing.Point(3, 3);
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.ParentTag = null;
			this.enabledCheckBox.Size = new System.Drawing.Size(299, 76);
			this.enabledCheckBox.TabIndex = 165;
			this.enabledCheckBox.WidgetStatus = BorderStatus.Inactive;
			this.enabledCheckBox.CheckChangedEvent += new System.EventHandler(this.OnEnabledCheckChanged);
			// 
			// overrideCheckBox
			// 
			this.overrideCheckBox.Checked = false;
			this.overrideCheckBox.ChildTag = null;
			this.overrideCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.overrideCheckBox.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.overrideCheckBox.LabelText = "Enable Control";
			this.overrideCheckBox.Location = new System.Drawing.Point(3, 24);
			this.overrideCheckBox.Name = "overrideCheckBox";
			this.overrideCheckBox.ParentTag = null;
			this.overrideCheckBox.Size = new System.Drawing.Size(299, 76);
			this.overrideCheckBox.TabIndex = 98;
			this.overrideCheckBox.WidgetStatus = BorderStatus.Inactive;
			this.overrideCheckBox.CheckChangedEvent += new System.EventHandler(this.OnOverrideCheckChanged);
			// 
			// lblPowerOnLevel
			// 
			this.lblPowerOnLevel.AutoSize = true;
			this.lblPowerOnLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblPowerOnLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPowerOnLevel.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.lblPowerOnLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblPowerOnLevel.Location = new System.Drawing.Point(3, 431);
			this.lblPowerOnLevel.Name = "lblPowerOnLevel";
			this.lblPowerOnLevel.Size = new System.Drawing.Size(299, 23);
			this.lblPowerOnLevel.TabIndex = 3;
			this.lblPowerOnLevel.Text = "Power On Level";
			this.lblPowerOnLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFallbackDetectionTime
			// 
			this.lblFallbackDetectionTime.AutoSize = true;
			this.lblFallbackDetectionTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblFallbackDetectionTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblFallbackDetectionTime.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.lblFallbackDetectionTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblFallbackDetectionTime.Location = new System.Drawing.Point(3, 290);
			this.lblFallbackDetectionTime.Name = "lblFallbackDetectionTime";
			this.lblFallbackDetectionTime.Size = new System.Drawing.Size(299, 23);
			this.lblFallbackDetectionTime.TabIndex = 2;
			this.lblFallbackDetectionTime.Text = "Fallback Detection Time";
			this.lblFallbackDetectionTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFastFadeTime
			// 
			this.lblFastFadeTime.AutoSize = true;
			this.lblFastFadeTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblFastFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblFastFadeTime.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.lblFastFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblFastFadeTime.Location = new System.Drawing.Point(3, 171);
			this.lblFastFadeTime.Name = "lblFastFadeTime";
			this.lblFastFadeTime.Size = new System.Drawing.Size(299, 73);
			this.lblFastFadeTime.TabIndex = 8;
			this.lblFastFadeTime.Text = "Fast Fade Time";
			this.lblFastFadeTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFadeTime
			// 
			lblFadeTime.AutoSize = true;
			lblFadeTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			lblFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
			lblFadeTime.Font = new System.Drawing.Font("Open Sans", 8.25F);
			lblFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			lblFadeTime.Location = new System.Drawing.Point(3, 285);
			lblFadeTime.Name = "lblFadeTime";
			lblFadeTime.Size = new System.Drawing.Size(299, 73);
			lblFadeTime.TabIndex = 0;
			lblFadeTime.Text = "";
			lblFadeTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cboFastFadeTime
			// 
			this.cboFastFadeTime.BackColor = System.Drawing.Color.White;
			this.cboFastFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cboFastFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFastFadeTime.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.cboFastFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboFastFadeTime.FormattingEnabled = true;
			this.cboFastFadeTime.Items.AddRange(new object[] {
            "OFF",
            "ON"});
			this.cboFastFadeTime.Location = new System.Drawing.Point(432, 167);
			this.cboFastFadeTime.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
			this.cboFastFadeTime.Name = "cboFastFadeTime";
			this.cboFastFadeTime.Size = new System.Drawing.Size(257, 76);
			this.cboFastFadeTime.TabIndex = 27;
			this.cboFastFadeTime.WidgetStatus = BorderStatus.Inactive;
			this.cboFastFadeTime.SelectedIndexChanged += new System.EventHandler(this.FastFadeTimeChanged);
			// 
			// cboFadeTime
			// 
			this.cboFadeTime.BackColor = System.Drawing.Color.White;
			this.cboFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cboFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFadeTime.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.cboFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboFadeTime.FormattingEnabled = true;
			this.cboFadeTime.Items.AddRange(new object[] {
            "OFF",
            "ON"});
			this.cboFadeTime.Location = new System.Drawing.Point(432, 37);
			this.cboFadeTime.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
			this.cboFadeTime.Name = "cboFadeTime";
			this.cboFadeTime.Size = new System.Drawing.Size(257, 76);
			this.cboFadeTime.TabIndex = 89;
			this.cboFadeTime.WidgetStatus = BorderStatus.Inactive;
			this.cboFadeTime.SelectedIndexChanged += new System.EventHandler(this.FadeTimeChanged);
			// 
			// slFallbackDetectionTime
			// 
			this.slFallbackDetectionTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tlpMain.SetColumnSpan(this.slFallbackDetectionTime, 4);
			this.slFallbackDetectionTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slFallbackDetectionTime.Location = new System.Drawing.Point(326, 433);
			this.slFallbackDetectionTime.Name = "slFallbackDetectionTime";
			this.slFallbackDetectionTime.Size = new System.Drawing.Size(434, 184);
			this.slFallbackDetectionTime.TabIndex = 186;
			this.slFallbackDetectionTime.Unit = "Sec";
			this.slFallbackDetectionTime.WidgetStatus = BorderStatus.Inactive;
			this.slFallbackDetectionTime.ValueChangedEvent += new System.EventHandler(this.sl_ValueChanged_DetectionTime);
			// 
			// slPowerOnLevel
			// 
			this.slPowerOnLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tlpMain.SetColumnSpan(this.slPowerOnLevel, 4);
			this.slPowerOnLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slPowerOnLevel.Location = new System.Drawing.Point(326, 287);
			this.slPowerOnLevel.Name = "slPowerOnLevel";
			this.slPowerOnLevel.Size = new System.Drawing.Size(434, 184);
			this.slPowerOnLevel.TabIndex = 73;
			this.slPowerOnLevel.Unit = "%";
			this.slPowerOnLevel.WidgetStatus = BorderStatus.Inactive;
			this.slPowerOnLevel.ValueChangedEvent += new System.EventHandler(this.sl_ValueChanged_PowerOnLevel);
			// 
			// lblFadeTimeValue
			// 
			this.lblFadeTimeValue.AutoSize = true;
			this.lblFadeTimeValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblFadeTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblFadeTimeValue.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.lblFadeTimeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblFadeTimeValue.Location = new System.Drawing.Point(435, 285);
			this.lblFadeTimeValue.Name = "lblFadeTimeValue";
			this.lblFadeTimeValue.Size = new System.Drawing.Size(37, 73);
			this.lblFadeTimeValue.TabIndex = 130;
			this.lblFadeTimeValue.Text = "OFF";
			this.lblFadeTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFastFadeTimeValue
			// 
			this.lblFastFadeTimeValue.AutoSize = true;
			this.lblFastFadeTimeValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblFastFadeTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblFastFadeTimeValue.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.lblFastFadeTimeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblFastFadeTimeValue.Location = new System.Drawing.Point(435, 171);
			this.lblFastFadeTimeValue.Name = "lblFastFadeTimeValue";
			this.lblFastFadeTimeValue.Size = new System.Drawing.Size(37, 73);
			this.lblFastFadeTimeValue.TabIndex = 83;
			this.lblFastFadeTimeValue.Text = "OFF";
			this.lblFastFadeTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblOverrideNote
			// 
			this.lblOverrideNote.AutoSize = true;
			this.lblOverrideNote.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblOverrideNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblOverrideNote.Font = new System.Drawing.Font("Open Sans", 8.25F);
			this.lblOverrideNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblOverrideNote.Location = new System.Drawing.Point(98, 0);
			this.lblOverrideNote.Name = "lblOverrideNote";
			this.lblOverrideNote.Size = new System.Drawing.Size(436, 76);
			this.lblOverrideNote.TabIndex = 1;
			this.lblOverrideNote.Text = "Please ensure Local Override switch is set to OFF";
			this.lblOverrideNote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblOverrideNote.Visible = false;
			// 
			// CodedMainsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpMain);
			this.Name = "CodedMainsControl";
			this.Size = new System.Drawing.Size(423, 424);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tlpOverrideNote.ResumeLayout(false);
			this.tlpOverrideNote.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideNote)).EndInit();
			this.grpScenes.ResumeLayout(false);
			this.tlpGroups.ResumeLayout(false);
			this.tlpGroups.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScene12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScene0)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Controls

		#region Specific
		private ZentevikNumericUpDown nudScene12;
		private ZentevikNumericUpDown nudScene2;
		private ZentevikNumericUpDown nudScene1;
		private ZentevikNumericUpDown nudScene3;
		private ZentevikNumericUpDown nudScene4;
		private ZentevikNumericUpDown nudScene5;
		private ZentevikNumericUpDown nudScene6;
		private ZentevikNumericUpDown nudScene7;
		private ZentevikNumericUpDown nudScene8;
		private ZentevikNumericUpDown nudScene9;
		private ZentevikNumericUpDown nudScene10;
		private ZentevikNumericUpDown nudScene11;
		private ZentevikCheckBox cbScene0KeepLastDimLevel;
		private ZentevikNumericUpDown nudScene0;
		#endregion
		#region Common
		private ZentevikCheckBox enabledCheckBox;
		private ZentevikCheckBox overrideCheckBox;
		private ZentevikLabel lblPowerOnLevel;
		private ZentevikLabel lblFallbackDetectionTime;
		private ZentevikLabel lblFastFadeTime;

		private ZentevikComboBox cboFastFadeTime;
		private ZentevikComboBox cboFadeTime;

		private ZentevikSlider slFallbackDetectionTime;
		private ZentevikSlider slPowerOnLevel;

		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.TableLayoutPanel tlpOverrideNote;

		private System.Windows.Forms.TableLayoutPanel tlpGroups;
		private ZentevikGroupBox grpScenes;
		private ZentevikLabel lblFadeTimeValue;
		private ZentevikLabel lblFastFadeTimeValue;
		private System.Windows.Forms.PictureBox pictureBoxOverrideNote;
		private ZentevikLabel lblOverrideNote;
		#endregion
		#endregion
	}
}
