/*
 * Exposes the LED string configuration and cool rated current widgets of this control as
 * properties, plus three change events. Each getter calls DN and then reads the value straight
 * from the matching widget. Each setter instead puts the control and the new value into a fresh
 * context object, calls DN, and hands one of that context's methods to Threading.ExecuteAction
 * with this control, so the widget is written inside that call.
 */
using System;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
	/// <summary>
	/// A widget that displays CCT parameters 
	/// </summary>
	public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
	{
		/// <summary>
		/// Custom accessors add and remove subscribers on a separate handler field, not an
		/// automatic backing field.
		/// </summary>
		public event EventHandler ChangedCoolLedLanralin
		{
			add { coolLedLanralinHandler += value; }
			remove { coolLedLanralinHandler -= value; }
		}

		public event EventHandler ChangedWarmLedLanralin
		{
			add { warmLedLanralinHandler += value; }
			remove { warmLedLanralinHandler -= value; }
		}

		public event EventHandler ChangedTcOffset
		{
			add { tcOffsetHandler += value; }
			remove { tcOffsetHandler -= value; }
		}

		public int LedStringConfiguration
		{
			get
			{
				DN();
				return cbsLedStringConfiguration.SelectedIndex;
			}
			set
			{
				var context = new LedStringConfigurationContext();
				context.Owner = this;
				context.value = value;
				DN();
				// Two separate ExecuteAction calls run in order: the index is set before
				// NotifyLedStringIndexChanged is passed on.
				Threading.ExecuteAction(context.SetLedStringIndex, this);
				Threading.ExecuteAction(context.NotifyLedStringIndexChanged, this);
			}
		}

		public BorderStatus LedStringConfigurationStatus
		{
			get
			{
				DN();
				return cbsLedStringConfiguration.WidgetStatus;
			}
			set
			{
				var context = new LedStringConfigurationStatusContext();
				context.Owner = this;
				context.value = value;
				DN();
				Threading.ExecuteAction(context.SetLedStringStatus, this);
			}
		}

		public string LedStringConfigurationMessage
		{
			get
			{
				DN();
				return _decoratorLedStringConfiguration.StatusMessage;
			}
			set
			{
				var context = new LedStringConfigurationMessageContext();
				context.Owner = this;
				context.value = value;
				DN();
				Threading.ExecuteAction(context.SetLedStringMessage, this);
			}
		}

		public string CoolRatedCurrent
		{
			get
			{
				DN();
				return tbCoolRatedCurrent.Text;
			}
			set
			{
				var context = new CoolRatedCurrentContext();
				context.Owner = this;
				context.value = value;
				DN();
				Threading.ExecuteAction(context.SetCoolRatedCurrentText, this);
			}
		}

		public BorderStatus CoolRatedCurrentStatus
		{
			get
			{
				DN();
				return tbCoolRatedCurrent.WidgetStatus;
			}
			set
			{
				// Status is set apart from the text, through its own context type.
				var context = new CoolRatedCurrentStatusContext();
				context.Owner = this;
				context.value = value;
				DN();
				Threading.ExecuteAction(context.SetCoolRatedCurrentStatus, this);
			}
		}
	}
}
