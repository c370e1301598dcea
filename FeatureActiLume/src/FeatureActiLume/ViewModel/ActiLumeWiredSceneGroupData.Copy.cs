namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredSceneGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: the copy gets its own two parameters with the source's
        /// limits and values.
        /// </summary>
        private ActiLumeWiredSceneGroupData(ActiLumeWiredSceneGroupData data)
            : this()
        {
            this.Copy(data);
        }
    }
}
