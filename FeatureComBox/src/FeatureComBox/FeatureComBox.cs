/*
 * Reads a fixed set of ASCII device-information strings from one memory bank of a network node and
 * shows them as read-only data. The data handler asks the script to queue a read of the DeviceInfo
 * table. The concrete script then issues five memory-bank reads and buffers each reply by its
 * address. It adds one table row when the reply for the modem hardware/software version is
 * handled. HandleFeatureDataReceived then copies row 0 of that table into the temporary view
 * model. Saving stores only the feature's identity and version, never the read values.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureComBox
{    
    internal class ComBoxReadOnlyDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        internal ComBoxReadOnlyDataHandler(ComBoxReadOnlyViewModel viewModel)
            : base(viewModel, FeatureSet.ComBoxReadOnly)
        { }

        private ComBoxReadOnlyViewModelData TempModelData => (ComBoxReadOnlyViewModelData)TempModel;
        private ComBoxReadOnlyViewModelData ModelData => (ComBoxReadOnlyViewModelData)Model;

        /// <summary>
        /// The incoming data and both loading flags are not used; the result is a clone of the
        /// current model.
        /// </summary>
        public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            return (ComBoxReadOnlyViewModelData)ModelData.Clone();
        }
        
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // No values are added, so the saved feature data carries only id, extension and
            // version. An invalid model raises an error message, but the same object is still
            // returned.
            FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            if (!Model.IsValid)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            }
            return featureData;
        }
        
        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }

        public override void ReadConfiguration()
        {
            ComBoxReadOnlyScript comBoxReadOnlyScript = (ComBoxReadOnlyScript)Script;
            // The read is only queued here; ReadNode is the target node, and the DeviceInfo key
            // names the table the result lands in.
            ExecuteReadWriteFunction(() => comBoxReadOnlyScript.QueueDeviceInfoRead(ReadNode), FeatureSet.ComBoxReadOnly.DeviceInfo);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            // Only the first row is read. The table is cleared before each read and gains one row
            // per completed read, so row 0 holds the latest node's values.
            DataTable table = Script.GetData(featureName);
            TempModelData.CommercialDesignationLlc.Value = (string)table.Rows[0][FeatureSet.ComBoxReadOnly.CommercialDesignationLlc];
            TempModelData.ModemHwSwVersion.Value = (string)table.Rows[0][FeatureSet.ComBoxReadOnly.ModemHwSwVersion];
            TempModelData.CommercialDesignation10Nc.Value = (string)table.Rows[0][FeatureSet.ComBoxReadOnly.CommercialDesignation10Nc];
            TempModelData.SwVersion.Value = (string)table.Rows[0][FeatureSet.ComBoxReadOnly.SwVersion];
            TempModelData.CtcId.Value = (string)table.Rows[0][FeatureSet.ComBoxReadOnly.CtcId];
        }
    }
    
    internal abstract class ComBoxReadOnlyScript : FeatureScript
    {
        protected ComBoxReadOnlyScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // The column order matters because AddDeviceInfoRow fills a row by position: CtcId,
            // 10Nc, Llc, SwVersion, ModemHwSwVersion.
            DataTable combox = new DataTable(FeatureSet.ComBoxReadOnly.FeatureId);
            combox.Columns.Add(FeatureSet.ComBoxReadOnly.CtcId, typeof(string));
            combox.Columns.Add(FeatureSet.ComBoxReadOnly.CommercialDesignation10Nc, typeof(string));
            combox.Columns.Add(FeatureSet.ComBoxReadOnly.CommercialDesignationLlc, typeof(string));
            combox.Columns.Add(FeatureSet.ComBoxReadOnly.SwVersion, typeof(string));
            combox.Columns.Add(FeatureSet.ComBoxReadOnly.ModemHwSwVersion, typeof(string));

            FeatureData.Add(FeatureSet.ComBoxReadOnly.DeviceInfo, combox);
        }

        internal void QueueDeviceInfoRead(NetworkNode node)
        {
            // Clearing first keeps a row from an earlier read from surviving into the new result.
            FeatureData[FeatureSet.ComBoxReadOnly.DeviceInfo].Clear();
            QueueAction(() => OnReadNode(node), FeatureSet.ComBoxReadOnly.DeviceInfo, ReadWriteStatus.Read, node);
        }
        
        protected abstract void OnReadNode(NetworkNode node);

        protected void AddDeviceInfoRow(string ctcId, string commercialDesignation10Nc, string commercialDesignationLlc, string swVersion, string modemHwSwVersion)
        {
            DataRowCollection rows = FeatureData[FeatureSet.ComBoxReadOnly.DeviceInfo].Rows;
            // Values are matched to columns by position, so the argument order must follow the
            // column order set in the constructor.
            rows.Add(ctcId, commercialDesignation10Nc, commercialDesignationLlc, swVersion, modemHwSwVersion);
        }
    }

    internal class DeviceInfoScript : ComBoxReadOnlyScript
    {
        /// <summary>
        /// These are offsets inside bank COMBOX_MB, and OnMailboxRead uses them to tell the replies
        /// apart.
        /// </summary>
        private const byte CTC_ID_ADDRESS = 0x04;
        private const byte COMMERCIAL_DESIGNATION10_NC_ADDRESS = 0x21;
        private const byte COMMERCIAL_DESIGNATIONLLC_ADDRESS = 0x31;
        private const byte SWVERSION_ADDRESS = 0x52;
        private const byte MODEM_HW_SW_VERSION_ADDRESS = 0x6E;
        private const ushort COMBOX_MB = 0x5300;

        private string _ctcId;
        private string _10Nc;
        private string _llc;
        private string _swVersion;
        private string _modemHwSwVersion;

        internal DeviceInfoScript(ICommunicationManager commManager)
            : base(commManager)
        { }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { COMBOX_MB };
        }

        protected override void OnReadNode(NetworkNode node)
        {
            // Clearing the buffers keeps a row from mixing in strings left from a previous node.
            ResetValues();

            // The byte counts are 32, 22, 32, 38 and 38. All five replies go to the same callback.
            ReadMemoryBank(COMBOX_MB, CTC_ID_ADDRESS, 32, OnMailboxRead, node);
            ReadMemoryBank(COMBOX_MB, COMMERCIAL_DESIGNATION10_NC_ADDRESS, 22, OnMailboxRead, node);
            ReadMemoryBank(COMBOX_MB, COMMERCIAL_DESIGNATIONLLC_ADDRESS, 32, OnMailboxRead, node);
            ReadMemoryBank(COMBOX_MB, SWVERSION_ADDRESS, 38, OnMailboxRead, node);
            ReadMemoryBank(COMBOX_MB, MODEM_HW_SW_VERSION_ADDRESS, 38, OnMailboxRead, node);
        }

        private void OnMailboxRead(CommunicationMessage message)
        {
            // Replies from any other address are ignored.
            switch (message.Addr)
            {
                case CTC_ID_ADDRESS:
                    // The whole reply is decoded as ASCII, so padding bytes remain as characters
                    // in the string.
                    _ctcId = Encoding.ASCII.GetString(message.Data);
                    break;
                case COMMERCIAL_DESIGNATION10_NC_ADDRESS:
                    _10Nc = Encoding.ASCII.GetString(message.Data);
                    break;
                case COMMERCIAL_DESIGNATIONLLC_ADDRESS:
                    _llc = Encoding.ASCII.GetString(message.Data);
                    break;
                case SWVERSION_ADDRESS:
                    _swVersion = Encoding.ASCII.GetString(message.Data);
                    break;
                case MODEM_HW_SW_VERSION_ADDRESS:
                    _modemHwSwVersion = Encoding.ASCII.GetString(message.Data);
                    // The row is written only here. Any field whose reply has not been handled by
                    // this point goes in as the empty string set by ResetValues.
                    AddDeviceInfoRow(_ctcId, _10Nc, _llc, _swVersion, _modemHwSwVersion);
                    break;
            }
        }


        private void ResetValues()
        {
            _10Nc = string.Empty;
            _llc = string.Empty;
            _ctcId = string.Empty;
            _swVersion = string.Empty;
            _modemHwSwVersion = string.Empty;
        }
    }
}
