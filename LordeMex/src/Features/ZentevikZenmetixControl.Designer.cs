using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikZenmetixControl
	{
		public string FadeOnTimeStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _fadeOnTimeDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				var text = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this._fadeOnTimeDecorator.StatusMessage = text;
				}, this);
			}
		}

		public int HoldOffDelay
		{
			get
			{
				EnsureNotDisposed();
				return this.holdOffDelaySlider.Value;
			}
			set
			{
				EnsureNotDisposed();
				if (this.holdOffDelaySlider.Value != value)
				{
					Utility.Threading.ExecuteAction(delegate
					{
						this.holdOffDelaySlider.Value = value;
					}, this);
				}
			}
		}

		public int MinHoldOffDelay
		{
			get
			{
				EnsureNotDisposed();
				return this.holdOffDelaySlider.Minimum;
			}
			set
			{
				EnsureNotDisposed();
				int min = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this.holdOffDelaySlider.Minimum = min;
				}, this);
			}
		}

		public int MaxHoldOffDelay
		{
			get
			{
				EnsureNotDisposed();
				return this.holdOffDelaySlider.Maximum;
			}
			set
			{
				EnsureNotDisposed();
				int max = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this.holdOffDelaySlider.Maximum = max;
				}, this);
			}
		}

		public BorderStatus HoldOffDelayStatus
		{
			get
			{
				EnsureNotDisposed();
				return this.holdOffDelaySlider.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				BorderStatus status = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this.holdOffDelaySlider.WidgetStatus = status;
				}, this);
			}
		}

		public string HoldOffDelayStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _holdOffDelayDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				var text = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this._holdOffDelayDecorator.StatusMessage = text;
				}, this);
			}
		}

		public int FadeOffTime
		{
			get
			{
				EnsureNotDisposed();
				return this.fadeOffTimeSlider.Value;
			}
			set
			{
				EnsureNotDisposed();
				if (this.fadeOffTimeSlider.Value != value)
				{
					Utility.Threading.ExecuteAction(delegate
					{
						this.fadeOffTimeSlider.Value = value;
					}, this);
				}
			}
		}

		public int MinFadeOffTime
		{
			get
			{
				EnsureNotDisposed();
				return this.fadeOffTimeSlider.Minimum;
			}
			set
			{
				EnsureNotDisposed();
				int min = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this.fadeOffTimeSlider.Minimum = min;
				}, this);
			}
		}

		public int MaxFadeOffTime
		{
			get
			{
				EnsureNotDisposed();
				return this.fadeOffTimeSlider.Maximum;
			}
			set
			{
				EnsureNotDisposed();
				int max = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this.fadeOffTimeSlider.Maximum = max;
				}, this);
			}
		}

		public BorderStatus FadeOffTimeStatus
		{
			get
			{
				EnsureNotDisposed();
				return this.fadeOffTimeSlider.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				BorderStatus status = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this.fadeOffTimeSlider.WidgetStatus = status;
				}, this);
			}
		}

		public string FadeOffTimeStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _fadeOffTimeDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				var text = value;
				Utility.Threading.ExecuteAction(delegate
				{
					this._fadeOffTimeDecorator.StatusMessage = text;
				}, this);
			}
		}
	}
}
