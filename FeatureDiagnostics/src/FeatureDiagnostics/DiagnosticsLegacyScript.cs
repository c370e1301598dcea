/*
 * A diagnostics script marked obsolete that reports no memory banks and cannot read node-specific
 * diagnostics; its one addition lets outside code raise the base class's feature-received event.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using System;

namespace FeatureDiagnostics
{
    [Obsolete]
    public class DiagnosticsLegacyScript : DiagnosticsScript
    {
        public DiagnosticsLegacyScript(ICommunicationManager commManager) : base(commManager) { }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>();
        }

        /// <summary>
        /// Public wrapper so callers outside the class hierarchy can fire the protected base event
        /// with a result.
        /// </summary>
        public void InvokeFeatureReceived(string featureName, NetworkNode node, bool result)
        {
            InvokeFeatureReceivedEvent(featureName, node, result);
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // Any path that reaches this override fails, since this script has nothing to read.
            throw new NotSupportedException();
        }
    }
}
