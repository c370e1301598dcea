/*
 * Builds a form that hosts one power-supply control and fills its table panel with checkbox rows,
 * one for each option the view model reports as present. The constructor creates the control,
 * generates the rows from GetContentFormat, applies privileges and only then subscribes to the
 * control's enable event. The enable flag goes from view model to control in PutValuesInView and
 * back through ZentevikFeatureEnableChanged. DisposeControls unhooks the generator and removes the
 * generated rows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureSrPowerSupply;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
	/// <summary>Form used as an view for the <see cref="SrPowerSupplyViewModel"/> class. </summary>
	internal class SrPowerSupplyView : ViewBase
	{
		private readonly SrPowerSupplyViewModel _viewModel;
		private readonly IPrivilegesAdapter _privileges;
		private ZentevikSrPowerSupplyControl _control;

		//custom control holders and generator
		private CustomControlGenerator _customControlGenerator;

		internal SrPowerSupplyView(SrPowerSupplyViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
		{
			_viewModel = viewModel;
			_privileges = privileges;
			InitializeComponent();
			// AddControls reads both _viewModel and _privileges, so they must be assigned first.
			AddControls();
		}

		protected override bool DisposeControls()
		{
			if (_control != null)
			{
				// The generator is unhooked from the view model before the rows it built are
				// disposed.
				_customControlGenerator.UnhookEvents(_viewModel);

				//remove and dispose dynamically created controls
				var controls = _control.tlpDynamicItems.Controls.OfType<Control>().ToList();
				// Loops over a ToList copy because removing items from Controls while enumerating
				// it directly would change the collection mid-loop.
				foreach (var control in controls)
				{
					_control.tlpDynamicItems.Controls.Remove(control);
					control.Dispose();
				}
				_control.tlpDynamicItems.Controls.Clear();
				_control.FeatureEnabledChanged -= ZentevikFeatureEnableChanged;
			}
			// Reports true even when no control was ever created.
			return true;
		}

		/// <summary> Gets the data from the viewmodel and sets these in de controls. </summary>
		protected override sealed void PutValuesInView()
		{
			// Guards calls made before AddControls has created the control.
			if (_control == null)
			{
				return;
			}

			_viewModel.SuspendEvents();
			_control.FeatureEnabled = _viewModel.FeatureEnabled;
			_viewModel.ResumeEvents();
		}

		/// <summary> Add all controls to this group. </summary>
		private void AddControls()
		{
			// _control is null on the first call and Contains(null) is false, so the block runs; a
			// later call finds the control already added and does nothing.
			if (!Controls.Contains(_control))
			{
				_control = new ZentevikSrPowerSupplyControl
				{
					BackColor = Color.FromArgb(255, 255, 255),
					Dock = DockStyle.Fill,
					Location = new Point(0, 0),
					Name = "_zentevikSrPowerSupplyControl"
				};
				_customControlGenerator = new CustomControlGenerator();

				Controls.Add(_control);
				// Runs before the handler is attached on the last line of this block, so filling
				// the control does not write back into the view model.
				PutValuesInView();
				UpdateFormatLayout();
				// Sets Enabled on each direct child of the control from the ConfigurationModify
				// permission.
				InitializePrivileges();

				_control.FeatureEnabledChanged += ZentevikFeatureEnableChanged;
			}
		}

		/// <summary>Updates layout after enabling/disabling components</summary>
		private void UpdateFormatLayout()
		{
			_control.tlpDynamicItems.SuspendLayout();

			_customControlGenerator.UnhookEvents(_viewModel);

			//remove and dispose dynamically created controls
			var controls = _control.tlpDynamicItems.Controls.OfType<Control>().ToList();
			foreach (var control in controls)
			{
				_control.tlpDynamicItems.Controls.Remove(control);
				control.Dispose();
			}
			_control.tlpDynamicItems.Controls.Clear();

			//reset table
			_control.tlpDynamicItems.RowStyles.Clear();
			// Resets the table to zero rows with a single 100% row style, so the generator starts
			// from an empty table.
			_control.tlpDynamicItems.RowCount = 0;
			_control.tlpDynamicItems.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

			_customControlGenerator.GenerateCustomControls(_control.tlpDynamicItems, GetContentFormat());
			_customControlGenerator.HookEvents(_viewModel);

			_control.tlpDynamicItems.ResumeLayout();
			_control.tlpDynamicItems.PerformLayout();
		}

		/// <summary>Content format to be generated into dynamic layout</summary>
		private ControlContentFormat GetContentFormat()
		{
			var contentFormat = new ControlContentFormat(_viewModel);

			// Rows are added only for options the view model has, in a fixed order; with only
			// HasHeartBeat and HasLastGasp true, the table gets two checkboxes, heartbeat first.
			if (_viewModel.HasCurrentSelect)
			{
				// The three delegates supply the parameter, read its Value and write the checkbox
				// state back into Value.
				contentFormat.Items.Add(new ControlContentItem<bool>(typeof(CheckBox), ViewStrings.SrPsuCurrentSelect,
															() => _viewModel.CurrentSelect, () => _viewModel.CurrentSelect.Value,
															v => _viewModel.CurrentSelect.Value = v));
			}

			if (_viewModel.HasAutoDisable)
			{
				contentFormat.Items.Add(new ControlContentItem<bool>(typeof(CheckBox), ViewStrings.SrPsuAutoDisable,
																() => _viewModel.AutoDisable, () => _viewModel.AutoDisable.Value,
																v => _viewModel.AutoDisable.Value = v));
			}

			if (_viewModel.HasHeartBeat)
			{
				contentFormat.Items.Add(new ControlContentItem<bool>(typeof(CheckBox), ViewStrings.SrPsuHeartbeat,
																() => _viewModel.HeartBeat, () => _viewModel.HeartBeat.Value,
																v => _viewModel.HeartBeat.Value = v));
			}

			if (_viewModel.HasLastGasp)
			{
				contentFormat.Items.Add(new ControlContentItem<bool>(typeof(CheckBox), ViewStrings.SrPsuLastGasp,
															() => _viewModel.LastGasp, () => _viewModel.LastGasp.Value,
															v => _viewModel.LastGasp.Value = v));
			}

			return contentFormat;
		}

		/// <summary> Initializes the user privileges </summary>
		private void InitializePrivileges()
		{
			if (_control != null)
			{
				foreach (Control control in _control.Controls)
				{
					control.Enabled = _privileges.OperationAllowedOnFeature(Feature.SrPowerSupply, FeatureOperation.ConfigurationModify);
				}
			}
		}

		private void ZentevikFeatureEnableChanged(object sender, EventArgs e)
		{
			_viewModel.FeatureEnabled = _control.FeatureEnabled;
		}

		/// <summary> Initializes the component. </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new SizeF(8F, 16F);
			AutoScaleMode = AutoScaleMode.Font;
			Margin = new Padding(4, 4, 4, 4);
			Name = "SrPowerSupplyView";
			Size = new Size(200, 185);
			ResumeLayout(false);
		}
	}
}
