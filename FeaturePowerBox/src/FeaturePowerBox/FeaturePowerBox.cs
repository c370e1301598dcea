/*
 * Supplies the PowerBox feature's script, view model and data handler to the generic feature
 * framework. ReadConfiguration on the handler queues a device-info read, and the script then
 * clears its single result table and issues four memory-bank reads. Replies are decoded as ASCII
 * into fields, and a row is written once the software-version reply lands.
 * HandleFeatureDataReceived then copies row 0 of that table into the temporary model.
 */
using System.Collections.Generic;
using System.Data;
using Utility;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using FeaturePowerBox;
using System.Text;

namespace FeaturePowerBox
{
    public class FeaturePowerBox : IFeaturePlugin
    {
        public string FeatureId { get { return Utility.FeatureSet.PowerBox.FeatureId; } }

        /// <summary>
        /// Only the PowerBox feature id yields a script; any other id, and null (which fails the
        /// string pattern), returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case string id when id == Utility.FeatureSet.PowerBox.FeatureId:
                    return new PowerBoxDeviceInfoScript(commManager);
                default:
                    return null;
            }
        }
        /// <summary>
        /// The featureId and readableName arguments are ignored: the model always uses the PowerBox
        /// id and short name, and only featureVersion is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new PowerBoxViewModel(Utility.FeatureSet.PowerBox.FeatureId, Utility.FeatureSet.PowerBox.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new PowerBoxDataHandler(viewModel);
        }
    }
}

internal class PowerBoxDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    internal PowerBoxDataHandler(FeatureViewModel viewModel) : base(viewModel, Utility.FeatureSet.PowerBox) { }
    
    private PowerBoxViewModelData TempData { get { return (PowerBoxViewModelData)TempModel; } }
    private PowerBoxViewModelData Data { get { return (PowerBoxViewModelData)Model; } }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        return (PowerBoxViewModelData)Data.Clone();
    }
    /// <summary>
    /// Both exits return the same object, which carries only id, extension and version; an invalid
    /// model just raises an error message before the break.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        do
        {
            if (!Model.IsValid)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
                break;
            }
            return data;
        } while (false);
        return data;
    }
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    public override void ReadConfiguration()
    {
        // The cast holds only when Script came from this plugin's GetScript; any other script type
        // throws InvalidCastException.
        var powerBoxScript = (PowerBoxScriptBase)Script;
        ExecuteReadWriteFunction(() => powerBoxScript.QueueDeviceInfoRead(ReadNode), FeatureSet.PowerBox.DeviceInfo);
    }
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only row 0 is read, by column name, so the table must hold at least one row; cells are
        // cast to string to match the columns the script base declares.
        DataTable powerBoxData = Script.GetData(featureName);
        TempData.CommercialDesignationLlc.Value = (string) powerBoxData.Rows[0][FeatureSet.PowerBox.CommercialDesignationLlc];
        TempData.SwVersion.Value = (string) powerBoxData.Rows[0][FeatureSet.PowerBox.SwVersion];
        TempData.SerialNumber.Value = (string) powerBoxData.Rows[0][FeatureSet.PowerBox.SerialNumber];
        TempData.CommercialDesignation10Nc.Value = (string) powerBoxData.Rows[0][FeatureSet.PowerBox.CommercialDesignation10Nc];
    }
}

internal abstract class PowerBoxScriptBase : FeatureScript
{
    protected abstract void ReadDeviceInfo(NetworkNode node);
    /// <summary>
    /// Builds one table of four string columns in the order serial, 10Nc, Llc, SwVersion,
    /// registered under the DeviceInfo key that later lookups use.
    /// </summary>
    protected PowerBoxScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        DataTable deviceInfoTable = new DataTable(FeatureSet.PowerBox.FeatureId);
        deviceInfoTable.Columns.Add(FeatureSet.PowerBox.SerialNumber, typeof (string));
        deviceInfoTable.Columns.Add(FeatureSet.PowerBox.CommercialDesignation10Nc, typeof (string));
        deviceInfoTable.Columns.Add(FeatureSet.PowerBox.CommercialDesignationLlc, typeof (string));
        deviceInfoTable.Columns.Add(FeatureSet.PowerBox.SwVersion, typeof (string));
        FeatureData.Add(FeatureSet.PowerBox.DeviceInfo, deviceInfoTable);
    }

    internal void QueueDeviceInfoRead(NetworkNode node)
    {
        // Clearing first stops a repeated read from appending to the previous rows.
        FeatureData[FeatureSet.PowerBox.DeviceInfo].Clear();
        QueueAction(() => ReadDeviceInfo(node), FeatureSet.PowerBox.DeviceInfo, ReadWriteStatus.Read, node);
    }

    protected void AddDeviceInfoRow(string serialNumber, string commercialDesignation10Nc, string commercialDesignationLlc, string swVersion)
    {
        // Values are placed by position, so the argument order must match the constructor's column
        // order.
        FeatureData[FeatureSet.PowerBox.DeviceInfo].Rows.Add(new object[] { serialNumber, commercialDesignation10Nc, commercialDesignationLlc, swVersion });
    }
}

internal class PowerBoxDeviceInfoScript : PowerBoxScriptBase
{
    private const byte SERIAL_NUMBER_ADDRESS = 4;
    private const byte COMMERCIAL_DESIGNATION10_NC_ADDRESS = 16;
    private const byte COMMERCIAL_DESIGNATIONLLC_ADDRESS = 32;
    private const byte SWVERSION_ADDRESS = 57;
    private const ushort POWERBOX_MB = 21504;

    private string _serialNumber;
    private string _10Nc;
    private string _llc;
    private string _swVersion;
    internal PowerBoxDeviceInfoScript(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        // Must stay equal to POWERBOX_MB, the only bank read.
        return new List<ushort>{21504};
    }
    protected override void ReadDeviceInfo(NetworkNode node)
    {
        ResetPowerBoxInfo();
        // Each read gives a start address and byte count, such as 22 bytes from address 4 for the
        // serial number; every reply goes to ReceivePowerBoxReads.
        ReadMemoryBank(POWERBOX_MB, SWVERSION_ADDRESS, 7, ReceivePowerBoxReads, node);
        ReadMemoryBank(POWERBOX_MB, SERIAL_NUMBER_ADDRESS, 22, ReceivePowerBoxReads, node);
        ReadMemoryBank(POWERBOX_MB, COMMERCIAL_DESIGNATION10_NC_ADDRESS, 7, ReceivePowerBoxReads, node);
        ReadMemoryBank(POWERBOX_MB, COMMERCIAL_DESIGNATIONLLC_ADDRESS, 12, ReceivePowerBoxReads, node);
    }
    private void ReceivePowerBoxReads(CommunicationMessage message)
    {
        // Replies are told apart by start address; any address other than the four constants is
        // ignored.
        byte address = message.Addr;
        switch (address)
        {
            case SERIAL_NUMBER_ADDRESS:
                _serialNumber = Encoding.ASCII.GetString(message.Data);
                break;
            case COMMERCIAL_DESIGNATION10_NC_ADDRESS:
                _10Nc = Encoding.ASCII.GetString(message.Data);
                break;
            case COMMERCIAL_DESIGNATIONLLC_ADDRESS:
                _llc = Encoding.ASCII.GetString(message.Data);
                break;
            case SWVERSION_ADDRESS:
                _swVersion = Encoding.ASCII.GetString(message.Data);
                // The row is added only on the software-version reply and takes the other three
                // fields as they stand at that moment.
                AddDeviceInfoRow(_serialNumber, _10Nc, _llc, _swVersion);
                break;
        }
    }

    private void ResetPowerBoxInfo()
    {
        // Reset at each read so a field with no reply cannot carry a value over from an earlier
        // read.
        _serialNumber = string.Empty;
        _10Nc = string.Empty;
        _llc = string.Empty;
        _swVersion = string.Empty;
    }
}
