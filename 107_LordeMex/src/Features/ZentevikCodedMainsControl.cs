using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZentevikGenericPredefined.Features;
using Utility;
using LordeMex.Features.Helpers;
using LordeMex.Zentevik2010.Helpers;
using LordeMex.Features.Properties;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikCodedMainsControl : UserControl
    {
        const byte MASK = 0xFF;

        /// <summary>
        /// Decorators follow the same order as the status fields below: override, fade time, fast
        /// fade time, fallback detection time, power-on level, scenes.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorOverride;
        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFastFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFallbackDetectionTime;
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel;
        /// <summary>
        /// Each decorator is readonly and belongs to one setting, so a setting's border status
        /// cannot be moved to another setting later.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorScenes;

        /// <summary>
        /// Keys are fade time codes and values are their display text, so the combo boxes can show
        /// seconds while storing the code.
        /// </summary>
        private Dictionary< int , string> _fadeTimeSeconds;
        private Dictionary< int, string> _fastFadeTimeSeconds;

        private bool _showEnabled;
        private bool _showOverride;

        private bool _overrideHandledByInterfaceSelection;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        /// <summary>
        /// While true, changes made in code should not be raised as user change events.
        /// </summary>
        private bool _holdEvents;

        private bool _override;
        private BorderStatus _overrideStatus;
        private string _overrideStatusMessage;

        private int _fadeTime;
        private BorderStatus _fadeTimeStatus;
        private string _fadeTimeStatusMessage;

        private int _fastFadeTime;
        private BorderStatus _fastFadeTimeStatus;
        private string _fastFadeTimeStatusMessage;

        private int _fallbackDetectionTime;
        /// <summary>
        /// Max and min are kept next to the value to set the slider's range; the value is expected
        /// to stay within them.
        /// </summary>
        private int _fallbackDetectionTimeMax;
        private int _fallbackDetectionTimeMin;
        private BorderStatus _fallbackDetectionTimeStatus;
        private string _fallbackDetectionTimeStatusMessage;

        private int _powerOnLevel;
        private int _powerOnLevelMax;
        private int _powerOnLevelMin;
        private BorderStatus _powerOnLevelStatus;
        private string _powerOnLevelStatusMessage;

        /// <summary>
        /// One status and one message cover all thirteen scene boxes together, unlike the other
        /// settings, which each have their own.
        /// </summary>
        private BorderStatus _sceneStatus;
        private string _sceneStatusMessage;

        byte _scene0;
        byte _scene1;
        byte _scene2;
        byte _scene3;
        byte _scene4;
        byte _scene5;
        byte _scene6;
        byte _scene7;
        byte _scene8;
        byte _scene9;
        byte _scene10;
        byte _scene11;
        /// <summary>
        /// Thirteen scene levels, 0 to 12, each held as a byte so it matches the 0 to 255 range set
        /// on its numeric box in the layout code.
        /// </summary>
        byte _scene12;

        public event EventHandler ChangedEnable;
        public event EventHandler ChangedOverride;
        public event EventHandler ChangedFadeTime;
        public event EventHandler ChangedFastFadeTime;
        /// <summary>
        /// Carries the changed setting in its arguments, while the other events carry no data.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedProperty;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing) {
            // The designer container is only created when components need it, so it may still be
            // null here.
            if( disposing && ( components != null)) {
                components.Dispose();
            }

            base.Dispose( disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpOverrideNote = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxOverrideNote = new System.Windows.Forms.PictureBox();
            this.lblOverrideNote = new ZentevikLabel();
            this.overrideCheckBox = new ZentevikCheckBox();
            this.enabledCheckBox = new ZentevikCheckBox();
            this.cboFadeTime = new ZentevikComboBox();
            this.cboFastFadeTime = new ZentevikComboBox();
            this.slFallbackDetectionTime = new ZentevikSlider();
            this.lblFallbackDetectionTime = new ZentevikLabel();
            this.slPowerOnLevel = new ZentevikSlider();
            this.lblPowerOnLevel = new ZentevikLabel();
            this.lblFastFadeTime = new ZentevikLabel();
            this.grpScenes = new ZentevikGroupBox();
            this.tlpGroups = new System.Windows.Forms.TableLayoutPanel();
            this.nudScene12 = new ZentevikNumericUpDown();
            this.nudScene0 = new ZentevikNumericUpDown();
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
            this.lblFadeTimeValue = new ZentevikLabel();
            this.lblFastFadeTimeValue = new ZentevikLabel();
            this.tlpMain.SuspendLayout();
            this.tlpOverrideNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideNote)).BeginInit();
            this.grpScenes.SuspendLayout();
            this.tlpGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.tlpOverrideNote, 0, 1);
            this.tlpMain.Controls.Add(this.overrideCheckBox, 0, 2);
            this.tlpMain.Controls.Add(this.enabledCheckBox, 0, 0);
            this.tlpMain.Controls.Add(this.cboFadeTime, 1, 3);
            this.tlpMain.Controls.Add(this.cboFastFadeTime, 1, 4);
            this.tlpMain.Controls.Add(this.slFallbackDetectionTime, 1, 5);
            this.tlpMain.Controls.Add(this.lblFallbackDetectionTime, 0, 5);
            this.tlpMain.Controls.Add(this.slPowerOnLevel, 1, 6);
            this.tlpMain.Controls.Add(this.lblPowerOnLevel, 0, 6);
            this.tlpMain.Controls.Add(this.lblFastFadeTime, 0, 4);
            this.tlpMain.Controls.Add(this.grpScenes, 0, 7);
            this.tlpMain.Controls.Add(this.lblFadeTimeValue, 0, 3);
            this.tlpMain.Controls.Add(this.lblFastFadeTimeValue, 0, 4);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(0, 3, 20, 0);
            this.tlpMain.RowCount = 8;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(323, 369);
            this.tlpMain.TabIndex = 0;
            // 
            // tlpOverrideNote
            // 
            this.tlpOverrideNote.ColumnCount = 2;
            this.tlpMain.SetColumnSpan(this.tlpOverrideNote, 2);
            this.tlpOverrideNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpOverrideNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOverrideNote.Controls.Add(this.pictureBoxOverrideNote, 0, 0);
            this.tlpOverrideNote.Controls.Add(this.lblOverrideNote, 1, 0);
            this.tlpOverrideNote.ForeColor = System.Drawing.Color.DarkOrange;
            this.tlpOverrideNote.Location = new System.Drawing.Point(3, 26);
            this.tlpOverrideNote.Name = "tlpOverrideNote";
            this.tlpOverrideNote.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tlpOverrideNote.RowCount = 1;
            this.tlpOverrideNote.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOverrideNote.Size = new System.Drawing.Size(314, 55);
            this.tlpOverrideNote.TabIndex = 15;
            this.tlpOverrideNote.Visible = false;
            // 
            // pictureBoxOverrideNote
            // 
            this.pictureBoxOverrideNote.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBoxOverrideNote.BackColor = System.Drawing.Color.White;
            this.pictureBoxOverrideNote.Image = Resources.ICO_warning_16x16;
            this.pictureBoxOverrideNote.Location = new System.Drawing.Point(3, 4);
            this.pictureBoxOverrideNote.Name = "pictureBoxOverrideNote";
            this.pictureBoxOverrideNote.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxOverrideNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxOverrideNote.TabIndex = 16;
            this.pictureBoxOverrideNote.TabStop = false;
            this.pictureBoxOverrideNote.WaitOnLoad = true;
            // 
            // lblOverrideNote
            // 
            this.lblOverrideNote.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblOverrideNote.AutoSize = true;
            this.lblOverrideNote.ColoringEnabled = true;
            this.lblOverrideNote.EnableDarkOrangeMode = true;
            this.lblOverrideNote.Location = new System.Drawing.Point(28, 4);
            this.lblOverrideNote.Name = "lblOverrideNote";
            this.lblOverrideNote.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(215)))));
            this.lblOverrideNote.Size = new System.Drawing.Size(255, 39);
            this.lblOverrideNote.TabIndex = 17;
            this.lblOverrideNote.Text = "Make sure that the Override setting on the Zentevik Multi Control interface is the" +
    " same otherwise this interface will freeze";
            this.lblOverrideNote.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // overrideCheckBox
            // 
            this.overrideCheckBox.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.overrideCheckBox, 2);
            this.overrideCheckBox.ColoringEnabled = true;
            this.overrideCheckBox.Location = new System.Drawing.Point(3, 87);
            this.overrideCheckBox.Name = "overrideCheckBox";
            this.overrideCheckBox.Size = new System.Drawing.Size(127, 19);
            this.overrideCheckBox.TabIndex = 1;
            this.overrideCheckBox.Text = "Override  interface";
            this.overrideCheckBox.UseVisualStyleBackColor = false;
            // 
            // enabledCheckBox
            // 
            this.enabledCheckBox.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.enabledCheckBox, 2);
            this.enabledCheckBox.ColoringEnabled = true;
            this.enabledCheckBox.Location = new System.Drawing.Point(3, 6);
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.Size = new System.Drawing.Size(130, 19);
            this.enabledCheckBox.TabIndex = 0;
            this.enabledCheckBox.Text = "Enabled  MainsControl";
            this.enabledCheckBox.UseVisualStyleBackColor = false;
            // 
            // cboFadeTime
            // 
            this.cboFadeTime.AutoSizeCustomMode = false;
            this.cboFadeTime.DisplayMember = "ValueDisplay";
            this.cboFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFadeTime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboFadeTime.FormattingEnabled = true;
            this.cboFadeTime.Location = new System.Drawing.Point(156, 114);
            this.cboFadeTime.Name = "cboFadeTime";
            this.cboFadeTime.Size = new System.Drawing.Size(151, 21);
            this.cboFadeTime.TabIndex = 5;
            this.cboFadeTime.ValueMember = "ValueGet";
            // 
            // cboFastFadeTime
            // 
            this.cboFastFadeTime.AutoSizeCustomMode = false;
            this.cboFastFadeTime.DisplayMember = "ValueDisplay";
            this.cboFastFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboFastFadeTime.FormattingEnabled = true;
            this.cboFastFadeTime.Location = new System.Drawing.Point(156, 141);
            this.cboFastFadeTime.Name = "cboFastFadeTime";
            this.cboFastFadeTime.Size = new System.Drawing.Size(151, 21);
            this.cboFastFadeTime.TabIndex = 7;
            this.cboFastFadeTime.ValueMember = "ValueGet";
            // 
            // slFallbackDetectionTime
            // 
            this.slFallbackDetectionTime.Bumps = 10L;
            this.slFallbackDetectionTime.DockStyle = System.Windows.Forms.DockStyle.Fill;
            this.slFallbackDetectionTime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.slFallbackDetectionTime.Location = new System.Drawing.Point(156, 168);
            this.slFallbackDetectionTime.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.slFallbackDetectionTime.MaximumClientWidth = 0;
            this.slFallbackDetectionTime.MaximumTextBoxWidth = 0;
            this.slFallbackDetectionTime.MinimumClientWidth = 0;
            this.slFallbackDetectionTime.Name = "slFallbackDetectionTime";
            this.slFallbackDetectionTime.Size = new System.Drawing.Size(151, 53);
            this.slFallbackDetectionTime.TabIndex = 9;
            this.slFallbackDetectionTime.TextBoxLabel = "seconds";
            this.slFallbackDetectionTime.Value = 0;
            // 
            // lblFallbackDetectionTime
            // 
            this.lblFallbackDetectionTime.AutoSize = true;
            this.lblFallbackDetectionTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFallbackDetectionTime.Location = new System.Drawing.Point(6, 171);
            this.lblFallbackDetectionTime.Name = "lblFallbackDetectionTime";
            this.lblFallbackDetectionTime.Size = new System.Drawing.Size(144, 13);
            this.lblFallbackDetectionTime.TabIndex = 8;
            this.lblFallbackDetectionTime.Text = "Fallback Detection Time";
            this.lblFallbackDetectionTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // slPowerOnLevel
            // 
            this.slPowerOnLevel.Bumps = 10L;
            this.slPowerOnLevel.DockStyle = System.Windows.Forms.DockStyle.Fill;
            this.slPowerOnLevel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.slPowerOnLevel.Location = new System.Drawing.Point(156, 227);
            this.slPowerOnLevel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.slPowerOnLevel.MaximumClientWidth = 0;
            this.slPowerOnLevel.MaximumTextBoxWidth = 0;
            this.slPowerOnLevel.MinimumClientWidth = 0;
            this.slPowerOnLevel.Name = "slPowerOnLevel";
            this.slPowerOnLevel.Size = new System.Drawing.Size(151, 53);
            this.slPowerOnLevel.TabIndex = 11;
            this.slPowerOnLevel.TextBoxLabel = "";
            this.slPowerOnLevel.Value = 0;
            // 
            // lblPowerOnLevel
            // 
            this.lblPowerOnLevel.AutoSize = true;
            this.lblPowerOnLevel.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPowerOnLevel.Location = new System.Drawing.Point(6, 230);
            this.lblPowerOnLevel.Name = "lblPowerOnLevel";
            this.lblPowerOnLevel.Size = new System.Drawing.Size(144, 13);
            this.lblPowerOnLevel.TabIndex = 10;
            this.lblPowerOnLevel.Text = "Power On Level";
            this.lblPowerOnLevel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFastFadeTime
            // 
            this.lblFastFadeTime.AutoSize = true;
            this.lblFastFadeTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFastFadeTime.Location = new System.Drawing.Point(6, 145);
            this.lblFastFadeTime.Name = "lblFastFadeTime";
            this.lblFastFadeTime.Size = new System.Drawing.Size(144, 13);
            this.lblFastFadeTime.TabIndex = 6;
            this.lblFastFadeTime.Text = "Fast Fade Time";
            this.lblFastFadeTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblFastFadeTime.Visible = false;
            // 
            // grpScenes
            // 
            this.grpScenes.AutoSize = true;
            this.grpScenes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.SetColumnSpan(this.grpScenes, 2);
            this.grpScenes.Controls.Add(this.tlpGroups);
            this.grpScenes.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpScenes.Location = new System.Drawing.Point(6, 286);
            this.grpScenes.Margin = new System.Windows.Forms.Padding(6, 3, 0, 3);
            this.grpScenes.Name = "grpScenes";
            this.grpScenes.Size = new System.Drawing.Size(297, 80);
            this.grpScenes.TabIndex = 12;
            this.grpScenes.TabStop = false;
            this.grpScenes.Text = "Scene Levels";
            // 
            // tlpGroups
            // 
            this.tlpGroups.AutoSize = true;
            this.tlpGroups.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpGroups.ColumnCount = 5;
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpGroups.Controls.Add(this.nudScene12, 4, 2);
            this.tlpGroups.Controls.Add(this.nudScene0, 0, 1);
            this.tlpGroups.Controls.Add(this.nudScene2, 2, 1);
            this.tlpGroups.Controls.Add(this.nudScene1, 1, 1);
            this.tlpGroups.Controls.Add(this.nudScene3, 3, 1);
            this.tlpGroups.Controls.Add(this.nudScene4, 4, 1);
            this.tlpGroups.Controls.Add(this.nudScene5, 0, 2);
            this.tlpGroups.Controls.Add(this.nudScene6, 1, 2);
            this.tlpGroups.Controls.Add(this.nudScene7, 2, 2);
            this.tlpGroups.Controls.Add(this.nudScene8, 3, 2);
            this.tlpGroups.Controls.Add(this.nudScene9, 4, 0);
            this.tlpGroups.Controls.Add(this.nudScene10, 3, 0);
            this.tlpGroups.Controls.Add(this.nudScene11, 2, 0);
            this.tlpGroups.Controls.Add(this.cbScene0KeepLastDimLevel, 0, 3);
            this.tlpGroups.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpGroups.Location = new System.Drawing.Point(3, 16);
            this.tlpGroups.Name = "tlpGroups";
            this.tlpGroups.RowCount = 4;
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpGroups.Size = new System.Drawing.Size(291, 61);
            this.tlpGroups.TabIndex = 12;
            // 
            // nudScene12
            // 
            this.nudScene12.ControlWidth = 50;
            this.nudScene12.DisableAllCFT = false;
            this.nudScene12.HeaderLabelFirstWidth = 20;
            this.nudScene12.HeaderSecondLabelText = "";
            this.nudScene12.HeaderSecondLabelWidth = 36;
            this.nudScene12.Location = new System.Drawing.Point(217, 33);
            this.nudScene12.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene12.MaximumValue = ((short)(255));
            this.nudScene12.MinimumValue = ((short)(0));
            this.nudScene12.Name = "nudScene12";
            this.nudScene12.Size = new System.Drawing.Size(71, 30);
            this.nudScene12.TabIndex = 25;
            this.nudScene12.Value = ((short)(0));
            // 
            // nudScene0
            // 
            this.nudScene0.ControlWidth = 50;
            this.nudScene0.DisableAllCFT = false;
            this.nudScene0.HeaderLabelFirstWidth = 20;
            this.nudScene0.HeaderSecondLabelText = "";
            this.nudScene0.HeaderSecondLabelWidth = 36;
            this.nudScene0.Location = new System.Drawing.Point(1, 5);
            this.nudScene0.Margin = new System.Windows.Forms.Padding(1, 5, 3, 1);
            this.nudScene0.MaximumValue = ((short)(255));
            this.nudScene0.MinimumValue = ((short)(0));
            this.nudScene0.Name = "nudScene0";
            this.nudScene0.Size = new System.Drawing.Size(71, 30);
            this.nudScene0.TabIndex = 13;
            this.nudScene0.Value = ((short)(0));
            // 
            // nudScene2
            // 
            this.nudScene2.ControlWidth = 50;
            this.nudScene2.DisableAllCFT = false;
            this.nudScene2.HeaderLabelFirstWidth = 20;
            this.nudScene2.HeaderSecondLabelText = "";
            this.nudScene2.HeaderSecondLabelWidth = 36;
            this.nudScene2.Location = new System.Drawing.Point(147, 5);
            this.nudScene2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene2.MaximumValue = ((short)(255));
            this.nudScene2.MinimumValue = ((short)(0));
            this.nudScene2.Name = "nudScene2";
            this.nudScene2.Size = new System.Drawing.Size(71, 30);
            this.nudScene2.TabIndex = 15;
            this.nudScene2.Value = ((short)(0));
            // 
            // nudScene1
            // 
            this.nudScene1.ControlWidth = 50;
            this.nudScene1.DisableAllCFT = false;
            this.nudScene1.HeaderLabelFirstWidth = 20;
            this.nudScene1.HeaderSecondLabelText = "";
            this.nudScene1.HeaderSecondLabelWidth = 36;
            this.nudScene1.Location = new System.Drawing.Point(78, 5);
            this.nudScene1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene1.MaximumValue = ((short)(255));
            this.nudScene1.MinimumValue = ((short)(0));
            this.nudScene1.Name = "nudScene1";
            this.nudScene1.Size = new System.Drawing.Size(71, 30);
            this.nudScene1.TabIndex = 14;
            this.nudScene1.Value = ((short)(0));
            // 
            // nudScene3
            // 
            this.nudScene3.ControlWidth = 50;
            this.nudScene3.DisableAllCFT = false;
            this.nudScene3.HeaderLabelFirstWidth = 20;
            this.nudScene3.HeaderSecondLabelText = "";
            this.nudScene3.HeaderSecondLabelWidth = 36;
            this.nudScene3.Location = new System.Drawing.Point(216, 5);
            this.nudScene3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene3.MaximumValue = ((short)(255));
            this.nudScene3.MinimumValue = ((short)(0));
            this.nudScene3.Name = "nudScene3";
            this.nudScene3.Size = new System.Drawing.Size(71, 30);
            this.nudScene3.TabIndex = 16;
            this.nudScene3.Value = ((short)(0));
            // 
            // nudScene4
            // 
            this.nudScene4.ControlWidth = 50;
            this.nudScene4.DisableAllCFT = false;
            this.nudScene4.HeaderLabelFirstWidth = 20;
            this.nudScene4.HeaderSecondLabelText = "";
            this.nudScene4.HeaderSecondLabelWidth = 36;
            this.nudScene4.Location = new System.Drawing.Point(286, 5);
            this.nudScene4.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene4.MaximumValue = ((short)(255));
            this.nudScene4.MinimumValue = ((short)(0));
            this.nudScene4.Name = "nudScene4";
            this.nudScene4.Size = new System.Drawing.Size(71, 30);
            this.nudScene4.TabIndex = 17;
            this.nudScene4.Value = ((short)(0));
            // 
            // nudScene5
            // 
            this.nudScene5.ControlWidth = 50;
            this.nudScene5.DisableAllCFT = false;
            this.nudScene5.HeaderLabelFirstWidth = 20;
            this.nudScene5.HeaderSecondLabelText = "";
            this.nudScene5.HeaderSecondLabelWidth = 36;
            this.nudScene5.Location = new System.Drawing.Point(1, 35);
            this.nudScene5.Margin = new System.Windows.Forms.Padding(1, 5, 3, 1);
            this.nudScene5.MaximumValue = ((short)(255));
            this.nudScene5.MinimumValue = ((short)(0));
            this.nudScene5.Name = "nudScene5";
            this.nudScene5.Size = new System.Drawing.Size(71, 30);
            this.nudScene5.TabIndex = 18;
            this.nudScene5.Value = ((short)(0));
            // 
            // nudScene6
            // 
            this.nudScene6.ControlWidth = 50;
            this.nudScene6.DisableAllCFT = false;
            this.nudScene6.HeaderLabelFirstWidth = 20;
            this.nudScene6.HeaderSecondLabelText = "";
            this.nudScene6.HeaderSecondLabelWidth = 36;
            this.nudScene6.Location = new System.Drawing.Point(78, 35);
            this.nudScene6.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene6.MaximumValue = ((short)(255));
            this.nudScene6.MinimumValue = ((short)(0));
            this.nudScene6.Name = "nudScene6";
            this.nudScene6.Size = new System.Drawing.Size(71, 30);
            this.nudScene6.TabIndex = 19;
            this.nudScene6.Value = ((short)(0));
            // 
            // nudScene7
            // 
            this.nudScene7.ControlWidth = 50;
            this.nudScene7.DisableAllCFT = false;
            this.nudScene7.HeaderLabelFirstWidth = 20;
            this.nudScene7.HeaderSecondLabelText = "";
            this.nudScene7.HeaderSecondLabelWidth = 36;
            this.nudScene7.Location = new System.Drawing.Point(147, 35);
            this.nudScene7.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene7.MaximumValue = ((short)(255));
            this.nudScene7.MinimumValue = ((short)(0));
            this.nudScene7.Name = "nudScene7";
            this.nudScene7.Size = new System.Drawing.Size(71, 30);
            this.nudScene7.TabIndex = 20;
            this.nudScene7.Value = ((short)(0));
            // 
            // nudScene8
            // 
            this.nudScene8.ControlWidth = 50;
            this.nudScene8.DisableAllCFT = false;
            this.nudScene8.HeaderLabelFirstWidth = 20;
            this.nudScene8.HeaderSecondLabelText = "";
            this.nudScene8.HeaderSecondLabelWidth = 36;
            this.nudScene8.Location = new System.Drawing.Point(217, 35);
            this.nudScene8.Margin = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.nudScene8.MaximumValue = ((short)(255));
            this.nudScene8.MinimumValue = ((short)(0));
            this.nudScene8.Name = "nudScene8";
            this.nudScene8.Size = new System.Drawing.Size(71, 30);
            this.nudScene8.TabIndex = 21;
            this.nudScene8.Value = ((short)(0));
            // 
            // nudScene9
            // 
            this.nudScene9.ControlWidth = 50;
            this.nudScene9.DisableAllCFT = false;
            this.nudScene9.HeaderLabelFirstWidth = 20;
            this.nudScene9.HeaderSecondLabelText = "";
            this.nudScene9.HeaderSecondLabelWidth = 36;
            this.nudScene9.Location = new System.Drawing.Point(286, 1);
            this.nudScene9.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.nudScene9.MaximumValue = ((short)(255));
            this.nudScene9.MinimumValue = ((short)(0));
            this.nudScene9.Name = "nudScene9";
            this.nudScene9.Size = new System.Drawing.Size(72, 30);
            this.nudScene9.TabIndex = 23;
            this.nudScene9.Value = ((short)(0));
            // 
            // nudScene10
            // 
            this.nudScene10.ControlWidth = 50;
            this.nudScene10.DisableAllCFT = false;
            this.nudScene10.HeaderLabelFirstWidth = 20;
            this.nudScene10.HeaderSecondLabelText = "";
            this.nudScene10.HeaderSecondLabelWidth = 36;
            this.nudScene10.Location = new System.Drawing.Point(216, 1);
            this.nudScene10.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.nudScene10.MaximumValue = ((short)(255));
            this.nudScene10.MinimumValue = ((short)(0));
            this.nudScene10.Name = "nudScene10";
            this.nudScene10.Size = new System.Drawing.Size(72, 30);
            this.nudScene10.TabIndex = 24;
            this.nudScene10.Value = ((short)(0));
            // 
            // nudScene11
            // 
            this.nudScene11.ControlWidth = 50;
            this.nudScene11.DisableAllCFT = false;
            this.nudScene11.HeaderLabelFirstWidth = 20;
            this.nudScene11.HeaderSecondLabelText = "";
            this.nudScene11.HeaderSecondLabelWidth = 36;
            this.nudScene11.Location = new System.Drawing.Point(147, 1);
            this.nudScene11.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.nudScene11.MaximumValue = ((short)(255));
            this.nudScene11.MinimumValue = ((short)(0));
            this.nudScene11.Name = "nudScene11";
            this.nudScene11.Size = new System.Drawing.Size(71, 30);
            this.nudScene11.TabIndex = 22;
            this.nudScene11.Value = ((short)(0));
            // 
            // cbScene0KeepLastDimLevel
            // 
            this.cbScene0KeepLastDimLevel.AutoSize = true;
            this.tlpGroups.SetColumnSpan(this.cbScene0KeepLastDimLevel, 5);
            this.cbScene0KeepLastDimLevel.ColoringEnabled = true;
            this.cbScene0KeepLastDimLevel.Location = new System.Drawing.Point(3, 65);
            this.cbScene0KeepLastDimLevel.Name = "cbScene0KeepLastDimLevel";
            this.cbScene0KeepLastDimLevel.Size = new System.Drawing.Size(162, 17);
            this.cbScene0KeepLastDimLevel.TabIndex = 20;
            this.cbScene0KeepLastDimLevel.Text = "Scene 0 Keep last dim level";
            this.cbScene0KeepLastDimLevel.UseVisualStyleBackColor = false;
            // 
            // lblFadeTimeValue
            // 
            this.lblFadeTimeValue.AutoSize = true;
            this.lblFadeTimeValue.Location = new System.Drawing.Point(6, 117);
            this.lblFadeTimeValue.Name = "lblFadeTimeValue";
            this.lblFadeTimeValue.Size = new System.Drawing.Size(33, 13);
            this.lblFadeTimeValue.TabIndex = 13;
            this.lblFadeTimeValue.Text = "label3";
            this.lblFadeTimeValue.Visible = false;
            // 
            // lblFastFadeTimeValue
            // 
            this.lblFastFadeTimeValue.AutoSize = true;
            this.lblFastFadeTimeValue.Location = new System.Drawing.Point(6, 145);
            this.lblFastFadeTimeValue.Name = "lblFastFadeTimeValue";
            this.lblFastFadeTimeValue.Size = new System.Drawing.Size(33, 13);
            this.lblFastFadeTimeValue.TabIndex = 14;
            this.lblFastFadeTimeValue.Text = "label4";
            this.lblFastFadeTimeValue.Visible = false;
            // 
            // ZentevikCodedMainsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "ZentevikCodedMainsControl";
            this.Size = new System.Drawing.Size(323, 369);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpOverrideNote.ResumeLayout(false);
            this.tlpOverrideNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideNote)).EndInit();
            this.grpScenes.ResumeLayout(false);
            this.grpScenes.PerformLayout();
            this.tlpGroups.ResumeLayout(false);
            this.tlpGroups.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private ZentevikLabel lblFallbackDetectionTime;
        private ZentevikLabel lblPowerOnLevel;
        private ZentevikLabel lblFastFadeTime;
        private ZentevikGroupBox grpScenes;
        private System.Windows.Forms.TableLayoutPanel tlpGroups;
        private ZentevikNumericUpDown nudScene12;
        private ZentevikCheckBox enabledCheckBox;
        private ZentevikCheckBox overrideCheckBox;
        private ZentevikComboBox cboFadeTime;
        private ZentevikComboBox cboFastFadeTime;
        private ZentevikSlider slFallbackDetectionTime;
        private ZentevikSlider slPowerOnLevel;
        private ZentevikNumericUpDown nudScene0;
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
        private ZentevikLabel lblFadeTimeValue;
        private ZentevikLabel lblFastFadeTimeValue;
        private System.Windows.Forms.TableLayoutPanel tlpOverrideNote;
        private System.Windows.Forms.PictureBox pictureBoxOverrideNote;
        private ZentevikLabel lblOverrideNote;
    }
}
