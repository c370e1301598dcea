/*
 * Holds one channel's scene dim level and dim behaviour values.
 */
namespace FeatureActiLume.Scripts
{
    public class ActiLumeWiredSceneData
    {
        internal int DimLevel { set; get; }
        internal int DimBehavior { set; get; }
    }
}
