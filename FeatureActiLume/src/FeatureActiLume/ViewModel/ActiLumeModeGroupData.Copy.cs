namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeModeGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: the copy gets its own six parameters with the source's
        /// values.
        /// </summary>
        public ActiLumeModeGroupData(ActiLumeModeGroupData data)
            : this(data.Name, data.ReadableName)
        {
            Copy(data);
        }
    }
}
