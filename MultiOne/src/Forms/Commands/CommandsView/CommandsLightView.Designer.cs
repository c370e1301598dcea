namespace MultiOne.Forms.Commands.CommandsView
{
    using MultiOne.Forms.Commands.CommandsViewModel;
    using System;
    using System.Windows.Forms;
    using static Utility.Threading;

    internal class CommandsLightView : UserControl
    {
        private readonly CommandsLightControlViewModel _commandsLightControlViewModel;
        private CommandsControl.CommandsLightControl _commandsLightControl;

        internal CommandsLightView(CommandsLightControlViewModel viewModel)
        {
            InitializeComponent();
            _commandsLightControlViewModel = viewModel;
            AddControls();

            _commandsLightControlViewModel.LightLevelDataChanged += LightLevelDataChanged;
        }

        private event EventHandler ViewUpdateCompleted;

        private bool ViewIsUpdating { get; set; }

        protected override void Dispose(bool disposing)
        {
            // unsubscribe view model changed event first
            if (_commandsLightControlViewModel != null)
            {
                // we have a legit view model
                // lock it object and try to unsubscribe from notifications
                lock (_commandsLightControlViewModel)
                {
                    // stuff inside this block is now in sync with the view model
                    _commandsLightControlViewModel.LightLevelDataChanged -= LightLevelDataChanged;

                    _commandsLightControl.OnButtonClicked -= OnButtonClicked;
                    _commandsLightControl.OffButtonClicked -= OffButtonClicked;
                    _commandsLightControl.UpButtonClicked -= UpButtonClicked;
                    _commandsLightControl.DownButtonClicked -= DownButtonClicked;
                    _commandsLightControl.MaxButtonClicked -= MaxButtonClicked;
                    _commandsLightControl.MinButtonClicked -= MinButtonClicked;
                    _commandsLightControl.ActualLevelButtonClicked -= ActualLevelButtonClicked;
                    _commandsLightControl.LightLevelValueChanged -= LightLevelValueChanged;
                    _commandsLightControl.SyncActualLevelChanged -= SyncActualLevelChanged;

                    // if we are updating, re-dispose later
                    if (_commandsLightControlViewModel.IsUpdating)
                    {
                        _commandsLightControlViewModel.ViewModelDataChangedCompleted += (sender, e) => Dispose(true);
                        return;
                    }

                    if (ViewIsUpdating)
                    {
                        ViewUpdateCompleted += (sender, e) => Dispose(true);
                        return;
                    }
                }
            }

            ExecuteAction(() => base.Dispose(disposing), this);
        }

        private void AddControls()
        {
            if (!Controls.Contains(_commandsLightControl))
            {
                _commandsLightControl = new CommandsControl.CommandsLightControl();
                Controls.Add(_commandsLightControl);
                _commandsLightControl.Dock = DockStyle.Fill;

                _commandsLightControl.OnButtonClicked += OnButtonClicked;
                _commandsLightControl.OffButtonClicked += OffButtonClicked;
                _commandsLightControl.UpButtonClicked += UpButtonClicked;
                _commandsLightControl.DownButtonClicked += DownButtonClicked;
                _commandsLightControl.MaxButtonClicked += MaxButtonClicked;
                _commandsLightControl.MinButtonClicked += MinButtonClicked;
                _commandsLightControl.ActualLevelButtonClicked += ActualLevelButtonClicked;
                _commandsLightControl.LightLevelValueChanged += LightLevelValueChanged;
                _commandsLightControl.SyncActualLevelChanged += SyncActualLevelChanged;

                InitializeControl();
            }
        }

        private void InitializeControl()
        {
            ExecuteAction(() => InitCommandsLightControlValues(true), this);
        }

        private void InitCommandsLightControlValues(bool updateSyncActualLevel = true)
        {
            if (_commandsLightControl != null)
            {
                SetUpdateState(true);

                _commandsLightControl.LightLevel = _commandsLightControlViewModel.LightLevelValue;
                if (updateSyncActualLevel)
                {
                    _commandsLightControl.SyncActualLevel = _commandsLightControlViewModel.SyncActualLevel;
                }

                SetUpdateState(false);

                InvokeViewUpdateCompleted();
            }
        }

        private void InvokeViewUpdateCompleted()
        {
            ViewUpdateCompleted?.Invoke(this, new EventArgs());
        }

        private void SetUpdateState(bool updating)
        {
            lock (this)
            {
                ViewIsUpdating = updating;
            }
        }

        private void LightLevelDataChanged(object sender, EventArgs e)
        {
            if (!ViewIsUpdating)
            {
                ExecuteAction(() => InitCommandsLightControlValues(false), this);
            }
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.On();
        }

        private void OffButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.Off();
        }

        private void UpButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.Up();
        }

        private void DownButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.Down();
        }

        private void MaxButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.Max();
        }

        private void MinButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.Min();
        }

        private void ActualLevelButtonClicked(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.QueryActualLevel(null);
        }

        private void LightLevelValueChanged(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.LightLevelValue = _commandsLightControl.LightLevel;
        }

        private void SyncActualLevelChanged(object sender, EventArgs e)
        {
            _commandsLightControlViewModel.SyncActualLevel = _commandsLightControl.SyncActualLevel;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // CommandsLightView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.SystemColors.Control;
            Margin = new Padding(0, 0, 0, 3);
            Name = "CommandsLightView";
            Size = new System.Drawing.Size(575, 114);
            ResumeLayout(false);
        }

        #endregion
    }
}
