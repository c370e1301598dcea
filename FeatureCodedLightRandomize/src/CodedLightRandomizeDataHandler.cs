using System.Linq;
using FeatureCodedLightRandomize;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

/// <summary>
/// A class handling the reading and writing of the view model data to the device, and reading data from the device to the view model.
/// </summary>
class CodedLightRandomizeDataHandler : FeatureDataHandlerBase
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">A reference to the view model to be handled.</param>
    public CodedLightRandomizeDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CodedLightRandomize)
    {
    }

    #region Properties


    /// <summary>
    /// Casts generic <code>Model</code> object to a feature specific <code>CodedLightRandomizeViewModelData</code> object.
    /// </summary>
    private CodedLightRandomizeViewModelData CodedLightRandomizeModel
    {
        get
        {
            return (CodedLightRandomizeViewModelData)Model;
        }
    }
    #endregion

    #region Functions

    /// <summary>
    /// Writes data of this feature to device.
    /// Since the amount of parameters to write may vary according to the actual device and feature implementation,
    /// there's no common generic automatic implementation for writes, thus the feature writes the data on its own
    /// to the network node.
    /// </summary>
    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledFunction, FeatureSet.CodedLightRandomize.Enabled);
    }

    /// <summary>
    /// Loads feature-specific data from the data read from the device to the corresponding view model.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        switch (featureName)
        {
            default:
                break;
        }
    }

    #endregion

    #region Private Methods

    private void WriteEnabledFunction()
    {
        var script = Script;
        ((CodedLightRandomizeScript)script).DispatchEnabled(CodedLightRandomizeModel.FeatureEnabled, WriteNode);
    }

    #endregion
}
