namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeSceneGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: the copy gets its own three parameters with the
        /// source's values.
        /// </summary>
        private ActiLumeSceneGroupData(ActiLumeSceneGroupData data)
            : this()
        {
            this.Copy(data);
        }
    }
}
