/*
 * Enables or disables the tunable-white manufacturing inputs by the selected combo-box index, and
 * sets the color-temperature slider limits from the warmest and coolest values. Indices other than
 * 0 and 1 change nothing.
 */
namespace LordeMex.Features
{
	using System.Windows.Forms;
	using Features;

    /// <summary>
    /// Represents a control for configuring TunableWhite settings.
    /// </summary>
	public partial class ZentevikTunableWhiteControl : UserControl
	{
		private void ManufacturingHueSatComboBox_SelectedIndexChanged(int selectedIndex)
		{
			if (selectedIndex == 0)
			{
				tbCoolX.Enabled = true;
				tbWarmX.Enabled = true;
				tbCoolY.Enabled = true;
				tbWarmY.Enabled = true;
				tbCoolTc.Enabled = false;
				tbWarmTc.Enabled = false;
				lblConfigurationByTcNote.Visible = false;
			}
			else if (selectedIndex == 1)
			{
				tbCoolX.Enabled = false;
				tbWarmX.Enabled = false;
				tbCoolY.Enabled = false;
				tbWarmY.Enabled = false;
				tbCoolTc.Enabled = true;
				tbWarmTc.Enabled = true;

				// Switching to Tc entry also clears the x/y texts, so the disabled boxes keep no
				// earlier coordinates.
				tbCoolX.Text = string.Empty;
				tbWarmX.Text = string.Empty;
				tbCoolY.Text = string.Empty;
				tbWarmY.Text = string.Empty;

				lblConfigurationByTcNote.Visible = true;
			}
		}

		private void ManufacturingStrategyComboBox_SelectedIndexChanged(int selectedIndex)
		{
			// Index 0 enables only the cool slider and index 1 enables both; the lumen boxes stay
			// disabled either way.
			if (selectedIndex == 0)
			{
				tbCoolLedLm.Enabled = false;
				slCoolLedLanralin.Enabled = true;
				tbWarmLedLm.Enabled = false;
				slWarmLedLanralin.Enabled = false;
			}
			else if (selectedIndex == 1)
			{
				tbCoolLedLm.Enabled = false;
				tbWarmLedLm.Enabled = false;
				slCoolLedLanralin.Enabled = true;
				slWarmLedLanralin.Enabled = true;
			}
		}
		
		private void ApplyTemperatureLimits()
		{
			// Both sliders share one outer span, from TcWarmestMin to TcCoolestMax.
			slTcCoolest.Minimum = TcWarmestMin;
			slTcCoolest.Maximum = TcCoolestMax;
			slTcWarmest.Minimum = TcWarmestMin;
			slTcWarmest.Maximum = TcCoolestMax;

			// The coolest slider is held at or above TcWarmest, the warmest slider at or below
			// TcCoolest, and the power-on and failure sliders between them.
			slTcCoolest.InnerMinValue = TcWarmest;
			slTcWarmest.InnerMaxValue = TcCoolest;
			slPowerOnTc.InnerMinValue = TcWarmest;
			slPowerOnTc.InnerMaxValue = TcCoolest;
			slSystemFailureTc.InnerMinValue = TcWarmest;
			slSystemFailureTc.InnerMaxValue = TcCoolest;
		}
	}
}
