/*
 * Lists the data containers of the current memory layout, builds a panel of status controls for
 * whichever container is selected, and reads or writes the enabled controls' values on the
 * selected network node. Read and Write disable the inputs, may show a modal waiting form, and
 * initialize communication when the node needs it; a write may first start a traceability session.
 * Each request answers through DataChanged, which splits the returned bytes over the controls and
 * counts finished controls against the number requested. When those counts meet, communication is
 * finalized if needed and InvokeDoneEvent reports the outcome and re-enables the inputs. Layout
 * change events from the memory bank loader rebuild the list and drop every cached panel, while
 * the standard/custom radio buttons choose which layout the loader uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CapabilitiesModule;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDiagnostics;
using FileHandler.MemoryMap;
using Logging;
using NetworkLayout;
using MelriVo;
using LordeMex;
using PluginInterface;
using PluginManager;
using Traceability;
using Strings = MultiOne.Strings;

namespace MultiOne.Forms
{
    /// <summary>
    /// The members _devLayer, _commManager, _preferences and Status are not declared here and come
    /// from ParentUserForm, which receives the device layer, communication manager and preferences
    /// through the base constructor call.
    /// </summary>
    internal class DataContainerForm : ParentUserForm
    {
        /// <summary>
        /// Wraps _commManager; it decides per node whether initialization is needed, runs
        /// initialization and finalization, and raises the done events this form listens for.
        /// </summary>
        private readonly CommInitializationProxy _commInitProxy;
        /// <summary>
        /// Cache of built controls: container name, then a (node, container, field) key, then the
        /// controls for that field. Filled lazily when a list item is selected and emptied by
        /// RemoveOldMemoryBankControls.
        /// </summary>
        private readonly Dictionary<string, Dictionary<DcDataKey, IMelriVo[]>> _dataContainerControls;
        /// <summary>
        /// Panels per container name, created and cleared together with _dataContainerControls so
        /// both dictionaries always hold the same names.
        /// </summary>
        private readonly Dictionary<string, TableLayoutPanel> _dataContainerPanels;
        private readonly PreferencesManager _preferencesManager;
        private readonly PluginManager.PluginManager _pluginManager;
        private readonly ITraceabilityController _traceabilityController;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// Serializes the counter updates and completion check in DataChanged across result
        /// callbacks.
        /// </summary>
        private readonly object _lockObject;
        /// <summary>
        /// Held in a field because the lambda built in ContinueSet can only be detached through
        /// this same delegate instance.
        /// </summary>
        private EventHandler<StatusEventArgs> _commInitializationDoneHandler;
        /// <summary>
        /// Completion counting: _statusControlCount counts controls placed in requests,
        /// _numberOfControlsDone counts controls answered; DataChanged ends the operation when they
        /// are equal.
        /// </summary>
        private int _numberOfControlsDone;
        private int _statusControlCount;
        /// <summary>
        /// Outcome flags, cleared by ResetLocalParameters at the start of each read or write and
        /// turned into one status message by InvokeDoneEvent.
        /// </summary>
        private bool _errors;
        private bool _collision;
        private bool _warnings;
        /// <summary>
        /// Full path kept so the file name label can be compacted again from the original text
        /// whenever it resizes.
        /// </summary>
        private string _customMbFilePath;
        /// <summary>
        /// Set while UpdateReadCheckboxes or UpdateWriteCheckboxes changes a header check box, so
        /// the resulting change event does not push that state back to every control.
        /// </summary>
        private bool _skipCheckboxUpdates;
        /// <summary>
        /// Still refers to the form after ShowWaitingForm disposes it, so every user checks
        /// IsDisposed first.
        /// </summary>
        private WaitingForm _waitingForm;
        /// <summary>
        /// Containers of the current layout keyed by name; the list box item values are these
        /// names.
        /// </summary>
        private Dictionary<string, FileHandler.MemoryMap.DataContainer> _availableDataContainers;
        /// <summary>
        /// Controls of the container chosen in the list. TryGetValue in
        /// DcListBoxSelectedIndexChanged sets it to null when that container has no built controls,
        /// so readers check for null.
        /// </summary>
        private Dictionary<DcDataKey, IMelriVo[]> _selectedDc;
        
        internal DataContainerForm(FormData formData,
                                   ITraceabilityController traceabilityController, 
                                   PluginManager.PluginManager pluginManager) 
                                    : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, null)
        {
            _dataContainerControls = new Dictionary<string, Dictionary<DcDataKey, IMelriVo[]>>();
            _dataContainerPanels = new Dictionary<string, TableLayoutPanel>();
            _toolTip = new ToolTip();
            _availableDataContainers = new Dictionary<string, FileHandler.MemoryMap.DataContainer>();
            _selectedDc = new Dictionary<DcDataKey, IMelriVo[]>();
            _lockObject = new object();
            _commInitProxy = new CommInitializationProxy(_commManager);
            _traceabilityController = traceabilityController;
            InitializeComponent();
            _preferencesManager = formData.PreferencesManager;
            _pluginManager = pluginManager;
            // Subscribing before LoadDefaultMB lets a layout change raised during that load reach
            // NewMbMemoryLayoutChanged, which fills the list.
            _devLayer.MemBankLoader.MemoryLayoutChanged += NewMbMemoryLayoutChanged;
            _devLayer.LoadDefaultMB();
            AccessControl.AddDefaultKeys();
        }

        /// <summary>
        /// The read path is Read, ContinueRead, an optional communication initialization,
        /// ReadControls, DataChanged per request, and finally InvokeDoneEvent.
        /// </summary>
        public override void Read()
        {
            CheckDisposedStatus();
            SwitchControlsForReadingAndWriting(false);
            NetworkNode selectedNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode;
            Status = ReadWriteStatus.Reading;

            string header, text;
            // When the proxy reports that the user must act, it supplies the header and text for
            // the modal waiting form, which runs ContinueRead; the abort button is offered only
            // when CanAbortInitialize allows it.
            if (_commInitProxy.InitializationRequiresUserAction(selectedNode, out header, out text))
            {
                ShowWaitingForm(() => ContinueRead(selectedNode), header, text, CanAbortInitialize());
            }
            else
            {
                ContinueRead(selectedNode);
            }
        }

        /// <summary>
        /// Unlike Read and Write, leaves Status and the input controls as they are; completion
        /// still passes through InvokeDoneEvent.
        /// </summary>
        public override void SetAccessLevel(int accessLevelId)
        {
            CheckDisposedStatus();
            // Before setting the access level, need to select communication protocol.
            NetworkNode selectedNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode;

            string header, text;
            if (_commInitProxy.InitializationRequiresUserAction(selectedNode, out header, out text))
            {
                // ContinueSet always initializes communication and waits for
                // CommInitializationDone before setting the level.
                ShowWaitingForm(() => ContinueSet(accessLevelId, selectedNode), header, text, CanAbortInitialize());
            }
            else
            {
                // Without a user action the level is set at once, with the event arguments built
                // as a successful result.
                AccessControlSetAccessLevel(new StatusEventArgs(true, false), accessLevelId, selectedNode);
            }
        }

        /// <summary>
        /// Requires an idle form, a selected node that supports memory banks, at least one built
        /// panel, and either a non-virtual device or virtual device properties that permit reading.
        /// </summary>
        public override bool CanRead()
        {
            CheckDisposedStatus();
            bool canRead = Status == ReadWriteStatus.Idle;
            canRead &= HasMemoryBanks(_commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode);
            // With no selected device the null-conditional gives null, which is not equal to
            // false, so the decision falls to the virtual device properties.
            canRead &= _devLayer.SelectedDevice?.IsVirtualDevice == false ||
                       _commManager.GetCommunicationHandler(_preferences.SelectedProtocol).GetVirtualDeviceProperties().CanReadDataContainers;
            return canRead;
        }

        /// <summary>
        /// Same checks as CanRead, except that a virtual device must allow writing data containers.
        /// </summary>
        public override bool CanWrite()
        {
            CheckDisposedStatus();
            bool canWrite = Status == ReadWriteStatus.Idle;
            canWrite &= HasMemoryBanks(_commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode);
            canWrite &= _devLayer.SelectedDevice?.IsVirtualDevice == false ||
                       _commManager.GetCommunicationHandler(_preferences.SelectedProtocol).GetVirtualDeviceProperties().CanWriteDataContainers;
            return canWrite;
        }

        public override void Write()
        {
            CheckDisposedStatus();
            SwitchControlsForReadingAndWriting(false);
            // Status is set before initialization so CanAbortInitialize and
            // CommInitProxyOnCommInitializationDone treat the operation as a write.
            Status = ReadWriteStatus.Writing;

            NetworkNode selectedNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode;

            string header, text;
            if (_commInitProxy.InitializationRequiresUserAction(selectedNode, out header, out text))
            {
                ShowWaitingForm(() => ContinueWrite(selectedNode), header, text, CanAbortInitialize());
            }
            else
            {
                ContinueWrite(selectedNode);
            }
        }

        /// <summary>
        /// Lets the user pick an XML MB file, loads it as the custom layout, and stores the path in
        /// the preferences only after loading succeeds.
        /// </summary>
        public void LoadCustomMbFile()
        {
            CheckDisposedStatus();
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = @"XML files (*.xml)|*.xml";
                openFileDialog.RestoreDirectory = true;
                openFileDialog.DefaultExt = @".xml";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        LoadCustomMbFile(openFileDialog.FileName);
                        _preferencesManager.Preferences.LastCustomMbFile = openFileDialog.FileName;
                        _preferencesManager.SavePreferences();
                        // If radCustom was not checked yet, this raises RadCustomCheckedChanged,
                        // and SwitchMemoryBanks then finds the loaded file name and switches to
                        // the custom layout.
                        radCustom.Checked = true;
                    }
                    catch (InvalidOperationException)
                    {
                        Invoke(new Action(() =>
                                                    ZentevikMessageBox.Show(this, DataContainerFormStrings.ErrorIncorrectMemoryBankFile,
                                                                           DataContainerFormStrings.ErrorString, MessageBoxButtons.OK)));
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() => ZentevikMessageBox.Show(this, ex.Message,
                                                                       DataContainerFormStrings.ErrorString, MessageBoxButtons.OK)));
                    }
                }
            }
        }

        /// <summary>
        /// Detaching from MemoryLayoutChanged keeps a later layout change from calling into this
        /// disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			_toolTip.Dispose();
            if (_devLayer?.MemBankLoader != null)
            {
                _devLayer.MemBankLoader.MemoryLayoutChanged -= NewMbMemoryLayoutChanged;
            }
            base.Dispose(disposing);
        }

        #region Callback methods

        /// <summary>
        /// Formats the container's DC value as at least four uppercase hex digits, for example 513
        /// becomes "0201", and parses that text into bytes for UpdateListBoxToolTip.
        /// </summary>
        private static byte[] RetrieveMbSubMbFromDataContainer(FileHandler.MemoryMap.DataContainer container)
        {
            string hexPattern = container.DC.ToString("X4");
            byte[] addr;
            Utility.Conversion.TryParseHexStringToByteArray(hexPattern, out addr);
            return addr;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Guards every public entry point, so calls on a closed form throw ObjectDisposedException
        /// instead of touching disposed controls.
        /// </summary>
        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Runs as the waiting form action; the stored handler carries the access level and node
        /// through to AccessControlSetAccessLevel once initialization finishes.
        /// </summary>
        private void ContinueSet(int id, NetworkNode selectedNode)
        {
            _commInitializationDoneHandler = (sender, args) => AccessControlSetAccessLevel(args, id, selectedNode);
            _commInitProxy.CommInitializationDone += _commInitializationDoneHandler;
            _commInitProxy.InitializeCommunication(selectedNode, ReadWriteStatus.Idle, true);
        }

        /// <summary>
        /// Reached directly from SetAccessLevel or as the initialization done handler; a failed
        /// initialization marks an error and completes at once.
        /// </summary>
        private void AccessControlSetAccessLevel(StatusEventArgs eventArgs, int accessLevelId, NetworkNode node)
        {
            if (_commInitializationDoneHandler != null)
            {
                _commInitProxy.CommInitializationDone -= _commInitializationDoneHandler;
            }

            if (eventArgs.Result)
            {
                // The subscription comes before SetAccessLevel so a completion event raised during
                // that call is still received.
                AccessControl.AccessLevelSet += AccessLevelSet;
                AccessControl.SetAccessLevel(accessLevelId, node);
            }
            else
            {
                _errors = true;
                InvokeDoneEvent();
            }
        }

        /// <summary>
        /// One-shot handler: it detaches itself, finalizes communication for the node when that
        /// node needed initialization, and then completes without waiting for CommFinalizationDone.
        /// </summary>
        private void AccessLevelSet(object sender, AccessLevelSetEventArgs e)
        {
            AccessControl.AccessLevelSet -= AccessLevelSet;
            if (_commInitProxy.InitializationRequired(e.NetworkNode))
            {
                _commInitProxy.FinalizeCommunication(e.NetworkNode);
            }
            InvokeDoneEvent();
        }

        /// <summary>
        /// When initialization is required the read resumes in
        /// CommInitProxyOnCommInitializationDone, which picks reading or writing from Status.
        /// </summary>
        private void ContinueRead(NetworkNode selectedNode)
        {
            if (_commInitProxy.InitializationRequired(selectedNode))
            {
                _commInitProxy.CommInitializationDone += CommInitProxyOnCommInitializationDone;
                _commInitProxy.InitializeCommunication(selectedNode, ReadWriteStatus.Idle, true);
            }
            else
            {
                ReadControls();
            }
        }

        /// <summary>
        /// Called with false when an operation starts and with true from InvokeDoneEvent, so the
        /// user cannot change the selection or the MB file while requests are outstanding.
        /// </summary>
        private void SwitchControlsForReadingAndWriting(bool enabled)
        {
            DCListBox.Enabled = enabled;
            pnlSelectMbFile.Enabled = enabled;
            chkRead.Enabled = enabled;
            chkWrite.Enabled = enabled;
            dcPanel.Enabled = enabled;
        }

        /// <summary>
        /// When initialization is required the write resumes in
        /// CommInitProxyOnCommInitializationDone, which calls StartTraceabilitySession because
        /// Status is Writing.
        /// </summary>
        private void ContinueWrite(NetworkNode selectedNode)
        {
            if (_commInitProxy.InitializationRequired(selectedNode))
            {
                _commInitProxy.CommInitializationDone += CommInitProxyOnCommInitializationDone;
                _commInitProxy.InitializeCommunication(selectedNode, ReadWriteStatus.Idle, true);
            }
            else
            {
                StartTraceabilitySession();
            }
        }

        /// <summary>
        /// A traceability session is started only when at least one control of the selected
        /// container has writing enabled; the write then continues in
        /// TraceabilityControllerSessionStarted.
        /// </summary>
        private void StartTraceabilitySession()
        {
            bool isWritableDataContainerPresent = false;
            foreach (KeyValuePair<DcDataKey, IMelriVo[]> keyValue in _selectedDc)
            {
                IMelriVo[] dataContainerValues = keyValue.Value;
                if (dataContainerValues.Any(control => control.WriteEnabled))
                {
                    isWritableDataContainerPresent = true;
                }
            }

            if (isWritableDataContainerPresent)
            {
                _traceabilityController.SessionStarted += TraceabilityControllerSessionStarted;
                _traceabilityController.StartSession(_devLayer.SelectedDevice, TraceabilityProgrammerType.Device, false);
            }
            else
            {
                // With nothing to write, WriteControls counts zero controls and completes through
                // InvokeDoneEvent straight away.
                WriteControls();
            }
        }

        /// <summary>
        /// One-shot handler that detaches itself before writing, so a later session start does not
        /// trigger another write.
        /// </summary>
        private void TraceabilityControllerSessionStarted(object sender, EventArgs eventArgs)
        {
            _traceabilityController.SessionStarted -= TraceabilityControllerSessionStarted;
            WriteControls();
        }

        /// <summary>
        /// True only while reading or writing, and when no device is selected or the selected
        /// device's communication layer supports aborting; during SetAccessLevel the status stays
        /// unchanged, so the button is normally hidden.
        /// </summary>
        private bool CanAbortInitialize()
        {
            bool abortModeForCurrentActionSupported = Status == ReadWriteStatus.Reading ||
                                                        Status == ReadWriteStatus.Writing;
            bool currentCommunicationLayerSupportsAbort = _devLayer.SelectedDevice == null ||
                                                          _commInitProxy.AbortInitializationSupported(_devLayer.SelectedDevice.Node);
            return abortModeForCurrentActionSupported && currentCommunicationLayerSupportsAbort;
        }

        /// <summary>
        /// Shows a modal waiting form that runs the given action; the using block disposes it once
        /// ShowDialog returns, which StopWaitingForm ends through Stop.
        /// </summary>
        private void ShowWaitingForm(Action actionHandler, string header, string text, bool showAbortButton)
        {
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.HeaderText = header;
                _waitingForm.CustomTextLine1 = text;
                _waitingForm.ShowAbortButton(showAbortButton);
                if (showAbortButton)
                {
                    // The handler is attached only when the button is visible, and
                    // DisableWaitFormAbort removes it once initialization completes.
                    _waitingForm.AbortButtonClicked += WaitingFormAbortButtonClicked;
                }
                _waitingForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Detaches itself first so one abort request is sent per click sequence, then aborts
        /// initialization for the current communication type.
        /// </summary>
        private void WaitingFormAbortButtonClicked(object sender, EventArgs e)
        {
            _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
            _commInitProxy.AbortInitialization(_commManager.CurrentCommType);
        }

        /// <summary>
        /// Updates the status labels first, then rebuilds the container list for the new layout.
        /// </summary>
        private void NewMbMemoryLayoutChanged(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(SetStatusMessages, this);
            Utility.Threading.ExecuteAction(InitDataContainers, this);
        }

        /// <summary>
        /// Drops every cached panel and control, loads the containers of the new layout and binds
        /// them to the list box.
        /// </summary>
        private void InitDataContainers()
        {
            RemoveOldMemoryBankControls();
            _availableDataContainers = _devLayer.MemBankLoader.MemoryLayout.GetDataContainers();

            IMultiOnePlugin prostarPlugin = _pluginManager.GetPlugin(Strings.ProPlugin);
            List<FileHandler.MemoryMap.DataContainer> availableAfterPluginDataContainers = new List<FileHandler.MemoryMap.DataContainer>();
            foreach (FileHandler.MemoryMap.DataContainer container in _availableDataContainers.Values)
            {
                // These two DC values are listed only when the plugin named by Strings.ProPlugin
                // is present and loaded; every other container is always listed.
                if ((container.DC == 11264) || (container.DC == 11008))
                {
                    if (prostarPlugin != null && prostarPlugin.IsLoaded)
                    {
                        availableAfterPluginDataContainers.Add(container);
                    }
                }

                else
                {
                    availableAfterPluginDataContainers.Add(container);
                }
            }

            AddItemsToListBox(availableAfterPluginDataContainers);

            // With no containers a placeholder item carries the no-MB-file text as its name; that
            // name is not in _availableDataContainers, so selecting it builds no panel.
            if (DCListBox.Items.Count == 0)
            {
                FileHandler.MemoryMap.DataContainer container = new FileHandler.MemoryMap.DataContainer { Name = DataContainerFormStrings.NoMbFilePresentText };
                AddItemToListBox(container);
            }

            // The first item is selected so the list never starts without a selection; panels are
            // built on selection in DcListBoxSelectedIndexChanged.
            DCListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Must run before a new layout is shown: both caches are keyed by container name, and
        /// Dictionary.Add in CreatePanelForDataContainer throws on a name that is already present.
        /// </summary>
        private void RemoveOldMemoryBankControls()
        {
            // remove previous displayed controls from panel
            dcPanel.Controls.Clear();

            // remove previous created panels from control panels list
            foreach (TableLayoutPanel panel in _dataContainerPanels.Values)
            {
                panel.Dispose();
            }
            _dataContainerPanels.Clear();

            // remove previous created controls from control list
            // Every status control need to be unsubscribed and need to call Dispose() method
            foreach (KeyValuePair<string, Dictionary<DcDataKey, IMelriVo[]>> dataBlock in 
                     _dataContainerControls)
            {
                List<IMelriVo[]> controlsArrayList = dataBlock.Value.Values.ToList();
                foreach (IMelriVo control in controlsArrayList.SelectMany(c => c))
                {
                    // Each status control is disposed here because dcPanel.Controls.Clear only
                    // removes controls and does not dispose them.
                    control.Dispose();
                }
            }
            _dataContainerControls.Clear();
        }

        /// <summary>
        /// Builds the panel for one container and records its controls under (root node, container
        /// name, field identifier). An item with a value list and a Count of 3 gets three combo
        /// boxes; otherwise it gets a single control.
        /// </summary>
        private void CreateDataContainerPanel(FileHandler.MemoryMap.DataContainer container)
        {
            // create panel
            TableLayoutPanel newPanel = CreatePanelForDataContainer(container.Name);
            newPanel.SuspendLayout();
            // create control for every configuration element from xml file. 
            Dictionary<DcDataKey, IMelriVo[]> containerControls = new Dictionary<DcDataKey, IMelriVo[]>();
            NetworkNode rootNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).Root;
            foreach (FileHandler.MemoryMap.DataContainerItem entry in container.DCItems.Values)
            {
                List<IMelriVo> controlsList = new List<IMelriVo>();

                // Each control made in this loop still gets Count and a buffer of Size times Count
                // bytes from InitializeStatusControl, the same as the single-control case.
                if (entry.ValueList.Count > 0 && entry.Count > 0)
                {
                    for (int i = 0; i < entry.Count; i++)
                    {
                        IMelriVo control = CreateStatusControl(entry);
                        if (entry.ValueList.Count > 0)
                        {
                            try
                            {
                                List<KeyValuePair<int, string>> allItems = entry.ValueList
                                    .Select(
                                        item => new KeyValuePair<int, string>(Convert.ToInt32(item.SValue), item.SText))
                                    .ToList();
                                // ToDictionary throws on duplicate values, and Convert.ToInt32
                                // above throws on non-numeric values; both are caught and
                                // reported here.
                                control.EnumItems = allItems.ToDictionary(x => x.Key, x => x.Value);
                            }
                            catch (Exception)
                            {
                                ZentevikMessageBox.Show(this, DataContainerFormStrings.ErrorIncorrectItemInDataContainerValueList);
                            }
                        }
                        controlsList.Add(control);
                        AddControlToPanel(newPanel, control, entry);
                    }
                }
                else
                {
                    // Covers items without a value list and items with a Count of zero; for Size 2
                    // and Count 4 this is one control holding 8 bytes, and a Count of zero gives
                    // an empty buffer.
                    IMelriVo control = CreateStatusControl(entry);
                    if (entry.ValueList.Count > 0)
                    {
                        try
                        {
                            List<KeyValuePair<int, string>> allItems = entry.ValueList
                                .Select(
                                    item => new KeyValuePair<int, string>(Convert.ToInt32(item.SValue), item.SText))
                                .ToList();
                            control.EnumItems = allItems.ToDictionary(x => x.Key, x => x.Value);
                        }
                        catch (Exception)
                        {
                            // Value list strings must convert to unique integers; a bad list shows
                            // a message and the control keeps no enum items.
                            Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, DataContainerFormStrings.ErrorIncorrectItemInDataContainerValueList), this);
                        }
                    }
                    controlsList.Add(control);
                    AddControlToPanel(newPanel, control, entry);
                }
                // The root node is stored here; ReadControls and WriteControls send requests to
                // the node selected at that time instead.
                DcDataKey dataBlock = new DcDataKey();
                dataBlock.Node = rootNode;
                dataBlock.DataContainer = container.Name;
                dataBlock.Field = entry.Identifier;

                // A duplicate field identifier reports an error; its controls remain on the panel
                // but are left out of the dictionary, so reads and writes skip them.
                if (!containerControls.ContainsKey(dataBlock))
                {
                    containerControls.Add(dataBlock, controlsList.ToArray());
                }
                else
                {
                    Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, string.Format(DataContainerFormStrings.ErrorDuplicateFielsInDataContainer, container.Name)), this);
                }
            }
            // Layout was suspended while the rows were added, so the panel is laid out once here
            // instead of once per control.
            newPanel.ResumeLayout();
            _dataContainerControls.Add(container.Name, containerControls);
        }

        /// <summary>
        /// Creates an auto-sizing panel that docks to the top and registers it under the container
        /// name; the caller fills it and stores its controls.
        /// </summary>
        private TableLayoutPanel CreatePanelForDataContainer(string name)
        {
            TableLayoutPanel newControl = new TableLayoutPanel
                                              {
                                                  Dock = DockStyle.Top,
                                                  Visible = true,
                                                  AutoSize = true,
                                                  AutoSizeMode = AutoSizeMode.GrowAndShrink,
                                                  Margin = new Padding(0),
                                                  AutoScroll = false
                                              };

            _dataContainerPanels.Add(name, newControl);

            return newControl;
        }

        private void AddItemToListBox(FileHandler.MemoryMap.DataContainer container)
        {
            List<FileHandler.MemoryMap.DataContainer> containerAsList = new List<FileHandler.MemoryMap.DataContainer> { container };
            AddItemsToListBox(containerAsList);
        }

        /// <summary>
        /// Each list item pairs the label, or the name when the label is empty, with the container
        /// name; the selection handler uses the name (Value) for its lookups.
        /// </summary>
        private void AddItemsToListBox(IEnumerable<FileHandler.MemoryMap.DataContainer> containers)
        {
            DCListBox.DataSource = containers
                .Select((c) => new KeyValuePair<string, string>(c.Label != string.Empty ? c.Label : c.Name, c.Name))
                .ToList();
            DCListBox.ValueMember = @"Key";
        }

        /// <summary>
        /// Builds a configured control, adds its tooltip, and hooks its per-control check boxes so
        /// the header Read and Write boxes follow them.
        /// </summary>
        private IMelriVo CreateStatusControl(FileHandler.MemoryMap.DataContainerItem entry)
        {
            IMelriVo control = InitializeStatusControl(entry);
            InitializeStatusControlToolTip(entry, control);
            ((Control)control).Dock = DockStyle.Fill;
            control.ReadCheckBoxCheckedChanged += ReadCheckboxChanged;
            control.WriteCheckBoxCheckedChanged += WriteCheckboxChanged;
            return control;
        }

        /// <summary>
        /// Chooses the control type: read-only items get a label, items with a value list get a
        /// combo box, and all others get a text box.
        /// </summary>
        private IMelriVo InitializeStatusControl(FileHandler.MemoryMap.DataContainerItem entry)
        {
            IMelriVo control;

            if (entry.Access == AccessType.ReadOnly)
            {
                control = new ZentevikStatusLabel();
            }
            else if (entry.ValueList.Count > 0)
            {
                control = new ZentevikStatusComboBox();
            }
            else
            {
                control = new ZentevikStatusTextBox();
            }
            ((UserControl)control).SuspendLayout();
            control.NumberOfBytes = entry.Size;
            control.Count = entry.Count;
            control.LabelText = entry.AddresName;
            control.ShowCheckBox = true;
            control.ShowLabel = true;
            control.ShowUnitLabel = true;
            control.LabelWidth = 240;
            control.UnitLabelWidth = 80;
            control.MinimumControlSize = new Size(454, 36);
            control.UnitLabelText = entry.Unit;
            control.Style = ZentevikStatusBaseControl.DisplayStyle.Dec;
            // Without an explicit maximum, the maximum is the largest unsigned value of the item
            // size; Size 2 gives 2^16 - 1 = 65535.
            control.MaxValue = entry.Max ?? Math.Pow(2, entry.Size * 8) - 1;
            control.MinValue = entry.Min ?? 0;
            control.ConversionOffset = (int)entry.ConversionOffset;
            control.Count = entry.Count;
            control.Value = new byte[entry.Size * entry.Count];
            ((UserControl)control).ResumeLayout();

            return control;
        }

        /// <summary>
        /// The tooltip reads as description followed by parenthesized parts joined with ", ":
        /// offset and type always, then min/max, conversion factor and offset only where they add
        /// something.
        /// </summary>
        private void InitializeStatusControlToolTip(FileHandler.MemoryMap.DataContainerItem entry, IMelriVo statusControl)
        {
            StringBuilder toolTipString = new StringBuilder(entry.Description);

            toolTipString.Append(@"(");

            List<string> descriptionsList = new List<string>();

            descriptionsList.Add(string.Format(DataContainerFormStrings.OffsetTypeTooltipString, entry.Addr, entry.Type));

            // Min/max appear only when both are given and differ; an equal pair gives an absolute
            // difference of 0 and is left out.
            if (entry.Max.HasValue && entry.Min.HasValue)
            {
                if (Math.Abs(entry.Max.Value - entry.Min.Value) > 0)
                {
                    descriptionsList.Add(string.Format(DataContainerFormStrings.MinMaxTooltipString, entry.Min, entry.Max));
                }
            }

            if (Math.Abs(entry.ConversionFactor) > 0)
            {
                descriptionsList.Add(string.Format(DataContainerFormStrings.ConversionFactorTooltipString, entry.ConversionFactor));
            }

            if (Math.Abs(entry.ConversionOffset) > 0)
            {
                descriptionsList.Add(string.Format(DataContainerFormStrings.ConversionOffsetTooltipString, entry.ConversionOffset));
            }

            toolTipString.Append(string.Join(", ", descriptionsList.ToArray()));
            toolTipString.Append(@")");

            statusControl.ToolTipText = toolTipString.ToString();

            // A zero conversion factor is never assigned, so the control keeps its own default
            // factor.
            if (Math.Abs(entry.ConversionFactor) > 0)
            {
                statusControl.ConversionFactor = entry.ConversionFactor;
            }
        }

        /// <summary>
        /// A text box for an item with Count above 7 is made multi-line; each control gets its own
        /// auto-size row.
        /// </summary>
        private void AddControlToPanel(TableLayoutPanel panel, IMelriVo statusControl, FileHandler.MemoryMap.DataContainerItem field)
        {
            if (field.Count > 7 && statusControl is ZentevikStatusTextBox control)
            {
                control.IsMultiLine = true;
            }
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));            
            panel.Controls.Add((Control)statusControl);
        }

        /// <summary>
        /// Maps the loader's preferred source to a status text and shows the custom file path, or
        /// "none loaded", compacted to the label width.
        /// </summary>
        private void SetStatusMessages()
        {
            IMemoryBankLoader memoryBankLoader = _devLayer.MemBankLoader;
            string statusMessage;
            switch (memoryBankLoader.PreferredMemoryBankSource)
            {
                case MbFileSource.SqLite:
                    statusMessage = DataContainerFormStrings.StatusMbFileFromDataBase;
                    break;
                case MbFileSource.Default:
                    statusMessage = DataContainerFormStrings.StatusDefaultMB0;
                    break;
                default:
                    statusMessage = DataContainerFormStrings.StatusUnknownMbFile;
                    break;
            }
            lblStatus.Text = statusMessage;

            _customMbFilePath = string.IsNullOrEmpty(memoryBankLoader.CustomMemoryBankFileName)
                                    ? "none loaded"
                                    : memoryBankLoader.CustomMemoryBankFileName;
            lblFileName.Text = GetCompactedFilePathString(_customMbFilePath, lblFileName.Size.Width, lblFileName.Font);
        }

        /// <summary>
        /// Builds the selected container's panel on first selection, makes it the single child of
        /// dcPanel, and syncs the header check boxes.
        /// </summary>
        private void DcListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (DCListBox.SelectedItem != null)
            {
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)DCListBox.SelectedItem;
                string dcName = item.Value;

                // create panel with data container from selected item if they not exist                
                if ((!_dataContainerControls.ContainsKey(dcName)) && _availableDataContainers.ContainsKey(dcName))
                {
                    CreateDataContainerPanel(_availableDataContainers[dcName]);
                    UpdateListBoxToolTip(_availableDataContainers[dcName]);
                }

                if (_dataContainerControls.TryGetValue(dcName, out _selectedDc))
                {
                    if (_dataContainerPanels.Count > 0 && _dataContainerPanels.ContainsKey(dcName))
                    {
                        dcPanel.SuspendLayout();
                        UpdateListBoxToolTip(_availableDataContainers[dcName]);
                        TableLayoutPanel panel = _dataContainerPanels[dcName];
                        panel.Click += TableLayoutPanelClick;
                        panel.Visible = true;
                        // Only one panel is shown at a time: the previous child is detached from
                        // the click handler and removed, and it stays cached in
                        // _dataContainerPanels.
                        if (dcPanel.Controls.Count > 0)
                        {
                            dcPanel.Controls[0].Click -= TableLayoutPanelClick;
                            dcPanel.Controls.Remove(dcPanel.Controls[0]);
                        }
                        dcPanel.Controls.Add(panel);
                        dcPanel.ResumeLayout();
                    }
                }
            }
            // Runs for every selection, including a null selection, so the header boxes always
            // reflect the container now shown.
            UpdateReadCheckboxes();
            UpdateWriteCheckboxes();
        }

        /// <summary>
        /// Replaces every tooltip of the form's ToolTip with one on the list box describing the
        /// given container.
        /// </summary>
        private void UpdateListBoxToolTip(FileHandler.MemoryMap.DataContainer container)
        {
            _toolTip.RemoveAll();
            byte[] addressBytes = RetrieveMbSubMbFromDataContainer(container);

            string address = container.DC.ToString(CultureInfo.InvariantCulture);
            // When the parse yields two bytes, the ID shows them as decimals joined by a dash,
            // such as "2-1"; otherwise it shows the decimal DC value.
            if (addressBytes.Length == 2)
            {
                address = Convert.ToInt32(addressBytes[0]) + @"-" + Convert.ToInt32(addressBytes[1]);
            }

            string dcInfo = @"MemoryBankID: " + address + Environment.NewLine;
            dcInfo = dcInfo + @"Name: " + container.Name + Environment.NewLine;
            dcInfo = dcInfo + @"Type: " + container.DCType + Environment.NewLine;
            dcInfo = dcInfo + @"Description: " + container.DCDescription;

            _toolTip.SetToolTip(DCListBox, dcInfo);
        }

        /// <summary>
        /// Clicking empty panel space gives focus to the panel currently shown.
        /// </summary>
        private void TableLayoutPanelClick(object sender, EventArgs e)
        {
            if (dcPanel.Controls.Count > 0)
            {
                dcPanel.Controls[0].Focus();
            }
        }

        /// <summary>
        /// _dataContainerControls.Any() is true only after at least one panel has been built, so
        /// reads and writes stay unavailable until a container has been selected.
        /// </summary>
        private bool HasMemoryBanks(NetworkNode node)
        {
            // Only when the selected node does support memory banks we can check all checkboxes;
            return node != null &&
                   node.SupportsMemoryBanks &&
                _dataContainerControls.Any();
        }

        /// <summary>
        /// Must run before each read or write, since DataChanged compares the two counters to
        /// detect completion.
        /// </summary>
        private void ResetLocalParameters()
        {
            _numberOfControlsDone = 0;
            _statusControlCount = 0;
            _errors = false;
            _collision = false;
            _warnings = false;
        }

        /// <summary>
        /// Sends one request per field that has at least one read-enabled control and counts every
        /// such control, so DataChanged knows how many answers make the read complete.
        /// </summary>
        private void ReadControls()
        {
            ResetLocalParameters();

            NetworkNode selectedNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode;
            
            // TrackStart and TrackStopCounting surround the whole batch of requests on the current
            // communication layer.
            _commManager.GetCurrentCommunicationLayer.TrackStart();

            foreach (KeyValuePair<DcDataKey, IMelriVo[]> selectedDataBlock in _selectedDc)
            {
                DcDataKey dcStruct = selectedDataBlock.Key;
                IMelriVo[] controlsArray = selectedDataBlock.Value;
                bool doRead = false;

                // Read every status control from selected data container
                foreach (IMelriVo statusControl in controlsArray)
                {
                    if (statusControl.ReadEnabled)
                    {
                        doRead = true;
                        _statusControlCount++;
                        IMelriVo control = statusControl;
                        Utility.Threading.ExecuteAction(() => control.State = ZentevikStatusBaseControl.ControlState.Busy, this);
                    }
                }

                if (doRead)
                {                
                    // Requests go to the node selected now, not to the root node stored in the key
                    // when the panel was built.
                    dcStruct.Node = selectedNode;
                    _devLayer.MemBankLoader.DataContainerRead(dcStruct.Node, dcStruct.DataContainer, dcStruct.Field, DataChanged);
                }
            }


            _commManager.GetCurrentCommunicationLayer.TrackStopCounting();
            // When no control has reading enabled no callback will arrive, so completion is
            // reported here.
            if (_statusControlCount == 0)
            {
                InvokeDoneEvent();
            }
        }
 
        /// <summary>
        /// Validates every field, then sends one write per field made from the concatenated values
        /// of its write-enabled controls whose values are valid.
        /// </summary>
        private void WriteControls()
        {
            ValidateAllFields();
            ResetLocalParameters();

            NetworkNode selectedNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode;
            List<IMelriVo> invalidControls = new List<IMelriVo>();
            
            _commManager.GetCurrentCommunicationLayer.TrackStart();

            foreach (KeyValuePair<DcDataKey, IMelriVo[]> selectedDataBlock in _selectedDc)
            {
                DcDataKey dcStruct = selectedDataBlock.Key;
                IMelriVo[] controlsArray = selectedDataBlock.Value;
                bool doWrite = false;
                byte[] data = new byte[0];

                // Write every status control from selected data container
                foreach (IMelriVo statusControl in controlsArray)
                {
                    if (statusControl.WriteEnabled && statusControl.IsValueCorrectToWrite())
                    {
                        doWrite = true;
                        _statusControlCount++;
                        IMelriVo control = statusControl;
                        Utility.Threading.ExecuteAction(() => control.State = ZentevikStatusBaseControl.ControlState.Busy, this);
                        IMelriVo tempControl = statusControl;
                        // Values are appended in control order; two valid 2-byte controls give a
                        // 4-byte payload, which UpdateControls later splits in the same order.
                        Utility.Threading.ExecuteAction(()=> data = data.Concat(tempControl.Value).ToArray(), this);
                    }
                    else if (statusControl.WriteEnabled)
                    {
                        invalidControls.Add(statusControl);
                    }
                }
                
                if (doWrite)
                {                
                    dcStruct.Node = selectedNode;
                    _devLayer.MemBankLoader.DataContainerWrite(dcStruct.Node, dcStruct.DataContainer, dcStruct.Field, data, DataChanged);
                }
            }


            _commManager.GetCurrentCommunicationLayer.TrackStopCounting();
            // When nothing was sent no callback will arrive, so completion is reported here,
            // before the skipped-controls message.
            if (_statusControlCount == 0)
            {
                InvokeDoneEvent();
            }

            if (invalidControls.Any())
            {
                StringBuilder listOfNamesOfSkippedControls = new StringBuilder("\n");
                foreach (IMelriVo control in invalidControls)
                {
                    listOfNamesOfSkippedControls.Append("- " + control.LabelText + "\n");
                    control.State = ZentevikStatusBaseControl.ControlState.Error;
                }

                Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(this,
                                                                             string.Format(DataContainerFormStrings.SkippedToWriteControls, listOfNamesOfSkippedControls),
                                                                             DataContainerFormStrings.ValueError), this);

                // A warning is set after any InvokeDoneEvent call above, so skipped controls
                // affect the reported result only when writes are still pending.
                _warnings = true;
            }
        }

        /// <summary>
        /// Runs validation on every control of the selected container, including ones not enabled
        /// for writing.
        /// </summary>
        private void ValidateAllFields()
        {
            foreach (KeyValuePair<DcDataKey, IMelriVo[]> selectedDataBlock in _selectedDc)
            {
                IMelriVo[] controlsArray = selectedDataBlock.Value;

                // Validate value for every status control from selected data container
                foreach (IMelriVo statusControl in controlsArray)
                {
                    IMelriVo tempControl = statusControl;
                     Utility.Threading.ExecuteAction(() => tempControl.ValidateValues(), this);
                }
            }
        }

        /// <summary>
        /// Result callback for one read or write request; it finds the field's controls, updates
        /// them, and ends the operation once every counted control has answered.
        /// </summary>
        private void DataChanged(object sender, DataChangedEventArgs eventArgs)
        {
            CommunicationMessage message = eventArgs.CommunicationMessage;
            DcDataKey dcStruct = new DcDataKey();

            dcStruct.Node = message.Node;
            // The container name and field identifier are looked up in the memory layout from the
            // message, so they match the names used as keys in CreatePanelForDataContainer.
            dcStruct.DataContainer = _devLayer.MemBankLoader.MemoryLayout.GetItem(message.DC, message.Addr).DCName;
            dcStruct.Field = _devLayer.MemBankLoader.MemoryLayout.GetItem(message.DC, message.Addr).Identifier;

            // A busy device stops the auto-read timer; UpdateControlState also records a busy
            // result as an error.
            if (message.Result == Result.Busy)
            {
                StopAutoReadTimer();
            }

            lock (_lockObject)
            {
                bool isNoControlFound = false;
                IMelriVo[] controlsArray = null;

                // Find array of status control for selected data container,
                // update values and status control state.
                try
                {
                    controlsArray = _selectedDc[dcStruct];
                }
                catch (KeyNotFoundException)
                {
                    {
                        // wrong key value, better to report the error and
                        // continue normally than to do something else
                        string errorMessage = string.Format(DataContainerFormStrings.ErrorUnexpectedDataReceived,
                                                            dcStruct.DataContainer, dcStruct.Field);
                        Utility.Threading.ExecuteAction(() =>
                            ZentevikMessageBox.Show(this, errorMessage, DataContainerFormStrings.ErrorString), this);
                        // increase _numberOfControlsDone to avoid criconization problem (deadlock)
                        _numberOfControlsDone++;
                        isNoControlFound = true;
                    }
                }
                // controlsArray stays null only when the lookup failed, and that case is filtered
                // out before UpdateControls uses it.
                if (!isNoControlFound && controlsArray.Length != 0)
                {
                    UpdateControls(controlsArray, message);
                }

                // Finalization is needed only when the node needed initialization; completion is
                // then reported from CommInitProxyOnCommFinalizationDone.
                if (_numberOfControlsDone == _statusControlCount)
                {
                    NetworkNode selectedNode = _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode;
                    if (_commInitProxy.InitializationRequired(selectedNode))
                    {
                        _commInitProxy.CommFinalizationDone += CommInitProxyOnCommFinalizationDone;
                        _commInitProxy.FinalizeCommunication(selectedNode);
                    }
                    else
                    {
                        InvokeDoneEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Splits message data evenly across the field's controls; 8 bytes for 4 controls gives 2
        /// bytes each, with control i taking bytes 2i and 2i+1.
        /// </summary>
        private void UpdateControls(IMelriVo[] controls, CommunicationMessage message)
        {
            int dataCounter = 0;
            int dataSizeForSingleControl = message.Data.Length / controls.Length;
            byte[] transferData;
            // One big array is send for all controls. We have to get the one part of the message
            // for single control.
            foreach (IMelriVo control in controls)
            {
                // Only controls enabled for the current operation are updated and counted, which
                // matches how ReadControls and WriteControls counted them.
                if ((Status == ReadWriteStatus.Reading && control.ReadEnabled) ||
                    (Status == ReadWriteStatus.Writing && control.WriteEnabled))
                {
                    _numberOfControlsDone++;
                    // A new buffer is allocated for each control so every control keeps its own
                    // slice.
                    transferData = new byte[dataSizeForSingleControl];
                    Array.Copy(message.Data, dataCounter, transferData, 0, dataSizeForSingleControl);
                    control.Value = transferData;
                    UpdateControlState(control, message.Result);
                }
                // The offset advances for skipped controls too, so every slice stays aligned with
                // its control's position.
                dataCounter += dataSizeForSingleControl;
            }
        }

        /// <summary>
        /// Busy and Error both show as an error and set _errors; Collision sets only _collision and
        /// Warning sets only _warnings.
        /// </summary>
        private void UpdateControlState(IMelriVo control, Result result)
        {
            switch (result)
            {
                case Result.Busy:
                case Result.Error:
                    control.State = ZentevikStatusBaseControl.ControlState.Error;
                    _errors = true;
                    break;
                case Result.Collision:
                    control.State = ZentevikStatusBaseControl.ControlState.Error;
                    _collision = true;
                    break;
                case Result.Warning:
                    control.State = ZentevikStatusBaseControl.ControlState.Warning;
                    _warnings = true;
                    break;
                default:
                    control.State = ZentevikStatusBaseControl.ControlState.Normal;
                    break;
            }
        }

        /// <summary>
        /// Finishes any operation: closes the waiting form, returns to idle, reports one status and
        /// re-enables the inputs.
        /// </summary>
        private void InvokeDoneEvent()
        {
            StopWaitingForm();
            Status = ReadWriteStatus.Idle;

            // Precedence is errors, then warnings, then collision, then success; only errors also
            // show a message box and stop the auto-read timer.
            if (_errors)
            {
                Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, DataContainerFormStrings.InfoCheckConnectionSettings,
                                                                             DataContainerFormStrings.InfoCommunicationFailed), this);
                InvokeCommunicationStatusEvent(DataContainerFormStrings.InfoCommunicationFailed, ComResult.Failed);
                StopAutoReadTimer();
            }
            else if (_warnings)
            {
                InvokeCommunicationStatusEvent(DataContainerFormStrings.InfoSomeWarnings, ComResult.Warning);
            }
            else if (_collision)
            {
                InvokeCommunicationStatusEvent(DataContainerFormStrings.InfoMultipleDevices, ComResult.Failed);
            }
            else
            {
                InvokeCommunicationStatusEvent(DataContainerFormStrings.InfoStatusOk, ComResult.Succes);
            }

            Utility.Threading.ExecuteAction(() => SwitchControlsForReadingAndWriting(true), this);
        }

        /// <summary>
        /// The field can refer to a waiting form already disposed by ShowWaitingForm, hence the
        /// IsDisposed check.
        /// </summary>
        private void StopWaitingForm()
        {
            if (_waitingForm != null && !_waitingForm.IsDisposed)
            {
                _waitingForm.Stop();
            }
        }

        private void ReadCheckboxChanged(object sender, EventArgs e)
        {
            UpdateReadCheckboxes();
        }

        private void WriteCheckboxChanged(object sender, EventArgs e)
        {
            UpdateWriteCheckboxes();
        }

        /// <summary>
        /// Checks chkRead when any control of the selected container has reading enabled, and
        /// unchecks it otherwise.
        /// </summary>
        private void UpdateReadCheckboxes()
        {
            // Check if there are booth read and write checkbox are selected.
            if (_selectedDc == null)
            {
                return;
            }
            bool isReadEnabled = false;
            foreach (KeyValuePair<DcDataKey, IMelriVo[]> keyValue in _selectedDc)
            {
                IMelriVo[] dataContainerValues = keyValue.Value;
                if (dataContainerValues.Any(control => control.ReadEnabled))
                {
                    isReadEnabled = true;
                    _skipCheckboxUpdates = true; // in this function we change checkbox state, so we have to skip these changes
                }
            }

            // When the result is false the skip flag stays clear, so the change event pushes false
            // to controls that are all unchecked already.
            chkRead.Checked = isReadEnabled;
        }

        /// <summary>
        /// Mirror of UpdateReadCheckboxes for the Write column and chkWrite.
        /// </summary>
        private void UpdateWriteCheckboxes()
        {
            // Check if there are booth read and write checkbox are selected.
            if (_selectedDc == null)
            {
                return;
            }
            bool isWriteEnabled = false;
            foreach (KeyValuePair<DcDataKey, IMelriVo[]> keyValue in _selectedDc)
            {
                IMelriVo[] dataContainerValues = keyValue.Value;
                if (dataContainerValues.Any(control => control.WriteEnabled))
                {
                    isWriteEnabled = true;
                    _skipCheckboxUpdates = true; // in this function we change checkbox state, so we have to skip these changes
                }
            }

            chkWrite.Checked = isWriteEnabled;                
        }

        /// <summary>
        /// Copies chkRead's state to every control of the selected container unless the change came
        /// from UpdateReadCheckboxes, then clears the skip flag.
        /// </summary>
        private void ChkReadCheckChangedEvent(object sender, EventArgs e)
        {
            // toggle all checkboxes for selected data containers

            if (!_skipCheckboxUpdates && _selectedDc != null)
            {
                foreach (IMelriVo[] controlArray in _selectedDc.Values)
                {
                    foreach (IMelriVo control in controlArray)
                    {
                        // Detaching while setting keeps each control's change from calling
                        // UpdateReadCheckboxes once per control.
                        control.ReadCheckBoxCheckedChanged -= ReadCheckboxChanged;
                        control.ReadEnabled = chkRead.Checked;
                        control.ReadCheckBoxCheckedChanged += ReadCheckboxChanged;
                    }
                }
            }

            _skipCheckboxUpdates = false;
        }

        /// <summary>
        /// Mirror of ChkReadCheckChangedEvent for the Write column.
        /// </summary>
        private void ChkWriteCheckChangedEvent(object sender, EventArgs e)
        {
            // toggle all checkboxes for selected data containers

            if (!_skipCheckboxUpdates && _selectedDc != null)
            {
                foreach (IMelriVo[] controlArray in _selectedDc.Values)
                {
                    foreach (IMelriVo control in controlArray)
                    {
                        control.WriteCheckBoxCheckedChanged -= WriteCheckboxChanged;
                        control.WriteEnabled = chkWrite.Checked;
                        control.WriteCheckBoxCheckedChanged += WriteCheckboxChanged;
                    }
                }
            }

            _skipCheckboxUpdates = false;
        }

        /// <summary>
        /// Clearing the flag on a user click lets that toggle reach the controls even when an
        /// earlier programmatic update left the flag set.
        /// </summary>
        private void ChkReadOrWriteClick(object sender, EventArgs e)
        {
            _skipCheckboxUpdates = false;
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck; acting only when checked runs
        /// SwitchMemoryBanks once per switch.
        /// </summary>
        private void RadCustomCheckedChanged(object sender, EventArgs e)
        {
            if (radCustom.Checked)
            {
                SwitchMemoryBanks();
            }
        }

        private void RadStandardCheckedChanged(object sender, EventArgs e)
        {
            if (radStandard.Checked)
            {
                SwitchMemoryBanks();
            }
        }

        /// <summary>
        /// Choosing custom with no custom file opens the file dialog first; if still none is
        /// loaded, the selection reverts to standard.
        /// </summary>
        private void SwitchMemoryBanks()
        {
            if (radCustom.Checked && string.IsNullOrEmpty(_devLayer.MemBankLoader.CustomMemoryBankFileName))
            {
                LoadCustomMbFile();
                if (string.IsNullOrEmpty(_devLayer.MemBankLoader.CustomMemoryBankFileName))
                {
                    // No custom file selected - force standard;
                    radStandard.CheckedChanged -= RadStandardCheckedChanged;
                    radCustom.CheckedChanged -= RadCustomCheckedChanged;
                    // Handlers are detached so reverting does not re-enter SwitchMemoryBanks;
                    // UseCustomMbFile is then saved as false.
                    radStandard.Checked = true;
                    radStandard.Focus();
                    radStandard.CheckedChanged += RadStandardCheckedChanged;
                    radCustom.CheckedChanged += RadCustomCheckedChanged;
                    
                    _preferencesManager.Preferences.UseCustomMbFile = radCustom.Checked;
                    _preferencesManager.SavePreferences();
                    
                    return;
                }
            }

            _preferencesManager.Preferences.UseCustomMbFile = radCustom.Checked;
            _preferencesManager.SavePreferences();

            // Switches the loader's layout, which feeds the layout change handling that rebuilds
            // the list.
            _devLayer.MemBankLoader.CurrentMemoryLayout = radStandard.Checked
                                                              ? MemoryLayoutSwitch.Default
                                                              : MemoryLayoutSwitch.Custom;
            UpdateReadCheckboxes();
            UpdateWriteCheckboxes();
        }

        /// <summary>
        /// Setting the radios raises their CheckedChanged handlers, so this also switches the
        /// loader's layout.
        /// </summary>
        private void SetCustomMemoryBankUsage(bool custom)
        {
            radStandard.Checked = !custom;
            radCustom.Checked = custom;
        }

        private void LoadCustomMbFile(string file)
        {
            _devLayer.MemBankLoader.LoadMbFileAsCustom(file, false);
        }

        /// <summary>
        /// Browsing always opens the dialog, even when a custom file is already loaded.
        /// </summary>
        private void BtnBrowseClick(object sender, EventArgs e)
        {
            LoadCustomMbFile();
        }

        /// <summary>
        /// One-shot handler after initialization for a read or write; it continues with
        /// ReadControls or StartTraceabilitySession depending on Status.
        /// </summary>
        private void CommInitProxyOnCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            _commInitProxy.CommInitializationDone -= CommInitProxyOnCommInitializationDone;

            DisableWaitFormAbort();
            InitializeFinalizeStatusEventArgs e = eventArgs as InitializeFinalizeStatusEventArgs;
            // A device that was already initialized counts as success, so the operation goes
            // ahead.
            if (eventArgs.Result ||
                (e != null && e.StatusResult.Equals(StatusResultValue.DeviceAlreadyInitialized)))
            {
                // do reading if initialization is done successfully.
                if (Status == ReadWriteStatus.Reading)
                {
                    ReadControls();
                }
                else
                {
                    StartTraceabilitySession();
                }
            }
            else
            {
                // A cancelled initialization finishes without setting _errors, so it is not
                // reported as a communication failure.
                if (eventArgs.Cancelled)
                {
                    InvokeDoneEvent();
                    return;
                }
                _errors = true;
                InvokeDoneEvent();
            }
        }

        /// <summary>
        /// Initialization is over, so the waiting form's abort button is hidden and its handler
        /// removed.
        /// </summary>
        private void DisableWaitFormAbort()
        {
            if (_waitingForm != null && !_waitingForm.IsDisposed)
            {
                _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
                Utility.Threading.ExecuteAction(() => _waitingForm.ShowAbortButton(false), this);
            }
        }

        /// <summary>
        /// One-shot handler for finalization requested by DataChanged; completion is reported only
        /// after finalization finishes.
        /// </summary>
        private void CommInitProxyOnCommFinalizationDone(object sender, StatusEventArgs eventArgs)
        {
            _commInitProxy.CommFinalizationDone -= CommInitProxyOnCommFinalizationDone;
            InvokeDoneEvent();
        }

        /// <summary>
        /// Recompacts from the full stored path on every resize; an empty label, before
        /// SetStatusMessages has run, is left alone.
        /// </summary>
        private void LblFileNameSizeChanged(object sender, EventArgs e)
        {
            if (sender is Label label && !string.IsNullOrEmpty(label.Text))
            {
                label.Text = GetCompactedFilePathString(_customMbFilePath, label.Size.Width, label.Font);
            }
        }

        private string GetCompactedFilePathString(string input, int maxWidth, Font font)
        {
            // string.Copy gives MeasureText its own string to change, because ModifyString writes
            // the ellipsis result into the passed string and would otherwise alter
            // _customMbFilePath.
            string returnString = string.Copy(input);

            Size size = new Size(maxWidth, 0);
            TextRenderer.MeasureText(returnString, font, size,
                                     TextFormatFlags.ModifyString | TextFormatFlags.PathEllipsis);

            return returnString;
        }

        #endregion

        #region Designer binded methods

        /// <summary>
        /// Grid: row 0 holds the MB file panel across all columns, row 1 holds the list box
        /// (spanning rows 1 and 2) and the Read and Write boxes, and row 2 holds dcPanel across the
        /// last two columns. It also wires the control events handled above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiOne.Forms.DataContainerForm));
            this.dcLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.DCListBox = new System.Windows.Forms.ListBox();
            this.dcPanel = new System.Windows.Forms.Panel();
            this.chkRead = new LordeMex.ZentevikCheckBox();
            this.chkWrite = new LordeMex.ZentevikCheckBox();
            this.pnlSelectMbFile = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.radCustom = new System.Windows.Forms.RadioButton();
            this.radStandard = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnBrowse = new LordeMex.ZentevikButton();
            this.dcLayoutPanel.SuspendLayout();
            this.pnlSelectMbFile.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dcLayoutPanel
            // 
            this.dcLayoutPanel.AutoScroll = true;
            this.dcLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.dcLayoutPanel.ColumnCount = 3;
            this.dcLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            this.dcLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.dcLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dcLayoutPanel.Controls.Add(this.DCListBox, 0, 1);
            this.dcLayoutPanel.Controls.Add(this.dcPanel, 1, 2);
            this.dcLayoutPanel.Controls.Add(this.chkRead, 1, 1);
            this.dcLayoutPanel.Controls.Add(this.chkWrite, 2, 1);
            this.dcLayoutPanel.Controls.Add(this.pnlSelectMbFile, 0, 0);
            this.dcLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dcLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.dcLayoutPanel.Name = "dcLayoutPanel";
            this.dcLayoutPanel.RowCount = 3;
            this.dcLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.dcLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.dcLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dcLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.dcLayoutPanel.Size = new System.Drawing.Size(848, 543);
            this.dcLayoutPanel.TabIndex = 0;
            // 
            // DCListBox
            // 
            this.DCListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DCListBox.FormattingEnabled = true;
            this.DCListBox.IntegralHeight = false;
            this.DCListBox.Location = new System.Drawing.Point(3, 63);
            this.DCListBox.Name = "DCListBox";
            this.dcLayoutPanel.SetRowSpan(this.DCListBox, 2);
            this.DCListBox.Size = new System.Drawing.Size(179, 477);
            this.DCListBox.TabIndex = 0;
            this.DCListBox.SelectedIndexChanged += new System.EventHandler(this.DcListBoxSelectedIndexChanged);
            // 
            // dcPanel
            // 
            this.dcPanel.AutoScroll = true;
            this.dcPanel.AutoSize = true;
            this.dcPanel.BackColor = System.Drawing.Color.White;
            this.dcPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dcLayoutPanel.SetColumnSpan(this.dcPanel, 2);
            this.dcPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dcPanel.Location = new System.Drawing.Point(188, 93);
            this.dcPanel.Name = "dcPanel";
            this.dcPanel.Size = new System.Drawing.Size(657, 447);
            this.dcPanel.TabIndex = 1;
            // 
            // chkRead
            // 
            this.chkRead.Checked = true;
            this.chkRead.ChildTag = null;
            this.chkRead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkRead.Font = new System.Drawing.Font("Verdana", 8F);
            this.chkRead.LabelText = "Read";
            this.chkRead.Location = new System.Drawing.Point(188, 63);
            this.chkRead.Name = "chkRead";
            this.chkRead.ParentTag = null;
            this.chkRead.Size = new System.Drawing.Size(60, 24);
            this.chkRead.TabIndex = 2;
            this.chkRead.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.chkRead.CheckChangedEvent += new System.EventHandler(this.ChkReadCheckChangedEvent);
            this.chkRead.Click += new System.EventHandler(this.ChkReadOrWriteClick);
            // 
            // chkWrite
            // 
            this.chkWrite.Checked = true;
            this.chkWrite.ChildTag = null;
            this.chkWrite.Font = new System.Drawing.Font("Verdana", 8F);
            this.chkWrite.LabelText = "Write";
            this.chkWrite.Location = new System.Drawing.Point(254, 63);
            this.chkWrite.Name = "chkWrite";
            this.chkWrite.ParentTag = null;
            this.chkWrite.Size = new System.Drawing.Size(64, 24);
            this.chkWrite.TabIndex = 3;
            this.chkWrite.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.chkWrite.CheckChangedEvent += new System.EventHandler(this.ChkWriteCheckChangedEvent);
            this.chkWrite.Click += new System.EventHandler(this.ChkReadOrWriteClick);
            // 
            // pnlSelectMbFile
            // 
            this.dcLayoutPanel.SetColumnSpan(this.pnlSelectMbFile, 3);
            this.pnlSelectMbFile.Controls.Add(this.lblStatus);
            this.pnlSelectMbFile.Controls.Add(this.lblFileName);
            this.pnlSelectMbFile.Controls.Add(this.radCustom);
            this.pnlSelectMbFile.Controls.Add(this.radStandard);
            this.pnlSelectMbFile.Controls.Add(this.panel2);
            this.pnlSelectMbFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectMbFile.Location = new System.Drawing.Point(3, 3);
            this.pnlSelectMbFile.Name = "pnlSelectMbFile";
            this.pnlSelectMbFile.Size = new System.Drawing.Size(842, 54);
            this.pnlSelectMbFile.TabIndex = 4;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(121, 8);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 3;
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileName.Location = new System.Drawing.Point(121, 31);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(525, 13);
            this.lblFileName.TabIndex = 2;
            this.lblFileName.SizeChanged += new System.EventHandler(this.LblFileNameSizeChanged);
            // 
            // radCustom
            // 
            this.radCustom.AutoSize = true;
            this.radCustom.Location = new System.Drawing.Point(9, 29);
            this.radCustom.Name = "radCustom";
            this.radCustom.Size = new System.Drawing.Size(98, 17);
            this.radCustom.TabIndex = 1;
            this.radCustom.Text = "Custom MB file:";
            this.radCustom.UseVisualStyleBackColor = true;
            this.radCustom.CheckedChanged += new System.EventHandler(this.RadCustomCheckedChanged);
            // 
            // radStandard
            // 
            this.radStandard.AutoSize = true;
            this.radStandard.Checked = true;
            this.radStandard.Location = new System.Drawing.Point(9, 6);
            this.radStandard.Name = "radStandard";
            this.radStandard.Size = new System.Drawing.Size(106, 17);
            this.radStandard.TabIndex = 0;
            this.radStandard.TabStop = true;
            this.radStandard.Text = "Standard MB file:";
            this.radStandard.UseVisualStyleBackColor = true;
            this.radStandard.CheckedChanged += new System.EventHandler(this.RadStandardCheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.btnBrowse);
            this.panel2.Location = new System.Drawing.Point(751, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(91, 54);
            this.panel2.TabIndex = 5;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BorderColor = System.Drawing.Color.Transparent;
            this.btnBrowse.FocusRectangleEnabled = true;
            this.btnBrowse.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnBrowse.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnBrowse.ImageBorderEnabled = true;
            this.btnBrowse.ImageDropShadow = true;
            this.btnBrowse.ImageFocused = null;
            this.btnBrowse.ImageInactive = null;
            this.btnBrowse.ImageMouseOver = null;
            this.btnBrowse.ImageNormal = null;
            this.btnBrowse.ImagePressed = null;
            this.btnBrowse.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnBrowse.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnBrowse.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnBrowse.Location = new System.Drawing.Point(7, 26);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.OffsetPressedContent = true;
            this.btnBrowse.Pressed = false;
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.StretchImage = false;
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.TextDropShadow = false;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowseClick);
            // 
            // DataContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 543);
            this.Controls.Add(this.dcLayoutPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DataContainerForm";
            this.Text = "Data containers";
            this.dcLayoutPanel.ResumeLayout(false);
            this.dcLayoutPanel.PerformLayout();
            this.pnlSelectMbFile.ResumeLayout(false);
            this.pnlSelectMbFile.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-created controls; dcPanel hosts the panel of the selected container and
        /// DCListBox holds the container list.
        /// </summary>
        private TableLayoutPanel dcLayoutPanel;
        private Panel dcPanel;
        private ZentevikCheckBox chkRead;
        private ZentevikCheckBox chkWrite;
        private Panel pnlSelectMbFile;
        private RadioButton radStandard;
        private Label lblFileName;
        private RadioButton radCustom;
        private Label lblStatus;
        private ZentevikButton btnBrowse;
        private Panel panel2;
        private ListBox DCListBox;
        #endregion
    }
}
