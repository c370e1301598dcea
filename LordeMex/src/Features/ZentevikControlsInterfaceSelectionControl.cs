using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	/// <summary>
	/// Interface option control for selecting the interface and override interfaces 
	/// </summary>
	[ComVisible(false)]
	public partial class ZentevikControlsInterfaceSelectionControl : UserControl
	{

		#region Private members

		private readonly Dictionary<string, int> _interfaces;
		private readonly ZentevikStatusDecorator _interfaceDecorator;
		private Dictionary<string, bool> _overrideInterfaces;
		private int _selectedInterface;
		private bool _configuringAllowed;
		private bool _fireEvents;

		#endregion

		#region Events

		/// <summary>
		/// InterfacesSelectionChanged is triggered when selection is changed
		/// 
		/// </summary>
		public event EventHandler InterfacesSelectionChanged;

		public event EventHandler OverrideInterfacesSelectionChanged;

		#endregion
		#region Properties

		/// <summary>
		/// Gets the Enabled override interfaces
		/// </summary>
		public List<string> OverrideInterfacesEnabled
		{
			get
			{
				ThrowIfDisposed();
				return _overrideInterfaces.Where(i => i.Value).Select(i => i.Key).ToList();
			}
		}
		/// <summary>
		/// Gets The Selected Interface as string
		/// </summary>
		public string SelectedDimInterface
		{
			get
			{
				ThrowIfDisposed();
				return interfacesComboBoxSelection.SelectedItem;
			}
		}
		/// <summary>
		/// Gets or Sets The Status of Display Interface
		/// </summary>
		public BorderStatus SelectedDimInterfaceStatus
		{
			get
			{
				ThrowIfDisposed();
				return interfacesComboBoxSelection.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				Threading.ExecuteAction(() => interfacesComboBoxSelection.WidgetStatus = value, this);
			}
		}


		/// <summary>
		/// Gets or Sets the Status Message of display Interfaces
		/// </summary>
		public string SelectedDimInterfaceStatusMessage
		{
			get
			{
				ThrowIfDisposed();
				return _interfaceDecorator.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				Threading.ExecuteAction(() => _interfaceDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets Or Sets if Configuring interfaces is Allowed, if not disable feature 
		/// </summary>
		public bool ConfiguringAllowed
		{
			get
			{
				ThrowIfDisposed();
				return _configuringAllowed;
			}
			set
			{
				ThrowIfDisposed();
				// Skipping an unchanged value avoids re-posting EnableDisableControl to the UI
				// thread.
				if (_configuringAllowed == value)
					return;
				_configuringAllowed = value;
				Threading.ExecuteAction(EnableDisableControl, this);
			}
		}


		/// <summary>
		/// Sets the selected value of the interfaces combobox
		/// </summary>
		public void SetSelectedComboboxSelectedValue(int value)
		{
			ThrowIfDisposed();
			_selectedInterface = value;
			Threading.ExecuteAction(UpdateInterface, this);
		}


		/// <summary>
		/// Sets the available interfaces as datasource for combobox
		/// </summary>
		public void SetAvailableInterfaces(Dictionary<int, string> value)
		{
			ThrowIfDisposed();
			// An empty map is ignored, so the combo box keeps its previous items instead of being
			// emptied.
			if (value.Any())
				Threading.ExecuteAction(() => interfacesComboBoxSelection.SetDataSource(value), this);
		}

		/// <summary>
		/// Builds the UI available override interfaces
		/// </summary>
		public void SetAvailableOverrideInterfaces(Dictionary<string, bool> value)
		{
			ThrowIfDisposed();
			// A new dictionary is made rather than cleared, so a list returned earlier by
			// OverrideInterfacesEnabled is not affected; old boxes are taken off the panel but
			// keep their handler.
			_overrideInterfaces = new Dictionary<string, bool>();
			Threading.ExecuteAction(() => tlpOverrideOptions.Controls.Clear(), this);
			// With no overrides the group is hidden and the method returns, so an empty input both
			// clears the panel and hides the group.
			if (!value.Any())
			{
				Threading.ExecuteAction(()=>grpInterfacesOverride.Visible = value.Any(), this);
				return;
			}
			int index = 0;
			foreach (var interfaceValue in value)
			{
				// Every box is built and wired here but added to the panel inside ExecuteAction;
				// index++ runs in that callback, so rows stay in order only if the callbacks run
				// in call order.
				var chk = new ZentevikCheckBox { Name = interfaceValue.Key, LabelText = interfaceValue.Key, Checked = interfaceValue.Value, Width = 529 };

				chk.CheckChangedEvent += rb_OverrideInterfaceSelectionChangedEvent;
				// Add throws on a duplicate name. Since the dictionary is replaced above, a failed
				// call leaves it holding only the boxes added before the throw.
				_overrideInterfaces.Add(chk.Name, chk.Checked);
				Threading.ExecuteAction(() => tlpOverrideOptions.Controls.Add(chk, 0, index++), this);
			}
			Threading.ExecuteAction(()=>grpInterfacesOverride.Visible = value.Any(), this);
		}

		/// <summary>
		///  Suspend Interfaces Selection Changed events
		/// </summary>
		public void SuspendEvents()
		{
			ThrowIfDisposed();
			_fireEvents = false;
		}

		/// <summary>
		/// Resumes Interfaces Selection Changed events
		/// </summary>
		public void ResumeEvents()
		{
			ThrowIfDisposed();
			_fireEvents = true;
		}

		#endregion

		/// <summary>
		/// Creates Instance of <see cref="ZentevikControlsInterfaceSelectionControl"/>
		/// </summary>
		public ZentevikControlsInterfaceSelectionControl()
		{
			_interfaces = new Dictionary<string, int>();
			_overrideInterfaces = new Dictionary<string, bool>();

            // -1 means no interface chosen, matching the combo box's initial SelectedIndex.
            _selectedInterface = -1;
			_configuringAllowed = true;
			_fireEvents = true;
			InitializeComponent();

			interfacesComboBoxSelection.LabelText = ZentevikControlsInterfaceSelectionControlStrings.DISPLAY_INTERFACE;
			BackColor = ColorScheme.GeneralColors.BackgroundColor1;
			// Runs after InitializeComponent so the combo box exists; it replaces the designer
			// values with a single empty item.
			ClearInterfaces();
			// Created last because it wraps the combo box, which InitializeComponent creates.
			_interfaceDecorator = new ZentevikStatusDecorator(interfacesComboBoxSelection);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:LordeMex.Features.ZentevikControlsInterfaceSelectionControl" /> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The decorator goes before the base so it is released while the combo box it wraps
			// still exists; it is disposed whatever the value of disposing.
			_interfaceDecorator.Dispose();
			base.Dispose(disposing);
		}

		private void ThrowIfDisposed()
		{
			if (IsDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		#region Private Methods

		private void ClearInterfaces()
		{
			_interfaces.Clear();
			Threading.ExecuteAction(SetEmptyInterfaceValues, this);
		}

		private void SetEmptyInterfaceValues()
		{
			interfacesComboBoxSelection.Values = new List<string> { string.Empty };
		}

		private void UpdateInterface()
		{
			interfacesComboBoxSelection.SetSelectedValue(_selectedInterface);
		}

		private void EnableDisableControl()
		{
			// Only the outer table is toggled; its children, including the override check boxes,
			// follow its Enabled state.
			tableLayoutPanel1.Enabled = _configuringAllowed;
		}
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Stores the combo box index, not the key passed to SetSelectedComboboxSelectedValue,
			// so the field changes meaning once the user picks an item.
			_selectedInterface = interfacesComboBoxSelection.SelectedIndex;
			RaiseSelectedInterfaceChangedEvent();
		}



		/// <summary>
		/// Fires Event notifying that display out put interface has been changed
		/// </summary>
		private void RaiseSelectedInterfaceChangedEvent()
		{
			// Suspended changes are dropped, not queued: ResumeEvents does not re-raise a change
			// made while suspended.
			if (!_fireEvents) return;
			var handler = InterfacesSelectionChanged;
			if (handler == null)
				return;
			handler(this, new EventArgs());
		}

		/// <summary>
		/// Override events ignore SuspendEvents; they always update the dictionary and fire with
		/// the check box as sender.
		/// </summary>
		private void rb_OverrideInterfaceSelectionChangedEvent(object sender, EventArgs eventArgs)
		{
			var control = (ZentevikCheckBox)sender;

			_overrideInterfaces[control.Name] = control.Checked;
			var handler = OverrideInterfacesSelectionChanged;
			if (handler == null)
				return;
			handler(control, eventArgs);
		}

		#endregion
	}
}
