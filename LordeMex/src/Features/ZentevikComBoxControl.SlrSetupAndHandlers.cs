using System;
using System.Linq;
using System.Windows.Forms;
using LordeMex;

namespace LordeMex.Features
{
    /// <summary>
    /// Combox Controls.
    /// </summary>
    public partial class ZentevikComBoxControl : UserControl
    {
        /// <summary>
        /// Is Invalbeto Luminair Enabled?
        /// </summary>
        public bool EnableSlrInvalbetoLuminair
        {
            get { return this.InvalbetoLuminairStatus == LevisFeatureProtocol.Not_Available; }
        }

        /// <summary>
        /// Sets the slr invalbeto luminair.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrInvalbetoLuminairValue(int index)
        {
            // InvokeRequired is false while neither this control nor any parent has a window
            // handle, so before the handle is created the assignment below runs directly on the
            // calling thread.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the value is already set when this method returns,
                // even from a background thread.
                this.Invoke(new Action(() => this.slrInvalbetoLuminair.Value = index));
            }
            else
            {
                this.slrInvalbetoLuminair.Value = index;
            }
        }

        /// <summary>
        /// Sets the value from the invalbeto luminair text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetSlrInvalbetoLuminairValue(string text)
        {
            this.SetSlrInvalbetoLuminairValue(this.GetSlrInvalbetoLuminairComboKey(text));
        }

        /// <summary>
        /// Is Photocel on Level Enabled?
        /// </summary>
        public bool EnableSlrPhotocellOnLevel
        {
            get
            {
                return this.PhotocellOnLevelStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Select a combo box item by index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrPhotocellOnLevelIndex(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrPhotocellOnLevel.Value = index));
            }
            else
            {
                this.slrPhotocellOnLevel.Value = index;
            }
        }

        /// <summary>
        /// Is Photocel off Level Enabled?
        /// </summary>
        public bool EnableSlrPhotocellOffLevel
        {
            get
            {
                return this.PhotocellOffLevelStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR photocell off level.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrPhotocellOffLevel(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrPhotocellOffLevel.Value = index));
            }
            else
            {
                this.slrPhotocellOffLevel.Value = index;
            }
        }

        /// <summary>
        /// Is Lamp Life Time Enabled?
        /// </summary>
        public bool EnableSlrLampLifeTime
        {
            get
            {
                return this.LampLifeTimeStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR lamp life time.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrLampLifeTime(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLampLifeTime.Value = index));
            }
            else
            {
                this.slrLampLifeTime.Value = index;
            }
        }

        /// <summary>
        /// Is Dimming Interface Enabled?
        /// </summary>
        public bool EnableSlrDimmingInterface
        {
            get
            {
                return this.DimmingInterfaceStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR dimming interface.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrDimmingInterface(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrDimmingInterface.Value = index));
            }
            else
            {
                this.slrDimmingInterface.Value = index;
            }
        }

        /// <summary>
        /// Is Number of Drivers Enabled?
        /// </summary>
        public bool EnableSlrNumberOfDrivers
        {
            get
            {
                return this.NumberOfDriversStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR number of drivers.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrNumberOfDrivers(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrNumberOfDrivers.Value = index));
            }
            else
            {
                this.slrNumberOfDrivers.Value = index;
            }
        }

        /// <summary>
        /// Is Number of Lamps Enabled?
        /// </summary>
        public bool EnableSlrNumberOfLamps
        {
            get
            {
                return this.NumberOfLampsStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR number of lamps.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrNumberOfLamps(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrNumberOfLamps.Value = index));
            }
            else
            {
                this.slrNumberOfLamps.Value = index;
            }
        }

        /// <summary>
        /// Is Lamp Technology Enabled?
        /// </summary>
        public bool EnableSlrLampTechnology
        {
            get
            {
                return this.LampTechnologyStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR lamp technology.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrLampTechnology(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLampTechnology.Value = index));
            }
            else
            {
                this.slrLampTechnology.Value = index;
            }
        }

        /// <summary>
        /// Is Lux Lum Gain Enabled?
        /// </summary>
        public bool EnableSlrLuxLumGain
        {
            get
            {
                return this.LuxLumGainStatus == LevisFeatureProtocol.Not_Available;
            }
        }

        /// <summary>
        /// Sets the SLR lux lum gain.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetSlrLuxLumGain(int index)
        {
            // Marshals to the UI thread when needed; Invoke returns only after the value has been
            // assigned.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLuxLumGain.Value = index));
            }
            else
            {
                this.slrLuxLumGain.Value = index;
            }
        }

        /// <summary>
        /// Invalbetos the luminair status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void InvalbetoLuminairStatusChanged(BorderStatus status)
        {
            // The border status and its message arrive through separate handlers and separate
            // Invoke calls, so for a moment the border can show the new state while the decorator
            // still shows the previous message.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrInvalbetoLuminair.WidgetStatus = status));
            }
            else
            {
                this.slrInvalbetoLuminair.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Invalbetos the luminair status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void InvalbetoLuminairStatusMessageChanged(string message)
        {
            // The text goes to the decorator, not to the widget; the widget itself only carries
            // the BorderStatus.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._invalbetoLuminairDecorator.StatusMessage = message));
            }
            else
            {
                this._invalbetoLuminairDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Switchings the status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void SwitchingStatusChanged(BorderStatus status)
        {
            // The switching combo box gets its border status through the same pattern as the
            // sliders, so it can be updated from any thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.cboSwitching.WidgetStatus = status));
            }
            else
            {
                this.cboSwitching.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Switchings the status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void SwitchingStatusMessageChanged(string message)
        {
            // The switching message lives on its own decorator, separate from the combo box status
            // set in SwitchingStatusChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._switchingDecorator.StatusMessage = message));
            }
            else
            {
                this._switchingDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Photocel ons the level status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void PhotocellOnLevelStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // PhotocellOnLevelStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrPhotocellOnLevel.WidgetStatus = status));
            }
            else
            {
                this.slrPhotocellOnLevel.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Photocel ons the level status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void PhotocellOnLevelStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._photocellOnLevelDecorator.StatusMessage = message));
            }
            else
            {
                this._photocellOnLevelDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Photocel off level status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void PhotocellOffLevelStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // PhotocellOffLevelStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrPhotocellOffLevel.WidgetStatus = status));
            }
            else
            {
                this.slrPhotocellOffLevel.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Photocels the off level status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void PhotocellOffLevelStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._photocellOffLevelDecorator.StatusMessage = message));
            }
            else
            {
                this._photocellOffLevelDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Lamp life time status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void LampLifeTimeStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // LampLifeTimeStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLampLifeTime.WidgetStatus = status));
            }
            else
            {
                this.slrLampLifeTime.WidgetStatus = status;
            }
        }

        /// <summary>
        ///  Lamp life time status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void LampLifeTimeStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._lampLifeTimeDecorator.StatusMessage = message));
            }
            else
            {
                this._lampLifeTimeDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Dimming interface status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void DimmingInterfaceStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // DimmingInterfaceStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrDimmingInterface.WidgetStatus = status));
            }
            else
            {
                this.slrDimmingInterface.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Dimming interface status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void DimmingInterfaceStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._dimmingInterfaceDecorator.StatusMessage = message));
            }
            else
            {
                this._dimmingInterfaceDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Number of drivers status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void NumberOfDriversStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // NumberOfDriversStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrNumberOfDrivers.WidgetStatus = status));
            }
            else
            {
                this.slrNumberOfDrivers.WidgetStatus = status;
            }
        }

        /// <summary>
        ///  Number of drivers status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void NumberOfDriversStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._numberOfDriversDecorator.StatusMessage = message));
            }
            else
            {
                this._numberOfDriversDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Number of lamps status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void NumberOfLampsStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // NumberOfLampsStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrNumberOfLamps.WidgetStatus = status));
            }
            else
            {
                this.slrNumberOfLamps.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Number of lamps status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void NumberOfLampsStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._numberOfLampsDecorator.StatusMessage = message));
            }
            else
            {
                this._numberOfLampsDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Lamp technology status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void LampTechnologyStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // LampTechnologyStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLampTechnology.WidgetStatus = status));
            }
            else
            {
                this.slrLampTechnology.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Lamp technology status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void LampTechnologyStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._lampTechnologyDecorator.StatusMessage = message));
            }
            else
            {
                this._lampTechnologyDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Lux lum gain status changed.
        /// </summary>
        /// <param name="status">The status.</param>
        private void LuxLumGainStatusChanged(BorderStatus status)
        {
            // Border status is marshalled on its own; the matching message comes later through
            // LuxLumGainStatusMessageChanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLuxLumGain.WidgetStatus = status));
            }
            else
            {
                this.slrLuxLumGain.WidgetStatus = status;
            }
        }

        /// <summary>
        /// Lux lum gain status message changed.
        /// </summary>
        /// <param name="message">The message.</param>
        private void LuxLumGainStatusMessageChanged(string message)
        {
            // Updates only the decorator text; the widget border is left as it is.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this._luxLumGainDecorator.StatusMessage = message));
            }
            else
            {
                this._luxLumGainDecorator.StatusMessage = message;
            }
        }

        /// <summary>
        /// Setups the slr invalbeto luminair.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrInvalbetoLuminair(int minimum, int maximum)
        {
            // Minimum and Maximum are sent in two separate Invoke calls, so the UI thread may run
            // other queued messages between them and paint a control that has the new minimum but
            // still the old maximum.
            if (this.InvokeRequired)
            {
                // Minimum is applied before Maximum on both paths. If the new minimum lies above
                // the current maximum, the control first receives that inverted range, and
                // whatever it does with it happens before the new maximum arrives.
                this.Invoke(new Action(() => this.slrInvalbetoLuminair.Minimum = minimum));
                this.Invoke(new Action(() => this.slrInvalbetoLuminair.Maximum = maximum));
            }
            else
            {
                this.slrInvalbetoLuminair.Minimum = minimum;
                this.slrInvalbetoLuminair.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the slr photocell on level.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrPhotocellOnLevel(int minimum, int maximum)
        {
            // Same two-step order as SetupSlrInvalbetoLuminair: minimum first, then maximum,
            // each in its own Invoke when called off the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrPhotocellOnLevel.Minimum = minimum));
                this.Invoke(new Action(() => this.slrPhotocellOnLevel.Maximum = maximum));
            }
            else
            {
                this.slrPhotocellOnLevel.Minimum = minimum;
                this.slrPhotocellOnLevel.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR photocell off level.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrPhotocellOffLevel(int minimum, int maximum)
        {
            // Same two-step order: minimum first, then maximum. Moving the whole range upward
            // therefore passes through a state with the new minimum and the old maximum.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrPhotocellOffLevel.Minimum = minimum));
                this.Invoke(new Action(() => this.slrPhotocellOffLevel.Maximum = maximum));
            }
            else
            {
                this.slrPhotocellOffLevel.Minimum = minimum;
                this.slrPhotocellOffLevel.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR lamp life time.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrLampLifeTime(int minimum, int maximum)
        {
            // Minimum before maximum, in two separate UI-thread calls when marshalled.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLampLifeTime.Minimum = minimum));
                this.Invoke(new Action(() => this.slrLampLifeTime.Maximum = maximum));
            }
            else
            {
                this.slrLampLifeTime.Minimum = minimum;
                this.slrLampLifeTime.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR dimming interface.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrDimmingInterface(int minimum, int maximum)
        {
            // Minimum before maximum, in two separate UI-thread calls when marshalled.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrDimmingInterface.Minimum = minimum));
                this.Invoke(new Action(() => this.slrDimmingInterface.Maximum = maximum));
            }
            else
            {
                this.slrDimmingInterface.Minimum = minimum;
                this.slrDimmingInterface.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR number of drivers.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrNumberOfDrivers(int minimum, int maximum)
        {
            // Minimum before maximum, in two separate UI-thread calls when marshalled.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrNumberOfDrivers.Minimum = minimum));
                this.Invoke(new Action(() => this.slrNumberOfDrivers.Maximum = maximum));
            }
            else
            {
                this.slrNumberOfDrivers.Minimum = minimum;
                this.slrNumberOfDrivers.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR number of lamps.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrNumberOfLamps(int minimum, int maximum)
        {
            // Minimum before maximum, in two separate UI-thread calls when marshalled.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrNumberOfLamps.Minimum = minimum));
                this.Invoke(new Action(() => this.slrNumberOfLamps.Maximum = maximum));
            }
            else
            {
                this.slrNumberOfLamps.Minimum = minimum;
                this.slrNumberOfLamps.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR lamp technology.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrLampTechnology(int minimum, int maximum)
        {
            // Minimum before maximum, in two separate UI-thread calls when marshalled.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLampTechnology.Minimum = minimum));
                this.Invoke(new Action(() => this.slrLampTechnology.Maximum = maximum));
            }
            else
            {
                this.slrLampTechnology.Minimum = minimum;
                this.slrLampTechnology.Maximum = maximum;
            }
        }

        /// <summary>
        /// Setups the SLR lux lum gain.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public void SetupSlrLuxLumGain(int minimum, int maximum)
        {
            // Minimum before maximum, in two separate UI-thread calls when marshalled.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.slrLuxLumGain.Minimum = minimum));
                this.Invoke(new Action(() => this.slrLuxLumGain.Maximum = maximum));
            }
            else
            {
                this.slrLuxLumGain.Minimum = minimum;
                this.slrLuxLumGain.Maximum = maximum;
            }
        }
    }
}
