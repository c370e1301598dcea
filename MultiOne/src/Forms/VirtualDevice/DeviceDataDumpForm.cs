/*
 * Scans the DALI network, loads the physical devices found and writes a text dump of the first
 * device's node data, features and properties into the text box. Control passes through a chain of
 * one-shot events. Shown starts a scan by random address and commission, the scan-done handler
 * loads devices from the DALI layout root, and the devices-loaded handler hands the list to the
 * dump. The dumped device is kept in _device. The Add device button turns it into a virtual device
 * record and, on success, a parameter file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DatabaseHandler;
using DevLayer;
using DeviceLayerInterface;
using FileHandler.XML;
using NetworkLayout;
using LordeMex;
using Utility;

namespace MultiOne.Forms.VirtualDevice
{
    internal partial class DeviceDataDumpForm : Form
    {
        private readonly IDeviceLayer _devLayer;
        private readonly ICommunicationManager _commManager;
        private readonly NetworkNode _rootNode;
        /// <summary>
        /// Set by DumpDevicesData and read by BtnAddClick. It stays null until a dump has written a
        /// device, and until then the button does nothing.
        /// </summary>
        private IDevice _device;

        internal DeviceDataDumpForm(ICommunicationManager commManager, IDeviceLayer devLayer)
        {
            InitializeComponent();
            _devLayer = devLayer;
            _devLayer.ClearDevices();
            _commManager = commManager;
            // Only the root of the DALI layout is kept, and it is the node passed to LoadDevices
            // after the scan.
            _rootNode = _commManager.GetNetworkLayout(CommType.Dali).Root;
        }
        
        private void DeviceDataDumpFormShown(object sender, EventArgs e)
        {
            // This placeholder stays until DumpDevicesData clears the box, and it also stays if
            // loading fails with a database error.
            tbDevice.AppendText("Please wait...");
            DumpDeviceData();
        }
        
        private void DumpDeviceData()
        {
            var prox = new DaliDiscoverProxy(_commManager);
            prox.ScanByRandomAddressAndCommissionDone += ProxOnScanByRandomAddressAndCommissionDone;
            // The done handler is attached before the call, so a completion raised during the call
            // is still caught.
            prox.ScanByRandomAddressAndCommission(255);
        }
        
        private void ProxOnScanByRandomAddressAndCommissionDone(
            object sender, ScanByRandomAddressAndCommissionEventArgs e)
        {
            // The handler detaches itself from the proxy that raised the event. If the sender is
            // of another type, the detach is skipped but the load still runs.
            var prox = sender as DaliDiscoverProxy;
            if (prox != null)
            {
                prox.ScanByRandomAddressAndCommissionDone -= ProxOnScanByRandomAddressAndCommissionDone;
            }
        
            // Hooked before LoadDevices so the loaded event is caught. On DatabaseException it is
            // unhooked again, so the dump does not run from a later load.
            _devLayer.DevicesLoaded += DevLayerOnDevicesLoaded;
            try
            {
                _devLayer.LoadDevices(_rootNode, ApplicationState.ApplicationType);
            }
            catch (DatabaseException)
            {
                _devLayer.DevicesLoaded -= DevLayerOnDevicesLoaded;
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
            }
        }
        
        private void DevLayerOnDevicesLoaded(object sender, EventArgs eventArgs)
        {
            // Detaches itself like the scan handler, so each subscription gives one dump.
            _devLayer.DevicesLoaded -= DevLayerOnDevicesLoaded;
            // The device list is taken here, before Threading.ExecuteAction runs the dump with
            // this form as its target.
            var devices = _devLayer.GetPhysicalDevices();
            Threading.ExecuteAction(() =>
            {
                DumpDevicesData(devices);
            }, this);
        }

        private void DumpDevicesData(IEnumerable<IDevice> devices)
        {
            // Clearing removes the placeholder. With no devices, the box stays empty and _device
            // keeps its earlier value.
            tbDevice.Clear();
            foreach (var device in devices)
            {
                // The return at the end of the loop body means only the first device is written
                // and kept for the Add button.
                _device = device;
                var dev = device.Node as DeviceNode;

                if (dev != null)
                {
                    tbDevice.AppendText($"Device name: {dev.Name} \n");
                    tbDevice.AppendText($"Device version: {dev.Version} \n");
                    tbDevice.AppendText($"Device type: {dev.DeviceType} \n");

                    // Family lines appear only when the node is a DeviceNode whose NodeInfo is a
                    // DaliNodeInfo. Otherwise the dump goes straight from the blank line to the
                    // Features header.
                    var info = dev.NodeInfo as DaliNodeInfo;
                    if (info != null)
                    {
                        tbDevice.AppendText($"Device family type: {info.FamilyType} \n");
                        tbDevice.AppendText($"Device subfamily type: {info.SubFamilyType} \n");
                    }
                }

                tbDevice.AppendText("\n");
                tbDevice.AppendText("Features:\n");

                foreach (var feature in device.Features)
                {
                    var featureId = device.GetFeatureScriptId(feature.FeatureId, feature.FeatureIdExtension);
                    // Id and extension are printed back to back with no separator. The script id
                    // comes from GetFeatureScriptId for that same pair.
                    tbDevice.AppendText($"Feature: {feature.FeatureId}{feature.FeatureIdExtension}, " +
                                        $"Version: {feature.FeatureVersion}, " +
                                        $"Script: {featureId} \n");
                }

                tbDevice.AppendText("\n");
                tbDevice.AppendText("Properties:\n");
                tbDevice.AppendText($"Briretec max: {device.DeviceProperties.BriretecValueMax}\n");
                tbDevice.AppendText($"Briretec min: {device.DeviceProperties.BriretecValueMin}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"LANRALIN max: {device.DeviceProperties.LanralinMaxCurrent}\n");
                tbDevice.AppendText($"LANRALIN min: {device.DeviceProperties.LanralinMinCurrent}\n");
                tbDevice.AppendText($"LANRALIN default mode: {device.DeviceProperties.LanralinDefaultMode}\n");
                tbDevice.AppendText($"LANRALIN enabling mode: {device.DeviceProperties.LanralinEnablingMode}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"Burning hours clip interval: " +
                                    $"{device.DeviceProperties.BurninHoursClipInterval}\n");
                tbDevice.AppendText($"Max power level: {device.DeviceProperties.MaxPowerLevel}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"FENRARA dim start stop delta: {device.DeviceProperties.DimStartStopDelta}\n");
                tbDevice.AppendText($"HasLedLightEngines: {device.DeviceProperties.HasLedLightEngines}\n");
                tbDevice.AppendText($"Temp off value FENRARA: " +
                                    $"{device.DeviceProperties.ShutdownTemperatureFenraraConfigurable}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"Lineswitch has enabled: {device.DeviceProperties.LineSwitchHasEnabled}\n");
                tbDevice.AppendText($"Lineswitch note1: " +
                                    $"{device.DeviceProperties.LineSwitchNote1HighVoltageMaxValue}\n");
                tbDevice.AppendText($"Lineswitch note2: {device.DeviceProperties.LineSwitchShowNote2}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"1-10V max: {device.DeviceProperties.MinDimLvl1To10VMax}\n");
                tbDevice.AppendText($"1-10V min: {device.DeviceProperties.MinDimLvl1To10VMin}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"Min ast value: {device.DeviceProperties.MinimumAstValue}\n");
                tbDevice.AppendText($"Max AST value: {device.DeviceProperties.MaximumAstValue}\n");

                tbDevice.AppendText("\n");
                tbDevice.AppendText($"Min dimlevel: {device.DeviceProperties.MinimumDimLevel}\n");
                tbDevice.AppendText($"Show override: {device.DeviceProperties.ShowOverride}\n");
                tbDevice.AppendText($"Show timebased: {device.DeviceProperties.ShowTimeBased}\n");
                tbDevice.AppendText("\n");
                tbDevice.AppendText("\n");

                tbDevice.AppendText($"Max led voltage: {device.DeviceProperties.MaxLedVoltage}\n");
                tbDevice.AppendText($"Store command needed: {device.DeviceProperties.StoreSubmbToNvram}\n");
                tbDevice.AppendText($"Access level: {device.DeviceProperties.AccessLevelRequired}\n");
                return;
            }
        }

        private bool AddDeviceToDatabase(IDevice device)
        {
            var deviceCreater = new VirtualDeviceCreator();
            // The id line is appended either way, so a failed add shows "id:-1". The return below
            // treats -1 as failure.
            var id = deviceCreater.CreateDevice(device);

            tbDevice.AppendText($"Device added, id:{id} \n");

            return id != -1;
        }

        private void CreateParameterFile(IDevice device)
        {
            var featureParameters = ParameterFileCreator.GetFeatureParameters(device);
            // A relative path, resolved against the process's current directory.
            const string path = "temp.xml";
            XMLHandler.SaveObjectToXml(path, featureParameters);
        }

        private void BtnAddClick(object sender, EventArgs e)
        {
            if (_device == null) {
                return;
            }
            
            // The parameter file is written only when the database add returned an id other than
            // -1.
            if (AddDeviceToDatabase(_device))
            {
                this.CreateParameterFile(_device);
            }
        }
    }
}
