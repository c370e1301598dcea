namespace MultiOne.Privileges
{
    using PrivilegesWrapper;
    using Utility;

    /// <summary>
    /// The cloud backend the program downloads its factory data from.
    /// </summary>
    internal enum CloudDatabase
    {
        ComponentCloud,
        Cpp
    }

    /// <summary>
    /// Holds the licence privileges of the running program; every answer comes from the licence
    /// library through <see cref="PrivilegesAdapter"/>.
    /// </summary>
    internal class PrivilegesController
    {
        private readonly ApplicationProfile _applicationProfile;

        internal PrivilegesController(ApplicationProfile applicationProfile)
        {
            _applicationProfile = applicationProfile;
        }

        /// <summary>
        /// Null until <see cref="InitPrivileges"/> has run.
        /// </summary>
        internal IPrivilegesAdapter Privileges { get; private set; }

        /// <summary>
        /// Connects to the licence library; the main form calls this first when it loads.
        /// </summary>
        internal void InitPrivileges()
        {
            Privileges = new PrivilegesAdapter();
        }

        internal ProxyResult UpdateProxy(string address)
        {
            return Privileges.UpdateProxySettings(address);
        }
    }
}
