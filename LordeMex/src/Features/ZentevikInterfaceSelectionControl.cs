#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Utility;

using LordeMex.Properties;

#endregion

namespace LordeMex.Features
{
    /// <summary>
    /// A control that allows the user to select between the interfaces
    /// supported on a particular LCU, and to select between a linear
    /// and logarithmic dimming curve.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikInterfaceSelectionControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Decorator to supply this control with additional Status and Status Message
        /// functionality.
        /// </summary>
        private readonly ZentevikStatusDecorator _interfaceDecorator;

        /// <summary>
        /// Decorator to supply this control with additional Status and Status Message
        /// functionality.
        /// </summary>
        private readonly ZentevikStatusDecorator _dimmingCurveDecorator;

        /// <summary>
        /// Collection of the supported interfaces. The key is the interface name,
        /// the value is the interface's ID.
        /// </summary>
        private readonly Dictionary<string, int> _interfaces;

        /// <summary>
        /// The interface index.
        /// </summary>
        private int _selectedInterface;

        /// <summary>
        /// Does the LCU support AmpDim?
        /// </summary>
        private bool _hasAmpDim;

        /// <summary>
        /// Does the LCU support 1-10V?
        /// </summary>
        private bool _has1To10V;

        /// <summary>
        /// Does the LCU support LineSwitch?
        /// </summary>
        private bool _hasLineSwitch;

        /// <summary>
        /// Is configuring allowed?
        /// </summary>
        private bool _configuringAllowed;

        #endregion

        #region Events

        /// <summary>
        /// Event that is raised when the selected dim interface changes.
        /// </summary>
        public event EventHandler InterFacesSelectionChanged;

        /// <summary>
        /// Event that is raised when the selected dimming curve changes.
        /// </summary>
        public event EventHandler InterFacesDimmingCurveChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikInterfaceSelectionControl"/> class.
        /// </summary>
        public ZentevikInterfaceSelectionControl()
        {
            // Keyed by display name, so each name must be unique; Add throws on a duplicate.
            _interfaces = new Dictionary<string, int>();
            // -1 means no interface is stored as selected, the same value the combo box uses for
            // no selection.
            _selectedInterface = -1;
            _configuringAllowed = true;

            // Must run before the decorators are created, because they wrap designer-created
            // controls that are null until now.
            InitializeComponent();

            interfacesComboBoxSelection.LabelText = Resources.DimmingMethodInterfaceLabel;
            BackColor = ColorScheme.GeneralColors.BackgroundColor1;

            _interfaceDecorator = new ZentevikStatusDecorator(interfacesComboBoxSelection);
            _dimmingCurveDecorator = new ZentevikStatusDecorator(dimCurveGroupBox);

            // All capability flags are still false here, so the list starts as Auto, PSU and Lum
            // only.
            SetupInterfaces();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected dimming curve.
        /// </summary>
        /// <value>
        /// The selected dimming curve: 0 for logarithmic, 1 for linear.
        /// </value>
        public int SelectedDimmingCurve
        {
            get
            {
                CheckBeforeMemberAccess();

                // Any state where the logarithmic button is unchecked reads as 1 (linear),
                // including both buttons unchecked.
                return logarithmicRadioButton.Checked ? 0 : 1;
            }
            set
            {
                CheckBeforeMemberAccess();
                // Only 0 selects logarithmic; every other value, negative ones included, selects
                // linear.
                if (value == 0)
                {
                    // Both buttons are set explicitly rather than relying on radio-button grouping
                    // to clear the other one.
                    Threading.ExecuteAction(() => logarithmicRadioButton.Checked = true, this);
                    Threading.ExecuteAction(() => linearRadioButton.Checked = false, this);
                }
                else
                {
                    Threading.ExecuteAction(() => linearRadioButton.Checked = true, this);
                    Threading.ExecuteAction(() => logarithmicRadioButton.Checked = false, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected dimming curve status.
        /// </summary>
        /// <value>
        /// The selected dimming curve status.
        /// </value>
        public BorderStatus SelectedDimmingCurveStatus
        {
            get
            {
                CheckBeforeMemberAccess();
                return dimCurveGroupBox.WidgetStatus;
            }
            set
            {
                CheckBeforeMemberAccess();
                Threading.ExecuteAction(() => dimCurveGroupBox.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the selected dimming curve status message.
        /// </summary>
        /// <value>
        /// The selected dimming curve status message.
        /// </value>
        public string SelectedDimmingCurveStatusMessage
        {
            get
            {
                CheckBeforeMemberAccess();
                return _dimmingCurveDecorator.StatusMessage;
            }
            set
            {
                CheckBeforeMemberAccess();
                Threading.ExecuteAction(() => _dimmingCurveDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the selected dim interface.
        /// </summary>
        /// <value>
        /// The selected dim interface.
        /// </value>
        public int SelectedDimInterfaceId
        {
            get
            {
                CheckBeforeMemberAccess();

                int result = 0;
                // The combo box lists the dictionary keys in enumeration order, so the selected
                // index maps back to an entry by position. With no selection the index is -1 and
                // the default ID 0 is returned.
                int index = interfacesComboBoxSelection.SelectedIndex;
                if (index >= 0)
                {
                    KeyValuePair<string, int> pair = _interfaces.ElementAt(index);
                    result = pair.Value;
                }

                return result;
            }
            set
            {
                CheckBeforeMemberAccess();
                // IDs are only valid if the current capabilities put them in the list. For
                // example, ID 4 is rejected unless HasAmpDim is true.
                if (_interfaces.Values.Contains(value))
                {
                    // The stored index depends on which optional entries exist. With only AmpDim
                    // enabled, ID 4 is at index 3.
                    _selectedInterface = GetInterfaceIndex(value);
                    UpdateInterfaceSelection();
                }
                else
                {
                    // The stored index is reset, but the combo box keeps showing its previous
                    // item.
                    _selectedInterface = -1;
                }
            }
        }

        /// <summary>
        /// Gets the selected dim interface.
        /// </summary>
        /// <value>
        /// The selected dim interface.
        /// </value>
        public string SelectedDimInterface
        {
            get
            {
                CheckBeforeMemberAccess();
                return interfacesComboBoxSelection.SelectedItem;
            }
        }

        /// <summary>
        /// Gets or sets the selected dim interface status.
        /// </summary>
        /// <value>
        /// The selected dim interface status.
        /// </value>
        public BorderStatus SelectedDimInterfaceStatus
        {
            get
            {
                CheckBeforeMemberAccess();
                return interfacesComboBoxSelection.WidgetStatus;
            }
            set
            {
                CheckBeforeMemberAccess();
                Threading.ExecuteAction(() => interfacesComboBoxSelection.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the selected dim interface status message.
        /// </summary>
        /// <value>
        /// The selected dim interface status message.
        /// </value>
        public string SelectedDimInterfaceIdStatusMessage
        {
            get
            {
                CheckBeforeMemberAccess();
                return _interfaceDecorator.StatusMessage;
            }
            set
            {
                CheckBeforeMemberAccess();
                Threading.ExecuteAction(() => _interfaceDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ZentevikInterfaceSelectionControl"/>
        /// has AmpDim.
        /// </summary>
        /// <value>
        ///   <c>true</c> if has AmpDim; otherwise, <c>false</c>.
        /// </value>
        public bool HasAmpDim
        {
            get
            {
                CheckBeforeMemberAccess();
                return _hasAmpDim;
            }
            set
            {
                CheckBeforeMemberAccess();
                _hasAmpDim = value;
                // Rebuilds the whole list. Indices of later entries shift, and the stored index is
                // not reapplied, so set the capabilities before setting SelectedDimInterfaceId.
                Threading.ExecuteAction(SetupInterfaces, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ZentevikInterfaceSelectionControl"/>
        /// has 1-10V.
        /// </summary>
        /// <value>
        ///   <c>true</c> if has 1-10V; otherwise, <c>false</c>.
        /// </value>
        public bool Has1To10V
        {
            get
            {
                CheckBeforeMemberAccess();
                return _has1To10V;
            }
            set
            {
                CheckBeforeMemberAccess();
                _has1To10V = value;
                Threading.ExecuteAction(SetupInterfaces, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ZentevikInterfaceSelectionControl"/>
        /// has line switch.
        /// </summary>
        /// <value>
        /// <c>true</c> if has line switch; otherwise, <c>false</c>.
        /// </value>
        public bool HasLineSwitch
        {
            get
            {
                CheckBeforeMemberAccess();
                return _hasLineSwitch;
            }
            set
            {
                CheckBeforeMemberAccess();
                _hasLineSwitch = value;
                Threading.ExecuteAction(SetupInterfaces, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether configuring is allowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if configuring is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool ConfiguringAllowed
        {
            get
            {
                CheckBeforeMemberAccess();
                return _configuringAllowed;
            }
            set
            {
                CheckBeforeMemberAccess();
                // Skipping an unchanged value avoids marshalling a redundant enable/disable onto
                // the UI thread.
                if (_configuringAllowed == value)
                {
                    return;
                }

                _configuringAllowed = value;
                Threading.ExecuteAction(EnableConfiguring, this);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed on every call, whether or not disposing is true, and
            // before the base control.
            _dimmingCurveDecorator.Dispose();
            _interfaceDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Perform a check to make sure the instance was not disposed of. If disposed,
        /// an exception will be called.
        /// </summary>
        /// <exception cref="ObjectDisposedException"></exception>
        private void CheckBeforeMemberAccess()
        {
            if (IsDisposed)
            {
                // Every public member calls this first, so using the control after disposal throws
                // instead of touching disposed child controls.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Initializes the supported interfaces, based on the capabilities of the LCU.
        /// </summary>
        private void SetupInterfaces()
        {
            // The list is rebuilt from scratch in a fixed order, and positions in that order are
            // the combo box indices. IDs are fixed per interface, but indices are not. With all
            // flags set, the order is Auto 0, 1-10V 1, PSU 2, Lum 3, Int 4, LS 5, so index equals
            // ID. With no flags set, PSU (ID 2) is at index 1.
            _interfaces.Clear();
            _interfaces.Add(Resources.WidgetDBDimDriverInterfaceAuto, 0);
            if (_has1To10V)
            {
                _interfaces.Add(Resources.TrianaDimDriverInterface1To10, 1);
            }

            _interfaces.Add(Resources.TrianaDimDriverInterfacePSU, 2);
            _interfaces.Add(Resources.TrianaDimDriverInterfaceLum, 3);
            if (_hasAmpDim)
            {
                _interfaces.Add(Resources.TrianaDimDriverInterfaceInt, 4);
            }

            if (_hasLineSwitch)
            {
                _interfaces.Add(Resources.TrianaDimDriverInterfaceLS, 5);
            }

            // The combo box receives a copy of the names in dictionary order. GetInterfaceIndex
            // and SelectedDimInterfaceId depend on that order matching this list.
            interfacesComboBoxSelection.Values = _interfaces.Keys.ToList();
        }

        /// <summary>
        /// Shows the interface at the stored index as selected.
        /// </summary>
        private void UpdateInterfaceSelection()
        {
            // The index is applied as stored, so -1 clears the combo box selection.
            Threading.ExecuteAction(() => interfacesComboBoxSelection.SelectedIndex = _selectedInterface, this);
        }

        /// <summary>
        /// Enables or disables the controls, depending on whether configuring is allowed.
        /// </summary>
        private void EnableConfiguring()
        {
            // Disabling the outer table disables both the interface combo box and the
            // dimming-curve group together.
            tableLayoutPanel1.Enabled = _configuringAllowed;
        }

        /// <summary>
        /// Re-evaluates visibility of dim curve groupbox when dim interface changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDimInterfaceSelectionChanged(object sender, EventArgs e)
        {
            // The dimming curve only applies to the DALI interface. This is matched by
            // display-name string, so it depends on the resource text being equal to the list
            // entry.
            dimCurveGroupBox.Visible = interfacesComboBoxSelection.SelectedItem == Resources.PhySiteDimDriverInterfaceDALI;

            // Keeps the stored index in step with a selection made by the user, not only with ones
            // made through the property.
            _selectedInterface = interfacesComboBoxSelection.SelectedIndex;
            OnSelectionChanged();
        }

        /// <summary>
        /// Called when [dim curve changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDimCurveChanged(object sender, EventArgs e)
        {
            // A curve change also counts as a selection change, so listeners to
            // InterFacesSelectionChanged see curve changes as well. Both radio buttons are wired
            // here.
            OnSelectionChanged();
            OnDimCurveSelectionChanged();
        }

        /// <summary>
        /// Gets the interface's index, based on the provided id.
        /// </summary>
        /// <param name="value">The interface's id.</param>
        /// <returns>The interface index.</returns>
        private int GetInterfaceIndex(int value)
        {
            int index;
            // This is a linear scan by position, so the result matches the combo box index only
            // while both use the dictionary's enumeration order.
            for (index = 0; index < _interfaces.Count; index++)
            {
                KeyValuePair<string, int> pair = _interfaces.ElementAt(index);
                int i = pair.Value;
                if (i == value)
                {
                    break;
                }
            }

            // The loop ran to the end without a match, so the ID is not in the current list.
            if (index >= _interfaces.Count)
            {
                return -1;
            }

            return index;
        }

        /// <summary>
        /// Fires <see cref="InterFacesSelectionChanged" />.
        /// </summary>
        private void OnSelectionChanged()
        {
            // The null check stops an event with no subscribers from throwing.
            if (InterFacesSelectionChanged != null)
            {
                InterFacesSelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fires <see cref="InterFacesDimmingCurveChanged" />.
        /// </summary>
        private void OnDimCurveSelectionChanged()
        {
            if (InterFacesDimmingCurveChanged != null)
            {
                InterFacesDimmingCurveChanged(this, new EventArgs());
            }
        }

        #endregion
    }
}
