/*
 * Relays user changes on the occupancy, daylight and LED checkboxes, the occupancy-mode combo box,
 * the prolong-infinite checkbox and six sliders to this control's own events, each through a Raise
 * method. The Subscribe methods attach or detach each control's handler by a boolean flag. The
 * SetValue overloads and HandleChkProlongTimeInfinite detach a handler, change a control in code,
 * then reattach it, so that change does not go through that handler. Callers load the modes with
 * SetValue(Dictionary) before selecting one with SetValue(byte), which relies on the list that
 * overload binds.
 */
using System.Collections.Generic;
using System.Linq;
using Utility;
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh
    {
        #region [Action]
        /// <summary>
        /// Binds the combo box to the mode table and selects its first entry. ValueMember and
        /// DisplayMember name the Key and Value properties of each KeyValuePair, so SelectedValue
        /// is the byte key and the text shown is the string. An empty dictionary makes First()
        /// throw InvalidOperationException.
        /// </summary>
        private void SetValue(Dictionary<byte, string> occupancyModes)
        {
            #region [Occupancy mode]
            cboOccupancyMode.ValueMember = "Key";
            cboOccupancyMode.DisplayMember = "Value";
            // ToList yields a List<KeyValuePair<byte, string>>, the exact type SetValue(byte)
            // casts DataSource back to when it needs a fallback key.
            cboOccupancyMode.DataSource = occupancyModes.ToList();
            #endregion
            // Only chkOccupancy's handler is detached around the selection; the combo box's
            // SelectedIndexChanged subscription is left as it is.
            SubscribeToOccupancyModeChangedEvent(false);
            cboOccupancyMode.SelectedItem = occupancyModes.First();
            SubscribeToOccupancyModeChangedEvent(true);
        }

        /// <summary>
        /// Selects the combo entry whose key equals value, falling back to the first bound entry
        /// when no item has that key. For example, with keys 0, 1 and 2, value 1 selects key 1 and
        /// value 5 selects key 0. The combo handler is detached meanwhile, so this selection raises
        /// no OccupancyModeChanged.
        /// </summary>
        private void SetValue(byte value)
        {
            #region [Occupancy mode]
            SubscribeToOccupencyModeComboBoxChangedEvent(false);

            // Before SetValue(Dictionary) has bound a source, nothing is selected and value is
            // ignored.
            if (cboOccupancyMode.DataSource != null)
            {
                // The cast assumes every item is a KeyValuePair<byte, string>, as
                // SetValue(Dictionary) binds them.
                var checkMode = cboOccupancyMode.Items?.Cast<KeyValuePair<byte, string>>().ToList();
                cboOccupancyMode.SelectedValue = checkMode != null && checkMode.All(item => item.Key != value) ? ((List<KeyValuePair<byte, string>>)cboOccupancyMode.DataSource).First().Key : value;
            }

            SubscribeToOccupencyModeComboBoxChangedEvent(true);
            #endregion
        }

        /// <summary>
        /// Sets the checkbox from code with its own handler detached, since that handler calls this
        /// method and would otherwise be entered again by the assignment. The assignment goes
        /// through Threading.ExecuteAction, given this control.
        /// </summary>
        private void HandleChkProlongTimeInfinite(bool isChecked)
        {
            chkProlongTimeInfinite.CheckChangedEvent -= ChkProlongTimeInfinite_CheckChanged;
            Threading.ExecuteAction(() => chkProlongTimeInfinite.Checked = isChecked, this);
            chkProlongTimeInfinite.CheckChangedEvent += ChkProlongTimeInfinite_CheckChanged;
        }

        private void chkOccupancy_CheckChanged(object sender, EventArgs e)
        {
            RaiseOccupancyModeChangedEvent();
        }

        private void chkDaylightBasedControl_CheckChanged(object sender, EventArgs e)
        {
            RaiseDaylightBaseControlChangedEvent();
        }

        private void chkLedIndicator_CheckChanged(object sender, EventArgs e)
        {
            RaiseLedIndicatorChangedEvent();
        }

        private void cboOccupancyMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseOccupencyModeComboBoxChangedEvent();
        }

        private void slrFieldTaskLevel_ValueChanged(object sender, EventArgs e)
        {
            RaiseFieldTaskLevelChangedEvent();
        }

        private void slrEcoOnLevel_ValueChanged(object sender, EventArgs e)
        {
            RaiseEcoOnLevelChangedEvent();
        }

        private void slrBackgroundLightLevel_ValueChanged(object sender, EventArgs e)
        {
            RaiseBackgroundLightLevelChangedEvent();
        }

        private void slrHoldTime_ValueChanged(object sender, EventArgs e)
        {
            RaiseHoldTimeChangedEvent();
        }

        private void slrProlongTime_ValueChanged(object sender, EventArgs e)
        {
            RaiseProlongTimeChangedEvent();
        }

        private void slrGraceFading_ValueChanged(object sender, EventArgs e)
        {
            RaiseGraceFadingTimeChangedEvent();
        }

        /// <summary>
        /// Writes the box's current state back through HandleChkProlongTimeInfinite, then raises
        /// prolongTimeChangedHandler, which is a different delegate from the prolongTimeHandler
        /// raised by the prolong-time slider.
        /// </summary>
        private void ChkProlongTimeInfinite_CheckChanged(object sender, EventArgs e)
        {
            HandleChkProlongTimeInfinite(chkProlongTimeInfinite.Checked);
            RaiseProlongTimeInfiniteChangedEvent();
        }

        /// <summary>
        /// Each Raise method copies its delegate to a local before the null-conditional Invoke, so
        /// a subscriber removed after the check cannot make the call fail on a null delegate. Each
        /// passes this control as sender and empty EventArgs.
        /// </summary>
        private void RaiseOccupancyModeChangedEvent()
        {
            EventHandler handler = OccupancyChanged;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseDaylightBaseControlChangedEvent()
        {
            EventHandler handler = DaylightBasedControlChanged;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseLedIndicatorChangedEvent()
        {
            EventHandler handler = LedIndicatorChanged;
            handler?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raises OccupancyModeChanged for the combo box, while RaiseOccupancyModeChangedEvent
        /// above raises OccupancyChanged for the checkbox; the names are crossed, so match events
        /// by the delegate used.
        /// </summary>
        private void RaiseOccupencyModeComboBoxChangedEvent()
        {
            EventHandler handler = OccupancyModeChanged;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseFieldTaskLevelChangedEvent()
        {
            EventHandler handler = fieldTaskLevelHandler;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseEcoOnLevelChangedEvent()
        {
            EventHandler handler = ecoOnLevelHandler;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseBackgroundLightLevelChangedEvent()
        {
            EventHandler handler = backgroundLightLevelHandler;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseHoldTimeChangedEvent()
        {
            EventHandler handler = holdTimeHandler;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseProlongTimeChangedEvent()
        {
            EventHandler handler = prolongTimeHandler;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseGraceFadingTimeChangedEvent()
        {
            EventHandler handler = graceFadingChangedHandler;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseProlongTimeInfiniteChangedEvent()
        {
            EventHandler handler = prolongTimeChangedHandler;
            handler?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Passing true attaches the checkbox handler and false detaches it; there is no guard, so
        /// two calls with true attach it twice.
        /// </summary>
        private void SubscribeToOccupancyModeChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                chkOccupancy.CheckChangedEvent += chkOccupancy_CheckChanged;
            }
            else
            {
                chkOccupancy.CheckChangedEvent -= chkOccupancy_CheckChanged;
            }
        }

        private void SubscribeToDaylightBaseControlChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                chkDaylightBasedControl.CheckChangedEvent += chkDaylightBasedControl_CheckChanged;
            }
            else
            {
                chkDaylightBasedControl.CheckChangedEvent -= chkDaylightBasedControl_CheckChanged;
            }
        }

        private void SubscribeToLedIndicatorChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                chkLedIndicator.CheckChangedEvent += chkLedIndicator_CheckChanged;
            }
            else
            {
                chkLedIndicator.CheckChangedEvent -= chkLedIndicator_CheckChanged;
            }
        }

        /// <summary>
        /// SetValue(byte) uses this pair to keep its programmatic selection from raising
        /// OccupancyModeChanged.
        /// </summary>
        private void SubscribeToOccupencyModeComboBoxChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                cboOccupancyMode.SelectedIndexChanged += cboOccupancyMode_SelectedIndexChanged;
            }
            else
            {
                cboOccupancyMode.SelectedIndexChanged -= cboOccupancyMode_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// For this slider and the next two, a true call first removes the handler, so repeated
        /// true calls leave a single subscription instead of stacking.
        /// </summary>
        private void SubscribeToFieldTaskLevelChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                slrFieldTaskLevel.ValueChangedEvent -= slrFieldTaskLevel_ValueChanged;
                slrFieldTaskLevel.ValueChangedEvent += slrFieldTaskLevel_ValueChanged;
            }
            else
            {
                slrFieldTaskLevel.ValueChangedEvent -= slrFieldTaskLevel_ValueChanged;
            }
        }

        private void SubscribeToEcoOnLevelChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                slrEcoOnLevel.ValueChangedEvent -= slrEcoOnLevel_ValueChanged;
                slrEcoOnLevel.ValueChangedEvent += slrEcoOnLevel_ValueChanged;
            }
            else
            {
                slrEcoOnLevel.ValueChangedEvent -= slrEcoOnLevel_ValueChanged;
            }
        }

        private void SubscribeToBackgroundLightLevelChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                slrBackgroundLightLevel.ValueChangedEvent -= slrBackgroundLightLevel_ValueChanged;
                slrBackgroundLightLevel.ValueChangedEvent += slrBackgroundLightLevel_ValueChanged;
            }
            else
            {
                slrBackgroundLightLevel.ValueChangedEvent -= slrBackgroundLightLevel_ValueChanged;
            }
        }

        /// <summary>
        /// Here and for the prolong-time and grace-fading sliders, true only adds, so each further
        /// true call adds another subscription and one slider change then raises the event that
        /// many times.
        /// </summary>
        private void SubscribeToHoldTimeChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                slrHoldTime.ValueChangedEvent += slrHoldTime_ValueChanged;
            }
            else
            {
                slrHoldTime.ValueChangedEvent -= slrHoldTime_ValueChanged;
            }
        }

        private void SubscribeToProlongTimeChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                slrProlongTime.ValueChangedEvent += slrProlongTime_ValueChanged;
            }
            else
            {
                slrProlongTime.ValueChangedEvent -= slrProlongTime_ValueChanged;
            }
        }

        private void SubscribeToGraceFadingTimeChangedEvent(bool subscribe)
        {
            if (subscribe)
            {
                slrGraceFading.ValueChangedEvent += slrGraceFading_ValueChanged;
            }
            else
            {
                slrGraceFading.ValueChangedEvent -= slrGraceFading_ValueChanged;
            }
        }
        #endregion
    }
}
