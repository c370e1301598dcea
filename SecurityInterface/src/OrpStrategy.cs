using System;

using Utility;
using NetworkLayout;
using DeviceLayerInterface;

namespace SecurityInterface
{
    /// <summary>
    /// OEM ORP(Operator Read Password) algorithm is implemented with this interface.
    /// </summary>
    public abstract class OrpStrategy : IOrpStrategy
    {
        public event EventHandler<OemProtectionEventArgs> PasswordSet;




        /// <summary>
        /// Determines whether the user needs to present a password to proceed.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <returns>
        ///   <c>true</c> if the user needs to present a password; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool UserNeedToPresentPassword(ApplicationProfile profile);


        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="accessLevelId">The access level id.</param>
        /// <param name="password">The password.</param>
        /// <param name="profile">The profile.</param>
        public abstract void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node);


        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="accessLevel">The access level.</param>
        /// <param name="node">The node.</param>
        public abstract void SetPassword(AccessLevel accessLevel, NetworkNode node);

        protected void InvokePasswordSet(OemProtectionStatus result, string message)
        {
            EventHandler<OemProtectionEventArgs> temp = PasswordSet;

            if (temp != null)
                temp(this, new OemProtectionEventArgs(result, message));
        }
    }
}
