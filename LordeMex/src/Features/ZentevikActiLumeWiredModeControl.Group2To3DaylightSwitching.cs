/*
 * Exposes daylight-switching settings for lighting groups 1 to 3 as properties of this partial
 * control. Groups 2 and 3 have an on/off flag, a border status and a status message. Group 1 has
 * only the status and the message. Each accessor first calls EnsureNotDisposed. Every setter, and
 * the getters for the on/off flags, pass their work as a delegate to Threading.ExecuteAction along
 * with this control.
 */
using System.Windows.Forms;
using Utility;
using Languages;

namespace LordeMex.Features
{
	public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
	{
		/// <summary>
		/// The getter reads the checkbox's WidgetStatus directly. The setter routes the write
		/// through ExecuteAction.
		/// </summary>
		public BorderStatus Group1DaylightSwitchingStatus
		{
			get
			{
				EnsureNotDisposed();

				return chkGroup1DaylightSwitching.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();

				Threading.ExecuteAction( delegate
					{
						chkGroup1DaylightSwitching.WidgetStatus = value;
					}, this );
			}
		}

		public string Group1DaylightSwitchingStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				// The message is held by the decorator for this checkbox, not by the checkbox
				// itself.
				return _group1DaylightSwitchingDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction( delegate { _group1DaylightSwitchingDecorator.StatusMessage = value; }, this );
			}
		}

		public bool Group2DaylightSwitching
		{
			get
			{
				EnsureNotDisposed();

				// This local is captured by the delegate, so the result is the box's state only if
				// ExecuteAction has run the delegate before returning. Otherwise the default false
				// is returned.
				bool value = false;

				Threading.ExecuteAction( delegate
					{
						value = chkGroup2DaylightSwitching.Checked;
					}, this );

				return value;
			}
			set
			{
				EnsureNotDisposed();

				Threading.ExecuteAction( delegate
					{
						chkGroup2DaylightSwitching.Checked = value;
					}, this );
			}
		}

		public BorderStatus Group2DaylightSwitchingStatus
		{
			get
			{
				EnsureNotDisposed();

				return chkGroup2DaylightSwitching.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();

				Threading.ExecuteAction( delegate
					{
						chkGroup2DaylightSwitching.WidgetStatus = value;
					}, this );
			}
		}

		public string Group2DaylightSwitchingStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _group2DaylightSwitchingDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction( delegate { _group2DaylightSwitchingDecorator.StatusMessage = value; }, this );
			}
		}

		public bool Group3DaylightSwitching
		{
			get
			{
				EnsureNotDisposed();

				// Same capture as group 2: the value stays false unless the delegate has already
				// run when ExecuteAction returns.
				bool value = false;

				Threading.ExecuteAction( delegate
					{
						value = chkGroup3DaylightSwitching.Checked;
					}, this );

				return value;
			}
			set
			{
				EnsureNotDisposed();

				Threading.ExecuteAction( delegate
					{
						chkGroup3DaylightSwitching.Checked = value;
					}, this );
			}
		}

		public BorderStatus Group3DaylightSwitchingStatus
		{
			get
			{
				EnsureNotDisposed();

				return chkGroup3DaylightSwitching.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();

				Threading.ExecuteAction( delegate
					{
						chkGroup3DaylightSwitching.WidgetStatus = value;
					}, this );
			}
		}

		public string Group3DaylightSwitchingStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _group3DaylightSwitchingDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction( delegate { _group3DaylightSwitchingDecorator.StatusMessage = value; }, this );
			}
		}
	}
}
