/*
 * Backs a settings panel that has paired controls: one unsuffixed set and one set with a 2 or _2
 * suffix. Callers bind each combo box from an int-to-string dictionary through the *Configurations
 * methods. Control-change handlers (OnSourceChanged1 to 16 and ClampOperatingModeAndNotify) feed
 * the Raise* methods, which invoke the matching handler fields. The Raise* methods are silenced
 * while _holdEvents is set by SuspentEvents and cleared by ResumeEvents. Handlers 1 to 8 call
 * UpdateLevelLimits before notifying, and Dispose releases every decorator field before the base
 * control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        // PUBLIC PROPERTIES =======================================================================================

        public bool Group15_2
        {
            // Reads the checkbox itself, not _group15_2, so a toggle made directly on chkGroup15_2
            // shows here even though the setter compares against the field.
            get
            {
                EnsureNotDisposed();

                return chkGroup15_2.Checked;
            }
            set
            {
                EnsureNotDisposed();

                // The comparison uses the cached _group15_2 field, so an equal value skips the
                // call to Threading.ExecuteAction entirely.
                if (_group15_2 == value)
                {
                    return;
                }

                // The field and the checkbox are assigned in one action handed to
                // Threading.ExecuteAction together with this control, keeping the pair in step.
                Threading.ExecuteAction(() =>
                {
                    _group15_2 = value;
                    chkGroup15_2.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Backed only by _configuringAllowed: the setter assigns that field through
        /// Threading.ExecuteAction and touches no control, and both accessors throw
        /// ObjectDisposedException once the control is disposed.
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

                if (_configuringAllowed == value)
                {
                    return;
                }

                Threading.ExecuteAction(() => _configuringAllowed = value, this);
            }
        }

        // PUBLIC METHODS ==========================================================================================

        public void InitializeSceneDefaults(int max, int min)
        {
            // Walks every descendant of this control depth-first. A control whose name equals the
            // first looked-up name sets slMinLevel.Maximum, and one matching the second sets
            // slMinLevel.Minimum. If neither name is found, the bounds stay unchanged, and a name
            // matched more than once reassigns the same value.
            ForEachControl(this, c =>
            {
                if (c.Name == StringLookup.ltg(24300))
                {
                    slMinLevel.Maximum = max;
                }
                else if (c.Name == StringLookup.ltg(24301))
                {
                    slMinLevel.Minimum = min;
                }
            });
        }

        /// <summary>
        /// Each of these eight methods forwards its dictionary to BindComboBox for one combo box. A
        /// null dictionary throws ArgumentNullException and an empty one throws
        /// ArgumentOutOfRangeException, both before the combo box is touched.
        /// </summary>
        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboFadeTime, configurations);
        }

        public void FadeTime2Configurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboFadeTime2, configurations);
        }

        public void FadeRateConfigurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboFadeRate, configurations);
        }

        public void FadeRate2Configurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboFadeRate2, configurations);
        }

        public void ExtendedFadeTimeBaseConfigurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboExtendedFadeTimeBase, configurations);
        }

        public void ExtendedFadeTimeBase2Configurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboExtendedFadeTimeBase2, configurations);
        }

        public void ExtendedFadeTimeMuliplierConfigurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboExtendedFadeTimeMultiplier, configurations);
        }

        public void ExtendedFadeTimeMuliplier2Configurations(Dictionary<int, string> configurations)
        {
            BindComboBox(cboExtendedFadeTimeMultiplier2, configurations);
        }

        /// <summary>
        /// Sets _holdEvents from whether ValueLookup.ltj(0) differs from zero. Every Raise* method
        /// returns without invoking anything while that flag is true.
        /// </summary>
        public void SuspentEvents()
        {
            EnsureNotDisposed();

            _holdEvents = ValueLookup.ltj(0) != default(int);
        }

        public void ResumeEvents()
        {
            EnsureNotDisposed();

            // Uses ValueLookup.ltj(2) for the same comparison, giving the flag its resumed state;
            // no event is replayed for changes made while it was held.
            _holdEvents = ValueLookup.ltj(2) != default(int);
        }

        // OVERRIDDEN METHODS ======================================================================================

        protected override void Dispose(bool disposing)
        {
            #region IDisposable_Class

            // The unsuffixed decorators are disposed first and then the _2 set. A null field would
            // throw NullReferenceException here, before base.Dispose is reached.
            _decoratorPowerOnLevel.Dispose();
            _decoratorSystemFailureLevel.Dispose();
            _decoratorMinLevel.Dispose();
            _decoratorMaxLevel.Dispose();
            _decoratorFadeTime.Dispose();
            _decoratorFadeRate.Dispose();
            _decoratorExtendedFadeTimeBase.Dispose();
            _decoratorExtendedFadeTimeMultiplier.Dispose();
            _decoratorOperatingMode.Dispose();
            _decoratorShortAddress.Dispose();
            _decoratorScenes.Dispose();
            _decoratorGearGroups.Dispose();
            _decoratorPowerOnLevel_2.Dispose();
            _decoratorSystemFailureLevel_2.Dispose();
            _decoratorMinLevel_2.Dispose();
            _decoratorMaxLevel_2.Dispose();
            _decoratorFadeTime_2.Dispose();
            _decoratorFadeRate_2.Dispose();
            _decoratorExtendedFadeTimeBase_2.Dispose();
            _decoratorExtendedFadeTimeMultiplier_2.Dispose();
            _decoratorOperatingMode_2.Dispose();
            _decoratorShortAddress_2.Dispose();
            _decoratorScenes_2.Dispose();
            _decoratorGearGroups_2.Dispose();

            #endregion

            // Runs after all decorators have been released, so they are disposed while the base
            // control is still undisposed.
            base.Dispose(disposing);
        }

        // PRIVATE METHODS =========================================================================================

        private static void ForEachControl(Control parent, Action<Control> action)
        {
            // Visits in pre-order: the action runs on a child before recursing into that child's
            // own Controls, so parents are always seen before their descendants. The recursion
            // depth equals the nesting depth of the control tree.
            foreach (Control child in parent.Controls)
            {
                action(child);

                ForEachControl(child, action);
            }
        }

        private void EnsureNotDisposed()
        {
            if (IsDisposed)
            {
                // GetType() reports the runtime type, so a derived control's name appears in the
                // exception rather than this class's name.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Binds a combo box to a copy of the dictionary's pairs and then picks an initial item.
        /// The pairs keep the dictionary's enumeration order.
        /// </summary>
        private void BindComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(StringLookup.ltg(24299));
            }

            if (dataSource.Count == default(int))
            {
                throw new ArgumentOutOfRangeException(StringLookup.ltg(24299), StringLookup.ltg(24286));
            }

            // ToList yields a List<KeyValuePair<int, string>>, the exact type that SelectComboItem
            // casts DataSource back to.
            var source = dataSource.ToList();

            // ValueMember and DisplayMember are set before DataSource, so both members are in
            // place when the list is attached.
            comboBox.ValueMember = StringLookup.ltg(24113);
            comboBox.DisplayMember = StringLookup.ltg(24125);
            comboBox.DataSource = source;
            // The initial selection is the key at index ValueLookup.ltj(2); that index must be
            // below Count, or the List indexer throws ArgumentOutOfRangeException.
            SelectComboItem(comboBox, source[ValueLookup.ltj(2)].Key);
        }

        /// <summary>
        /// Selects the item whose key equals value, or falls back to the first item. For example,
        /// with keys {3, 5}, a value of 5 selects 5 and a value of 7 selects 3.
        /// </summary>
        private void SelectComboItem(ComboBox comboBox, int value)
        {
            var configuration = value;

            // The cast yields null unless DataSource is a List<KeyValuePair<int, string>>. In that
            // case Any throws ArgumentNullException, which is why only lists bound through
            // BindComboBox work here.
            var dictionary = comboBox.DataSource as List<KeyValuePair<int, string>>;

            if (dictionary.Any(x => x.Key == configuration))
            {
                comboBox.SelectedValue = configuration;

                return;
            }

            // First cannot fail when the list comes from BindComboBox, because empty dictionaries
            // are rejected there; an empty list would throw InvalidOperationException.
            comboBox.SelectedValue = dictionary.First().Key;
        }

        /// <summary>
        /// Every Raise* method follows this pattern: it returns while _holdEvents is true, and it
        /// otherwise invokes through ?. so that having no subscribers is a no-op. The sender is
        /// always this control.
        /// </summary>
        private void RaisePowerOnLevelChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedPowerOnLevel?.Invoke(this, EventArgs.Empty);
        }

        private void RaisePowerOnLevel2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedPowerOnLevel2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseSystemFailureLevelChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedSystemFailureLevel?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseSystemFailureLevel2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedSystemFailureLevel2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseMinLevelChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedMinLevel?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseMinLevel2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedMinLevel2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseMaxLevelChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedMaxLevel?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseMaxLevel2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedMaxLevel2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseFadeTimeChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedFadeTime?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseFadeTime2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedFadeTime2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseFadeRateChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedFadeRate?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseFadeRate2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedFadeRate2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseExtendedFadeTimeBaseChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedExtendedFadeTimeBase?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseExtendedFadeTimeBase2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedExtendedFadeTimeBase2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseExtendedFadeTimeMultiplierChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedExtendedFadeTimeMultiplier?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseExtendedFadeTimeMultiplier2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedExtendedFadeTimeMultiplier2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseOperatingModeChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedOperatingMode?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseOperatingMode2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedOperatingMode2?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseShortAddressChanged()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedShortAddress?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseShortAddress2Changed()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedShortAddress2?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The scene and gear-group variants pass the caller's PropertyEventArgs through unchanged
        /// instead of EventArgs.Empty.
        /// </summary>
        private void RaiseScenesChanged(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            _changedScenes?.Invoke(this, e);
        }

        private void RaiseScenes2Changed(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            scenes2Handler?.Invoke(this, e);
        }

        private void RaiseGearGroupsChanged(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            _changedGearGroups?.Invoke(this, e);
        }

        private void RaiseGearGroups2Changed(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            gearGroups2Handler?.Invoke(this, e);
        }

        /// <summary>
        /// Handlers 1 to 8 call UpdateLevelLimits before raising their event, so subscribers are
        /// notified only after the limits are recomputed. The recompute still runs while events are
        /// held, since only the raise is gated.
        /// </summary>
        private void OnSourceChanged1(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaisePowerOnLevelChanged();
        }

        private void OnSourceChanged2(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaisePowerOnLevel2Changed();
        }

        private void OnSourceChanged3(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseSystemFailureLevelChanged();
        }

        private void OnSourceChanged4(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseSystemFailureLevel2Changed();
        }

        private void OnSourceChanged5(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseMinLevelChanged();
        }

        private void OnSourceChanged6(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseMinLevel2Changed();
        }

        private void OnSourceChanged7(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseMaxLevelChanged();
        }

        private void OnSourceChanged8(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseMaxLevel2Changed();
        }

        /// <summary>
        /// Handlers 9 to 16 only raise, without recomputing limits. They pair up as fade time (9,
        /// 10), extended fade time base (11, 12), fade rate (13, 14) and extended fade time
        /// multiplier (15, 16).
        /// </summary>
        private void OnSourceChanged9(object sender, EventArgs e)
        {
            RaiseFadeTimeChanged();
        }

        private void OnSourceChanged10(object sender, EventArgs e)
        {
            RaiseFadeTime2Changed();
        }

        private void OnSourceChanged11(object sender, EventArgs e)
        {
            RaiseExtendedFadeTimeBaseChanged();
        }

        private void OnSourceChanged12(object sender, EventArgs e)
        {
            RaiseExtendedFadeTimeBase2Changed();
        }

        private void OnSourceChanged13(object sender, EventArgs e)
        {
            RaiseFadeRateChanged();
        }

        private void OnSourceChanged14(object sender, EventArgs e)
        {
            RaiseFadeRate2Changed();
        }

        private void OnSourceChanged15(object sender, EventArgs e)
        {
            RaiseExtendedFadeTimeMultiplierChanged();
        }

        private void OnSourceChanged16(object sender, EventArgs e)
        {
            RaiseExtendedFadeTimeMultiplier2Changed();
        }

        private void ClampOperatingModeAndNotify(object sender, EventArgs e)
        {
            // Order matters: 1 is raised to the bound from ValueLookup.ltj(137) before the range
            // check, which would otherwise drop it to 0. With that bound at L, 1 becomes L, a
            // value equal to ValueLookup.ltj(169) becomes 0, any other value above 0 and below L
            // becomes 0, and 0 or values from L up stay.
            if (nudOperatingMode.Value == decimal.One)
            {
                nudOperatingMode.Value = new decimal(ValueLookup.ltj(137));
            }
            // Each check reads nudOperatingMode.Value after any earlier adjustment, so a 1 already
            // lifted to the bound is tested again here against ValueLookup.ltj(169).
            if (nudOperatingMode.Value == new decimal(ValueLookup.ltj(169)))
            {
                nudOperatingMode.Value = decimal.Zero;
            }
            if (nudOperatingMode.Value > decimal.Zero)
            {
                if (nudOperatingMode.Value < new decimal(ValueLookup.ltj(137)))
                {
                    nudOperatingMode.Value = decimal.Zero;
                }
            }
            // Raised only after the value has been normalised, so subscribers never see the raw 1
            // or the in-between values. Like every raise, it is skipped while events are held.
            RaiseOperatingModeChanged();
        }
    }
}
