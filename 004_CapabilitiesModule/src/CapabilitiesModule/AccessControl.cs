namespace CapabilitiesModule
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DeviceLayerInterface;
    using NetworkLayout;

    /// <summary>
    /// The access levels known to the program and the level each node is opened with. Every set
    /// or reset is reported through <see cref="AccessLevelSet"/> with the node it was done for.
    /// </summary>
    public static class AccessControl
    {
        private static readonly Dictionary<NetworkNode, AccessLevel> NodeLevels = new Dictionary<NetworkNode, AccessLevel>();

        public static event EventHandler<AccessLevelSetEventArgs> AccessLevelSet;

        /// <summary>
        /// The known access levels; empty when none are configured.
        /// </summary>
        public static List<AccessLevel> Levels { get; } = new List<AccessLevel>();

        /// <summary>
        /// Opens the node with the highest known access level.
        /// </summary>
        /// <param name="description">What the level is set for.</param>
        public static void SetAccessLevel(string description, NetworkNode node)
        {
            SetCustomAccessLevel(Levels.OrderBy(level => level.Id).Last(), node);
        }

        /// <summary>
        /// Opens the node with the given level, which need not be one of <see cref="Levels"/>.
        /// </summary>
        public static void SetCustomAccessLevel(AccessLevel accessLevel, NetworkNode node)
        {
            NodeLevels[node] = accessLevel;
            OnAccessLevelSet(node);
        }

        /// <summary>
        /// Puts the node back to no access level.
        /// </summary>
        public static void ResetAccessLevel(NetworkNode node)
        {
            NodeLevels.Remove(node);
            OnAccessLevelSet(node);
        }

        private static void OnAccessLevelSet(NetworkNode node)
        {
            AccessLevelSet?.Invoke(null, new AccessLevelSetEventArgs(node));
        }
    }
}
