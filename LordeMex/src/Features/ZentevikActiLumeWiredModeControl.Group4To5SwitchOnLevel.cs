/*
 * Exposes switch-on levels for groups 4 and 5 as integers, plus border statuses and status
 * messages for their text boxes and for the mode-based and group-based linking group boxes, and a
 * flag for whether configuring is allowed. Every accessor first calls EnsureNotDisposed. Setters
 * that touch controls hand the change to Threading.ExecuteAction together with this control. The
 * levels and the flag live in backing fields, and their controls are updated only when the value
 * changes.
 */
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        public int Group4SwitchOnLevel
        {
            get
            {
				EnsureNotDisposed();
			    return _group4SwitchOnLevel;
            }

            set
            {
				EnsureNotDisposed();
                // Comparing first skips a redundant UI update, so setting the same level again
                // leaves the text box as it is.
                if (_group4SwitchOnLevel != value)
                {
                    _group4SwitchOnLevel = value;
					// The lambda captures value, so the text box shows exactly the number passed
					// in; for example, 42 becomes "42".
					Threading.ExecuteAction(() => tbGroup4SwitchOnLevel.Text = value.ToString(), this);
                }
            }
        }


		public BorderStatus Group4SwitchOnLevelStatus
		{
			get
			{
				EnsureNotDisposed();
				// Unlike the setter, this read is not passed through ExecuteAction, so it runs on
				// the caller's thread.
				return tbGroup4SwitchOnLevel.WidgetStatus;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => tbGroup4SwitchOnLevel.WidgetStatus = value, this);
			}
		}

		public string Group4SwitchOnLevelStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				// The message is held by the decorator, not by the text box whose border status is
				// exposed above.
				return  _group4SwitchOnLevelDecorator.StatusMessage;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => _group4SwitchOnLevelDecorator.StatusMessage = value, this);
			}
		}

		public int Group5SwitchOnLevel
		{
            get
            {
				EnsureNotDisposed();
			    return _group5SwitchOnLevel;
            }

            set
            {
				EnsureNotDisposed();
                // Same change check as group 4: an unchanged level causes no UI work.
                if (_group5SwitchOnLevel != value)
                {
                    _group5SwitchOnLevel = value;
                    Threading.ExecuteAction(() => tbGroup5SwitchOnLevel.Text = value.ToString(), this);
                }
            }
        }

		public BorderStatus Group5SwitchOnLevelStatus
		{
			get
			{
				EnsureNotDisposed();
				return tbGroup5SwitchOnLevel.WidgetStatus;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => tbGroup5SwitchOnLevel.WidgetStatus = value, this);
			}
		}

		public string Group5SwitchOnLevelStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return  _group5SwitchOnLevelDecorator.StatusMessage;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => _group5SwitchOnLevelDecorator.StatusMessage = value, this);
			}
		}

		public BorderStatus ModeBasedLinkingStatus
		{
			get
			{
				EnsureNotDisposed();
				// Linking statuses belong to the group boxes rather than to a single text box.
				return gbModeBasedLink.WidgetStatus;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => gbModeBasedLink.WidgetStatus = value, this);
			}
		}

		public string ModeBasedLinkingStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return  _modeBasedLinkingDecorator.StatusMessage;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => _modeBasedLinkingDecorator.StatusMessage = value, this);
			}
		}

		public BorderStatus GroupBasedLinkingStatus
		{
			get
			{
				EnsureNotDisposed();
				return gbGroupBasedLinking.WidgetStatus;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => gbGroupBasedLinking.WidgetStatus = value, this);
			}
		}

		public string GroupBasedLinkingStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return  _groupBasedLinkingDecorator.StatusMessage;
			}

			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => _groupBasedLinkingDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// This shows if configuring is allowed
		/// </summary>
		public bool ConfiguringAllowed
		{
			get
			{
				EnsureNotDisposed();
				return _configuringAllowed;
			}
			set
			{
				EnsureNotDisposed();
				// UpdateTableEnabled runs only when the flag actually flips, so setting true twice
				// calls it once.
				if (_configuringAllowed != value)
			    {
				    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateTableEnabled, this);
			    }
			}
		}
	}
}
