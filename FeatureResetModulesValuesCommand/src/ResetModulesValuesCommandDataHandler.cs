/*
 * Moves the feature's values between the view model and the device through the feature script. A
 * read queues a request on the script. When the Values table arrives, the device's seconds are
 * turned into whole hours in the temporary model. A write encodes the current model into a
 * six-byte frame and, once the write is reported done, clears the reset flag. Script is cast to
 * ResetModulesValuesCommandScript for both directions.
 */
using System;
using System.Data;

using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureResetModulesValuesCommand;
using Utility;

class ResetModulesValuesCommandDataHandler : FeatureDataHandlerBase
{
	#region CONSTANTS	
	/// <summary>
	/// The device holds the lamp-up time in seconds, while the model shows hours.
	/// </summary>
	private const int SECONDS_PER_HOUR = 3600;
	#endregion

    public ResetModulesValuesCommandDataHandler(ResetModulesValuesCommandViewModel model) :
        base(model, FeatureSet.ResetModulesValuesCommand)
    {}

    #region PROPERTIES
    private ResetModulesValuesCommandViewModelData Data
    {
        get { return (ResetModulesValuesCommandViewModelData)Model; }
    }

    private ResetModulesValuesCommandViewModelData TmpData
    {
        get { return (ResetModulesValuesCommandViewModelData)TempModel; }
    }
	#endregion

    #region IFeatureDataHandler
    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(() =>
        {
            ((ResetModulesValuesCommandScript)Script).RequestRead(ReadNode);
        },
            FeatureSet.ResetModulesValuesCommand.Values);
    }

    /// <summary>
    /// The written handler is added for each write and removes itself after it has run once.
    /// </summary>
    public override void WriteConfiguration()
    {
        FeatureDataWritten += OnFeatureDataWritten;
        ExecuteReadWriteFunction(() =>
        {
                ((ResetModulesValuesCommandScript)Script).RequestWrite(DataModelToBinary(Data), WriteNode);
        },
            FeatureSet.ResetModulesValuesCommand.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.ResetModulesValuesCommand.Values)
        {
            DataTable tempDataTable = Script.GetData(FeatureSet.ResetModulesValuesCommand.Values);
            // Integer division truncates, so 7199 seconds gives 1 hour. Only the first row is
            // read.
            TmpData.SetLampUpTime.Value = (int)(tempDataTable.Rows[0].Field<uint>(FeatureSet.ResetModulesValuesCommand.SetLampUpTime) / SECONDS_PER_HOUR);
            TmpData.ResetEnabled.Value = tempDataTable.Rows[0].Field<bool>(FeatureSet.ResetModulesValuesCommand.ResetEnabled);
        }
    }

	#endregion

	#region PRIVATE METHODS

    /// <summary>
    /// Clearing the flag means the next write sends 0 in the reset byte unless the flag is set
    /// again.
    /// </summary>
    private void OnFeatureDataWritten(object sender, FeatureEventArgs e)
    {
        if (Data.ResetEnabled.Value)
        {
            // reset the value in the data model to false
            Data.ResetEnabled.Value = false;
        }
        // delete event handler after one-time use
        FeatureDataWritten -= OnFeatureDataWritten;
    }

    /// <summary>
    /// Byte 0 is fixed at 1, bytes 1 to 4 hold the seconds most significant first, and byte 5 is
    /// the reset flag as 0 or 1. For 24 hours, 86400 seconds is 0x00015180, giving 01 00 01 51 80
    /// followed by the flag.
    /// </summary>
    private static byte[] DataModelToBinary(ResetModulesValuesCommandViewModelData model)
    {
		uint setLampUpTimeSeconds = (uint)(model.SetLampUpTime.Value * SECONDS_PER_HOUR);

        var binaryData = new byte[6];
        binaryData[0] = 1;
        binaryData[1] = (byte)((setLampUpTimeSeconds >> 24) & 0xFF);
        binaryData[2] = (byte)((setLampUpTimeSeconds >> 16) & 0xFF);
        binaryData[3] = (byte)((setLampUpTimeSeconds >> 8) & 0xFF);
        binaryData[4] = (byte)(setLampUpTimeSeconds & 0xFF);
        binaryData[5] = Convert.ToByte(model.ResetEnabled.Value);
        return binaryData;
    }
    #endregion
}
