using FeatureGenerics.DataHandler;
using Utility;

namespace FeatureStartFadeUpTime
{
    /// <summary>
    /// Data handler of the start-up fade time feature (written anew: no file holds it): reads the
    /// fade time into the temporary model and writes the model's fade time.
    /// </summary>
    internal class StartFadeUpTimeDataHandler : FeatureDataHandlerBase
    {
        internal StartFadeUpTimeDataHandler(AdjustableStartupTimeViewModel viewModel) : base(viewModel, FeatureSet.StartUpFadeTime)
        {
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            if (featureName != FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel)
                return;
            var table = Script.GetData(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
            ((AdjustableStartupTimeViewModelData)TempModel).AstValue.Value = (int)table.Rows[0][FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel];
        }

        public override void ReadConfiguration()
        {
            var script = (StartFadeUpTimeScriptBase)Script;
            ExecuteReadWriteFunction(() => script.QueueNodeWrite(ReadNode), FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
        }

        public override void WriteConfiguration()
        {
            var script = (StartFadeUpTimeScriptBase)Script;
            int value = ((AdjustableStartupTimeViewModelData)Model).AstValue.Value;
            ExecuteReadWriteFunction(() => script.QueueValueWrite(value, WriteNode), FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
        }
    }
}
