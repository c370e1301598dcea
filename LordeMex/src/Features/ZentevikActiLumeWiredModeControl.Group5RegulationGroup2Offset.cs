/*
 * Exposes the group 4 and group 5 daylight-regulation check boxes and the group 2 daylight-offset
 * combo box as properties. Each widget is paired with a border status on the widget and a status
 * message held by a matching decorator. Every accessor first calls EnsureNotDisposed. Setters pass
 * their write to Utility.Threading.ExecuteAction with this control as context. The
 * Group5DaylightRegulation and Group2DaylightOffset value getters also read inside such an action,
 * while the status and message getters read directly on the calling thread.
 */
namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        #region Properties

        public BorderStatus Group4DaylightRegulationStatus
        {
            get
            {
                EnsureNotDisposed();
                // Read without ExecuteAction, unlike the setter, so this runs on whatever thread
                // calls the getter.
                return chkGroup4DaylightRegulation.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => chkGroup4DaylightRegulation.WidgetStatus = value, this);
            }
        }

        public string Group4DaylightRegulationStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group4DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _group4DaylightRegulationDecorator.StatusMessage = value, this);
            }
        }

        public bool Group5DaylightRegulation
        {
            get
            {
                EnsureNotDisposed();
                // The getter returns whatever the action assigned to this local before
                // ExecuteAction returned, and otherwise this initial false.
                var result = false;

                Utility.Threading.ExecuteAction(() =>
                {
                    result = chkGroup5DaylightRegulation.Checked;
                }, this);

                return result;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => chkGroup5DaylightRegulation.Checked = value, this);
                // Dispatched as a second action, queued after the Checked write, so every change
                // made through this setter is followed by UpdateControlStates.
                Utility.Threading.ExecuteAction(UpdateControlStates, this);
            }
        }

        public BorderStatus Group5DaylightRegulationStatus
        {
            get
            {
                EnsureNotDisposed();
                // Same pattern as the group 4 status: a direct read, with only the write
                // dispatched.
                return chkGroup5DaylightRegulation.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => chkGroup5DaylightRegulation.WidgetStatus = value, this);
            }
        }

        public string Group5DaylightRegulationStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group5DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _group5DaylightRegulationDecorator.StatusMessage = value, this);
            }
        }

        public int Group2DaylightOffset
        {
            get
            {
                EnsureNotDisposed();
                var result = 0;

                Utility.Threading.ExecuteAction(() =>
                {
                    // The offset is the selected entry's position in the list rather than its
                    // text, so picking the third entry yields 2.
                    result = cboGroup2DaylightOffset.SelectedIndex;
                }, this);

                return result;
            }
            set
            {
                EnsureNotDisposed();
                // The index is passed to the combo box unchecked, so keeping it within the item
                // count is up to the caller.
                Utility.Threading.ExecuteAction(() => cboGroup2DaylightOffset.SelectedIndex = value, this);
            }
        }

        public BorderStatus Group2DaylightOffsetStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboGroup2DaylightOffset.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => cboGroup2DaylightOffset.WidgetStatus = value, this);
            }
        }

        public string Group2DaylightOffsetStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group2DaylightOffsetDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _group2DaylightOffsetDecorator.StatusMessage = value, this);
            }
        }

        #endregion
    }
}
