/*
 * Plugs the EOL feature into the framework by creating its scripts, view model and data handler.
 * GetScript selects a script class from a fixed id string. GetViewModel always builds an
 * EOLViewModel with the feature's own id and short name. GetDataHandler wraps that view model in
 * an EolDataHandler.
 */
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using static Utility.FeatureSet;

namespace FeatureEol
{
    public partial class FeatureEol : IFeaturePlugin
    {
        public string FeatureId => Eol.FeatureId;

        /// <summary>
        /// Each known script id maps to one concrete script type; an unknown id returns null rather
        /// than throwing. The three scripts are the ones of CompressorFactory.cs, in their order
        /// there.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == "FeatureEol.GetEolValueScript")
            {
                return new PrimaryMemoryDevice(commManager);
            }
            if (scriptId == "FeatureEol.SetEolValueScript")
            {
                return new SecondaryMemoryDevice(commManager);
            }
            if (scriptId == "FeatureEol.SetEolModeScript")
            {
                return new ExtendedMemoryDevice(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; Eol.FeatureId and
            // Eol.ShortName are always used.
            return new EOLViewModel(Eol.FeatureId, Eol.ShortName, featureVersion);
        }

        /// <summary>
        /// Does nothing; the view model keeps the defaults set by its constructor.
        /// </summary>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model that is not an EOLViewModel is passed on as null because of the as
            // cast.
            return new EolDataHandler(viewModel as EOLViewModel);
        }
    }
}
