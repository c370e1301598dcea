using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureFccRed;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Fcc Red View
    /// </summary>
    internal class FccRedView : ViewBase
    {
        /// <summary>
        /// Fcc red view model
        /// </summary>
        private readonly FccRedViewModel _viewModel;

        /// <summary>
        /// Top control containing all parameter controls
        /// </summary>
        private ZentevikFccRedControl _control;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stores privileges manager instance
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Initializes a new instance of the <see cref="FccRedView"/> class.
        /// </summary>
        /// <param name="viewModel">view model object</param>
        /// <param name="privileges">Privileges adapter</param>
        internal FccRedView(FccRedViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// Overrides the unsubscribe method to do additional control unsubscriptions
        /// </summary>
        /// <returns>Returns false if unsubscribe is called multiple times and sends false as Resubscribe state to parent view</returns>
        protected override bool DisposeControls()
        {
            // A null control means AddControls never ran, so there is nothing to unsubscribe;
            // returns true either way.
            if (_control != null)
            {
                #region Unsubscribe 

                _control.ChangedStateEnabled -= ZentevikEnabledChanged;
                _control.ChangedTestId -= ZentevikTestIdChanged;
                _control.ChangedInterface -= ZentevikInterfaceChanged;
                _control.ChangedChannel -= ZentevikChannelChanged;
                _control.ChangedLightLevel -= ZentevikLightLevelChanged;

                #endregion
            }

            return true;
        }

        /// <summary>
        /// Sends data from the view models to the various controls
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            #region Set zentevik value

            UpdateStateEnabled();
            UpdateTestId();
            UpdateInterface();
            UpdateChannel();
            UpdateLightLevel();

            #endregion
        }

        /// <summary>
        /// Updates on view model replaced.
        /// </summary>
        protected override void OnViewModelReplaced(object sender, EventArgs e)
        {
            // Handles are needed before marshalling to the UI thread; before the control is
            // created the update is skipped, and AddControls has already filled the values.
            if (Created)
            {
                Utility.Threading.ExecuteAction(UpdateOnViewModelReplaced, this);
            }
        }

        /// <summary>
        /// Updates on view model replaced.
        /// </summary>
        private void UpdateOnViewModelReplaced()
        {
            if (_control != null)
            {
                // Update state and suspended events together keep the pushed values from raising
                // the Changed handlers and writing back into the view model.
                SetUpdateState(true);
                _control.SuspendEvents();
                PutValuesInView();
                _control.ResumeEvents();
                SetUpdateState(false);

                // Signals completion only after events resume and update state is cleared.
                InvokeViewUpdateCompleted();
            }
        }

        /// <summary>
        /// method to add controls to SpecialFeaturesView control
        /// </summary>
        private void AddControls()
        {
            // Builds the control once; repeated calls return early.
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikFccRedControl
            {
                Dock = DockStyle.Top
            };

            Controls.Add(_control);

            // Lists are assigned before handlers are attached and before values are set, so the
            // selected test id, interface and channel fit a filled list.
            _control.TestMaskIds = _viewModel.TestIdList;
            _control.WirelessInterfaces = _viewModel.WirelessInterfacesList;
            _control.Channels = _viewModel.ChannelList;

            #region Subscribe 

            _control.ChangedStateEnabled += ZentevikEnabledChanged;
            _control.ChangedTestId += ZentevikTestIdChanged;
            _control.ChangedInterface += ZentevikInterfaceChanged;
            _control.ChangedChannel += ZentevikChannelChanged;
            _control.ChangedLightLevel += ZentevikLightLevelChanged;

            #endregion

            // Runs with handlers already attached but with events suspended, so change events
            // from the first fill do not reach the view model.
            SetUpdateState(true);
            _control.SuspendEvents();
            PutValuesInView();
            _control.ResumeEvents();
            SetUpdateState(false);
        }

        /// <summary>
        /// Sets view model instance to zentevik fcc red state enabled
        /// </summary>
        private void UpdateStateEnabled()
        {
            _control.StateEnabledStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FrtExecutionState.Status);
            _control.StateEnabledMessage = _viewModel.FrtExecutionState.StatusMessage;
            // Only a value of exactly 1 counts as enabled; any other byte shows as disabled.
            _control.StateEnabled = _viewModel.FrtExecutionState.Value == 1;
        }

        /// <summary>
        /// Sets view model instance to zentevik fcc red test id
        /// </summary>
        private void UpdateTestId()
        {
            _control.TestIdStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FrtTestId.Status);
            _control.TestIdMessage = _viewModel.FrtTestId.StatusMessage;
            _control.TestId = _viewModel.FrtTestId.Value;
        }

        /// <summary>
        /// Sets view model instance to zentevik fcc red interface
        /// </summary>
        private void UpdateInterface()
        {
            _control.InterfaceStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WirelessInterface.Status);
            _control.InterfaceMessage = _viewModel.WirelessInterface.StatusMessage;
            _control.Interface = _viewModel.WirelessInterface.Value;
        }

        /// <summary>
        /// Sets view model instance to zentevik fcc red channel
        /// </summary>
        private void UpdateChannel()
        {
            _control.ChannelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Channel.Status);
            _control.ChannelMessage = _viewModel.Channel.StatusMessage;
            // The channel list depends on the interface, so it is reassigned before the channel,
            // and UpdateInterface must run before UpdateChannel.
            _control.Channels = _viewModel.ChannelList;
            _control.Channel = _viewModel.Channel.Value;
        }

        /// <summary>
        /// Sets view model instance to zentevik fcc red light level
        /// </summary>
        private void UpdateLightLevel()
        {
            _control.LightLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.LightLevel.Status);
            _control.LightLevelMessage = _viewModel.LightLevel.StatusMessage;
            // Bounds are set before the value so the new level is checked against the current
            // range, not the previous one.
            _control.LightLevelMin = _viewModel.LightLevel.Min;
            _control.LightLevelMax = _viewModel.LightLevel.Max;
            _control.LightLevel = _viewModel.LightLevel.Value;
        }

        /// <summary>
        /// Event handler for whenever CheckBox is checked new value set in Viewmodel
        /// </summary>
        /// <param name="sender"> Sender object </param>
        /// <param name="e"> e as EventArgs </param>
        private void ZentevikEnabledChanged(object sender, System.EventArgs e)
        {
            // Writes 1 or 0, matching the `== 1` test in UpdateStateEnabled.
            _viewModel.FrtExecutionState.Value = (byte)(_control.StateEnabled ? 1 : 0);
        }

        /// <summary>
        /// Event handler to update view modal with new value
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void ZentevikTestIdChanged(object sender, EventArgs e)
        {
            // Control values are ints and narrowed to byte; values above 255 wrap, for example 300
            // is stored as 44.
            _viewModel.FrtTestId.Value = (byte)_control.TestId;
        }

        /// <summary>
        /// Event handler to handle index change for Interface list and
        /// updates channel list according to selected index
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">Event args</param>
        private void ZentevikInterfaceChanged(object sender, System.EventArgs e)
        {
            // The interface is written first, then the channel list is read back from the view
            // model, which derives it from the selected interface.
            _viewModel.WirelessInterface.Value = (byte)_control.Interface;
            _control.Channels = _viewModel.ChannelList;
        }

        /// <summary>
        /// Event handler to update new channel value to view model
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void ZentevikChannelChanged(object sender, EventArgs e)
        {
            _viewModel.Channel.Value = (byte)_control.Channel;
        }

        /// <summary>
        /// Event handler to update new light level to View model
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">e as eventargs</param>
        private void ZentevikLightLevelChanged(object sender, System.EventArgs e)
        {
            _viewModel.LightLevel.Value = (byte)_control.LightLevel;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
