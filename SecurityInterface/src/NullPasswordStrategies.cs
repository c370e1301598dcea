using CommLayer;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;

namespace SecurityInterface
{
    #region OWP Interface

    /// <summary>
    /// OWP (Operator Write Password) protection is implemented with using this interface.
    /// </summary>
    public class NullOwpStrategy : OwpStrategy
    {
        /// <summary>
        /// Verifies the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="commManager">The comm manager.</param>
        /// <param name="setPassword">if set to <c>true</c> [set password].</param>
        public override void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            InvokePasswordVerified(OemProtectionStatus.None, string.Empty);
        }


        /// <summary>
        /// Verifies the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="commManager">The comm manager.</param>
        /// <param name="setPassword">if set to <c>true</c> [set password].</param>
        public override void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            
               InvokePasswordVerified(OemProtectionStatus.None, string.Empty);
           


        }


        /// <summary>
        /// Ends the communication.
        /// </summary>
        /// <param name="commManager">The comm manager.</param>
        /// <param name="devLayer">The dev layer.</param>
        public override void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer)
        {
        }
    }

    #endregion OWP Interface

    #region ORP Interface

    /// <summary>
    /// ORP (Operator Read Protection) can be used with this interface.
    /// </summary>
    public class NullOrpStrategy : OrpStrategy
    {
        /// <summary>
        /// Determines whether the user needs to present a password to proceed.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <returns>
        ///   <c>true</c> if the user needs to present a password; otherwise, <c>false</c>.
        /// </returns>
        public override bool UserNeedToPresentPassword(ApplicationProfile profile)
        {
            return false;
        }


        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="accessLevelId">The access level id.</param>
        /// <param name="password">The password.</param>
        /// <param name="profile">The profile.</param>
        public override void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node)
        {
            InvokePasswordSet(OemProtectionStatus.None, string.Empty);
        }


        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="accessLevel">The access level.</param>
        /// <param name="node">The node.</param>
        public override void SetPassword(AccessLevel accessLevel, NetworkNode node)
        {
            InvokePasswordSet(OemProtectionStatus.None, string.Empty);
        }
    }

    #endregion ORP Interface
}
