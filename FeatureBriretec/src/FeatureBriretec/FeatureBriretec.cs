using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using System.Linq;
using Utility;

namespace FeatureBriretec
{
    public class FeatureBriretec : IFeaturePlugin
    {
        #region Properties
        public string FeatureId => FeatureSet.Briretec.FeatureId;

        #endregion Properties

        #region IFeaturePlugin

        /// <summary>
        /// The part holds one script, FeatureBankHandler, which reads and writes all BRIRETEC,
        /// PWM and LANRALIN values; it is given for every script id.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new FeatureBankHandler(commManager);
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.Briretec.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new BriretecViewModel(FeatureSet.Briretec.FeatureId, FeatureSet.Briretec.ShortName, featureVersion);
        }

        /// <summary>
        /// Takes the limits of the Briretec value and the LANRALIN PWM points the device reports;
        /// a value the device does not report is left as it is. The model is validated afterwards.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (viewModel == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            var model = viewModel as BriretecViewModelData;
            if (model == null)
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));

            if (properties?.BriretecValueMin != null)
                model.BriretecValue.Min = properties.BriretecValueMin.Value;
            if (properties?.BriretecValueMax != null)
                model.BriretecValue.Max = properties.BriretecValueMax.Value;

            if (properties is DeviceLayerInterface.FeatureProperties.IPropertiesLanralinPwm pwm && pwm.LanralinPwmNumberOfPoints != null)
            {
                model.NumberOfPoints = pwm.LanralinPwmNumberOfPoints.Value;
                // Null points are skipped, as in the LANRALIN feature.
                model.LanralinValues = new[] { pwm.LanralinPwmCurrentPoint1, pwm.LanralinPwmCurrentPoint2, pwm.LanralinPwmCurrentPoint3, pwm.LanralinPwmCurrentPoint4 }
                    .Where(p => p != null).Select(p => p.Value).ToList();
                model.PwmWidthValues = new[] { pwm.LanralinPwmPulseWidthPoint1, pwm.LanralinPwmPulseWidthPoint2, pwm.LanralinPwmPulseWidthPoint3, pwm.LanralinPwmPulseWidthPoint4 }
                    .Where(p => p != null).Select(p => p.Value).ToList();
            }

            model.Validate();
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new BriretecDataHandler(viewModel as BriretecViewModel);
        }

        #endregion IFeaturePlugin
    }
}
