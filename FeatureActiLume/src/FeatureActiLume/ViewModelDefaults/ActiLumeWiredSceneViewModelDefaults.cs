using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// Defaults for the scene page of the wired controller.
    /// </summary>
    public static class ActiLumeWiredSceneViewModelDefaults
    {
        /// <summary>
        /// This value is also used as the key of the last DimBehaviors entry. Changing it moves
        /// that entry, and it must not collide with 0x00 or 0x02, or building the dictionary throws
        /// ArgumentException.
        /// </summary>
        public static int ManualDimLevelValue => 0x04;

        public static int MinDimLevel => 0x00;

        public static int MaxDimLevel => 0x15;

        /// <summary>
        /// Groups a scene holds when the node has no full functionality.
        /// </summary>
        public static int ValuesPerScene => 1;

        /// <summary>
        /// Keys of the scene's parameters: the group container and each group's two values.
        /// </summary>
        public static string GroupDataParameterName => "GroupData";

        public static string DimBehaviorParameterName => "DimBehavior";

        public static string DimLevelParameterName => "DimLevel";

        public static Dictionary<int, string> DimBehaviors => new Dictionary<int, string>
                                                            {
                                                                {0x00, "Scene_DimBehaviorLevel7"},
                                                                {0x02, "Scene_DimBehaviorAutomatic"},
                                                                {ManualDimLevelValue, "Scene_DimBehaviorLevel9"}
                                                            };
    }
}
