using System.Data;
using FeatureGenerics.DataHandler;
using Utility;

namespace FeatureEol
{
    /// <summary>
    /// Moves the end-of-life enable flag and value between the device script and the view model.
    /// </summary>
    internal class EolDataHandler : FeatureDataHandlerBase
    {
        public EolDataHandler(EOLViewModel viewModel)
            : base(viewModel, FeatureSet.Eol)
        {
        }

        private EOLViewModelData CurrentModel => (EOLViewModelData)Model;
        private EOLViewModelData TemporaryModel => (EOLViewModelData)TempModel;
        private EolFeatureScript EolScript => (EolFeatureScript)Script;

        public override void ReadEnabled()
        {
            ExecuteReadWriteFunction(() => EolScript.QueueResetEnabled(ReadNode), FeatureSet.Eol.Enabled);
        }

        public override void ReadConfiguration()
        {
            ExecuteReadWriteFunction(() => EolScript.QueueResetValue(ReadNode), FeatureSet.Eol.Value);
        }

        public override void WriteEnabled()
        {
            ExecuteReadWriteFunction(() => EolScript.QueueEnable(CurrentModel.FeatureEnabled, WriteNode), FeatureSet.Eol.Enabled);
        }

        public override void WriteConfiguration()
        {
            ExecuteReadWriteFunction(() => EolScript.QueueSetValue(CurrentModel.EOLValue.Value, WriteNode), FeatureSet.Eol.Value);
        }

        /// <summary>
        /// Device reads land in TemporaryModel, each key in the field of the same name.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            DataTable data = Script.GetData(featureName);

            if (featureName == FeatureSet.Eol.Enabled)
            {
                TemporaryModel.FeatureEnabled = (bool)data.Rows[0][FeatureSet.Eol.Enabled];
            }
            else if (featureName == FeatureSet.Eol.Value)
            {
                TemporaryModel.EOLValue.Value = (int)data.Rows[0][FeatureSet.Eol.Value];
            }
        }
    }
}
