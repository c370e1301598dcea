using CapabilitiesModule;
using DeviceLayerInterface;
using NetworkLayout;
using SecurityInterface;
using Utility;

namespace Security
{
    /// <summary>
    /// ORP (Operator Read Protection) through the device's access level: the level and its password
    /// are handed to <see cref="AccessControl"/>, which opens the node with them when communication
    /// with it starts.
    /// </summary>
    public class DefaultOrpStrategy : OrpStrategy
    {
        /// <summary>
        /// Only the Expert profile goes on without presenting a password.
        /// </summary>
        public override bool UserNeedToPresentPassword(ApplicationProfile profile)
        {
            return profile != ApplicationProfile.Expert;
        }

        /// <summary>
        /// Sets the password; a null password is handed on as no password.
        /// </summary>
        public override void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node)
        {
            SetPassword(new AccessLevel(accessLevelId, password == null ? null : new SimpleAccessLevelPassword(password)), node);
        }

        /// <summary>
        /// Opens the node with the given access level, so the read protection is bypassed.
        /// </summary>
        public override void SetPassword(AccessLevel accessLevel, NetworkNode node)
        {
            AccessControl.SetCustomAccessLevel(accessLevel, node);
            InvokePasswordSet(OemProtectionStatus.BypassProtected, string.Empty);
        }
    }
}
