using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali202
{
    /// <summary>
    /// Connects the DALI 202 model to configuration files and to a Dali202FeatureScript. One
    /// DatabaseQuery reads all seven values. Writing is not done here: SetAutoTest takes two byte
    /// arrays whose layout no file of this part gives.
    /// </summary>
    internal class Dali202DataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// The settings saved to and loaded from a file; the two lamp times are only read.
        /// </summary>
        private static readonly string[] Settings =
        {
            FeatureSet.Dali202.EmergencyLevel, FeatureSet.Dali202.ProlongTime, FeatureSet.Dali202.FunctionTestInterval,
            FeatureSet.Dali202.DurationTestInterval, FeatureSet.Dali202.TestExecutionTimeout
        };

        private static readonly string[] Values =
        {
            FeatureSet.Dali202.EmergencyLevel, FeatureSet.Dali202.ProlongTime, FeatureSet.Dali202.FunctionTestInterval,
            FeatureSet.Dali202.DurationTestInterval, FeatureSet.Dali202.TestExecutionTimeout,
            FeatureSet.Dali202.LampEmergencyTime, FeatureSet.Dali202.LampTotalOperationTime
        };

        public Dali202DataHandler(Dali202ViewModel model)
            : base(model, FeatureSet.Dali202)
        {
        }

        private Dali202ViewModelData ObjModel => (Dali202ViewModelData)Model;

        private Dali202ViewModelData ObjTempModel => (Dali202ViewModelData)TempModel;

        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }

        public FeatureData GetFeatureData(bool allowSaving)
        {
            FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
            if (allowSaving)
            {
                foreach (var name in Settings)
                {
                    DataTable table = new DataTable(name);
                    table.Columns.Add(name, typeof(byte));
                    table.Rows.Add(((Parameter<byte>)ObjModel.Parameters[name]).Value);
                    data.ItemData.Add(name, new FeatureItemData() { ItemName = name, FeatureData = table });
                }
            }
            return data;
        }

        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            foreach (var name in Settings)
            {
                if (!data.ItemData.ContainsKey(name))
                {
                    InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                    return null;
                }
            }

            Dali202ViewModelData newModel = (Dali202ViewModelData)ObjModel.Clone();
            if (allowLoadingConfiguration)
            {
                foreach (var name in Settings)
                {
                    ((Parameter<byte>)newModel.Parameters[name]).Value = (byte)data.ItemData[name].FeatureData.Rows[0][name];
                }
            }
            newModel.Validate();
            return newModel;
        }

        public override void ReadConfiguration()
        {
            if (Script is Dali202FeatureScript script)
            {
                ExecuteReadWriteFunction(() => script.DatabaseQuery(ReadNode), FeatureSet.Dali202.Values);
            }
        }

        /// <summary>
        /// The query fills one table per value; a table left empty keeps the earlier value.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            if (featureName != FeatureSet.Dali202.Values)
                return;

            foreach (var name in Values)
            {
                DataTable table = Script.GetData(name);
                if (table.Rows.Count > 0)
                {
                    ((Parameter<byte>)ObjTempModel.Parameters[name]).Value = (byte)table.Rows[0][name];
                }
            }
        }
    }
}
