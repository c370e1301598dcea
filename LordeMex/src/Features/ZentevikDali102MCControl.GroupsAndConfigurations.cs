using System.Windows.Forms;
using System.Collections.Generic;
using FeatureGenerics;
using Utility;

namespace LordeMex.Features
{
    // Disable COM Interop for this UserControl.
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// Group membership is exposed per channel: the unsuffixed property is the first channel,
        /// and _2 and _3 are the second and third. Getters and setters must be called on the
        /// interface thread.
        /// </summary>
        public bool Group14
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup14.Checked;
            }

            set
            {
                ThrowIfDisposed();
                // Returns early when the value matches the one last stored by this setter. The
                // getter reads the check box instead, so a click by the user is seen by the getter
                // but not by this comparison.
                if (_group14 == value)
                    return;
                _group14 = value;
                // The new value is captured in the closure, so the check box receives the value
                // passed to this call.
                Threading.ExecuteAction(() =>
                {
                    UpdateCheckBox(chkGroup14, value);
                }, this);
            }
        }

        public bool Group14_2
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup14_2.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group14_2 == value)
                    return;
                _group14_2 = value;
                Threading.ExecuteAction(() =>
                {
                    UpdateCheckBox(chkGroup14_2, value);
                }, this);
            }
        }

        public bool Group14_3
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup14_3.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group14_3 == value)
                    return;
                _group14_3 = value;
                Threading.ExecuteAction(() =>
                {
                    UpdateCheckBox(chkGroup14_3, value);
                }, this);
            }
        }

        public bool Group15
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup15.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group15 == value)
                    return;
                _group15 = value;
                Threading.ExecuteAction(() =>
                {
                    UpdateCheckBox(chkGroup15, value);
                }, this);
            }
        }

        public bool Group15_2
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup15_2.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group15_2 == value)
                    return;
                _group15_2 = value;
                Threading.ExecuteAction(() =>
                {
                    UpdateCheckBox(chkGroup15_2, value);
                }, this);
            }
        }

        public bool Group15_3
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup15_3.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group15_3 == value)
                    return;
                _group15_3 = value;
                Threading.ExecuteAction(() =>
                {
                    UpdateCheckBox(chkGroup15_3, value);
                }, this);
            }
        }

        /// <summary>
        /// When this changes, the read-only state of the panel is refreshed. Setting the same value
        /// again does nothing.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                // Reads the stored field, unlike the group getters, which read their check boxes.
                return _configuringAllowed;
            }

            set
            {
                ThrowIfDisposed();
                if (_configuringAllowed == value)
                    return;
                _configuringAllowed = value;
                Threading.ExecuteAction(() =>
                {
                    UpdateReadOnlyState();
                }, this);
            }
        }

        /// <summary>
        /// Initializes the minimum and maximum scene values with the given values.
        /// </summary>
        /// <param name="max">The maximum value of the range.</param>
        /// <param name="min">The minimum value of the range.</param>
        public void InitializeSceneDefaults(int max, int min)
        {
            // This goes through InvokeIfRequired rather than ThrowIfDisposed, unlike the
            // properties above.
            InvokeIfRequired(this, owner => InspectControl(owner, control =>
            {
                // Each scene box (nudScene0.., every channel) takes the range.
                if (!(control is ZentevikNumericUpDown nudPresent) || !control.Name.StartsWith("nudScene")) return;
                // Minimum is set before Maximum. If min is above the old Maximum, NumericUpDown
                // raises Maximum to min, and the next line then sets the final value. If min is
                // greater than max, NumericUpDown lowers Minimum to max, and the range collapses
                // to the single value max. Either way, the current Value is forced into the new
                // range.
                nudPresent.Minimum = min;
                nudPresent.Maximum = max;
            }));
        }

        /// <summary>
        /// Sets the fade time configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade time configurations.</param>
        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            // Each fade option box has its own method per channel. The dictionary entries supply
            // what the box lists.
            Setup(cboFadeTime, configurations);
        }

        /// <summary>
        /// Sets the fade time 2 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade time 2 configurations.</param>
        public void FadeTime2Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboFadeTime2, configurations);
        }

        /// <summary>
        /// Sets the fade time 3 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade time 3 configurations.</param>
        public void FadeTime3Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboFadeTime3, configurations);
        }

        /// <summary>
        /// Sets the Fade Rate configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade rate configurations.</param>
        public void FadeRateConfigurations(Dictionary<int, string> configurations)
        {
            Setup(cboFadeRate, configurations);
        }

        /// <summary>
        /// Sets the Fade Rate 2 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade rate 2 configurations.</param>
        public void FadeRate2Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboFadeRate2, configurations);
        }

        /// <summary>
        /// Sets the Fade Rate 3 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade rate 3 configurations.</param>
        public void FadeRate3Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboFadeRate3, configurations);
        }

        /// <summary>
        /// Sets the fade time base configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade time base configurations.</param>
        public void ExtendedFadeTimeBaseConfigurations(Dictionary<int, string> configurations)
        {
            Setup(cboExtendedFadeTimeBase, configurations);
        }

        /// <summary>
        /// Sets the fade time base 2 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the fade time base 2 configurations.</param>
        public void ExtendedFadeTimeBase2Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboExtendedFadeTimeBase2, configurations);
        }

        /// <summary>
        /// Sets the Extended Fade Time Base 3 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the extended fade time base 3 configurations.</param>
        public void ExtendedFadeTimeBase3Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboExtendedFadeTimeBase3, configurations);
        }

        /// <summary>
        /// Sets the Extended Fade Time Multiplier configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the extended fade time multiplier configurations.</param>
        public void ExtendedFadeTimeMuliplierConfigurations(Dictionary<int, string> configurations)
        {
            Setup(cboExtendedFadeTimeMultiplier, configurations);
        }

        /// <summary>
        /// Sets the Extended Fade Time Multiplier 2 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the extended fade time multipliers 2 configurations.</param>
        public void ExtendedFadeTimeMuliplier2Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboExtendedFadeTimeMultiplier2, configurations);
        }

        /// <summary>
        /// Sets the Extended Fade Time Multiplier 3 configurations.
        /// </summary>
        /// <param name="configurations">Dictionary containing the extended fade time multiplier 3 configurations.</param>
        public void ExtendedFadeTimeMuliplier3Configurations(Dictionary<int, string> configurations)
        {
            Setup(cboExtendedFadeTimeMultiplier3, configurations);
        }

        /// <summary>
        /// Sets _holdEvents. This is a single flag, not a counter, so one ResumeEvents ends any
        /// number of earlier calls to this method. Calls should be paired and not nested.
        /// </summary>
        public void SuspentEvents()
        {
            ThrowIfDisposed();
            _holdEvents = true;
        }

        /// <summary>
        /// Clears _holdEvents whatever the number of earlier suspend calls.
        /// </summary>
        public void ResumeEvents()
        {
            ThrowIfDisposed();
            _holdEvents = false;
        }

        /// <summary>
        /// Releases the status decorators for all three channels. Each channel has twelve, with no
        /// suffix, _2 or _3. A new decorator field must be added here, or it is never released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This runs whatever the value of disposing, and it runs before base.Dispose tears
            // down the child controls.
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
            _decoratorPowerOnLevel_3.Dispose();
            _decoratorSystemFailureLevel_3.Dispose();
            _decoratorMinLevel_3.Dispose();
            _decoratorMaxLevel_3.Dispose();
            _decoratorFadeTime_3.Dispose();
            _decoratorFadeRate_3.Dispose();
            _decoratorExtendedFadeTimeBase_3.Dispose();
            _decoratorExtendedFadeTimeMultiplier_3.Dispose();
            _decoratorOperatingMode_3.Dispose();
            _decoratorShortAddress_3.Dispose();
            _decoratorScenes_3.Dispose();
            _decoratorGearGroups_3.Dispose();

            // Called last, so the decorators are already released when the base class disposes the
            // designer components.
            base.Dispose(disposing);
        }
    }
}
