using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using Utility;

namespace FeatureDali202
{
    public class FeatureDali202 : IFeaturePlugin
    {
        #region Properties
        public string FeatureId => FeatureSet.Dali202.FeatureId;

        #endregion Properties

        #region IFeaturePlugin

        /// <summary>
        /// The part holds only the abstract Dali202FeatureScript; the device commands of its reads
        /// and of the auto-test write are in no file of this part, so no script is given.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Dali202.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali202ViewModel(FeatureSet.Dali202.FeatureId, FeatureSet.Dali202.ShortName, featureVersion);
        }

        /// <summary>
        /// The device properties hold nothing for DALI 202; the model is only checked and validated.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (viewModel == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            var model = viewModel as Dali202ViewModelData;
            if (model == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));

            model.Validate();
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new Dali202DataHandler(viewModel as Dali202ViewModel);
        }

        #endregion IFeaturePlugin
    }
}
