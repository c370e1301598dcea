namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds one channel's preset of a scene; the script reads and writes one per channel.
    /// </summary>
    public class ActiLumeSceneData
    {
        internal int GroupDimLevel { set; get; }
        internal bool GroupEnableDaylight { set; get; }
        internal bool GroupOverrideDaylight { set; get; }
    }
}
