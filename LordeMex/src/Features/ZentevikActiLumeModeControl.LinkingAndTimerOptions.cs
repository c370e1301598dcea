using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using FeatureGenerics;
using static System.Convert;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl
    {
        /// <summary>
        /// Returns the currently set linking value for a mode.
        /// </summary>
        /// <param name="index">The mode, for which to return the linking value.</param>
        /// <returns>The current linking value of the mode.</returns>
        public int GetModeBasedLinkingValue(int index)
        {
            // Checked before the UI thread is used, so a disposed control fails with
            // ObjectDisposedException-style behaviour from ThrowIfDisposed.
            ThrowIfDisposed();

            // The range is checked before any UI access, so a bad index throws here without
            // touching a combo box.
            if (index < ValueLookup.ltj(2) || index > ValueLookup.ltj(66))
                throw new ArgumentOutOfRangeException(nameof(index), nameof(index));

            // The box dictionary is keyed by the shifted number, not by the caller's index.
            // Changing the offset means changing the keys used when the boxes are registered.
            int modeNr = index + ValueLookup.ltj(0);
            int value = ValueLookup.ltj(2);

            // The lambda assigns the captured local, and the result is read only after
            // ExecuteAction returns. If the lambda has not run by then, the initial value is
            // returned unchanged.
            Threading.ExecuteAction(() => value = Converter.ComboboxSelected(_linkingBoxes[modeNr]), this);

            return value;
        }

        /// <summary>
        /// Sets the linking value of one driver group.
        /// <para>
        /// The index parameter can be either DriverGroup.OneAndTwo (0) or DriverGroup.ThreeAndFour (1).
        /// </para>
        /// </summary>
        /// <param name="index">One of the driver-groups. Either DriverGroup.OneAndTwo (0) or DriverGroup.ThreeAndFour (1)</param>
        /// <param name="value">The new linking value for one driver group.</param>
        /// <exception cref="ArgumentOutOfRangeException">For index either not using the DriverGroup enum, or otherwise smaller than 0 and larger then 1.</exception>
        public void SetGroupBasedLinkingValue(int index, int value)
        {
            ThrowIfDisposed();

            // Only the two DriverGroup members are accepted. Any other int, including an undefined
            // enum value cast to int, throws.
            switch (index)
            {
                case (int)DriverGroup.OneAndTwo:
                    Threading.ExecuteAction(() => Converter.ComboboxSelected(cboBaseGroup, value), this);
                    break;
                case (int)DriverGroup.ThreeAndFour:
                    Threading.ExecuteAction(() => Converter.ComboboxSelected(cboSecondaryGroup, value), this);
                    break;
                default:
                    // The parameter name is passed as both paramName and message.
                    throw new ArgumentOutOfRangeException(nameof(index), nameof(index));
            }
        }

        /// <summary>
        /// Returns the currently set linking value of one driver group.
        /// <para>
        /// The index parameter can be either DriverGroup.OneAndTwo (0) or DriverGroup.ThreeAndFour (1).
        /// </para>
        /// </summary>
        /// <param name="index">One of the driver-groups. Either DriverGroup.OneAndTwo (0) or DriverGroup.ThreeAndFour (1)</param>
        /// <returns> The current linking value for one driver group.</returns>
        /// <exception cref="ArgumentOutOfRangeException">For index either not using the DriverGroup enum, or otherwise smaller than 0 and larger then 1.</exception>
        public int GetGroupBasedLinkingValue(int index)
        {
            // This value is returned only if the selected case's lambda does not overwrite it.
            // Every other index throws first.
            int value = ValueLookup.ltj(2);

            ThrowIfDisposed();

            switch (index)
            {
                case (int)DriverGroup.OneAndTwo:
                    Threading.ExecuteAction(() => value = Converter.ComboboxSelected(cboBaseGroup), this);
                    break;
                case (int)DriverGroup.ThreeAndFour:
                    Threading.ExecuteAction(() => value = Converter.ComboboxSelected(cboSecondaryGroup), this);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(index), nameof(index));
            }

            return value;
        }

        /// <summary>
        /// Sets the options from which the the user can pick the hold timer value.
        /// </summary>
        /// <param name="holdTimerValues">A dictionary containing the different options for this purpose.</param>
        public void SetHoldTimerValues(Dictionary<int, string> holdTimerValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => Converter.InitializeCombobox(cboHoldTimer, holdTimerValues), this);
        }

        /// <summary>
        /// Sets the options from which the the user can pick the prolog timer value.
        /// </summary>
        /// <param name="prolongTimerValues">A dictionary containing the different options.</param>
        public void SetProlongTimerValues(Dictionary<int, string> prolongTimerValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => Converter.InitializeCombobox(cboProlongTimer, prolongTimerValues), this);
        }

        /// <summary>
        /// Sets the options from which the the user can pick the smart timer value.
        /// </summary>
        /// <param name="smartTimerValues">A dictionary containing the different options.</param>
        public void SetSmartTimerValues(Dictionary<int, string> smartTimerValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => Converter.InitializeCombobox(cboSmartTimer, smartTimerValues), this);
        }

        /// <summary>
        /// Sets the options from which the the user can pick the mode-based linking value.
        /// </summary>
        /// <param name="options">A Dictionary containing the different options.</param>
        public void SetModeBasedLinkingOptions(Dictionary<int, string> options)
        {
            ThrowIfDisposed();
            foreach (var box in _linkingBoxes.Values)
                Threading.ExecuteAction(() => Converter.InitializeCombobox(box, options), this);
        }

        /// <summary>
        /// Sets the options from which the the user can pick the group-based linking value.
        /// </summary>
        /// <param name="options">A Dictionary containing the different options.</param>
        public void SetGroupBasedLinkingOptions(Dictionary<int, string> options)
        {
            ThrowIfDisposed();
            // Group boxes go through InitializeComboboxGroupSettings rather than
            // InitializeCombobox. Keep the two helpers paired with their own boxes.
            Threading.ExecuteAction(() => Converter.InitializeComboboxGroupSettings(cboBaseGroup, options), this);
            Threading.ExecuteAction(() => Converter.InitializeComboboxGroupSettings(cboSecondaryGroup, options), this);
        }

        /// <summary>
        /// Sets the options from which the the user can pick the grace timer value.
        /// </summary>
        /// <param name="graceTimerValues">A dictionary containing the different options.</param>
        public void SetGraceTimerValues(Dictionary<int, string> graceTimerValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => Converter.InitializeCombobox(cboGraceTimer, graceTimerValues), this);
        }

        /// <summary>
        /// Sets the options from which the the user can pick the light status value.
        /// </summary>
        /// <param name="lightStatusValues">A dictionary containing the different options.</param>
        public void SetLightStatusValues(Dictionary<int, string> lightStatusValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => Converter.InitializeCombobox(cboLightStatus, lightStatusValues), this);
        }
    }
}
