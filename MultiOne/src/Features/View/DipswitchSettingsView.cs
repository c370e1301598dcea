/*
 * Shows a view model's dipswitch schedule in a single table control and writes the user's edits
 * back to it. The constructor builds the control, copies view-model settings into it, fills it
 * with the schedule and applies edit rights. After that, view-model property changes refresh the
 * table and its border status. Table edits raise ValuesChanged, which parses the grid back into
 * scenes and copies them into the view model's Schedule. In the table, each row is one setting
 * index and each appended column is one scene.
 */
using System;
using System.Data;
using FeatureGenerics.ViewModel;
using LordeMex;
using FeatureDipswitch;
using Utility;

namespace MultiOne.Features.View
{
	using PrivilegesWrapper;

	/// <summary>
	/// Summary description for DipswitchSettingsView.
	/// </summary>
	internal class DipswitchSettingsView : ViewBase
	{
		/// <summary>
		/// The view model both supplies the schedule and receives the edited one; its
		/// NrOfProgDipswitchSettings decides how many rows are read and written.
		/// </summary>
		private readonly DipswitchViewModel _viewModel;
		/// <summary>
		/// Queried once, in InitializePrivileges, to decide which edits the table control permits.
		/// </summary>
		private readonly IPrivilegesAdapter _privileges;

		/// <summary>
		/// Null until AddDipswitchLayoutControls runs, so every helper that reaches the control
		/// through GetDipswitchTableControlCommon checks for null first.
		/// </summary>
		private LordeMex.Features.ZentevikDipswitchSettingsControl _tableControl;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel">Main ViewModel.</param>
		/// <param name="privileges">Privilege wrapper.</param>
		internal DipswitchSettingsView(DipswitchViewModel viewModel, IPrivilegesAdapter privileges)
			: base(viewModel)
		{
			// The designer setup runs first, so the table control added later docks inside an
			// already sized view.
			InitializeComponent();
			_viewModel = viewModel;
			_privileges = privileges;
			AddControls();
			_viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
			var tableControl = GetDipswitchTableControlCommon();
		}

		/// <see cref="ViewBase.DisposeControls" />
		protected override bool DisposeControls()
		{
			// Both subscriptions made during construction are removed here, so the view model no
			// longer holds a reference to this view.
			_viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
			var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
				tableControl.ValuesChanged -= ScheduleChangedEventHandler;
			}
			return true;
		}

		/// <see cref="ViewBase.OnPropertyChanged" />
		protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Property changes that arrive before the control exists are dropped; the constructor
			// has already put the current values in the view.
			if (this.Created)
			{
				// The refresh is passed to Threading.ExecuteAction together with this view rather
				// than being run directly.
				Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
			}
		}

		/// <summary>
		/// Puts all the data from the ViewModel to the View.
		/// </summary>
		protected sealed override void PutValuesInView()
		{
			var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
				PutScheduleInView();
			}
		}

		private void UpdateOnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (_tableControl != null)
			{
				// The update state is set for the whole refresh, and InvokeViewUpdateCompleted is
				// raised only after the state is cleared again.
				SetUpdateState(true);
				GetDipswitchTableControlCommon();
				PutScheduleInView();
				UpdateDipswitchControlStatus();
				SetUpdateState(false);
				InvokeViewUpdateCompleted();
			}
		}

		private void AddControls()
		{
			// The order matters: the control must exist before InitializeView, PutValuesInView and
			// InitializePrivileges use it, because each one returns early when the control is
			// null.
			AddDipswitchLayoutControls();
			InitializeView();
			PutValuesInView();
			InitializePrivileges();
		}

		/// <summary>
		/// Generates the table with empty items that can be used to show dynamic data.
		/// </summary>
		private void AddDipswitchLayoutControls()
		{
			var tableControl = _tableControl;
			// On the first call _tableControl is null and not yet among Controls, so the control
			// is built; later calls reuse it and do not subscribe a second time.
			if (!Controls.Contains(tableControl))
			{
				tableControl = _tableControl = new LordeMex.Features.ZentevikDipswitchSettingsControl();
				tableControl.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
				tableControl.Dock = System.Windows.Forms.DockStyle.Fill;
				tableControl.DipswitchStatus = BorderStatus.AdditionalHighlighted;
				tableControl.Location = new System.Drawing.Point(0, 0);
				tableControl.NrOfProgDipswitchSettings = _viewModel.NrOfProgDipswitchSettings;
				tableControl.Name = "ZentevikDipswitchSettingsControl";
				tableControl.ShowEnabled = true;
				tableControl.Size = new System.Drawing.Size(100, 100);
				tableControl.TabIndex = 0;
				Controls.Add(tableControl);
				// The handler is attached only after the control is created and added, so
				// ScheduleChangedEventHandler can assume the control is present.
				tableControl.ValuesChanged += ScheduleChangedEventHandler;
			}
		}

		private void InitializeView()
		{
			var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
				// This repeats the row count set at creation and replaces the hard-coded
				// ShowEnabled with the view model's HasEnabled.
				tableControl.ShowEnabled = _viewModel.HasEnabled;
				tableControl.NrOfProgDipswitchSettings = _viewModel.NrOfProgDipswitchSettings;
			}
		}

		private void InitializePrivileges()
		{
			var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
				// Each right is checked separately: EnabledModify controls EnablingAllowed and
				// ConfigurationModify controls ConfiguringAllowed.
				tableControl.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Dipswitch, FeatureOperation.EnabledModify);
				tableControl.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dipswitch, FeatureOperation.ConfigurationModify);
			}
		}

		private void PutScheduleInViewModel(DataTable data)
		{
			var parameter = new ContainerParameter<DipswitchScene>("DipswitchSettings", "");
			// Column 0 is skipped, so every later column becomes one scene; for example, a table
			// with 4 columns yields 3 scenes.
			for (int index = 1; index < data.Columns.Count; index++)
			{
				var mage = new DipswitchScene(
					_viewModel.LanralinMinCurrent,
					_viewModel.LanralinMaxCurrent,
					_viewModel.DefaultCurrentSetting0,
					_viewModel.DefaultCurrentSetting1,
					_viewModel.DefaultCurrentSetting2,
					_viewModel.DefaultCurrentSetting3,
					_viewModel.DefaultCurrentSetting4,
					_viewModel.DefaultCurrentSetting5,
					_viewModel.DefaultCurrentSetting6,
					_viewModel.DefaultCurrentSetting7);
				// Feature version 2 builds the scene with 16 default settings instead of 8, and
				// only that version reads rows 8 to 15 below.
				if (_viewModel.FeatureVersion == 2) {
					mage = new DipswitchScene(
					_viewModel.LanralinMinCurrent,
					_viewModel.LanralinMaxCurrent,
					_viewModel.DefaultCurrentSetting0,
					_viewModel.DefaultCurrentSetting1,
					_viewModel.DefaultCurrentSetting2,
					_viewModel.DefaultCurrentSetting3,
					_viewModel.DefaultCurrentSetting4,
					_viewModel.DefaultCurrentSetting5,
					_viewModel.DefaultCurrentSetting6,
					_viewModel.DefaultCurrentSetting7,
					_viewModel.DefaultCurrentSetting8,
					_viewModel.DefaultCurrentSetting9,
					_viewModel.DefaultCurrentSetting10,
					_viewModel.DefaultCurrentSetting11,
					_viewModel.DefaultCurrentSetting12,
					_viewModel.DefaultCurrentSetting13,
					_viewModel.DefaultCurrentSetting14,
					_viewModel.DefaultCurrentSetting15);
				}
				// Only the first NrOfProgDipswitchSettings rows are read. Each cell must hold a
				// numeric string: a cell that is not a string fails the cast, and text that is not
				// a number makes int.Parse throw.
				if (_viewModel.NrOfProgDipswitchSettings >= 1) {
					mage.Current_Dipswitch_Setting_0.Value = int.Parse((string)data.Rows[0][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 2) {
					mage.Current_Dipswitch_Setting_1.Value = int.Parse((string)data.Rows[1][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 3) {
					mage.Current_Dipswitch_Setting_2.Value = int.Parse((string)data.Rows[2][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 4) {
					mage.Current_Dipswitch_Setting_3.Value = int.Parse((string)data.Rows[3][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 5) {
					mage.Current_Dipswitch_Setting_4.Value = int.Parse((string)data.Rows[4][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 6) {
					mage.Current_Dipswitch_Setting_5.Value = int.Parse((string)data.Rows[5][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 7) {
					mage.Current_Dipswitch_Setting_6.Value = int.Parse((string)data.Rows[6][index]);
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 8) {
					mage.Current_Dipswitch_Setting_7.Value = int.Parse((string)data.Rows[7][index]);
				}
				if (_viewModel.FeatureVersion == 2) {
					if (_viewModel.NrOfProgDipswitchSettings >= 9) {
						mage.Current_Dipswitch_Setting_8.Value = int.Parse((string)data.Rows[8][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 10) {
						mage.Current_Dipswitch_Setting_9.Value = int.Parse((string)data.Rows[9][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 11) {
						mage.Current_Dipswitch_Setting_10.Value = int.Parse((string)data.Rows[10][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 12) {
						mage.Current_Dipswitch_Setting_11.Value = int.Parse((string)data.Rows[11][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 13) {
						mage.Current_Dipswitch_Setting_12.Value = int.Parse((string)data.Rows[12][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 14) {
						mage.Current_Dipswitch_Setting_13.Value = int.Parse((string)data.Rows[13][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 15) {
						mage.Current_Dipswitch_Setting_14.Value = int.Parse((string)data.Rows[14][index]);
					}
					if (_viewModel.NrOfProgDipswitchSettings >= 16) {
						mage.Current_Dipswitch_Setting_15.Value = int.Parse((string)data.Rows[15][index]);
					}
				}
				parameter.Parameters.Add(mage);
			}
			// The whole schedule is replaced in a single Copy call, after every column has been
			// parsed.
			_viewModel.Schedule.Copy(parameter);
		}

		private void UpdateDipswitchControlStatus()
		{
            var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
				// Multi parameter !!
				var param = new System.Collections.Generic.List<Parameter>();
				param.Add(_viewModel.Schedule);
				param.Add(_viewModel.Schedule);
				string command = null;
				// The combined status of the listed parameters is turned into the table's border
				// status.
				var status = ViewModelUtility.GetCombinedStatus(param, ref command);
				tableControl.DipswitchStatus = ViewUtility.ParameterStatusToBorderStatus(status);
			}
		}

		private void PutScheduleInView()
		{
            var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
                // A new schedule table and a new unit table are built and assigned on every call,
                // so nothing left from earlier edits stays in the control.
                var data = GetScheduleDataTable();
                tableControl.DipswitchSettings = data;
                var dataUnits = GetUnitDataTable();
                tableControl.DipswitchUnitSettings = dataUnits;
			}
            // This runs even when the control is null, because UpdateDipswitchControlStatus checks
            // for null itself.
            UpdateDipswitchControlStatus();
		}

		/// <summary>
		/// Gets a filled DataTable from the ViewModel, initialized with all values for the TableControl.
		/// </summary>
		/// <returns>DataTable.</returns>
		private DataTable GetScheduleDataTable()
		{
			// The base table comes from the control with one row per programmable setting; scene
			// columns are appended after its existing columns.
			var dataTable = LordeMex.Features.ZentevikDipswitchSettingsControl.GetDipswitchScheduleTable(_viewModel.NrOfProgDipswitchSettings);

			// Fill TableControl schedule with the values from the ViewModel schedule.
			var colIndex = dataTable.Columns.Count - 1;
			foreach (var entry in _viewModel.Schedule.Parameters)
			{
				// A DataColumn made without arguments has type string, so the integer values
				// stored below become text; that is why PutScheduleInViewModel casts each cell to
				// string and parses it.
				dataTable.Columns.Add(new DataColumn());
				colIndex++;
				// For example, with 3 settings and two schedule entries, rows 0 to 2 are filled in
				// two new columns. Unlike the parse path, this side does not check the feature
				// version.
				if (_viewModel.NrOfProgDipswitchSettings >= 1) {
					dataTable.Rows[0][colIndex] = entry.Current_Dipswitch_Setting_0.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 2) {
					dataTable.Rows[1][colIndex] = entry.Current_Dipswitch_Setting_1.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 3) {
					dataTable.Rows[2][colIndex] = entry.Current_Dipswitch_Setting_2.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 4) {
					dataTable.Rows[3][colIndex] = entry.Current_Dipswitch_Setting_3.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 5) {
					dataTable.Rows[4][colIndex] = entry.Current_Dipswitch_Setting_4.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 6) {
					dataTable.Rows[5][colIndex] = entry.Current_Dipswitch_Setting_5.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 7) {
					dataTable.Rows[6][colIndex] = entry.Current_Dipswitch_Setting_6.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 8) {
					dataTable.Rows[7][colIndex] = entry.Current_Dipswitch_Setting_7.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 9) {
					dataTable.Rows[8][colIndex] = entry.Current_Dipswitch_Setting_8.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 10) {
					dataTable.Rows[9][colIndex] = entry.Current_Dipswitch_Setting_9.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 11) {
					dataTable.Rows[10][colIndex] = entry.Current_Dipswitch_Setting_10.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 12) {
					dataTable.Rows[11][colIndex] = entry.Current_Dipswitch_Setting_11.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 13) {
					dataTable.Rows[12][colIndex] = entry.Current_Dipswitch_Setting_12.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 14) {
					dataTable.Rows[13][colIndex] = entry.Current_Dipswitch_Setting_13.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 15) {
					dataTable.Rows[14][colIndex] = entry.Current_Dipswitch_Setting_14.Value;
				}
				if (_viewModel.NrOfProgDipswitchSettings >= 16) {
					dataTable.Rows[15][colIndex] = entry.Current_Dipswitch_Setting_15.Value;
				}
			}

			return dataTable;
		}

		private DataTable GetUnitDataTable()
		{
			// The unit table depends only on the setting count and is taken from the control
			// unchanged.
			var dataTable = LordeMex.Features.ZentevikDipswitchSettingsControl.GetDipswitchUnitTable(_viewModel.NrOfProgDipswitchSettings);
			return dataTable;
		}

		private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
		{
			var tableControl = GetDipswitchTableControlCommon();
			if (tableControl != null)
			{
			}
		}

		private void ScheduleChangedEventHandler(object sender, EventArgs eventArgs)
		{
            var control = GetDipswitchTableControlCommon();
            // A copy of the control's table is parsed, so the view model is built from a snapshot
            // instead of the grid the control is still editing.
            PutScheduleInViewModel(control.DipswitchSettings.Copy());
		}

        /// <summary>
        /// Returns the field through the control's common interface; it is null before
        /// AddDipswitchLayoutControls has run.
        /// </summary>
        private LordeMex.IDipswitchCommon GetDipswitchTableControlCommon()
        {
                return _tableControl;
        }
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // DipswitchSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "DipswitchSettingsView";
            this.Size = new System.Drawing.Size(410, 215);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
