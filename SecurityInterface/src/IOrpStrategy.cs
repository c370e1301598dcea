using System;

using NetworkLayout;
using DeviceLayerInterface;

namespace SecurityInterface
{
    /// <summary>
    /// ORP (Operator Read Password): sets the access level password of a device; the outcome arrives through <see cref="PasswordSet"/>.
    /// </summary>
    public interface IOrpStrategy
    {
        event EventHandler<OemProtectionEventArgs> PasswordSet;

        void SetPassword(AccessLevel accessLevel, NetworkNode node);
    }
}
