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

        private static readonly AccessLevel DefaultLevel = new AccessLevel(0, null);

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
        /// Opens the node with the known level of the given id (the ids the access level menu offers).
        /// </summary>
        public static void SetAccessLevel(int accessLevelId, NetworkNode node)
        {
            SetCustomAccessLevel(Levels.First(level => level.Id == accessLevelId), node);
        }

        /// <summary>
        /// Opens a node whose access mechanism is after-sale with the default level, which needs no
        /// known levels.
        /// </summary>
        public static void SetAfterSaleAccessLevel(NetworkNode node)
        {
            SetCustomAccessLevel(DefaultLevel, node);
        }

        /// <summary>
        /// Adds the default level (level 0 without password, the level used when a device names no
        /// other) to <see cref="Levels"/> unless a level 0 is known already.
        /// </summary>
        public static void AddDefaultKeys()
        {
            if (!Levels.Any(level => level.Id == DefaultLevel.Id))
            {
                Levels.Add(DefaultLevel);
            }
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
