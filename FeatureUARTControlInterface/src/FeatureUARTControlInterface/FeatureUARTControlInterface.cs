using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureUARTControlInterface
{
    /// <summary>
    /// Plug-in entry point of the UART control interface feature.
    /// </summary>
    public class FeatureUARTControlInterface : IFeaturePlugin
    {
        // The device data that names this feature's script is not in this source tree; the
        // feature's id stands as the script id.
        private static string ScriptId => FeatureSet.UART.FeatureId;

        public string FeatureId
        {
            get { return FeatureSet.UART.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other script id yields null, which callers must handle.
            if (scriptId == ScriptId)
            {
                return new UartMemoryBankHandler(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new UARTViewModel(FeatureSet.UART.FeatureId, FeatureSet.UART.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            UARTViewModelInitializer.Initialize(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new UartDataHandler(viewModel);
        }
    }
}
