/*
 * Exposes per-slot status borders, status messages and system failure levels of a partial WinForms
 * user control as public properties. Each getter checks that the control is not disposed and reads
 * the live widget or decorator. Each setter compares against a cached backing field and, only on a
 * change, sends the widget update through Threading.ExecuteAction with this control. For failure
 * levels, 255 is shown by a checkbox rather than by the slider.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features;

public partial class ZentevikDali102MC4Control : UserControl
{
	public BorderStatus PowerOnLevelStatus3
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return slPowerOnSlider3.WidgetStatus;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			// The skip test uses the cached field, not the widget, so a status set on the slider
			// by other code is not seen here.
			if (_powerOnLevelStatus3 != value)
			{
				_powerOnLevelStatus3 = value;
				Threading.ExecuteAction(delegate
				{
					slPowerOnSlider3.WidgetStatus = value;
				}, this);
			}
		}
	}

	public BorderStatus PowerOnLevelStatus4
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return slPowerOnSlider4.WidgetStatus;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (_powerOnLevelStatus4 != value)
			{
				_powerOnLevelStatus4 = value;
				Threading.ExecuteAction(delegate
				{
					slPowerOnSlider4.WidgetStatus = value;
				}, this);
			}
		}
	}

	/// <summary>
	/// Messages go to decorator objects rather than to the sliders; a repeated value causes no UI
	/// call.
	/// </summary>
	public string PowerOnLevelStatusMessage
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return _decoratorPowerOnLevel.StatusMessage;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (_powerOnLevelStatusMessage != value)
			{
				_powerOnLevelStatusMessage = value;
				Threading.ExecuteAction(delegate
				{
					_decoratorPowerOnLevel.StatusMessage = value;
				}, this);
			}
		}
	}

	public string PowerOnLevelStatusMessage2
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return _decoratorPowerOnLevel_2.StatusMessage;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (_powerOnLevelStatusMessage2 != value)
			{
				_powerOnLevelStatusMessage2 = value;
				Threading.ExecuteAction(delegate
				{
					_decoratorPowerOnLevel_2.StatusMessage = value;
				}, this);
			}
		}
	}

	public string PowerOnLevelStatusMessage3
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return _decoratorPowerOnLevel_3.StatusMessage;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (_powerOnLevelStatusMessage3 != value)
			{
				_powerOnLevelStatusMessage3 = value;
				Threading.ExecuteAction(delegate
				{
					_decoratorPowerOnLevel_3.StatusMessage = value;
				}, this);
			}
		}
	}

	public string PowerOnLevelStatusMessage4
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return _decoratorPowerOnLevel_4.StatusMessage;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (_powerOnLevelStatusMessage4 != value)
			{
				_powerOnLevelStatusMessage4 = value;
				Threading.ExecuteAction(delegate
				{
					_decoratorPowerOnLevel_4.StatusMessage = value;
				}, this);
			}
		}
	}

	public int SystemFailureLevel
	{
		get
		{
			VerifyObjectIsNotDisposed();
			// A ticked checkbox overrides the slider, so the getter returns 255 whatever the
			// slider holds.
			return chkSystemFailureLevel.Checked ? 255 : slSystemFailureLevel.Value;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			// 255 only ticks the box and returns, leaving the slider and the cached field as they
			// were.
			if (value == 255)
			{
				Threading.ExecuteAction(delegate
				{
					chkSystemFailureLevel.Checked = true;
				}, this);
				return;
			}
			// The cache check gates only the slider write; setting 100 twice writes the slider
			// once.
			if (_systemFailureLevel != value)
			{
				_systemFailureLevel = value;
				Threading.ExecuteAction(delegate
				{
					slSystemFailureLevel.Value = value;
				}, this);
			}
			// Every value other than 255 clears the box, so after 255 then 100 the getter returns
			// the slider's value.
			Threading.ExecuteAction(delegate
			{
				chkSystemFailureLevel.Checked = false;
			}, this);
		}
	}

	/// <summary>
	/// Same 255-to-checkbox mapping as SystemFailureLevel, using the second slider, checkbox and
	/// cached field.
	/// </summary>
	public int SystemFailureLevel2
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return chkSystemFailureLevel2.Checked ? 255 : slSystemFailureLevel2.Value;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (value == 255)
			{
				Threading.ExecuteAction(delegate
				{
					chkSystemFailureLevel2.Checked = true;
				}, this);
				return;
			}
			if (_systemFailureLevel2 != value)
			{
				_systemFailureLevel2 = value;
				Threading.ExecuteAction(delegate
				{
					slSystemFailureLevel2.Value = value;
				}, this);
			}
			Threading.ExecuteAction(delegate
			{
				chkSystemFailureLevel2.Checked = false;
			}, this);
		}
	}

	/// <summary>
	/// Same mapping again for the third slider and checkbox; each slot keeps its own cached value.
	/// </summary>
	public int SystemFailureLevel3
	{
		get
		{
			VerifyObjectIsNotDisposed();
			return chkSystemFailureLevel3.Checked ? 255 : slSystemFailureLevel3.Value;
		}
		set
		{
			VerifyObjectIsNotDisposed();
			if (value == 255)
			{
				Threading.ExecuteAction(delegate
				{
					chkSystemFailureLevel3.Checked = true;
				}, this);
				return;
			}
			if (_systemFailureLevel3 != value)
			{
				_systemFailureLevel3 = value;
				Threading.ExecuteAction(delegate
				{
					slSystemFailureLevel3.Value = value;
				}, this);
			}
			Threading.ExecuteAction(delegate
			{
				chkSystemFailureLevel3.Checked = false;
			}, this);
		}
	}
}
