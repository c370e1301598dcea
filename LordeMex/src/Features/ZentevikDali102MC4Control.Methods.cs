using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    /// <summary>
    /// A Windows Forms user control that provides functionality to view and/or change 
    /// gear properties and settings to a SZentevik DALI 102 Service Tester Module.
    /// </summary>
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Prevents the control from firing events both internally and externally.
        /// </summary>
        public void SuspentEvents()
        {
            //
            // Raise an ObjectDisposedException exception if the control
            // has already been disposed of.
            //
            VerifyObjectIsNotDisposed();
            
            // The flag is a plain boolean, not a counter, so nested suspends do not stack: a
            // single ResumeEvents call re-enables notifications no matter how many times
            // SuspentEvents was called before it.
            _holdEvents = true;
        }

        /// <summary>
        /// Allows the control to fire events both internally and externally.
        /// </summary>
        public void ResumeEvents()
        {
            //
            // Raise an ObjectDisposedException exception if the control
            // has already been disposed of.
            //
            VerifyObjectIsNotDisposed();
            
            // Notifications raised while the flag was set are dropped, not queued, so nothing
            // suppressed during the suspension is replayed here.
            _holdEvents = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed whether disposing is true or false, and before
            // base.Dispose, so every one of the forty-eight fields must be assigned by now; a null
            // field throws before base.Dispose runs. The list runs in four blocks of twelve, one
            // block per channel, with the block order matching the unsuffixed, _2, _3 and _4 field
            // names.
            this._decoratorPowerOnLevel.Dispose();
            this._decoratorSystemFailureLevel.Dispose();
            this._decoratorMinLevel.Dispose();
            this._decoratorMaxLevel.Dispose();
            this._decoratorFadeTime.Dispose();
            this._decoratorFadeRate.Dispose();
            this._decoratorExtendedFadeTimeBase.Dispose();
            this._decoratorExtendedFadeTimeMultiplier.Dispose();
            this._decoratorOperatingMode.Dispose();
            this._decoratorShortAddress.Dispose();
            this._decoratorScenes.Dispose();
            this._decoratorGearGroups.Dispose();
            this._decoratorPowerOnLevel_2.Dispose();
            this._decoratorSystemFailureLevel_2.Dispose();
            this._decoratorMinLevel_2.Dispose();
            this._decoratorMaxLevel_2.Dispose();
            this._decoratorFadeTime_2.Dispose();
            this._decoratorFadeRate_2.Dispose();
            this._decoratorExtendedFadeTimeBase_2.Dispose();
            this._decoratorExtendedFadeTimeMultiplier_2.Dispose();
            this._decoratorOperatingMode_2.Dispose();
            this._decoratorShortAddress_2.Dispose();
            this._decoratorScenes_2.Dispose();
            this._decoratorGearGroups_2.Dispose();
            this._decoratorPowerOnLevel_3.Dispose();
            this._decoratorSystemFailureLevel_3.Dispose();
            this._decoratorMinLevel_3.Dispose();
            this._decoratorMaxLevel_3.Dispose();
            this._decoratorFadeTime_3.Dispose();
            this._decoratorFadeRate_3.Dispose();
            this._decoratorExtendedFadeTimeBase_3.Dispose();
            this._decoratorExtendedFadeTimeMultiplier_3.Dispose();
            this._decoratorOperatingMode_3.Dispose();
            this._decoratorShortAddress_3.Dispose();
            this._decoratorScenes_3.Dispose();
            this._decoratorGearGroups_3.Dispose();
            this._decoratorPowerOnLevel_4.Dispose();
            this._decoratorSystemFailureLevel_4.Dispose();
            this._decoratorMinLevel_4.Dispose();
            this._decoratorMaxLevel_4.Dispose();
            this._decoratorFadeTime_4.Dispose();
            this._decoratorFadeRate_4.Dispose();
            this._decoratorExtendedFadeTimeBase_4.Dispose();
            this._decoratorExtendedFadeTimeMultiplier_4.Dispose();
            this._decoratorOperatingMode_4.Dispose();
            this._decoratorShortAddress_4.Dispose();
            this._decoratorScenes_4.Dispose();
            this._decoratorGearGroups_4.Dispose();
            // Base disposal comes last so the child controls still exist while the decorators
            // above release what they hold.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initalizes the max and min levels.
        /// </summary>
        public void InitializeSceneDefaults(int max, int min)
        {
            // Applies the same bounds to every level track bar in the panel, across all four
            // channels, since the walk covers the whole control tree.
            Action(this, control =>
            {
                // The match is by type name prefix, so a type whose name starts with this text is
                // treated as a level track bar, while a derived type with a different name is
                // skipped.
                if (!control.GetType().Name.StartsWith("ZentevikActiveLevelTrackBar"))
                    return;

                ((ZentevikActiveLevelTrackBar)control).Min = min;
                ((ZentevikActiveLevelTrackBar)control).Max = max;
            });
        }

        /// <summary>
        /// Sets the fade time configurations.
        /// </summary>
        /// <param name="configurations">Fade time configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            // Each channel has its own fade time combo; this one fills the unsuffixed channel.
            // Throws ArgumentNullException for null and ArgumentOutOfRangeException for an empty
            // map, and always leaves the first entry selected.
            Configurations(cboFadeTime, configurations);
        }

        /// <summary>
        /// Sets the fade time configurations.
        /// </summary>
        /// <param name="configurations">Fade time configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeTime2Configurations(Dictionary<int, string> configurations)
        {
            // Fills the second channel's fade time combo with the same null, empty and first-entry
            // rules as the other fill methods.
            Configurations(cboFadeTime2, configurations);
        }

        /// <summary>
        /// Sets the fade time configurations.
        /// </summary>
        /// <param name="configurations">Fade time configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeTime3Configurations(Dictionary<int, string> configurations)
        {
            // Fills the third channel's fade time combo with the same rules.
            Configurations(cboFadeTime3, configurations);
        }

        /// <summary>
        /// Sets the fade time configurations.
        /// </summary>
        /// <param name="configurations">Fade time configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeTime4Configurations(Dictionary<int, string> configurations)
        {
            // Fills the fourth channel's fade time combo with the same rules.
            Configurations(cboFadeTime4, configurations);
        }

        /// <summary>
        /// Sets the fade rate configurations.
        /// </summary>
        /// <param name="configurations">Fade rate configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeRateConfigurations(Dictionary<int, string> configurations)
        {
            // Fills the unsuffixed channel's fade rate combo; the list is replaced wholesale and
            // the selection resets to the first entry, so the host must reapply the unit's current
            // value afterwards.
            Configurations(cboFadeRate, configurations);
        }

        /// <summary>
        /// Sets the fade rate configurations.
        /// </summary>
        /// <param name="configurations">Fade rate configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeRate2Configurations(Dictionary<int, string> configurations)
        {
            // Fills the second channel's fade rate combo with the same rules.
            Configurations(cboFadeRate2, configurations);
        }

        /// <summary>
        /// Sets the fade rate configurations.
        /// </summary>
        /// <param name="configurations">Fade rate configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeRate3Configurations(Dictionary<int, string> configurations)
        {
            // Fills the third channel's fade rate combo with the same rules.
            Configurations(cboFadeRate3, configurations);
        }

        /// <summary>
        /// Sets the fade rate configurations.
        /// </summary>
        /// <param name="configurations">Fade rate configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void FadeRate4Configurations(Dictionary<int, string> configurations)
        {
            // Fills the fourth channel's fade rate combo with the same rules.
            Configurations(cboFadeRate4, configurations);
        }

        /// <summary>
        /// Sets the extended fade time base configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time base configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeBaseConfigurations(Dictionary<int, string> configurations)
        {
            // Fills the unsuffixed channel's extended fade time base combo; the selection resets
            // to the first entry.
            Configurations(cboExtendedFadeTimeBase, configurations);
        }

        /// <summary>
        /// Sets the extended fade time base configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time base configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeBase2Configurations(Dictionary<int, string> configurations)
        {
            // Fills the second channel's extended fade time base combo with the same rules.
            Configurations(cboExtendedFadeTimeBase2, configurations);
        }

        /// <summary>
        /// Sets the extended fade time base configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time base configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeBase3Configurations(Dictionary<int, string> configurations)
        {
            // Fills the third channel's extended fade time base combo with the same rules.
            Configurations(cboExtendedFadeTimeBase3, configurations);
        }

        /// <summary>
        /// Sets the extended fade time base configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time base configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeBase4Configurations(Dictionary<int, string> configurations)
        {
            // Fills the fourth channel's extended fade time base combo with the same rules.
            Configurations(cboExtendedFadeTimeBase4, configurations);
        }
        /// <summary>
        /// Sets the extended fade time muliplier configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time muliplier configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeMuliplierConfigurations(Dictionary<int, string> configurations)
        {
            // Fills the unsuffixed channel's extended fade time multiplier combo; the method name
            // keeps its spelling as part of the public surface, so callers must use it as written.
            Configurations(cboExtendedFadeTimeMultiplier, configurations);
        }
    
        /// <summary>
        /// Sets the extended fade time muliplier configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time muliplier configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeMuliplier2Configurations(Dictionary<int, string> configurations)
        {
            // Fills the second channel's extended fade time multiplier combo with the same rules.
            Configurations(cboExtendedFadeTimeMultiplier2, configurations);
        }
    
        /// <summary>
        /// Sets the extended fade time muliplier configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time muliplier configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeMuliplier3Configurations(Dictionary<int, string> configurations)
        {
            // Fills the third channel's extended fade time multiplier combo with the same rules.
            Configurations(cboExtendedFadeTimeMultiplier3, configurations);
        }
    
        /// <summary>
        /// Sets the extended fade time muliplier configurations.
        /// </summary>
        /// <param name="configurations">Extended fade time muliplier configurations.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ExtendedFadeTimeMuliplier4Configurations(Dictionary<int, string> configurations)
        {
            // Fills the fourth channel's extended fade time multiplier combo with the same rules.
            Configurations(cboExtendedFadeTimeMultiplier4, configurations);
        }

        #region Private Methods
        /// <summary>
        /// Performs an action on a parent controls children.
        /// </summary>
        /// <param name="parent">Parent control.</param>
        /// <param name="action">Action.</param>
        private static void Action(Control parent, Action<Control> action)
        {
            // Walks the whole tree depth first, not just direct children: the action runs on a
            // control before its own children are visited, so nested panels and group boxes are
            // reached too.
            foreach (Control control in parent.Controls)
            {
                // The action sees every control, including containers, so it must filter by type
                // itself and must not add or remove controls from the collection being enumerated.
                action.Invoke(control);
                                                
                // Recursion depth equals the nesting depth of the layout, which stays small for a
                // form-designed panel.
                Action(control, action);
            }
        }

        /// <summary>
        /// Raises an ObjectDisposedException exception if the control
        /// has already been disposed of.
        /// </summary>
        private void VerifyObjectIsNotDisposed()
        {
            // Checked on every public entry so that a call after disposal fails with
            // ObjectDisposedException named after the runtime type, rather than touching controls
            // whose handles are already gone.
            if (IsDisposed)    
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Assigns a configuration to a ComboBox control.
        /// </summary>
        /// <param name="comboBox">The target comboBox.</param>
        /// <param name="dataSource">Configuration.</param>
        private void Configurations(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            // A null map is rejected before any binding properties are touched, so the combo keeps
            // its previous list and selection.
            if (dataSource == null)
                throw new ArgumentNullException(nameof(dataSource));

            // An empty map is rejected because the first entry is selected below; with no entries
            // there would be nothing to select.
            if (dataSource.Count == 0)
                throw new ArgumentOutOfRangeException(nameof(dataSource), "The collection is empty.");

            // Binding to a list snapshot rather than the dictionary keeps the combo's item order
            // fixed to the dictionary's enumeration order at this moment; later changes to the
            // dictionary do not reach the combo.
            var list = dataSource.ToList();

            // ValueMember and DisplayMember are set before DataSource so the binding picks up Key
            // as the value and Value as the text from the start.
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
            comboBox.DataSource = list;
            
            // After rebinding, the first entry of the snapshot is selected. For example, entries
            // {3:"a", 7:"b"} leave SelectedValue at 3.
            SetComboBoxValue(comboBox, list[0].Key);
        }

        /// <summary>
        /// Selects the value in the comboBox if the dataSource holds it;
        /// otherwise selects the first entry.
        /// </summary>
        /// <param name="comboBox">The target comboBox.</param>
        /// <param name="value">The target value.</param>
        private void SetComboBoxValue(ComboBox comboBox, int value)
        {
            // The cast requires DataSource to be a List of int-string pairs, which only
            // Configurations sets up; calling this on a combo bound any other way throws
            // InvalidCastException.
            if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(i => i.Key == value))
            {
                // Only a key present in the list is assigned, so SelectedValue never lands on a
                // value with no matching item.
                comboBox.SelectedValue = value;
                return;
            }

            // Falls back to the first entry when the value is missing. For example, keys {0, 1, 2}
            // with value 5 select 0. First never meets an empty list here because Configurations
            // rejects empty maps.
            comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
        }

        /// <summary>
        /// Raises the PropertyChangeRequested  event 
        /// in a threadsafe way.
        /// </summary>
        private void OnPowerOnLevelChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            // The hold flag is tested first so a suspended control reports nothing. The delegate
            // is then copied to a local so a subscriber removed between the null test and the call
            // cannot turn the call into a null dereference.
            EventHandler handler = ChangedPowerOnLevel;
            // With no subscribers the request is silently ignored; nothing is stored for later
            // delivery.
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same pattern as the power-on level request: dropped while events are held, ignored
        /// without subscribers, otherwise raised with empty arguments.
        /// </summary>
        private void OnFadeTimeChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedFadeTime;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade rate request for the unsuffixed channel, following the same hold, copy and null
        /// rules.
        /// </summary>
        private void OnFadeRateChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedFadeRate;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time base request for the unsuffixed channel, following the same rules.
        /// </summary>
        private void OnExtendedFadeTimeBaseChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedExtendedFadeTimeBase;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time multiplier request for the unsuffixed channel, following the same
        /// rules.
        /// </summary>
        private void OnExtendedFadeTimeMultiplierChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedExtendedFadeTimeMultiplier;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Operating mode request for the unsuffixed channel, following the same rules.
        /// </summary>
        private void OnOperatingModeChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedOperatingMode;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// System failure level request for the unsuffixed channel, following the same rules.
        /// </summary>
        private void OnSystemFailureLevelChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedSystemFailureLevel;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Minimum level request for the unsuffixed channel, following the same rules.
        /// </summary>
        private void OnMinLevelChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedMinLevel;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maximum level request for the unsuffixed channel, following the same rules.
        /// </summary>
        private void OnMaxLevelChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedMaxLevel;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Short address request for the unsuffixed channel, following the same rules.
        /// </summary>
        private void OnShortAddressChangeRequested()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedShortAddress;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the ScenesChangeRequested event 
        /// in a threadsafe way.
        /// </summary>
        /// <param name="e">The <see cref="PropertyEventArgs"/> instance containing the event data.</param>
        private void OnScenesChangeRequested(PropertyEventArgs e)
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            // Unlike the other requests, the caller's arguments are passed through unchanged, so
            // subscribers receive whatever scene data the caller built; the hold flag still drops
            // it entirely while events are suspended.
            var handler = ChangedScenes;
            if (handler == null)   
                return;

            //
            //  Raise the event.
            //
            handler(this, e);
        }

        /// <summary>
        /// Second-channel methods mirror the first channel one for one, each raising only its own
        /// _2 event, so a handler on one channel never hears another channel's requests.
        /// </summary>
        private void OnPowerOnLevelChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedPowerOnLevel2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade time request for the second channel, with the same hold, copy and null rules.
        /// </summary>
        private void OnFadeTimeChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedFadeTime2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade rate request for the second channel, with the same rules.
        /// </summary>
        private void OnFadeRateChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedFadeRate2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time base request for the second channel, with the same rules.
        /// </summary>
        private void OnExtendedFadeTimeBaseChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedExtendedFadeTimeBase2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time multiplier request for the second channel, with the same rules.
        /// </summary>
        private void OnExtendedFadeTimeMultiplierChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedExtendedFadeTimeMultiplier2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Operating mode request for the second channel, with the same rules.
        /// </summary>
        private void OnOperatingModeChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedOperatingMode2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// System failure level request for the second channel, with the same rules.
        /// </summary>
        private void OnSystemFailureLevelChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedSystemFailureLevel2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Minimum level request for the second channel, with the same rules.
        /// </summary>
        private void OnMinLevelChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedMinLevel2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maximum level request for the second channel, with the same rules.
        /// </summary>
        private void OnMaxLevelChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedMaxLevel2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Short address request for the second channel, with the same rules.
        /// </summary>
        private void OnShortAddressChangeRequested_2()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedShortAddress2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the ScenesChangeRequested_2 event 
        /// in a threadsafe way.
        /// </summary>
        /// <param name="e">The <see cref="PropertyEventArgs"/> instance containing the event data.</param>
        private void OnScenesChangeRequested_2(PropertyEventArgs e)
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            // Scene data for the second channel is forwarded as given, and dropped while events
            // are held.
            var handler = _changedScenes2;
            if (handler == null)   
                return;

            //
            //  Raise the event.
            //
            handler(this, e);
        }

        /// <summary>
        /// Third-channel methods raise only their own _3 events, with the same hold, copy and null
        /// rules.
        /// </summary>
        private void OnPowerOnLevelChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedPowerOnLevel3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade time request for the third channel.
        /// </summary>
        private void OnFadeTimeChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedFadeTime3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade rate request for the third channel.
        /// </summary>
        private void OnFadeRateChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedFadeRate3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time base request for the third channel.
        /// </summary>
        private void OnExtendedFadeTimeBaseChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedExtendedFadeTimeBase3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time multiplier request for the third channel.
        /// </summary>
        private void OnExtendedFadeTimeMultiplierChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedExtendedFadeTimeMultiplier3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Operating mode request for the third channel.
        /// </summary>
        private void OnOperatingModeChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedOperatingMode3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// System failure level request for the third channel.
        /// </summary>
        private void OnSystemFailureLevelChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedSystemFailureLevel3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Minimum level request for the third channel.
        /// </summary>
        private void OnMinLevelChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedMinLevel3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maximum level request for the third channel.
        /// </summary>
        private void OnMaxLevelChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = ChangedMaxLevel3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Short address request for the third channel.
        /// </summary>
        private void OnShortAddressChangeRequested_3()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedShortAddress3;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fourth-channel methods raise only their own _4 events, with the same hold, copy and null
        /// rules.
        /// </summary>
        private void OnPowerOnLevelChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedPowerOnLevel4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade time request for the fourth channel.
        /// </summary>
        private void OnFadeTimeChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedFadeTime4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fade rate request for the fourth channel.
        /// </summary>
        private void OnFadeRateChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedFadeRate4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time base request for the fourth channel.
        /// </summary>
        private void OnExtendedFadeTimeBaseChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedExtendedFadeTimeBase4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Extended fade time multiplier request for the fourth channel.
        /// </summary>
        private void OnExtendedFadeTimeMultiplierChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedExtendedFadeTimeMultiplier4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Operating mode request for the fourth channel.
        /// </summary>
        private void OnOperatingModeChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedOperatingMode4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// System failure level request for the fourth channel.
        /// </summary>
        private void OnSystemFailureLevelChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedSystemFailureLevel4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Minimum level request for the fourth channel.
        /// </summary>
        private void OnMinLevelChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedMinLevel4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maximum level request for the fourth channel.
        /// </summary>
        private void OnMaxLevelChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedMaxLevel4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Short address request for the fourth channel.
        /// </summary>
        private void OnShortAddressChangeRequested_4()
        {
            //
            // Make the event thread safe by copying a referece
            // to the event delegate into a local variable.
            //
            if (_holdEvents == true)
                return;

            EventHandler handler = _changedShortAddress4;
            if (handler == null)   
                return;

            //
            //  Raise the event.
			//
            handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
