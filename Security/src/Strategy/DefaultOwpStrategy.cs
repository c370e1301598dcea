using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using SecurityInterface;
using Utility;

namespace Security
{
    /// <summary>
    /// OWP (Operator Write Password) for a channel without the OWP feature's data (GSM): no password
    /// command is known there, so every verification reports <see cref="OemProtectionStatus.NotSupported"/>.
    /// </summary>
    public class DefaultOwpStrategy : OwpStrategy
    {
        public override void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            InvokePasswordVerified(OemProtectionStatus.NotSupported, string.Empty);
        }

        public override void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            InvokePasswordVerified(OemProtectionStatus.NotSupported, string.Empty);
        }

        public override void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer)
        {
        }
    }
}
