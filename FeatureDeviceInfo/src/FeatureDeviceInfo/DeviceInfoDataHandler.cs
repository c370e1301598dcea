using System.Data;
using FeatureGenerics.DataHandler;
using Utility;

namespace FeatureDeviceInfo
{
    /// <summary>
    /// Moves the six device-info texts between the device script and the view model.
    /// </summary>
    internal class DeviceInfoDataHandler : FeatureDataHandlerBase
    {
        public DeviceInfoDataHandler(DeviceInfoViewModel viewModel)
            : base(viewModel, FeatureSet.DeviceInfo)
        {
        }

        private DeviceInfoViewModelData CurrentModel => (DeviceInfoViewModelData)Model;
        private DeviceInfoViewModelData TemporaryModel => (DeviceInfoViewModelData)TempModel;
        private DeviceInfoScript DeviceScript => (DeviceInfoScript)Script;

        /// <summary>
        /// Queues one read per text; each reply comes back through HandleFeatureDataReceived.
        /// </summary>
        public override void ReadConfiguration()
        {
            ExecuteReadWriteFunction(() => DeviceScript.ReadDeviceModel(ReadNode), FeatureSet.DeviceInfo.DeviceModel);
            ExecuteReadWriteFunction(() => DeviceScript.ReadDeviceLabel(ReadNode), FeatureSet.DeviceInfo.DeviceLabel);
            ExecuteReadWriteFunction(() => DeviceScript.ReadOrderCode(ReadNode), FeatureSet.DeviceInfo.OrderCode);
            ExecuteReadWriteFunction(() => DeviceScript.ReadLedRefBin(ReadNode), FeatureSet.DeviceInfo.LedReferenceBinCode);
            ExecuteReadWriteFunction(() => DeviceScript.ReadLedColor(ReadNode), FeatureSet.DeviceInfo.LedColorCode);
            ExecuteReadWriteFunction(() => DeviceScript.ReadLedBin(ReadNode), FeatureSet.DeviceInfo.LedBinCode);
        }

        public override void WriteConfiguration()
        {
            ExecuteReadWriteFunction(() => DeviceScript.WriteDeviceModel(CurrentModel.DeviceModel.Value, WriteNode), FeatureSet.DeviceInfo.DeviceModel);
            ExecuteReadWriteFunction(() => DeviceScript.WriteDeviceLabel(CurrentModel.DeviceLabel.Value, WriteNode), FeatureSet.DeviceInfo.DeviceLabel);
            ExecuteReadWriteFunction(() => DeviceScript.WriteOrderCode(CurrentModel.OrderCode.Value, WriteNode), FeatureSet.DeviceInfo.OrderCode);
            ExecuteReadWriteFunction(() => DeviceScript.WriteLedRefBin(CurrentModel.LedRefBinCode.Value, WriteNode), FeatureSet.DeviceInfo.LedReferenceBinCode);
            ExecuteReadWriteFunction(() => DeviceScript.WriteLedColor(CurrentModel.LedColorCode.Value, WriteNode), FeatureSet.DeviceInfo.LedColorCode);
            ExecuteReadWriteFunction(() => DeviceScript.WriteLedBin(CurrentModel.LedBinCode.Value, WriteNode), FeatureSet.DeviceInfo.LedBinCode);
        }

        /// <summary>
        /// Device reads land in TemporaryModel; each key fills the text of the same name.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            DataTable data = Script.GetData(featureName);
            string text = data.Rows[0][featureName] as string;

            if (featureName == FeatureSet.DeviceInfo.DeviceModel)
                TemporaryModel.DeviceModel.Value = text;
            else if (featureName == FeatureSet.DeviceInfo.DeviceLabel)
                TemporaryModel.DeviceLabel.Value = text;
            else if (featureName == FeatureSet.DeviceInfo.OrderCode)
                TemporaryModel.OrderCode.Value = text;
            else if (featureName == FeatureSet.DeviceInfo.LedReferenceBinCode)
                TemporaryModel.LedRefBinCode.Value = text;
            else if (featureName == FeatureSet.DeviceInfo.LedColorCode)
                TemporaryModel.LedColorCode.Value = text;
            else if (featureName == FeatureSet.DeviceInfo.LedBinCode)
                TemporaryModel.LedBinCode.Value = text;
        }
    }
}
