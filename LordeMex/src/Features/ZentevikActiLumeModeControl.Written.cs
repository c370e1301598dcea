using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Members the ZentevikActiLumeModeControl pieces call and no piece holds, written from their
    /// callers: the start steps, the handlers the designer attaches (each passes on to the piece's
    /// own handler), the mode-based linking labels and the values no file gives.
    /// </summary>
    public partial class ZentevikActiLumeModeControl
    {
        /// <summary>
        /// No file gives the shift of the group 5 daylight offset: 0, the minimum.
        /// </summary>
        private const int LowerOffsetValue = 0;

        /// <summary>
        /// The labels of the mode-based linking table in the order they were added: the
        /// designer's caption first, then outputs 1 to 63, so output n is at n.
        /// </summary>
        private ZentevikLabel[] lblModeBasedDimming
        {
            get { return tableModeBasedLinking.Controls.OfType<ZentevikLabel>().ToArray(); }
        }

        /// <summary>
        /// The designer gives fewer column and row styles than its column and row counts, and the
        /// constructor sizes columns 14 and 15 and rows up to 67: the missing styles are added,
        /// 26 wide and 25 high (the constructor's own full-mode sizes; no file gives them).
        /// </summary>
        private void PopulateControls()
        {
            while (tableLayoutPanel.ColumnStyles.Count < tableLayoutPanel.ColumnCount)
            {
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26F));
            }
            while (tableLayoutPanel.RowStyles.Count < tableLayoutPanel.RowCount)
            {
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            }
            BuildModeBasedLinkingTable();
            SetConfigurableState();
        }

        private void CheckForChanges()
        {
            InvokeValuesChanged();
        }

        private void CboHoldTimer_SelectedIndexChanged(object sender, EventArgs e) { OnHoldTimerChanged(sender, e); }

        private void CboProlongTimer_SelectedIndexChanged(object sender, EventArgs e) { OnProlongTimerChanged(sender, e); }

        private void CboSmartTimer_SelectedIndexChanged(object sender, EventArgs e) { OnSmartTimerChanged(sender, e); }

        private void CboGraceTimer_SelectedIndexChanged(object sender, EventArgs e) { OnGraceTimerChanged(sender, e); }

        private void CboLightStatus_SelectedIndexChanged(object sender, EventArgs e) { OnLightStatusChanged(sender, e); }

        private void CboBackgroundLevel_SelectedIndexChanged(object sender, EventArgs e) { OnBackgroundLevelChanged(sender, e); }

        private void CboRetentionTime_SelectedIndexChanged(object sender, EventArgs e) { OnRetentionTimeChanged(sender, e); }

        private void ChkGraceFading_CheckChangedEvent(object sender, EventArgs e) { OnGraceFadingChanged(sender, e); }

        private void ActivationModeComboBox_SelectedIndexChanged(object sender, EventArgs e) { OnGroupOccupancyModeChanged(sender, e); }

        private void CboGroupDaylightOffset_SelectedIndexChanged(object sender, EventArgs e) { OnGroupDaylightOffsetChanged(sender, e); }

        private void ChkDaylightOverride_CheckChangedEvent(object sender, EventArgs e) { OnGroupDaylightOverrideChanged(sender, e); }

        private void ChkGroupActivate_CheckChangedEvent(object sender, EventArgs e) { OnGroupActivateRegulationChanged(sender, e); }

        private void ChkDaylightSwitching_CheckChangedEvent(object sender, EventArgs e) { OnGroupDaylightSwitchingChanged(sender, e); }

        private void ChkDaylightRegulation_CheckChangedEvent(object sender, EventArgs e)
        {
            if (sender == chkGroup1DaylightRegulation)
            {
                OnGroup1DaylightRegulationChanged(sender, e);
            }
            else
            {
                OnGroupDaylightRegulationChanged(sender, e);
            }
        }

        private void CboBaseGroup_IndexChanged(object sender, EventArgs e) { InvokeValuesChanged(); }

        private static class Resources
        {
            internal static string ELanguageDorbebex_Index_out_of_range => nameof(ELanguageDorbebex_Index_out_of_range);
        }

        /// <summary>
        /// The two driver groups of the group-based linking: OneAndTwo is the base group box,
        /// ThreeAndFour the secondary one.
        /// </summary>
        internal enum DriverGroup
        {
            OneAndTwo = 0,
            ThreeAndFour = 1,
        }

        /// <summary>
        /// Fills the mode control's combo boxes with key and text pairs (the key is the selected
        /// value) and reads or sets the selected key.
        /// </summary>
        internal static class Converter
        {
            internal static void InitializeCombobox(ComboBox box, Dictionary<int, string> values)
            {
                box.DataSource = null;
                box.ValueMember = Properties.Resources.ValueMemberStr;
                box.DisplayMember = Properties.Resources.DisplayMemberStr;
                box.DataSource = values.ToList();
            }

            internal static void InitializeComboboxGroupSettings(ComboBox box, Dictionary<int, string> values)
            {
                InitializeCombobox(box, values);
            }

            internal static int ComboboxSelected(ComboBox box)
            {
                return Convert.ToInt32(box.SelectedValue);
            }

            internal static void ComboboxSelected(ComboBox box, int value)
            {
                box.SelectedValue = value;
            }
        }

        /// <summary>
        /// Whether configuring is allowed: a hidden string table whose stand-in gives the entry's
        /// name.
        /// </summary>
        internal static class CommonStrings
        {
            internal static string ConfiguringAllowed => nameof(ConfiguringAllowed);
        }

        /// <summary>
        /// The device's hardware and software groups, which no file gives: 0, the minimum.
        /// </summary>
        internal static class Config
        {
            internal const int HG_ACTILUME = 0;
            internal const int HWGroup = 0;
            internal const int SW_ACTILUMECOLORTEMPERATURE = 0;
        }
    }

    internal static class ModeLinkingLabelExtensions
    {
        internal static void MakeBold(this Label label)
        {
            label.Font = new Font(label.Font, FontStyle.Bold);
        }
    }
}

namespace LordeMex
{
    /// <summary>
    /// The lists the ActiLume mode control hands its decorators: each fills the decorated combo
    /// box.
    /// </summary>
    public partial class ZentevikStatusDecorator
    {
        internal Dictionary<int, string> activeTypeItems
        {
            set { Features.ZentevikActiLumeModeControl.Converter.InitializeCombobox((ComboBox)_control, value); }
        }

        internal Dictionary<int, string> retentionTimes { get; set; }

        internal Control InputSource
        {
            get { return _control; }
        }

        internal void SetRetentionTimeItems()
        {
            activeTypeItems = retentionTimes;
        }
    }
}

namespace Utility
{
    internal static class SafeConvert
    {
        /// <summary>
        /// The number the value holds; the fallback when it holds none.
        /// </summary>
        internal static int ToInt(object value, int fallback)
        {
            return value == null ? fallback : Convert.ToInt32(value);
        }
    }
}
