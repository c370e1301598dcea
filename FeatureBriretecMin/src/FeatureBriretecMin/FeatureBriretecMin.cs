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

namespace FeatureBriretecMin
{
    public class FeatureBriretecMin : IFeaturePlugin
    {
        #region Properties
        public string FeatureId => FeatureSet.BriretecMin.FeatureId;

        #endregion Properties

        #region IFeaturePlugin

        /// <summary>
        /// Only the BriretecMinValue script id gets a script; any other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.BriretecMin.BriretecMinValue)
            {
                return new BankAccessor(commManager);
            }

            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.BriretecMin.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new BriretecMinViewModel(FeatureSet.BriretecMin.FeatureId, FeatureSet.BriretecMin.ShortName, featureVersion);
        }

        /// <summary>
        /// The minimum shares the limits of the Briretec value the device reports; a limit the
        /// device does not report is left as it is. The model is validated afterwards.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (viewModel == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            var model = viewModel as BriretecMinViewModelData;
            if (model == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));

            if (properties?.BriretecValueMin != null)
                model.BriretecMinValue.Min = properties.BriretecValueMin.Value;
            if (properties?.BriretecValueMax != null)
                model.BriretecMinValue.Max = properties.BriretecValueMax.Value;

            model.Validate();
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new BriretecMinDataHandler(viewModel as BriretecMinViewModel);
        }

        #endregion IFeaturePlugin
    }
}
