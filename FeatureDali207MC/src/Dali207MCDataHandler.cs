/*
 * Moves per-channel fast fade time and dimming curve bytes between the feature view model, a
 * table-based FeatureData form, and the device script, for three channels or four when the model's
 * FeatureVersion is 4. SetFeatureData checks that the expected channel items exist, copies row 0
 * of each item into a clone of the model, validates it and hands it back. GetFeatureData builds
 * the reverse form by taking each channel's table by position from the DataSet that
 * GenerateTempDAT produces. WriteConfiguration sends each channel's byte pair through its own
 * script call. ReadConfiguration starts a read under the Values feature name, and
 * HandleFeatureDataReceived then copies the values the script returns into TempModel.
 */
using System.Linq;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureDali207MC;
using Utility;

internal class Dali207MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// The base class receives the view model and this feature set; Model, TempModel, Script,
    /// FeatureId and the read/write helpers used below all come from it.
    /// </summary>
    public Dali207MCDataHandler(FeatureViewModel viewModel) : base(viewModel, Utility.FeatureSet.Dali207MC) { }

    /// <summary>
    /// This is a direct cast, so a base Model of any other type throws InvalidCastException on
    /// first access.
    /// </summary>
    private Dali207MCViewModelData ConcreteModel
    {
        get { return (Dali207MCViewModelData)this.Model; }
    }

    /// <summary>
    /// TempModel is the target that HandleFeatureDataReceived fills from device reads. The live
    /// Model is not touched by those reads.
    /// </summary>
    private Dali207MCViewModelData ConcreteTempModel
    {
        get { return (Dali207MCViewModelData)this.TempModel; }
    }

    /// <summary>
    /// Saving is allowed exactly when the model reports itself valid; no further checks are made
    /// here.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    /// <summary>
    /// The method returns null after raising an error message when a required channel item is
    /// missing. Callers must handle null as well as a model.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Version 3 data needs the three channel items and version 4 needs all four. Any other
        // version goes on without a presence check.
        if (data.FeatureVersion == 3)
        {
            if (!IsDataTablePresent(data))
            {
                this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
                return null;
            }
        }
        else if (data.FeatureVersion == 4)
        {
            if (!CheckForFourthChannel(data))
            {
                this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
                return null;
            }
        }

        // The loaded values go into a clone, so the current Model keeps its values; the caller
        // receives the clone.
        Dali207MCViewModelData concreteModel = (Dali207MCViewModelData)this.ConcreteModel.Clone();

        if (allowLoadingConfiguration)
        {
            // Events stay suspended while all the channel bytes are assigned and are resumed once
            // they are all set.
            concreteModel.SuspendEvents();

            FeatureItemData itemData = data.ItemData[Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC];

            // Column 0 holds the fast fade time and column 1 the dimming curve, the same order
            // GenerateTempDAT writes. The (byte) cast unboxes, so a cell stored as any other
            // numeric type, such as int, throws InvalidCastException.
            concreteModel.FastFadeTime.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[0];
            concreteModel.DimmingCurve.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[1];


            itemData = data.ItemData[Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC];

            concreteModel.FastFadeTime2.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[0];
            concreteModel.DimmingCurve2.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[1];


            itemData = data.ItemData[Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC];

            concreteModel.FastFadeTime3.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[0];
            concreteModel.DimmingCurve3.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[1];

            // Whether channel four is read depends on the current model's version, not on the
            // version of the incoming data.
            if (this.Model.FeatureVersion == 4)
            {
                itemData = data.ItemData[Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC];

                concreteModel.FastFadeTime4.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[0];
                concreteModel.DimmingCurve4.Value = (byte)itemData.FeatureData.Rows[0].ItemArray[1];
            }

            concreteModel.ResumeEvents();
        }

        // Validation runs even when configuration loading is disabled, so the returned clone
        // always has a freshly computed validity.
        concreteModel.Validate();
        return concreteModel;
    }

    /// <summary>
    /// The result always carries the model's id, extension and version. Item tables are added only
    /// when the model is valid and allowSaving is true, so both other cases return a FeatureData
    /// with no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(this.FeatureId,this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        if (!this.ConcreteModel.IsValid)
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            return featureData;
        }
        else if (allowSaving == true)
        {
            DataTable dt = new DataTable(Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC);

            dt.Columns.Add(Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC, typeof(byte));
            dt.Rows.Add(ConcreteModel.Channel1.Value);

            // GenerateTempDAT adds its tables in channel order, so index 0 is channel one. Each
            // later call builds a new DataSet and picks its own index.
            DataSet data1 = this.GenerateTempDAT(this.ConcreteModel);

            FeatureItemData fdata1 = new FeatureItemData()
            {
                ItemName = Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC,
                FeatureData = data1.Tables[0]
            };

            featureData.ItemData.Add(fdata1.ItemName, fdata1);

            DataTable dt2 = new DataTable(Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC);

            dt2.Columns.Add(Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC, typeof(byte));
            dt2.Rows.Add(ConcreteModel.Channel2.Value);

            DataSet data2 = this.GenerateTempDAT(this.ConcreteModel);

            // Index 1 is the channel-two table in the freshly generated set.
            FeatureItemData fdata2 = new FeatureItemData()
            {
                ItemName = Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC,
                FeatureData = data2.Tables[1]
            };

            featureData.ItemData.Add(fdata2.ItemName, fdata2);

            DataTable dt3 = new DataTable(Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC);

            dt3.Columns.Add(Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC, typeof(byte));
            dt3.Rows.Add(ConcreteModel.Channel3.Value);

            DataSet data3 = this.GenerateTempDAT(this.ConcreteModel);

            // Index 2 is the channel-three table.
            FeatureItemData fdata3 = new FeatureItemData()
            {
                ItemName = Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC,
                FeatureData = data3.Tables[2]
            };

            featureData.ItemData.Add(fdata3.ItemName, fdata3);

            // Tables[3] exists only because GenerateTempDAT adds a fourth table under this same
            // version-4 condition. If the two conditions ever differed, this index would throw.
            if (this.Model.FeatureVersion == 4)
            {
                DataTable dt4 = new DataTable(Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC);

                dt4.Columns.Add(Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC, typeof(byte));
                dt4.Rows.Add(ConcreteModel.Channel4.Value);

                DataSet data4 = this.GenerateTempDAT(this.ConcreteModel);

                FeatureItemData fdata4 = new FeatureItemData()
                {
                    ItemName = Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC,
                    FeatureData = data4.Tables[3]
                };

                featureData.ItemData.Add(fdata4.ItemName, fdata4);
            }
        }
        return featureData;
    }

    /// <summary>
    /// Each table has one row with two byte columns: fast fade time, then dimming curve. Tables are
    /// named with the item keys that SetFeatureData looks up. The order in which tables are added
    /// is significant, because GetFeatureData selects them by position.
    /// </summary>
    private DataSet GenerateTempDAT(Dali207MCViewModelData concreteModel)
    {
        DataSet tempDAT = new DataSet();

        DataTable tableNrOne = new DataTable(Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC);

        tableNrOne.Columns.Add("Fast Fade Time (ms)", typeof(byte));
        tableNrOne.Columns.Add("Dimming Curve", typeof(byte));

        // Column order here defines the ItemArray[0] and ItemArray[1] positions that
        // SetFeatureData reads back.
        tableNrOne.Rows.Add(concreteModel.FastFadeTime.Value, concreteModel.DimmingCurve.Value);
        tempDAT.Tables.Add(tableNrOne);

        DataTable tableNrTwo = new DataTable(Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC);

        tableNrTwo.Columns.Add("Fast Fade Time (ms)", typeof(byte));
        tableNrTwo.Columns.Add("Dimming Curve", typeof(byte));

        tableNrTwo.Rows.Add(concreteModel.FastFadeTime2.Value, concreteModel.DimmingCurve2.Value);

        tempDAT.Tables.Add(tableNrTwo);

        DataTable tableNrThree = new DataTable(Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC);
        tableNrThree.Columns.Add("Fast Fade Time (ms)", typeof(byte));
        tableNrThree.Columns.Add("Dimming Curve", typeof(byte));

        tableNrThree.Rows.Add(concreteModel.FastFadeTime3.Value, concreteModel.DimmingCurve3.Value);

        tempDAT.Tables.Add(tableNrThree);

        // Version 3 models produce a three-table set, and version 4 models produce four.
        if (this.Model.FeatureVersion == 4)
        {
            DataTable tableNrFour = new DataTable(Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC);

            tableNrFour.Columns.Add("Fast Fade Time (ms)", typeof(byte));
            tableNrFour.Columns.Add("Dimming Curve", typeof(byte));

            tableNrFour.Rows.Add(concreteModel.FastFadeTime4.Value, concreteModel.DimmingCurve4.Value);

            tempDAT.Tables.Add(tableNrFour);
        }

        return tempDAT;
    }

    public override void ReadConfiguration()
    {
        // Results do not come back from this call. They arrive through HandleFeatureDataReceived
        // under the same Values name.
        this.ExecuteReadWriteFunction(() => ((Dali207MCScript)this.Script).ReadValues(this.ReadNode), Utility.FeatureSet.Dali207MC.Values);

    }

    public override void WriteConfiguration()
    {
        // Each array is [fast fade time, dimming curve]. Every channel gets its own array, so each
        // lambda keeps its own values.
        byte[] firstData = new byte[2];
        firstData[0] = this.ConcreteModel.FastFadeTime.Value;
        firstData[1] = this.ConcreteModel.DimmingCurve.Value;
        // Channel one goes through WriteValues. Channels two, three and four each use their own
        // script method, in that order.
        this.ExecuteReadWriteFunction(() => ((Dali207MCScript)this.Script).WriteValues(firstData, this.WriteNode), Utility.FeatureSet.Dali207MC.Values);

        byte[] secondData = new byte[2];
        secondData[0] = this.ConcreteModel.FastFadeTime2.Value;
        secondData[1] = this.ConcreteModel.DimmingCurve2.Value;
        this.ExecuteReadWriteFunction(() => ((Dali207MCScript)this.Script).WriteChannelValues(secondData, this.WriteNode), Utility.FeatureSet.Dali207MC.Values);

        byte[] thirdData = new byte[2];
        thirdData[0] = this.ConcreteModel.FastFadeTime3.Value;
        thirdData[1] = this.ConcreteModel.DimmingCurve3.Value;
        this.ExecuteReadWriteFunction(() => ((Dali207MCScript)this.Script).Write3rdChannelValues(thirdData, this.WriteNode), Utility.FeatureSet.Dali207MC.Values);

        // A fourth write is issued only for version 4 models, matching the channel count used
        // elsewhere in this class.
        if (this.Model.FeatureVersion == 4)
        {
            byte[] fourthData;
            fourthData = new byte[2];
            fourthData[0] = this.ConcreteModel.FastFadeTime4.Value;
            fourthData[1] = this.ConcreteModel.DimmingCurve4.Value;
            this.ExecuteReadWriteFunction(() => ((Dali207MCScript)this.Script).Write4thChannelValues(fourthData, this.WriteNode), Utility.FeatureSet.Dali207MC.Values);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Notifications for other feature names are ignored.
        if (featureName == Utility.FeatureSet.Dali207MC.Values)
        {
            // Each value arrives as its own table and is read from row 0, in a column named after
            // its key. Field<byte> throws on DBNull or a non-byte cell, and an empty table throws
            // on Rows[0].
            DataTable dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel1FastFadeTimeMC);
            ConcreteTempModel.FastFadeTime.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel1FastFadeTimeMC));
            dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel1DimmingCurveMC);
            ConcreteTempModel.DimmingCurve.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel1DimmingCurveMC));

            dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel2FastFadeTimeMC);
            ConcreteTempModel.FastFadeTime2.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel2FastFadeTimeMC));
            dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel2DimmingCurveMC);
            ConcreteTempModel.DimmingCurve2.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel2DimmingCurveMC));

            dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel3FastFadeTimeMC);
            ConcreteTempModel.FastFadeTime3.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel3FastFadeTimeMC));
            dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel3DimmingCurveMC);
            ConcreteTempModel.DimmingCurve3.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel3DimmingCurveMC));

            // Channel four values are fetched only for version 4, so for version 3 they stay
            // untouched in TempModel.
            if (this.Model.FeatureVersion == 4)
            {
                dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel4FastFadeTimeMC);
                ConcreteTempModel.FastFadeTime4.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel4FastFadeTimeMC));

                dt = this.Script.GetData(Utility.FeatureSet.Dali207MC.Channel4DimmingCurveMC);
                ConcreteTempModel.DimmingCurve4.Value = (dt.Rows[0].Field<byte>(Utility.FeatureSet.Dali207MC.Channel4DimmingCurveMC));
            }
        }
    }


    /// <summary>
    /// ContainsKey is used as a method group, so the result is true only when every one of the
    /// three channel keys is present.
    /// </summary>
    private static bool IsDataTablePresent(FeatureData data)
    {
        var arr = new string[] { Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC,
                                 Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC,
                                 Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC};
        return arr.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Same check as IsDataTablePresent, extended with the fourth channel key for version 4 data.
    /// </summary>
    private static bool CheckForFourthChannel(FeatureData data)
    {
        var arr = new string[] { Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC,
                                 Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC,
                                 Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC,
                                 Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC};
        return arr.All(data.ItemData.ContainsKey);
    }
}
