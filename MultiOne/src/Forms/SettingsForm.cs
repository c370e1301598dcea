/*
 * Lets the user pick a communication protocol, edit that protocol's settings and reconnect when
 * something changed. On Load the controller prepares the settings, one radio button per protocol
 * from the view model is laid out, and one tab per settings group is built with combo boxes, text
 * boxes and spin boxes whose Tag holds the ItemValue they edit. Combo and spin handlers write
 * choices back into those ItemValues, and combo choices are also remembered per mode so they come
 * back after a protocol switch or refresh. Snapshots taken at Load are compared with the live
 * controls on OK to decide whether to connect, and every close tells the controller to terminate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CommLayerInterface;
using LordeMex;
using Utility;
using MultiOne.Utilities;

namespace MultiOne.Forms
{
    /// <summary>
    /// Form for connection settings
    /// </summary>
    internal partial class SettingsForm : Form
    {
        /// <summary>
        /// Supplies the protocol list, the selected mode, the mode being selected and the current
        /// CommunicationSettings; its ConnectionError event is subscribed in the constructor and
        /// removed in Dispose.
        /// </summary>
        private readonly SettingsViewModel _viewModel;
        /// <summary>
        /// Performs the work the form requests: init, refresh, protocol switch, loading settings,
        /// connecting, saving and terminating.
        /// </summary>
        private readonly SettingsController _controller;

        //Stores the selected items for each protocol
        private readonly Dictionary<CommunicationMode, Dictionary<string, int>> _selectedItems =
            new Dictionary<CommunicationMode, Dictionary<string, int>>();

        /// <summary>
        /// Combo values captured at Load; OkButtonClick sorts this list in place before comparing.
        /// </summary>
        private List<string> _interfaceConfiguration;
        /// <summary>
        /// Protocol string captured at Load, compared with the current radio selection on OK.
        /// </summary>
        private string _selectedProtocol;
        /// <summary>
        /// Spin box values captured at Load in control tree order, compared in that same order on
        /// OK.
        /// </summary>
        private List<int> _interfaceSettings;
        /// <summary>
        /// Lower row panel of the most recently created tab; each CreateTab call replaces it, so
        /// SelectedInterfaceChanged fills the last tab created.
        /// </summary>
        private TableLayoutPanel _settingsPanel;
        /// <summary>
        /// Holds the protocol radio buttons and is the only place GetSelectedProtocol looks.
        /// </summary>
        private TableLayoutPanel _protocolPanel;

        /// <summary>
        /// Only the designer layout is built here; protocols and settings are added on Load, after
        /// the controller has been initialised.
        /// </summary>
        internal SettingsForm(SettingsViewModel viewModel, SettingsController controller)
        {
            _viewModel = viewModel;
            _viewModel.ConnectionError += ConnectionError;
            _controller = controller;
            InitializeComponent();
        }

        /// <summary>
        /// Detaching here stops the view model's event from keeping a reference to this form after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _viewModel.ConnectionError -= ConnectionError;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method triggered when there is error connecting
        /// </summary>
        /// <param name="sender">COnnectionSettingsViewModel</param>
        /// <param name="e">Eventargs of type ConnectionSettingsEventArgs</param>
        private void ConnectionError(object sender, ConnectionSettingsEventArgs e)
        {
            // The message box and the close are marshalled to the UI thread, because the error
            // event may be raised from a connection thread.
            Threading.ExecuteAction(
                () =>
                {
                    // Buttons and texts come straight from the event args, so the view model
                    // decides what the user is offered.
                    ZentevikMessageBox.Show(this, e.Message, e.Title, e.Buttons);
                    // The close happens on the UI thread right after the message box.
                    if (e.CloseConnectionSettings)
                    {
                        Close();
                    }
                },
                this);
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each child before its own descendants, so
        /// the order follows the Controls collections and stays the same for an identically built
        /// tree.
        /// </summary>
        private IEnumerable<Control> GetOffsprings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control offspring in GetOffsprings(child))
                    yield return offspring;
            }
        }

        /// <summary>
        /// Returns the selected protocol from the UI
        /// </summary>
        /// <returns>Selected protocol as string, empty if none is selected</returns>
        private string GetSelectedProtocol()
        {
            // Returns on the first checked radio button; its Tag is a CommunicationMode, so the
            // result is that enum value's ToString.
            foreach (Control c in _protocolPanel.Controls)
            {
                if (c is ZentevikRadioButton)
                {
                    ZentevikRadioButton button = (ZentevikRadioButton)c;
                    if (button.Checked)
                    {
                        return button.Tag.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the list of selected values in the comboboxes
        /// </summary>
        /// <returns>List of selected values. If no value was selected then empty string</returns>
        private List<string> GetInterfaceConfiguration()
        {
            // Every combo box on the form is scanned, across all tabs and nested group boxes, not
            // only the visible tab.
            List<string> configuration = new List<string>();
            foreach (var control in GetOffsprings(this))
            {
                if (control is ComboBox)
                {
                    ComboBox combobox = (ComboBox)control;
                    // A combo with nothing chosen still adds an empty string, so the list has one
                    // entry per combo box.
                    string currentValue = combobox.SelectedIndex != -1 ? combobox.SelectedItem.ToString() : string.Empty;
                    configuration.Add(currentValue);
                }
            }
            return configuration;
        }

        /// <summary>
        /// Returns the list of selected values from the spinboxes
        /// </summary>
        /// <returns>List of values</returns>
        private List<int> GetInterfaceSettings()
        {
            List<int> configuration = new List<int>();
            foreach (var control in GetOffsprings(this))
            {
                if (control is NumericUpDown)
                {
                    NumericUpDown spinBox = (NumericUpDown)control;
                    // Convert.ToInt32 on a decimal rounds to the nearest integer; the spin boxes
                    // built here have DecimalPlaces 0, so the value is already whole.
                    int currentValue = Convert.ToInt32(spinBox.Value);
                    configuration.Add(currentValue);
                }
            }
            return configuration;
        }

        /// <summary>
        /// Initializes the available protocols
        /// </summary>
        private void InitializeAvailableProtocols()
        {
            // One 100% row with one absolute width column per protocol, so the buttons run left to
            // right in the order the view model gives.
            _protocolPanel = new TableLayoutPanel { Dock = DockStyle.Fill };
            _protocolPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            int counter = 0;
            foreach (var protocol in _viewModel.AvailableProtocols)
            {
                ZentevikRadioButton button = new ZentevikRadioButton();
                button.LabelText = GuiUtility.GetDisplayableProtocolString(protocol);
                button.Name = protocol.ToString();
                button.Tag = protocol;
                // Column width is the measured label text plus 25 pixels; a label measuring 40
                // pixels gives a 65 pixel button and column.
                button.Width = TextRenderer.MeasureText(GuiUtility.GetDisplayableProtocolString(protocol), ColorScheme.GeneralColors.DefaultFont).Width + 25;
                // Pre-checks the mode the view model currently has selected.
                if (protocol == _viewModel.SelectedMode)
                    button.Checked = true;
                // The handler is attached after Checked is set, so the initial check does not
                // trigger a protocol switch during construction.
                button.CheckChangedEvent += RadioProtocolOnCheckChangedEvent;
                _protocolPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, button.Width));
                _protocolPanel.Controls.Add(button, counter, 0);
                counter++;
            }
            // A second, auto-sized row is appended after the 100% row.
            _protocolPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            pnlProtocol.Controls.Add(_protocolPanel);
        }

        /// <summary>
        /// Initializes the Communication settings for selected protocol
        /// </summary>
        private void InitializeSettings()
        {
            // Existing tabs are cleared first; with no settings the tab control is simply left
            // empty.
            zentevikTabControl1.Controls.Clear();
            CommunicationSetting communicationSettings = _viewModel.CommunicationSettings;
            if (communicationSettings == null) return;
            foreach (var settingsGroup in communicationSettings.Groups)
            {
                // One tab per group, using the group name as both key and title; CreateTab returns
                // null only when the tab control field is null.
                TableLayoutPanel panel = CreateTab(settingsGroup.Name, settingsGroup.Name);
                if (panel == null)
                    continue;
                // Settings go into the two-column grid inside a group box in the tab's upper row,
                // not into the tab panel itself.
                panel = CreateGroupBox(panel);
                foreach (var settingItem in settingsGroup.Values)
                {
                    if (settingItem.ItemType == SettingsType.ValueList)
                    {
                        ItemValue localItem = settingItem;

                        ComboBox settingsComboBox = CreateCombobox(panel, settingItem);
                        foreach (var value in localItem.Items)
                        {
                            if (ApplicationState.ApplicationType == ApplicationProfile.EMEA)
                            {
                                //Only DALI_BUSTER2 should be loaded for USB in EMEA Version
                                if (_viewModel.ModeBeingSelected != CommunicationMode.USB || value.Value == "DALI_BUSTER2")
                                {
                                    AddComboboxItem(settingsComboBox, value);
                                }
                            }
                            else
                            {
                                AddComboboxItem(settingsComboBox, value);
                            }
                        }
                        // Subscribed before SetSelectedItem, so restoring a remembered selection
                        // also runs SelectedInterfaceChanged and builds the dependent settings.
                        settingsComboBox.SelectedIndexChanged += SelectedInterfaceChanged;
                        SetSelectedItem(settingsComboBox, settingItem);
                        
                        // In every profile except NA, DALI mode locks its combo boxes and, below,
                        // ArtNet mode locks its spin boxes.
                        if (ApplicationState.ApplicationType != ApplicationProfile.NA)
                        {
                            if (_viewModel.ModeBeingSelected == CommunicationMode.DALI)
                            {
                                settingsComboBox.Enabled = false;
                            }
                        }
                    }
                    else if (settingItem.ItemType == SettingsType.Text)
                    {
                        CreateTextBox(panel, settingItem, settingItem.Value);
                    }
                    else if (settingItem.ItemType == SettingsType.Int)
                    {
                        // Value is a string here; Convert.ToInt32 returns 0 for null and throws on
                        // text that is not a number.
                        ZentevikNumericUpDown spinBox = CreateSpinBox(panel, settingItem, Convert.ToInt32(settingItem.Value));
                        if (ApplicationState.ApplicationType != ApplicationProfile.NA)
                        {
                            if (_viewModel.ModeBeingSelected == CommunicationMode.ArtNet)
                            {
                                spinBox.Enabled = false;
                            }
                        }
                    }
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Refresh the current communication settings for the selected protocol
        /// </summary>
        private void RefreshDevices()
        {
            // The tab control is hidden while its pages are cleared and rebuilt from the settings
            // the controller refreshed.
            zentevikTabControl1.Visible = false;
            zentevikTabControl1.TabPages.Clear();
            _controller.Refresh();
            InitializeSettings();
            zentevikTabControl1.Visible = true;
        }

        /// <summary>
        /// Triggers when radiobutton for selected protocol is modified.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void RadioProtocolOnCheckChangedEvent(object sender, EventArgs eventArgs)
        {
            // The event fires for both checking and unchecking, so only the button that became
            // checked does anything; its Tag is the CommunicationMode set in
            // InitializeAvailableProtocols.
            ZentevikRadioButton protocol = (ZentevikRadioButton)sender;
            if (protocol.Checked)
            {
                CommunicationMode mode = (CommunicationMode)protocol.Tag;
                // Order matters: the mode is set first, then settings are loaded for it, then the
                // tabs are rebuilt from _viewModel.CommunicationSettings.
                _controller.SetSelectedProtocol(mode);
                _controller.SetCommunicationSettings();
                InitializeSettings();
            }
        }

        /// <summary>
        /// Rebuilds the dependent settings for the chosen interface: clears _settingsPanel, records
        /// the choice, and when the chosen value is itself a ValueList with child items, adds a
        /// group box with a combo box or text box per child.
        /// </summary>
        private void SelectedInterfaceChanged(object sender, EventArgs e)
        {
            _settingsPanel.Controls.Clear();
            ComboBox sender_comboBox = (ComboBox)sender;
            // SelectedItem is one of the ItemValue entries added to the list, while Tag is the
            // ItemValue describing the setting as a whole.
            ItemValue selectedValue = (ItemValue)sender_comboBox.SelectedItem;
            ItemValue itemValue = (ItemValue)sender_comboBox.Tag;
            itemValue.ChosenValue = selectedValue;

            UpdateSelectedItems(sender_comboBox);

            if (selectedValue.Items != null)
            {
                // The new group box goes into cell (0,0) of _settingsPanel.
                TableLayoutPanel panel = CreateGroupBox(_settingsPanel);
                if (selectedValue.ItemType == SettingsType.ValueList)
                {
                    foreach (var settingItem in selectedValue.Items)
                    {
                        if (settingItem.ItemType == SettingsType.ValueList)
                        {
                            ComboBox settingsComboBox = CreateCombobox(panel, settingItem);
                            foreach (var value in settingItem.Items)
                            {
                                AddComboboxItem(settingsComboBox, value);
                            }
                            // Child combo boxes only record their selection on change; they do not
                            // build a further level.
                            settingsComboBox.SelectedIndexChanged += SelectedPortChanged;
                            SetSelectedItem(settingsComboBox, settingItem);
                        }
                        else
                        {
                            CreateTextBox(panel, settingItem, settingItem.Value);
                        }
                    }
                }
            }
        }

        private void SelectedPortChanged(object sender, EventArgs e)
        {
            ComboBox sender_comboBox = (ComboBox)sender;
            UpdateSelectedItems(sender_comboBox);
        }

        /// <summary>
        /// Updates the current selection so that it can be used to select automatically upon tab switch
        /// </summary>
        /// <param name="box">Combobox whose selected value needs to be noted</param>
        private void UpdateSelectedItems(ComboBox box)
        {
            // Selections are stored as mode, then combo name, then item index; choosing the third
            // entry of a combo named Port while in USB mode stores 2 under USB and Port, and
            // IndexOf gives -1 when nothing is selected.
            if (_selectedItems.ContainsKey(_viewModel.ModeBeingSelected))
            {
                if (_selectedItems[_viewModel.ModeBeingSelected].ContainsKey(box.Name))
                {
                    _selectedItems[_viewModel.ModeBeingSelected][box.Name] = box.Items.IndexOf(box.SelectedItem);
                }
                else
                {
                    _selectedItems[_viewModel.ModeBeingSelected].Add(box.Name, box.Items.IndexOf(box.SelectedItem));
                }
            }
            else
            {
                Dictionary<string, int> map = new Dictionary<string, int>();
                map.Add(box.Name, box.Items.IndexOf(box.SelectedItem));
                _selectedItems.Add(_viewModel.ModeBeingSelected, map);
            }
        }

        /// <summary>
        /// Sets the selected item in a combox from the noted selection
        /// </summary>
        /// <param name="box">Combobox whose selection should be set</param>
        /// <param name="itemValue">Item of that combobox</param>
        private void SetSelectedItem(ComboBox box, ItemValue itemValue)
        {
            // A stored index is reused only while it is below the current item count; a stored 3
            // with only 2 items falls back to ChosenValue, and with neither the combo stays
            // unselected.
            if (_selectedItems.ContainsKey(_viewModel.ModeBeingSelected)
                && _selectedItems[_viewModel.ModeBeingSelected].ContainsKey(box.Name)
                && box.Items.Count > _selectedItems[_viewModel.ModeBeingSelected][box.Name])
            {
                box.SelectedItem = box.Items[_selectedItems[_viewModel.ModeBeingSelected][box.Name]];
            }
            else if (itemValue.ChosenValue != null)
            {
                box.SelectedItem = itemValue.ChosenValue;
            }
        }

        /// <summary>
        /// Attached to every combo in CreateCombobox, so the ItemValue in Tag always gets the
        /// latest chosen entry.
        /// </summary>
        private void ComboBoxValueChanged(object sender, EventArgs e)
        {
            ComboBox sender_comboBox = (ComboBox)sender;
            ItemValue selectedValue = (ItemValue)sender_comboBox.SelectedItem;
            ItemValue itemValue = (ItemValue)sender_comboBox.Tag;
            itemValue.ChosenValue = selectedValue;
        }

        /// <summary>
        /// Runs on each text change: a value outside MinValue and MaxValue marks the border as an
        /// error and sets IsValid false, which OkButtonClick checks before connecting.
        /// </summary>
        private void SpinBoxValueChanged(object sender, EventArgs e)
        {
            ZentevikNumericUpDown spinBox = (ZentevikNumericUpDown)sender;
            ItemValue itemValue = (ItemValue)spinBox.Tag;
            if (spinBox.Value > itemValue.MaxValue || spinBox.Value < itemValue.MinValue)
            {
                spinBox.WidgetStatus = BorderStatus.Error;
                itemValue.IsValid = false;
            }
            else
            {
                spinBox.WidgetStatus = BorderStatus.Valid;
                itemValue.IsValid = true;
                // Invariant culture keeps the stored text independent of the user's locale, and
                // the comparison writes only when the value actually differs, for example 12 is
                // stored as "12".
                if (spinBox.Value.ToString(CultureInfo.InvariantCulture) != itemValue.Value)
                {
                    itemValue.Value = spinBox.Value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Adds a tab page holding a two-row grid split 50/50; the lower row gets a fresh
        /// _settingsPanel and the outer grid is returned for the group box in the upper row.
        /// </summary>
        private TableLayoutPanel CreateTab(string key, string text)
        {
            if (zentevikTabControl1 == null)
            {
                return null;
            }
            zentevikTabControl1.TabPages.Add(key, text);

            RowStyle upperPanelRow = new RowStyle { SizeType = SizeType.Percent, Height = 50 };
            RowStyle lowerPanelRow = new RowStyle { SizeType = SizeType.Percent, Height = 50 };

            TableLayoutPanel panel = new TableLayoutPanel();
            panel.RowStyles.Clear();
            panel.ColumnStyles.Clear();
            panel.Dock = DockStyle.Fill;
            panel.RowStyles.Add(upperPanelRow);
            panel.RowStyles.Add(lowerPanelRow);
            TabPage tabPage = zentevikTabControl1.TabPages[key];
            tabPage.Controls.Add(panel);


            _settingsPanel = new TableLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(_settingsPanel, 0, 1);


            return panel;
        }

        /// <summary>
        /// Puts a group box into cell (0,0) of the given grid and returns the scrollable two-column
        /// 50/50 grid inside it, where labels go in column 0 and inputs in column 1.
        /// </summary>
        private TableLayoutPanel CreateGroupBox(TableLayoutPanel panel)
        {
            ZentevikGroupBox groupBox = new ZentevikGroupBox();
            panel.Controls.Add(groupBox, 0, 0);// Add groupbox to left column

            ColumnStyle leftColumn = new ColumnStyle { SizeType = SizeType.Percent, Width = 50 };
            ColumnStyle rightColumn = new ColumnStyle { SizeType = SizeType.Percent, Width = 50 };

            TableLayoutPanel groupBoxPanel = new TableLayoutPanel();
            groupBoxPanel.RowStyles.Clear();
            groupBoxPanel.ColumnStyles.Clear();
            groupBoxPanel.Dock = DockStyle.Fill;
            groupBoxPanel.ColumnStyles.Add(leftColumn);
            groupBoxPanel.ColumnStyles.Add(rightColumn);
            groupBoxPanel.AutoScroll = true;
            groupBox.Controls.Add(groupBoxPanel);
            groupBox.Dock = DockStyle.Fill;

            return groupBoxPanel;
        }

        /// <summary>
        /// The Name becomes the key used in _selectedItems, and DropDownList limits the user to the
        /// listed ItemValue entries.
        /// </summary>
        private ComboBox CreateCombobox(TableLayoutPanel panel, ItemValue item)
        {
            ComboBox combo = new ComboBox
            {
                Name = item.Name,
                Tag = item,
                Width = panel.Width,
                Anchor = (AnchorStyles.Left | AnchorStyles.Right),
                DropDownStyle = ComboBoxStyle.DropDownList
            };
            combo.SelectedIndexChanged += ComboBoxValueChanged;
            Label settingName = new Label()
            {
                Text = item.Name,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill
            };
            // A default RowStyle is auto-sized, unlike the fixed 30 pixel rows used for text and
            // spin boxes.
            RowStyle rowStyle = new RowStyle();

            panel.RowStyles.Add(rowStyle);
            // Each call appends a row and uses its index as RowStyles.Count - 1; the returned grid
            // starts with no row styles, so the third control added lands in row 2.
            panel.Controls.Add(settingName, 0, panel.RowStyles.Count - 1);
            panel.Controls.Add(combo, 1, panel.RowStyles.Count - 1);

            return combo;
        }

        private void AddComboboxItem(ComboBox box, object item)
        {
            // Items are ItemValue objects, and with no DisplayMember set the combo box shows their
            // ToString.
            box.Items.Add(item);
        }

        private void CreateTextBox(TableLayoutPanel panel, ItemValue item, string text)
        {

            ZentevikTextBox textBox = new ZentevikTextBox { Text = text, Tag = item };

            Label settingName = new Label()
            {
                Text = item.Name,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill
            };
            RowStyle rowStyle = new RowStyle { SizeType = SizeType.Absolute, Height = 30 };
            panel.RowStyles.Add(rowStyle);
            panel.Controls.Add(settingName, 0, panel.RowStyles.Count - 1);
            panel.Controls.Add(textBox, 1, panel.RowStyles.Count - 1);
            // Width is set after adding the text box, since Parent is only available once it is in
            // the panel.
            textBox.Width = textBox.Parent.Width;
            textBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
        }

        private ZentevikNumericUpDown CreateSpinBox(TableLayoutPanel panel, ItemValue item, int value)
        {
            // Maximum is set before Value because NumericUpDown rejects a Value above its Maximum.
            ZentevikNumericUpDown spinBox = new ZentevikNumericUpDown
            {
                Maximum = item.MaxValue,
            };

            // Clamps the stored value into range; with MinValue 1 and MaxValue 255, 300 becomes
            // 255 and 0 becomes 1.
            if (value > item.MaxValue)
            {
                spinBox.Value = item.MaxValue;
            }
            else if (value < item.MinValue)
            {
                spinBox.Value = item.MinValue;
            }
            else
            {
                spinBox.Value = value;
            }

            spinBox.Tag = item;
            spinBox.DecimalPlaces = 0;
            // Attached after the initial Value is set, so construction does not run validation.
            spinBox.TextChanged += SpinBoxValueChanged;
            Label settingName = new Label()
            {
                Text = item.Name,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill
            };
            RowStyle rowStyle = new RowStyle { SizeType = SizeType.Absolute, Height = 30 };
            panel.RowStyles.Add(rowStyle);
            panel.Controls.Add(settingName, 0, panel.RowStyles.Count - 1);
            panel.Controls.Add(spinBox, 1, panel.RowStyles.Count - 1);
            spinBox.Width = spinBox.Parent.Width;
            spinBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            return spinBox;
        }

        /// <summary>
        /// Blocks connecting while any top-level group value is invalid; otherwise connects when
        /// the interface is disconnected, or when combos, protocol or spin values differ from the
        /// Load snapshots, or when the controller forces a file save.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            CommunicationSetting communicationSettings = _viewModel.CommunicationSettings;
            if (communicationSettings == null) return;
            bool hasErrors = communicationSettings.Groups.SelectMany(settingsGroup => settingsGroup.Values).Any(itemValue => itemValue.IsValid == false);

            if (hasErrors)
            {
                ZentevikMessageBox.Show(this, SettingsFormStrings.IncorrectValues);
                return;
            }

            var localInterfaceConfiguration = GetInterfaceConfiguration();
            var localSelectedProtocol = GetSelectedProtocol();
            var localInterfaceSettings = GetInterfaceSettings();

            // Sorting both lists makes the combo comparison independent of order; ["COM3","USB"]
            // and ["USB","COM3"] count as unchanged.
            localInterfaceConfiguration.Sort();
            _interfaceConfiguration.Sort();

            if (_controller.ConnectionStatus.InterfaceConnectionStatus == InterfaceConnectionStatus.Disconnected)
            {
                ConnectToProtocol();
            }
            //Check if protocol, interface or interfacesettings has changed and connect again.
            else if (!localInterfaceConfiguration.SequenceEqual(_interfaceConfiguration)
                     || _selectedProtocol != localSelectedProtocol
                     || !localInterfaceSettings.SequenceEqual(_interfaceSettings)
                     || _controller.ForceFileSave)
            {
                ConnectToProtocol();
            }

            Close();
        }

        private void RefreshButtonClick(object sender, EventArgs e)
        {
            RefreshDevices();
        }

        /// <summary>
        /// Shows a modal waiting form that runs the controller's connect; when Connected is raised
        /// the form is stopped and the settings are saved, and the handler is always detached and
        /// the form disposed.
        /// </summary>
        private void ConnectToProtocol()
        {
            var settingsForm = new WaitingForm(_controller.ConnectToProtocol);
            EventHandler handler = (sender, args) =>
                                       {
                                           settingsForm.Stop();
                                           _controller.Save();
                                       };
            try
            {
                settingsForm.CustomTextLine1 = SettingsFormStrings.Connecting;
                _controller.Connected += handler;
                settingsForm.ShowDialog(this);
            }
            finally
            {
                _controller.Connected -= handler;
                settingsForm.Dispose();
            }
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // The controller must be initialised before any protocol or setting is read from the
            // view model.
            _controller.InitConnectionSettings();
            InitializeAvailableProtocols();
            InitializeSettings();
            // Snapshots are taken after the controls are built, so they include any selection
            // restored by SetSelectedItem.
            _interfaceConfiguration = GetInterfaceConfiguration();
            _selectedProtocol = GetSelectedProtocol();
            _interfaceSettings = GetInterfaceSettings();
        }

        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether by OK, Cancel or a ConnectionError that asks the form
            // to close.
            _controller.TerminateConnectionSettings();
        }


    }
}
