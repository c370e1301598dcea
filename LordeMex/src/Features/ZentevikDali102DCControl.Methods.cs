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
            get
            {
                // Every property throws ObjectDisposedException once the control is disposed.
                EnsureNotDisposed();

                return chkGroup15_2.Checked;
            }
            set
            {
                EnsureNotDisposed();

                // An unchanged value returns without calling Threading.ExecuteAction.
                if (_group15_2 == value)
                {
                    return;
                }

                Threading.ExecuteAction(() =>
                {
                    _group15_2 = value;
                    chkGroup15_2.Checked = value;
                }, this);
            }
        }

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
            ForEachControl(this, c =>
            {
                // A match anywhere in the nested tree sets a limit on nudMinLevel, and with no
                // match nothing changes. NumericUpDown keeps Minimum no greater than Maximum by
                // moving the other bound and pulls Value into range, so the tree order decides
                // which limit wins.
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

        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            // Throws on a null or empty dictionary; otherwise replaces the items and selects the
            // entry at the looked-up index.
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

        public void SuspentEvents()
        {
            EnsureNotDisposed();

            // Every Raise method checks this flag and returns at once, so events raised while held
            // are dropped, not queued.
            _holdEvents = ValueLookup.ltj(0) != default(int);
        }

        public void ResumeEvents()
        {
            EnsureNotDisposed();

            // Changes made while events were held are not reported when they resume.
            _holdEvents = ValueLookup.ltj(2) != default(int);
        }

        // OVERRIDDEN METHODS ======================================================================================

        protected override void Dispose(bool disposing)
        {
            #region IDisposable_Class

            // The decorators are disposed whatever disposing is, before base.Dispose releases the
            // child controls.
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

            base.Dispose(disposing);
        }

        // PRIVATE METHODS =========================================================================================

        private static void ForEachControl(Control parent, Action<Control> action)
        {
            // Depth-first and pre-order: a parent's action runs before its children's, and
            // recursion depth equals nesting depth.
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
                // The message carries the runtime type name, so a derived control reports its own
                // name.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void BindComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            // Null and empty sources are rejected before anything is bound, leaving the previous
            // items and selection in place.
            if (dataSource == null)
            {
                throw new ArgumentNullException(StringLookup.ltg(24299));
            }

            if (dataSource.Count == default(int))
            {
                throw new ArgumentOutOfRangeException(StringLookup.ltg(24299), StringLookup.ltg(24286));
            }

            // SelectComboItem casts DataSource back to List<KeyValuePair<int, string>>, so the
            // bound source must stay that type.
            var source = dataSource.ToList();

            // SelectedValue can only be set once ValueMember is set, so the members are assigned
            // before binding and selecting.
            comboBox.ValueMember = StringLookup.ltg(24113);
            comboBox.DisplayMember = StringLookup.ltg(24125);
            comboBox.DataSource = source;
            // The initial selection is the key at index ValueLookup.ltj(2); that index must be
            // below Count, or the List indexer throws ArgumentOutOfRangeException.
            SelectComboItem(comboBox, source[ValueLookup.ltj(2)].Key);
        }

        private void SelectComboItem(ComboBox comboBox, int value)
        {
            var configuration = value;

            // A DataSource of any other type makes this null, and Any then throws
            // ArgumentNullException.
            var dictionary = comboBox.DataSource as List<KeyValuePair<int, string>>;

            if (dictionary.Any(x => x.Key == configuration))
            {
                comboBox.SelectedValue = configuration;

                return;
            }

            // Unknown values fall back to the first item; BindComboBox has already rejected empty
            // lists.
            comboBox.SelectedValue = dictionary.First().Key;
        }

        private void RaiseEvent1()
        {
            if (_holdEvents)
            {
                return;
            }

            // The null-conditional reads the handler once, so with no subscribers nothing is
            // called.
            _changedPowerOnLevel?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent2()
        {
            if (_holdEvents)
            {
                return;
            }

            csf?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent3()
        {
            if (_holdEvents)
            {
                return;
            }

            _changedSystemFailureLevel?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent4()
        {
            if (_holdEvents)
            {
                return;
            }

            csg?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent5()
        {
            if (_holdEvents)
            {
                return;
            }

            crv?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent6()
        {
            if (_holdEvents)
            {
                return;
            }

            csh?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent7()
        {
            if (_holdEvents)
            {
                return;
            }

            crw?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent8()
        {
            if (_holdEvents)
            {
                return;
            }

            csi?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent9()
        {
            if (_holdEvents)
            {
                return;
            }

            crx?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent10()
        {
            if (_holdEvents)
            {
                return;
            }

            csj?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent11()
        {
            if (_holdEvents)
            {
                return;
            }

            cry?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent12()
        {
            if (_holdEvents)
            {
                return;
            }

            csk?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent13()
        {
            if (_holdEvents)
            {
                return;
            }

            crz?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent14()
        {
            if (_holdEvents)
            {
                return;
            }

            csl?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent15()
        {
            if (_holdEvents)
            {
                return;
            }

            csa?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent16()
        {
            if (_holdEvents)
            {
                return;
            }

            csm?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent17()
        {
            if (_holdEvents)
            {
                return;
            }

            csb?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent18()
        {
            if (_holdEvents)
            {
                return;
            }

            csn?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent19()
        {
            if (_holdEvents)
            {
                return;
            }

            csc?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseEvent20()
        {
            if (_holdEvents)
            {
                return;
            }

            cso?.Invoke(this, EventArgs.Empty);
        }

        private void RaisePropertyEvent1(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            csd?.Invoke(this, e);
        }

        private void RaisePropertyEvent2(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            scenes2Handler?.Invoke(this, e);
        }

        private void RaisePropertyEvent3(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            cse?.Invoke(this, e);
        }

        private void RaisePropertyEvent4(PropertyEventArgs e)
        {
            if (_holdEvents)
            {
                return;
            }

            gearGroups2Handler?.Invoke(this, e);
        }

        private void OnSourceChanged1(object sender, EventArgs e)
        {
            // UpdateLevelLimits runs before the event, so listeners see the limits already
            // updated.
            UpdateLevelLimits();
            RaiseEvent1();
        }

        private void OnSourceChanged2(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent2();
        }

        private void OnSourceChanged3(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent3();
        }

        private void OnSourceChanged4(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent4();
        }

        private void OnSourceChanged5(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent5();
        }

        private void OnSourceChanged6(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent6();
        }

        private void OnSourceChanged7(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent7();
        }

        private void OnSourceChanged8(object sender, EventArgs e)
        {
            UpdateLevelLimits();
            RaiseEvent8();
        }

        private void OnSourceChanged9(object sender, EventArgs e)
        {
            // Fade time, fade rate and extended fade handlers only raise their events and skip
            // UpdateLevelLimits.
            RaiseEvent9();
        }

        private void OnSourceChanged10(object sender, EventArgs e)
        {
            RaiseEvent10();
        }

        private void OnSourceChanged11(object sender, EventArgs e)
        {
            // Handlers 11 and 12 raise the extended fade time base events, and 13 and 14 the fade
            // rate events.
            RaiseEvent13();
        }

        private void OnSourceChanged12(object sender, EventArgs e)
        {
            RaiseEvent14();
        }

        private void OnSourceChanged13(object sender, EventArgs e)
        {
            RaiseEvent11();
        }

        private void OnSourceChanged14(object sender, EventArgs e)
        {
            RaiseEvent12();
        }

        private void OnSourceChanged15(object sender, EventArgs e)
        {
            RaiseEvent15();
        }

        private void OnSourceChanged16(object sender, EventArgs e)
        {
            RaiseEvent16();
        }

        private void ClampOperatingModeAndNotify(object sender, EventArgs e)
        {
            // Order matters: 1 is raised to the bound from ValueLookup.ltj(137) before the range
            // check, which would otherwise drop it to 0. With that bound at L, 1 becomes L, a
            // value equal to ValueLookup.ltj(169) becomes 0, any other value above 0 and below L
            // becomes 0, and 0 or values from L up stay.
            var flag = nudOperatingMode.Value == decimal.One;
            if (flag)
            {
                // Setting Value outside the control's Minimum to Maximum range throws
                // ArgumentOutOfRangeException, so both looked-up values must lie within it.
                nudOperatingMode.Value = new decimal(ValueLookup.ltj(137));
            }
            var flag2 = nudOperatingMode.Value == new decimal(ValueLookup.ltj(169));
            if (flag2)
            {
                nudOperatingMode.Value = decimal.Zero;
            }
            var flag3 = nudOperatingMode.Value > decimal.Zero;
            if (flag3)
            {
                var flag4 = nudOperatingMode.Value < new decimal(ValueLookup.ltj(137));
                if (flag4)
                {
                    nudOperatingMode.Value = decimal.Zero;
                }
            }
            // Raised only after clamping, so listeners read the adjusted mode; it is still dropped
            // while events are held.
            RaiseEvent17();
        }
    }
}
