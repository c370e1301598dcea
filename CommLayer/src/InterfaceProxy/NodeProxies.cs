using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    /// <summary>
    /// Each call resolves the handler of the node's protocol; a handler without the capability
    /// makes the call a no-op with a false, empty or null answer.
    /// </summary>
    public class CommunicationInterfaceProxy
    {
        private readonly ICommunicationManager _commManager;

        public CommunicationInterfaceProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public void EnablePowerSupply(NetworkNode node)
        {
            var communicationInterface = _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as ICommunicationInterface;
            communicationInterface?.SwitchPowerSupply(true);
        }
    }

    public class NodePropertiesProxy
    {
        private readonly ICommunicationManager _commManager;

        public NodePropertiesProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public void ReadNodeProperties(NetworkNode node)
        {
            var nodeProperties = _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as INodeProperties;
            if (nodeProperties != null && nodeProperties.SupportsPropertyReading(node))
            {
                nodeProperties.ReadNodeProperties(node);
            }
        }

        public string GetUniqueChipId(NetworkNode node)
        {
            var nodeProperties = _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as INodeProperties;
            return nodeProperties?.GetUniqueChipId(node);
        }
    }

    public class RevealingProxy
    {
        private readonly ICommunicationManager _commManager;

        public RevealingProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public bool SupportsRevealing(NetworkNode node)
        {
            return node != null && GetRevealing(node)?.SupportsRevealing(node) == true;
        }

        public bool Reveal(NetworkNode node)
        {
            return GetRevealing(node)?.Reveal(node) == true;
        }

        private IRevealing GetRevealing(NetworkNode node)
        {
            return _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as IRevealing;
        }
    }

    public class UniverseProxy
    {
        private readonly IUniverse _universe;

        public UniverseProxy(ICommunicationManager commManager)
        {
            // Like the discovery proxies, the handler is the one current at construction.
            _universe = commManager.GetCommunicationHandler(commManager.CurrentCommType) as IUniverse;
        }

        public List<int> GetUniverses()
        {
            return _universe?.GetUniverses() ?? new List<int>();
        }

        public void ChangeUniverse(int universe)
        {
            _universe?.ChangeUniverse(universe);
        }
    }
}
