namespace LordeMex.Features
{
	using System.Windows.Forms;
	using FeatureGenerics;
	using Utility;

	/// <summary>
	/// The ZentevikDali102DCControl
	/// Displays control settings for DC control.
	/// </summary>
	public partial class ZentevikDali102DCControl :
		System.Windows.Forms.UserControl
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the status of the Power On Level Slider ... Active, Inactive etc.
		/// <see cref="StatusMessageDecorator"/> for more details.
		/// </summary>
		public BorderStatus PowerOnLevelStatus
		{
			get
			{
				EnsureNotDisposed();
				return slPowerOnLevel.WidgetStatus;
			}
			
			set
			{				
                EnsureNotDisposed();
                // The cached field filters out repeated writes, but the getter reports the
                // widget's own status, so the two can differ.
                if (_powerOnLevelStatus != value)
                {
                    _powerOnLevelStatus = value;
                    // The widget change goes through Threading.ExecuteAction with this control,
                    // and the delegate captures value.
                    Threading.ExecuteAction(delegate { slPowerOnLevel.WidgetStatus = value; }, this);
                }
			}
		}

		/// <summary>
		/// Gets or sets the status of the Power On Level Slider 2... Active, Inactive etc.
		/// <see cref="StatusMessageDecorator"/> for more details.
		/// </summary>
		public BorderStatus PowerOnLevelStatus2
		{
			get
			{
				EnsureNotDisposed();
				return slPowerOnSlider2.WidgetStatus;
			}
			
			set
			{				
                EnsureNotDisposed();
                if (_powerOnLevelStatus2 != value)
                {
                    _powerOnLevelStatus2 = value;
                    Threading.ExecuteAction(delegate { slPowerOnSlider2.WidgetStatus = value; }, this);
                }
			}
		}

		/// <summary>
		/// Gets or sets the status message
		/// <see cref="StatusMessageDecorator"/> for more details.
		/// </summary>
		public string PowerOnLevelStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorPowerOnLevel.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				if (_powerOnLevelStatusMessage != value)
				{
					_powerOnLevelStatusMessage = value;
					Threading.ExecuteAction(delegate { _decoratorPowerOnLevel.StatusMessage = value; }, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the status message
		/// <see cref="StatusMessageDecorator"/> for more details.
		/// </summary>
		public string PowerOnLevelStatusMessage2
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorPowerOnLevel_2.StatusMessage;
			}

			set
			{				
                EnsureNotDisposed();
                if (_powerOnLevelStatusMessage2 != value)
                {
                    _powerOnLevelStatusMessage2 = value;
                    Threading.ExecuteAction(delegate { _decoratorPowerOnLevel_2.StatusMessage = value; }, this);
                }
			}
		}	

		/// <summary>Gets / sets the Slider Value for System Failure Level</summary>
		public int SystemFailureLevel
		{
			get
			{
				EnsureNotDisposed();
                // A ticked checkbox means the level is disabled, so the slider position is ignored
                // and the disabled value is returned instead.
                return chkSystemFailureLevel.Checked ? ValueLookup.ltj(33) : slSystemFailureLevel.Value;
			}
			
			set
			{
                EnsureNotDisposed();
                // The disabled value only ticks the checkbox. The slider, the cached level and the
                // change notification are all left alone, so the slider keeps its last real level.
                if (value == ValueLookup.ltj(33))
                {
                    Threading.ExecuteAction(delegate { chkSystemFailureLevel.Checked = true; }, this);
                    return;
                }

                Threading.ExecuteAction(delegate { chkSystemFailureLevel.Checked = false; }, this);

                // Clearing the box moves the slider one step below its maximum, so the slider, which
                // the getter reads, is compared rather than the last value set through this property.
                if(slSystemFailureLevel.Value != value)
                {
                    _systemFailureLevel = value;
                    Threading.ExecuteAction(delegate { slSystemFailureLevel.Value = value; }, this);
                }

				// This runs on every non-disabled set, even when the level is unchanged, so
				// listeners are notified on each write.
				Threading.ExecuteAction(delegate { OnSystemFailureLevelChanged(); }, this);
			}
		}

		/// <summary>Gets / sets the Slider 2 Value for System Failure Level</summary>
		public int SystemFailureLevel2
		{
			get
			{
				EnsureNotDisposed();
                // Same disabled-value rule as SystemFailureLevel, applied to the second channel's
                // checkbox and slider.
                return chkSystemFailureLevel2.Checked ? ValueLookup.ltj(33) : slSystemFailureLevel2.Value;
			}
			
			set
			{
                EnsureNotDisposed();
                // As on the first channel, the disabled value ticks the checkbox and returns
                // before the slider, the cached level or the notification are touched.
                if (value == ValueLookup.ltj(33))
                {
                    Threading.ExecuteAction(delegate { chkSystemFailureLevel2.Checked = true; }, this);
                    return;
                }

                Threading.ExecuteAction(delegate { chkSystemFailureLevel2.Checked = false; }, this);

                if(slSystemFailureLevel2.Value != value)
                {
                    _systemFailureLevel2 = value;
                    Threading.ExecuteAction(delegate { slSystemFailureLevel2.Value = value; }, this);
                }

				Threading.ExecuteAction(delegate { OnSystemFailureLevel2Changed(); }, this);
			}
		}		
						
		/// <summary>Gets / sets the Slider Maximum Value for System Failure Level</summary>
		public int SystemFailureLevelMax
		{
			get
			{
				EnsureNotDisposed();
				return slSystemFailureLevel.Maximum;
			}
			set
			{
				EnsureNotDisposed();
				if (_systemFailureLevelMax != value)
				{
					_systemFailureLevelMax = value;
					Threading.ExecuteAction(delegate {  slSystemFailureLevel.Maximum = value; }, this);
				}
			}
		}	

		/// <summary>Gets / sets the Slider 2 Maximum Value for System Failure Level</summary>
		public int SystemFailureLevelMax2
		{
			get
			{
				EnsureNotDisposed();
				return slSystemFailureLevel2.Maximum;
			}
			set
			{
				EnsureNotDisposed();
				if (_systemFailureLevelMax2 != value)
				{
					_systemFailureLevelMax2 = value;
					Threading.ExecuteAction(delegate {  slSystemFailureLevel2.Maximum = value; }, this);
				}
			}
		}			


		/// <summary>Gets / sets the Slider Minimum Value for System Failure Level</summary>
		public int SystemFailureLevelMin
		{
		  get
		  {
		    EnsureNotDisposed();
		    return slSystemFailureLevel.Minimum;
		  }
		  set
		  {
		    EnsureNotDisposed();
		    if (_systemFailureLevelMin != value)
		    {
		      _systemFailureLevelMin = value;
		      Threading.ExecuteAction(delegate { slSystemFailureLevel.Minimum = value; }, this);
		    }
		  }
		}
		#endregion Public Properties
	}
}
