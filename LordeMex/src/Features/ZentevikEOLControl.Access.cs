namespace LordeMex.Features
{
	public partial class ZentevikEOLControl
	{
		/// <summary>
		/// The check box follows EnablingAllowed; the slider follows ConfiguringAllowed and is only
		/// editable while the feature is checked, which is why a check change refreshes it.
		/// </summary>
		private void UpdateZentevikSlider()
		{
			enabledCheckBox.Enabled = _enablingAllowed;
			zentevikSlider1.Enabled = _configuringAllowed && enabledCheckBox.Checked;
		}
	}
}
