/*
 * Builds the update executor for a device tree based on the protocol type of its root node. The
 * ArtNet and DALI over IP branches wire the same chain: one view model holding the root as
 * broadcast node, an OEM protection strategy and a protocol script both taken from the shared
 * communication manager instance, a data handler given the script, and an executor given the view
 * model, handler, strategy and cancellation token. Any other protocol yields null, so callers must
 * check the result.
 */
using System.Threading;
using CommLayer;
using FeatureGenerics.Interfaces;
using FeatureSoftwareUpdateArtNet;
using FeatureSoftwareUpdateDali;
using NetworkLayout;
using Security.Factory;
using SecurityInterface;
using SoftwareUpdateInterface;

namespace SoftwareUpdate
{
    /// <summary>
    /// software update factory.
    /// </summary>
    public static class SoftwareUpdateFactory
    {
        /// <summary>
        /// Gets SoftwareUpdateExecutor.
        /// </summary>
        /// <param name="cancellationToken">cancellationToken.</param>
        /// <param name="rootNode">device upgrade root node.</param>
        /// <returns>SoftwareUpdate.</returns>
        public static ISoftwareUpdateExecutor CreateSoftwareUpdateExecutor(CancellationToken cancellationToken, NetworkNode rootNode)
        {
            ISoftwareUpdateExecutor software;
            
            // The same view model instance goes to both the data handler and the executor, so they
            // share update state through it.
            SoftwareUpdateViewModel softwareUpdateViewModel = new SoftwareUpdateViewModel();
            softwareUpdateViewModel.BroadCastNode = rootNode;
            if (rootNode.Type == ProtocolType.ArtNetProtocol)
            {
                IOrpStrategy orpState = OemProtectionStrategyFactory.GetOrpStrategy(CommunicationManager.Instance);
                IFeatureScript script = new SoftwareUpdateArtNetScript(CommunicationManager.Instance);
                SoftwareUpdateArtNetDataHandler dataHandler = new SoftwareUpdateArtNetDataHandler(softwareUpdateViewModel) { Script = script };
                software = new SoftwareUpdateArtNetExecutor(softwareUpdateViewModel, dataHandler, orpState, cancellationToken);
            }
            else if (rootNode.Type == ProtocolType.DaliOverIpProtocol)
            {
                IOrpStrategy orpState = OemProtectionStrategyFactory.GetOrpStrategy(CommunicationManager.Instance);
                IFeatureScript script = new SoftwareUpdateDaliScript(CommunicationManager.Instance);
                SoftwareUpdateDaliDataHandler dataHandler = new SoftwareUpdateDaliDataHandler(softwareUpdateViewModel) { Script = script };
                software = new SoftwareUpdateDaliExecutor(softwareUpdateViewModel, dataHandler, orpState, cancellationToken);
            }
            else
            {
                // Null marks an unsupported protocol; no exception is thrown here.
                software = null;
            }

            return software;
        }
    }
}
