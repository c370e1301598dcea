/*
 * Exposes the group 5 daylight override checkbox and the group 1 and group 2 regulation checkboxes
 * as public properties, each with a border status and, for group 5 and group 1, a status message
 * held by a decorator. Every accessor first calls ThrowIfDisposed, then touches its control.
 * Checked values and all setters go through Threading.ExecuteAction with this control. The status
 * and message getters read their values directly.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features {
    /// <summary>
    /// Summary description for ZentevikActiLumeModeControl
    /// </summary>
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl {
        #region Properties
        // ----------------------------------------------------------------------------
        public bool Group5DaylightOverride {
            get {
                ThrowIfDisposed();
                // The local starts at false and is assigned inside the lambda, so the value
                // returned is whatever the lambda stored before ExecuteAction came back, or false
                // if it did not run.
                bool Checked = false;
                Threading.ExecuteAction( () => { Checked = chkGroup5DaylightOverride.Checked; }, this );
                return Checked;
            }
            set {
                ThrowIfDisposed();
                // Writing Checked uses the same ExecuteAction path as the getter, so reads and
                // writes of the checkbox share one route.
                Threading.ExecuteAction( () => { chkGroup5DaylightOverride.Checked = value; }, this );
            }
        }

        // ----------------------------------------------------------------------------
        public BorderStatus Group5DaylightOverrideStatus {
            get {
                ThrowIfDisposed();
                // The border status lives on the checkbox itself, while the matching message lives
                // on the separate decorator, so the two are set independently.
                return chkGroup5DaylightOverride.WidgetStatus;
            }
            set {
                ThrowIfDisposed();
                Threading.ExecuteAction( () => { chkGroup5DaylightOverride.WidgetStatus = value; }, this );
            }
        }

        // ----------------------------------------------------------------------------
        public string Group5DaylightOverrideStatusMessage {
            get {
                ThrowIfDisposed();
                // The message is read from _group5DaylightOverrideDecorator rather than from the
                // checkbox, so that decorator must exist before this is read.
                return _group5DaylightOverrideDecorator.StatusMessage;
            }
            set {
                ThrowIfDisposed();
                Threading.ExecuteAction( () => { _group5DaylightOverrideDecorator.StatusMessage = value; }, this );
            }
        }

        // ----------------------------------------------------------------------------
        public bool Group1ActivateRegulation {
            get {
                ThrowIfDisposed();
                bool Checked = false;
                // Same capture pattern as group 5: the local defaults to false and is filled by
                // the lambda.
                Threading.ExecuteAction( () => { Checked = chkGroup1Activate.Checked; }, this );
                return Checked;
            }
            set {
                ThrowIfDisposed();
                Threading.ExecuteAction( () => { chkGroup1Activate.Checked = value; }, this );
            }
        }

        // ----------------------------------------------------------------------------
        public BorderStatus Group1ActivateRegulationStatus {
            get {
                ThrowIfDisposed();
                return chkGroup1Activate.WidgetStatus;
            }
            set {
                ThrowIfDisposed();
                Threading.ExecuteAction( () => { chkGroup1Activate.WidgetStatus = value; }, this );
            }
        }
        // ----------------------------------------------------------------------------
        public string Group1ActivateRegulationStatusMessage {
            get {
                ThrowIfDisposed();
                // Group 1's message comes from its own decorator,
                // _group1ActivateRegulationDecorator, not from chkGroup1Activate.
                return _group1ActivateRegulationDecorator.StatusMessage;
            }
            set {
                ThrowIfDisposed();
                Threading.ExecuteAction( () => { _group1ActivateRegulationDecorator.StatusMessage = value; }, this );
            }
        }


        // ----------------------------------------------------------------------------
        public bool Group2ActivateRegulation {
            get {
                ThrowIfDisposed();
                bool Checked = false;
                // Same capture pattern again, reading chkGroup2Activate through ExecuteAction.
                Threading.ExecuteAction( () => { Checked = chkGroup2Activate.Checked; }, this );
                return Checked;
            }
            set {
                ThrowIfDisposed();
                Threading.ExecuteAction( () => { chkGroup2Activate.Checked = value; }, this );
            }
        }

        // ----------------------------------------------------------------------------
        public BorderStatus Group2ActivateRegulationStatus {
            get {
                ThrowIfDisposed();
                return chkGroup2Activate.WidgetStatus;
            }
            set {
                ThrowIfDisposed();
                // As with group 1, the group 2 border status is written on the checkbox through
                // ExecuteAction.
                Threading.ExecuteAction( () => { chkGroup2Activate.WidgetStatus = value; }, this );
            }
        }
        #endregion // Properties
    }
}
