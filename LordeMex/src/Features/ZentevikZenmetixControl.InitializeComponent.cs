/*
 * Builds a table of localized labels, sliders, checkboxes, a mode list and polarity radio buttons,
 * with layout suspended until every child is placed.
 */
using LordeMex.Properties;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
public partial class ZentevikZenmetixControl : UserControl
{
#region Initialize
/// <summary>
/// The low-level polarity option starts checked, and each slider's Maximum equals its
/// InnerMaxValue.
/// </summary>
private void InitializeComponent()
{
this.controlLayoutPanel = new TableLayoutPanel();
this.enabledCheckBox = new ZentevikCheckBox();
this.polarityLabel = new ZentevikLabel();
this.inactiveDimLevelLabel = new ZentevikLabel();
this.inactiveDimLevelSlider = new ZentevikSlider();
this.activeDimLevelLabel = new ZentevikLabel();
this.modeLabel = new ZentevikLabel();
this.fadeOnTimeLabel = new ZentevikLabel();
this.holdOffDelayLabel = new ZentevikLabel();
this.polarityGroupBox = new ZentevikGroupBox();
this.polarityLayoutPanel = new TableLayoutPanel();
this.activeWhenHighLevelPresentRadioButton = new ZentevikRadioButton();
this.activeWhenLowLevelPresentRadioButton = new ZentevikRadioButton();
this.modeComboBox = new ZentevikComboBox();
this.holdOffDelaySlider = new ZentevikSlider();
this.switchOffDelaySlider = new ZentevikSlider();
this.fadeOffTimeSlider = new ZentevikSlider();
this.fadeOnTimeSlider = new ZentevikSlider();
this.activeDimLevelSlider = new ZentevikSlider();
this.enableOutputOffCheckBox = new ZentevikCheckBox();
this.switchOffDelayLabel = new ZentevikLabel();
this.fadeOffTimeLabel = new ZentevikLabel();
this.controlLayoutPanel.SuspendLayout();
this.polarityGroupBox.SuspendLayout();
this.polarityLayoutPanel.SuspendLayout();
this.SuspendLayout();
//
// this._controlLayoutPanel
//
this.controlLayoutPanel.BackColor = Color.Transparent;
this.controlLayoutPanel.ColumnCount = 3;
this.controlLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
this.controlLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
this.controlLayoutPanel.Name = "controlLayoutPanel";
this.controlLayoutPanel.RowCount = 17;
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
this.controlLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
this.controlLayoutPanel.TabIndex = 3;
this.controlLayoutPanel.Size = new Size(514, 399);
//
// this._enabledCheckBox
//
this.enabledCheckBox.Checked = true;
this.enabledCheckBox.ChildTag = null;
this.enabledCheckBox.Dock = DockStyle.Fill;
this.enabledCheckBox.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.enabledCheckBox.LabelText = LanguageUtil.TranslateString(LanguageKeys.Enabled);
this.enabledCheckBox.Location = new Point(10, 10);
this.enabledCheckBox.Name = "enabledCheckBox";
this.enabledCheckBox.ParentTag = null;
this.enabledCheckBox.Size = new Size(145, 184);
this.enabledCheckBox.TabIndex = 0;
this.enabledCheckBox.WidgetStatus = BorderStatus.Undefined;
//
// this._polarityLabel
//
this.polarityLabel.AutoSize = false;
this.polarityLabel.BackColor = Color.FromArgb(33, 33, 33);
this.polarityLabel.Dock = DockStyle.Fill;
this.polarityLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.polarityLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.polarityLabel.Location = new Point(10, 314);
this.polarityLabel.Name = "polarityLabel";
this.polarityLabel.Size = new Size(145, 22);
this.polarityLabel.TabIndex = 2;
this.polarityLabel.Text = LanguageUtil.TranslateString(LanguageKeys.ActiveAutoHighLevel);
this.polarityLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._inactiveDimLevelLabel
//
this.inactiveDimLevelLabel.AutoSize = false;
this.inactiveDimLevelLabel.BackColor = Color.FromArgb(33, 33, 33);
this.inactiveDimLevelLabel.Dock = DockStyle.Fill;
this.inactiveDimLevelLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.inactiveDimLevelLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.inactiveDimLevelLabel.Location = new Point(10, 138);
this.inactiveDimLevelLabel.Name = "inactiveDimLevelLabel";
this.inactiveDimLevelLabel.Size = new Size(145, 23);
this.inactiveDimLevelLabel.TabIndex = 2;
this.inactiveDimLevelLabel.Text = LanguageUtil.TranslateString(LanguageKeys.InactiveBrightness);
this.inactiveDimLevelLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._inactiveDimLevelSlider
//
this.inactiveDimLevelSlider.BackColor = Color.FromArgb(33, 33, 33);
this.inactiveDimLevelSlider.Dock = DockStyle.Fill;
this.inactiveDimLevelSlider.InnerMaxValue = 520;
this.inactiveDimLevelSlider.Location = new Point(35, 84);
this.inactiveDimLevelSlider.Maximum = 520;
this.inactiveDimLevelSlider.Name = "inactiveDimLevelSlider";
this.inactiveDimLevelSlider.Size = new Size(515, 184);
this.inactiveDimLevelSlider.TabIndex = 11;
this.inactiveDimLevelSlider.Unit = "%";
this.inactiveDimLevelSlider.WidgetStatus = BorderStatus.Undefined;
//
// this._activeDimLevelLabel
//
this.activeDimLevelLabel.AutoSize = false;
this.activeDimLevelLabel.BackColor = Color.FromArgb(33, 33, 33);
this.activeDimLevelLabel.Dock = DockStyle.Fill;
this.activeDimLevelLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.activeDimLevelLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.activeDimLevelLabel.Location = new Point(10, 22);
this.activeDimLevelLabel.Name = "activeDimLevelLabel";
this.activeDimLevelLabel.Size = new Size(145, 23);
this.activeDimLevelLabel.TabIndex = 2;
this.activeDimLevelLabel.Text = LanguageUtil.TranslateString(LanguageKeys.ActiveBrightness);
this.activeDimLevelLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._modeLabel
//
this.modeLabel.AutoSize = false;
this.modeLabel.BackColor = Color.FromArgb(33, 33, 33);
this.modeLabel.Dock = DockStyle.Fill;
this.modeLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.modeLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.modeLabel.Location = new Point(10, 23);
this.modeLabel.Name = "modeLabel";
this.modeLabel.Size = new Size(145, 23);
this.modeLabel.TabIndex = 2;
this.modeLabel.Text = LanguageUtil.TranslateString(LanguageKeys.Mode);
this.modeLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._fadeOnTimeLabel
//
this.fadeOnTimeLabel.AutoSize = false;
this.fadeOnTimeLabel.BackColor = Color.FromArgb(33, 33, 33);
this.fadeOnTimeLabel.Dock = DockStyle.Fill;
this.fadeOnTimeLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.fadeOnTimeLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.fadeOnTimeLabel.Location = new Point(10, 396);
this.fadeOnTimeLabel.Name = "fadeOnTimeLabel";
this.fadeOnTimeLabel.Size = new Size(145, 23);
this.fadeOnTimeLabel.TabIndex = 2;
this.fadeOnTimeLabel.Text = LanguageUtil.TranslateString(LanguageKeys.FadeOnTime);
this.fadeOnTimeLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._holdOffDelayLabel
//
this.holdOffDelayLabel.AutoSize = false;
this.holdOffDelayLabel.BackColor = Color.FromArgb(33, 33, 33);
this.holdOffDelayLabel.Dock = DockStyle.Fill;
this.holdOffDelayLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.holdOffDelayLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.holdOffDelayLabel.Location = new Point(10, 468);
this.holdOffDelayLabel.Name = "holdOffDelayLabel";
this.holdOffDelayLabel.Size = new Size(145, 23);
this.holdOffDelayLabel.TabIndex = 2;
this.holdOffDelayLabel.Text = LanguageUtil.TranslateString(LanguageKeys.HoldOffDelay);
this.holdOffDelayLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._polarityGroupBox
//
this.polarityGroupBox.Dock = DockStyle.Fill;
this.polarityGroupBox.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F, FontStyle.Regular);
this.polarityGroupBox.Location = new Point(35, 314);
this.polarityGroupBox.Margin = new Padding(10, 2, 10, 10);
this.polarityGroupBox.Name = "polarityGroupBox";
this.polarityGroupBox.Padding = new Padding(10, 2, 10, 10);
this.polarityGroupBox.Size = new Size(515, 237);
this.polarityGroupBox.TabIndex = 2;
this.polarityGroupBox.TabStop = true;
this.polarityGroupBox.WidgetStatus = BorderStatus.Undefined;
//
// this._polarityLayoutPanel
//
this.polarityLayoutPanel.ColumnCount = 1;
this.polarityLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
this.polarityLayoutPanel.Controls.Add(this.activeWhenHighLevelPresentRadioButton, 2, 0);
this.polarityLayoutPanel.Controls.Add(this.activeWhenLowLevelPresentRadioButton, 2, 2);
this.polarityLayoutPanel.Dock = DockStyle.Fill;
this.polarityLayoutPanel.Location = new Point(10, 87);
this.polarityLayoutPanel.Name = "polarityLayoutPanel";
this.polarityLayoutPanel.RowCount = 3;
this.polarityLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
this.polarityLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
this.polarityLayoutPanel.Size = new Size(516, 51);
this.polarityLayoutPanel.TabIndex = 2;
this.polarityGroupBox.Controls.Add(this.polarityLayoutPanel);
//
// this._activeWhenHighLevelPresentRadioButton
//
this.activeWhenHighLevelPresentRadioButton.Checked = false;
this.activeWhenHighLevelPresentRadioButton.ChildTag = null;
this.activeWhenHighLevelPresentRadioButton.Dock = DockStyle.Fill;
this.activeWhenHighLevelPresentRadioButton.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.activeWhenHighLevelPresentRadioButton.LabelText = LanguageUtil.TranslateString(LanguageKeys.ActiveWhenHighLevelPresent);
this.activeWhenHighLevelPresentRadioButton.Location = new Point(10, 154);
this.activeWhenHighLevelPresentRadioButton.Name = "activeWhenHighLevelPresentRadioButton";
this.activeWhenHighLevelPresentRadioButton.ParentTag = null;
this.activeWhenHighLevelPresentRadioButton.Size = new Size(517, 27);
this.activeWhenHighLevelPresentRadioButton.TabIndex = 12;
this.activeWhenHighLevelPresentRadioButton.WidgetStatus = BorderStatus.Undefined;
//
// this._activeWhenLowLevelPresentRadioButton
//
this.activeWhenLowLevelPresentRadioButton.Checked = true;
this.activeWhenLowLevelPresentRadioButton.ChildTag = null;
this.activeWhenLowLevelPresentRadioButton.Dock = DockStyle.Fill;
this.activeWhenLowLevelPresentRadioButton.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.activeWhenLowLevelPresentRadioButton.LabelText = LanguageUtil.TranslateString(LanguageKeys.ActiveWhenLowLevelPresent);
this.activeWhenLowLevelPresentRadioButton.Location = new Point(10, 10);
this.activeWhenLowLevelPresentRadioButton.Name = "activeWhenLowLevelPresentRadioButton";
this.activeWhenLowLevelPresentRadioButton.ParentTag = null;
this.activeWhenLowLevelPresentRadioButton.Size = new Size(517, 89);
this.activeWhenLowLevelPresentRadioButton.TabIndex = 1;
this.activeWhenLowLevelPresentRadioButton.WidgetStatus = BorderStatus.Undefined;
//
// this._modeComboBox
//
this.modeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
this.modeComboBox.BackColor = Color.White;
this.modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
this.modeComboBox.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.modeComboBox.ForeColor = Color.FromArgb(27, 27, 27);
this.modeComboBox.FormattingEnabled = false;
this.modeComboBox.Items.AddRange(new object[] {
LanguageUtil.TranslateString(LanguageKeys.OffAfterSwitchOffDelay),
LanguageUtil.TranslateString(LanguageKeys.RemainedOnAfterSwitchOffDelay)});
this.modeComboBox.Location = new Point(291, 147);
this.modeComboBox.Margin = new Padding(18, 10, 10, 10);
this.modeComboBox.Name = "modeComboBox";
this.modeComboBox.Size = new Size(170, 76);
this.modeComboBox.TabIndex = 3;
this.modeComboBox.WidgetStatus = BorderStatus.Undefined;
//
// this._holdOffDelaySlider
//
this.holdOffDelaySlider.BackColor = Color.FromArgb(33, 33, 33);
this.holdOffDelaySlider.Dock = DockStyle.Fill;
this.holdOffDelaySlider.InnerMaxValue = 518;
this.holdOffDelaySlider.Location = new Point(35, 470);
this.holdOffDelaySlider.Maximum = 518;
this.holdOffDelaySlider.Name = "holdOffDelaySlider";
this.holdOffDelaySlider.Size = new Size(515, 184);
this.holdOffDelaySlider.TabIndex = 14;
this.holdOffDelaySlider.Unit = "s";
this.holdOffDelaySlider.WidgetStatus = BorderStatus.Undefined;
//
// this._switchOffDelayLabel
//
this.switchOffDelayLabel.AutoSize = false;
this.switchOffDelayLabel.BackColor = Color.FromArgb(33, 33, 33);
this.switchOffDelayLabel.Dock = DockStyle.Fill;
this.switchOffDelayLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.switchOffDelayLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.switchOffDelayLabel.Location = new Point(10, 522);
this.switchOffDelayLabel.Name = "switchOffDelayLabel";
this.switchOffDelayLabel.Size = new Size(145, 23);
this.switchOffDelayLabel.TabIndex = 2;
this.switchOffDelayLabel.Text = LanguageUtil.TranslateString(LanguageKeys.SwitchOffDelay);
this.switchOffDelayLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._switchOffDelaySlider
//
this.switchOffDelaySlider.BackColor = Color.FromArgb(33, 33, 33);
this.switchOffDelaySlider.Dock = DockStyle.Fill;
this.switchOffDelaySlider.InnerMaxValue = 518;
this.switchOffDelaySlider.Location = new Point(35, 228);
this.switchOffDelaySlider.Maximum = 518;
this.switchOffDelaySlider.Name = "switchOffDelaySlider";
this.switchOffDelaySlider.Size = new Size(515, 184);
this.switchOffDelaySlider.TabIndex = 16;
this.switchOffDelaySlider.Unit = "s";
this.switchOffDelaySlider.WidgetStatus = BorderStatus.Undefined;
//
// this._fadeOffTimeLabel
//
this.fadeOffTimeLabel.AutoSize = false;
this.fadeOffTimeLabel.BackColor = Color.FromArgb(33, 33, 33);
this.fadeOffTimeLabel.Dock = DockStyle.Fill;
this.fadeOffTimeLabel.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.fadeOffTimeLabel.ForeColor = Color.FromArgb(28, 28, 28);
this.fadeOffTimeLabel.Location = new Point(10, 523);
this.fadeOffTimeLabel.Name = "fadeOffTimeLabel";
this.fadeOffTimeLabel.Size = new Size(145, 23);
this.fadeOffTimeLabel.TabIndex = 2;
this.fadeOffTimeLabel.Text = LanguageUtil.TranslateString(LanguageKeys.FadeOffTime);
this.fadeOffTimeLabel.TextAlign = ContentAlignment.MiddleRight;
//
// this._fadeOffTimeSlider
//
this.fadeOffTimeSlider.BackColor = Color.FromArgb(33, 33, 33);
this.fadeOffTimeSlider.Dock = DockStyle.Fill;
this.fadeOffTimeSlider.InnerMaxValue = 135;
this.fadeOffTimeSlider.Location = new Point(35, 519);
this.fadeOffTimeSlider.Maximum = 135;
this.fadeOffTimeSlider.Name = "fadeOffTimeSlider";
this.fadeOffTimeSlider.Size = new Size(515, 184);
this.fadeOffTimeSlider.TabIndex = 15;
this.fadeOffTimeSlider.Unit = "s";
this.fadeOffTimeSlider.WidgetStatus = BorderStatus.Undefined;
//
// this._fadeOnTimeSlider
//
this.fadeOnTimeSlider.BackColor = Color.FromArgb(33, 33, 33);
this.fadeOnTimeSlider.Dock = DockStyle.Fill;
this.fadeOnTimeSlider.InnerMaxValue = 135;
this.fadeOnTimeSlider.Location = new Point(35, 164);
this.fadeOnTimeSlider.Maximum = 135;
this.fadeOnTimeSlider.Name = "fadeOnTimeSlider";
this.fadeOnTimeSlider.Size = new Size(515, 184);
this.fadeOnTimeSlider.TabIndex = 13;
this.fadeOnTimeSlider.Unit = "s";
this.fadeOnTimeSlider.WidgetStatus = BorderStatus.Undefined;
//
// this._activeDimLevelSlider
//
this.activeDimLevelSlider.BackColor = Color.FromArgb(33, 33, 33);
this.activeDimLevelSlider.Dock = DockStyle.Fill;
this.activeDimLevelSlider.InnerMaxValue = 520;
this.activeDimLevelSlider.Location = new Point(35, 196);
this.activeDimLevelSlider.Maximum = 520;
this.activeDimLevelSlider.Name = "activeDimLevelSlider";
this.activeDimLevelSlider.Size = new Size(515, 184);
this.activeDimLevelSlider.TabIndex = 10;
this.activeDimLevelSlider.Unit = "%";
this.activeDimLevelSlider.WidgetStatus = BorderStatus.Undefined;
//
// this._enableOutputOffCheckBox
//
this.enableOutputOffCheckBox.Checked = true;
this.enableOutputOffCheckBox.ChildTag = null;
this.enableOutputOffCheckBox.Dock = DockStyle.Fill;
this.enableOutputOffCheckBox.Font = new Font(LanguageUtil.TranslateString(LanguageKeys.MyriadProBold), 8.5F);
this.enableOutputOffCheckBox.LabelText = LanguageUtil.TranslateString(LanguageKeys.EnableOutputOff);
this.enableOutputOffCheckBox.Location = new Point(10, 521);
this.enableOutputOffCheckBox.Name = "enableOutputOffCheckBox";
this.enableOutputOffCheckBox.ParentTag = null;
this.enableOutputOffCheckBox.Size = new Size(145, 184);
this.enableOutputOffCheckBox.TabIndex = 17;
this.enableOutputOffCheckBox.WidgetStatus = BorderStatus.Undefined;
this.controlLayoutPanel.Controls.Add(this.enabledCheckBox, 2, 2);
this.controlLayoutPanel.Controls.Add(this.modeLabel, 2, 0);
this.controlLayoutPanel.Controls.Add(this.modeComboBox, 0, 0);
this.controlLayoutPanel.Controls.Add(this.activeDimLevelLabel, 2, 3);
this.controlLayoutPanel.Controls.Add(this.activeDimLevelSlider, 0, 3);
this.controlLayoutPanel.Controls.Add(this.inactiveDimLevelLabel, 2, 10);
this.controlLayoutPanel.Controls.Add(this.fadeOnTimeLabel, 2, 1);
this.controlLayoutPanel.Controls.Add(this.fadeOnTimeSlider, 0, 1);
this.controlLayoutPanel.Controls.Add(this.inactiveDimLevelSlider, 0, 10);
this.controlLayoutPanel.Controls.Add(this.holdOffDelayLabel, 2, 12);
this.controlLayoutPanel.Controls.Add(this.holdOffDelaySlider, 0, 12);
this.controlLayoutPanel.Controls.Add(this.switchOffDelayLabel, 2, 14);
this.controlLayoutPanel.Controls.Add(this.polarityGroupBox, 0, 11);
this.controlLayoutPanel.Controls.Add(this.switchOffDelaySlider, 0, 14);
this.controlLayoutPanel.Controls.Add(this.polarityLabel, 2, 11);
this.controlLayoutPanel.Controls.Add(this.fadeOffTimeLabel, 2, 13);
this.controlLayoutPanel.Controls.Add(this.fadeOffTimeSlider, 0, 13);
this.controlLayoutPanel.Controls.Add(this.enableOutputOffCheckBox, 2, 15);
this.controlLayoutPanel.Dock = DockStyle.Fill;
this.controlLayoutPanel.Location = new Point(2, 2);
this.Controls.Add(this.controlLayoutPanel);
this.AutoScaleDimensions = new SizeF(8F, 9F);
this.AutoScaleMode = AutoScaleMode.Font;
this.BackColor = Color.White;
this.Name = "ZenmetixControl";
this.Size = new Size(514, 399);
this.controlLayoutPanel.ResumeLayout(true);
this.controlLayoutPanel.PerformLayout();
this.polarityGroupBox.ResumeLayout(true);
this.polarityLayoutPanel.ResumeLayout(true);
this.ResumeLayout(true);
}
#endregion Initialize
#region Variables
#endregion Variables
}
}
