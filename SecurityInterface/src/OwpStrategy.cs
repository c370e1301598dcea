using System;

using CommLayer;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;

namespace SecurityInterface
{
    /// <summary>
    /// OEM OWP(Operator Write Password) Algorithm is implemented with this interface.
    /// </summary>
    public abstract class OwpStrategy
    {
        public event EventHandler<OemProtectionEventArgs> PasswordVerified;


        /// <summary>
        /// Verifies the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="commManager">The comm manager.</param>
        /// <param name="setPassword">if set to <c>true</c> [set password].</param>
        public abstract void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword,NetworkNode node);


        /// <summary>
        /// Verifies the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="commManager">The comm manager.</param>
        /// <param name="setPassword">if set to <c>true</c> [set password].</param>
        public abstract void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword,NetworkNode node);


        public abstract void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer);


        protected void InvokePasswordVerified(OemProtectionStatus result, string message)
        {
            EventHandler<OemProtectionEventArgs> temp = PasswordVerified;

            if (temp != null)
                temp(this, new OemProtectionEventArgs(result, message));

            return;
        }
    }
}
