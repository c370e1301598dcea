/*
 * Exposes this feature's identity strings, each read from StringResources by a fixed integer key
 * on every access.
 */
namespace Utility
{
    public class ActiLumeFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// FeatureId, LongName and ShortName all use key 40689, so they return the same string.
        /// </summary>
        public string FeatureId
        {
            get { return StringResources.Get(40689); }
        }

        public string LongName
        {
            get { return StringResources.Get(40689); }
        }

        public string ShortName
        {
            get { return StringResources.Get(40689); }
        }

        public ActiLumeFeatures()
        {
        }
    }
}
