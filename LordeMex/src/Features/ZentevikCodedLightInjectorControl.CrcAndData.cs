/*
 * Exposes the CRC preload value, the absolute/relative mode, the data length and the five coded
 * light data bytes of the control as typed properties, each with border status or status message
 * companions. Every accessor first calls VerifyAccess. Getters then read the widgets directly.
 * Setters hand the widget update to Utility.Threading.ExecuteAction together with this control,
 * instead of writing it inline.
 */
using System.Windows.Forms;
using LordeMex;

namespace LordeMex.Features
{
	public partial class ZentevikCodedLightInjectorControl : UserControl
	{
		public byte CrcPreloadValue
		{
			get
			{
				VerifyAccess();
				// byte.Parse throws on empty or non-numeric text, or on a number above 255, so
				// callers should set or check the box first.
				return byte.Parse(this.tbCrcPreloadValue.Text);
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { this.tbCrcPreloadValue.Text = value.ToString(); }, this);
			}
		}
		public BorderStatus CrcPreloadValueStatus
		{
			get
			{
				VerifyAccess();
				return this.tbCrcPreloadValue.WidgetStatus;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { this.tbCrcPreloadValue.WidgetStatus = value; }, this);
			}
		}
		public string CrcPreloadValueStatusMessage
		{
			get
			{
				VerifyAccess();
				return this._crcPreloadDecorator.StatusMessage;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { this._crcPreloadDecorator.StatusMessage = value; }, this);
			}
		}

		public byte AbsoluteRelative
		{
			get
			{
				VerifyAccess();
				// Any state other than the absolute button being checked reads as 1.
				return (this.rbAbsolute.Checked ? (byte)0 : (byte)1);
			}
			set
			{
				VerifyAccess();
				// Only 0 selects the first pair of updates; every other value, such as 1 or 7,
				// takes the else branch. Each update is passed as its own action, so the two calls
				// are made in the order written.
				if (value == 0)
				{
					Utility.Threading.ExecuteAction(() => { this.UpdateAbsoluteFromModeZero(); }, this);
					Utility.Threading.ExecuteAction(() => { this.UpdateRelativeFromModeTwo(); }, this);
				}
				else
				{
					Utility.Threading.ExecuteAction(() => { this.UpdateAbsoluteFromModeTwo(); }, this);
					Utility.Threading.ExecuteAction(() => { this.UpdateRelativeFromModeZero(); }, this);
				}
			}
		}
		public string AbsoluteRelativeStatusMessage
		{
			get
			{
				VerifyAccess();
				return this._absRelDecorator.StatusMessage;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { this._absRelDecorator.StatusMessage = value; }, this);
			}
		}
		public byte DataLength
		{
			get
			{
				VerifyAccess();
				return this.GetDataLength();
			}
			set
			{
				VerifyAccess();
				// The value is turned into its decimal text, so 8 selects the item "8".
				Utility.Threading.ExecuteAction(() => { this.cbDataLength.SelectedItem = value.ToString(); }, this);
			}
		}
		public BorderStatus DataLengthStatus
		{
			get
			{
				VerifyAccess();
				return this.cbDataLength.WidgetStatus;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { this.cbDataLength.WidgetStatus = value; }, this);
			}
		}
		public string DataLengthStatusMessage
		{
			get
			{
				VerifyAccess();
				return this._dataLengthDecorator.StatusMessage;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { this._dataLengthDecorator.StatusMessage = value; }, this);
			}
		}
		public string CodedLightData
		{
			get
			{
				VerifyAccess();
				// The boxes are joined from byte 4 to byte 0, each as typed, with no padding or
				// check.
				return this.tbCodedLightDataByte4.Text + this.tbCodedLightDataByte3.Text + this.tbCodedLightDataByte2.Text + this.tbCodedLightDataByte1.Text + this.tbCodedLightDataByte0.Text;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(
				() =>
					{
						// The value must have at least 10 characters or Substring throws; extra
						// characters are ignored. For example, "0A1B2C3D4E" puts "0A" in byte 4
						// and "4E" in byte 0, which the getter joins back in the same order.
						this.tbCodedLightDataByte0.Text = value.Substring(8, 2);
						this.tbCodedLightDataByte1.Text = value.Substring(6, 2);
						this.tbCodedLightDataByte2.Text = value.Substring(4, 2);
						this.tbCodedLightDataByte3.Text = value.Substring(2, 2);
						this.tbCodedLightDataByte4.Text = value.Substring(0, 2);
					}, this);
			}
		}
		public BorderStatus CodedLightDataStatus
		{
			get
			{
				VerifyAccess();
				// Only byte 0 is read, so this matches the other four boxes only when they were
				// all set through this setter.
				return this.tbCodedLightDataByte0.WidgetStatus;
			}
			set
			{
				VerifyAccess();
				Utility.Threading.ExecuteAction(() => { 
					this.tbCodedLightDataByte0.WidgetStatus = value;
					this.tbCodedLightDataByte1.WidgetStatus = value;
					this.tbCodedLightDataByte2.WidgetStatus = value;
					this.tbCodedLightDataByte3.WidgetStatus = value;
					this.tbCodedLightDataByte4.WidgetStatus = value;
				}, this);
			}
		}
	}
}
