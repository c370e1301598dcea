using System.Drawing;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Layout of Dali102DCSummary: one group box per channel, each with a caption row per value label.
    /// Written for the designer piece the summary lacks, in the form of Dali102MCSummary.Layout.cs.
    /// </summary>
    internal partial class Dali102DCSummary
    {
        private static readonly string[] Captions =
        {
            "Power on level:", "System failure level:", "Min level:", "Max level:", "Fade time:", "Fade rate:",
            "Extended fade time base:", "Extended fade time multiplier:", "Operating mode:", "Short address:",
            "Scene 0:", "Scene 1:", "Scene 2:", "Scene 3:", "Scene 4:", "Scene 5:", "Scene 6:", "Scene 7:",
            "Scene 8:", "Scene 9:", "Scene 10:", "Scene 11:", "Scene 12:", "Scene 13:", "Scene 14:", "Scene 15:",
            "Group 0:", "Group 1:", "Group 2:", "Group 3:", "Group 4:", "Group 5:", "Group 6:", "Group 7:",
            "Group 8:", "Group 9:", "Group 10:", "Group 11:", "Group 12:", "Group 13:", "Group 14:", "Group 15:"
        };

        private void InitializeComponent()
        {
            var channel1 = new[]
            {
                lblPowerOnLevelValue = new ZentevikLabel(), lblSystemFailureLevelValue = new ZentevikLabel(),
                lblMinLevelValue = new ZentevikLabel(), lblMaxLevelValue = new ZentevikLabel(),
                lblFadeTimeValue = new ZentevikLabel(), lblFadeRateValue = new ZentevikLabel(),
                lblExtendedFadeTimeBaseValue = new ZentevikLabel(), lblExtendedFadeTimeMutiplierValue = new ZentevikLabel(),
                lblOperatingModeValue = new ZentevikLabel(), lblShortAddressValue = new ZentevikLabel(),
                lblScene0Value = new ZentevikLabel(), lblScene1Value = new ZentevikLabel(), lblScene2Value = new ZentevikLabel(),
                lblScene3Value = new ZentevikLabel(), lblScene4Value = new ZentevikLabel(), lblScene5Value = new ZentevikLabel(),
                lblScene6Value = new ZentevikLabel(), lblScene7Value = new ZentevikLabel(), lblScene8Value = new ZentevikLabel(),
                lblScene9Value = new ZentevikLabel(), lblScene10Value = new ZentevikLabel(), lblScene11Value = new ZentevikLabel(),
                lblScene12Value = new ZentevikLabel(), lblScene13Value = new ZentevikLabel(), lblScene14Value = new ZentevikLabel(),
                lblScene15Value = new ZentevikLabel(),
                lblGroup0Value = new ZentevikLabel(), lblGroup1Value = new ZentevikLabel(), lblGroup2Value = new ZentevikLabel(),
                lblGroup3Value = new ZentevikLabel(), lblGroup4Value = new ZentevikLabel(), lblGroup5Value = new ZentevikLabel(),
                lblGroup6Value = new ZentevikLabel(), lblGroup7Value = new ZentevikLabel(), lblGroup8Value = new ZentevikLabel(),
                lblGroup9Value = new ZentevikLabel(), lblGroup10Value = new ZentevikLabel(), lblGroup11Value = new ZentevikLabel(),
                lblGroup12Value = new ZentevikLabel(), lblGroup13Value = new ZentevikLabel(), lblGroup14Value = new ZentevikLabel(),
                lblGroup15Value = new ZentevikLabel()
            };
            var channel2 = new[]
            {
                lblPowerOnLevelValue2 = new ZentevikLabel(), lblSystemFailureLevelValue2 = new ZentevikLabel(),
                lblMinLevelValue2 = new ZentevikLabel(), lblMaxLevelValue2 = new ZentevikLabel(),
                lblFadeTimeValue2 = new ZentevikLabel(), lblFadeRateValue2 = new ZentevikLabel(),
                lblExtendedFadeTimeBaseValue2 = new ZentevikLabel(), lblExtendedFadeTimeMultiplierValue2 = new ZentevikLabel(),
                lblOperatingModeValue2 = new ZentevikLabel(), lblShortAddressValue2 = new ZentevikLabel(),
                lblScene0_Value2 = new ZentevikLabel(), lblScene1_Value2 = new ZentevikLabel(), lblScene2_Value2 = new ZentevikLabel(),
                lblScene3_Value2 = new ZentevikLabel(), lblScene4_Value2 = new ZentevikLabel(), lblScene5_Value2 = new ZentevikLabel(),
                lblScene6_Value2 = new ZentevikLabel(), lblScene7_Value2 = new ZentevikLabel(), lblScene8_Value2 = new ZentevikLabel(),
                lblScene9_Value2 = new ZentevikLabel(), lblScene10_Value2 = new ZentevikLabel(), lblScene11_Value2 = new ZentevikLabel(),
                lblScene12_Value2 = new ZentevikLabel(), lblScene13_Value2 = new ZentevikLabel(), lblScene14_Value2 = new ZentevikLabel(),
                lblScene15_Value2 = new ZentevikLabel(),
                lblGroup0_Value2 = new ZentevikLabel(), lblGroup1_Value2 = new ZentevikLabel(), lblGroup2_Value2 = new ZentevikLabel(),
                lblGroup3_Value2 = new ZentevikLabel(), lblGroup4_Value2 = new ZentevikLabel(), lblGroup5_Value2 = new ZentevikLabel(),
                lblGroup6_Value2 = new ZentevikLabel(), lblGroup7_Value2 = new ZentevikLabel(), lblGroup8_Value2 = new ZentevikLabel(),
                lblGroup9_Value2 = new ZentevikLabel(), lblGroup10_Value2 = new ZentevikLabel(), lblGroup11_Value2 = new ZentevikLabel(),
                lblGroup12_Value2 = new ZentevikLabel(), lblGroup13_Value2 = new ZentevikLabel(), lblGroup14_Value2 = new ZentevikLabel(),
                lblGroup15_Value2 = new ZentevikLabel()
            };
            tableLayoutPanel1 = new TableLayoutPanel();
            grpDali102DC = new ZentevikGroupBox();
            zentevikGroupBox1 = new ZentevikGroupBox();
            SuspendLayout();
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.AutoScroll = true;
            tableLayoutPanel1.RowCount = 2;
            AddChannel(grpDali102DC, "Channel 1", channel1, 0);
            AddChannel(zentevikGroupBox1, "Channel 2", channel2, 1);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "Dali102DCSummary";
            Size = new Size(400, 600);
            ResumeLayout(false);
        }

        private void AddChannel(ZentevikGroupBox groupBox, string title, ZentevikLabel[] values, int row)
        {
            var panel = new TableLayoutPanel { ColumnCount = 2, RowCount = values.Length, Dock = DockStyle.Fill };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < values.Length; i++)
            {
                panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
                panel.Controls.Add(NewLabel(new ZentevikLabel(), Captions[i]), 0, i);
                panel.Controls.Add(NewLabel(values[i], string.Empty), 1, i);
            }
            groupBox.Controls.Add(panel);
            groupBox.Dock = DockStyle.Top;
            groupBox.Font = new Font("Verdana", 8F, FontStyle.Bold);
            groupBox.Height = values.Length * 20 + 30;
            groupBox.Text = title;
            groupBox.WidgetStatus = BorderStatus.Default;
            tableLayoutPanel1.Controls.Add(groupBox, 0, row);
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        }

        private static ZentevikLabel NewLabel(ZentevikLabel label, string text)
        {
            label.AutoSize = true;
            label.BackColor = Color.FromArgb(255, 255, 255);
            label.Dock = DockStyle.Fill;
            label.Font = new Font("Verdana", 8F);
            label.ForeColor = Color.FromArgb(75, 75, 75);
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            return label;
        }
    }
}
