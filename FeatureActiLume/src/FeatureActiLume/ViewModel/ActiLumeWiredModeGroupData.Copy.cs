using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredModeGroupData
    {
        /// <summary>
        /// The change raised once after a whole group is copied.
        /// </summary>
        private const ParameterChangedEventArgs.PropertyName BindablePropertyName = ParameterChangedEventArgs.PropertyName.Value;

        /// <summary>
        /// Copy constructor used by Clone: the copy gets its own six parameters with the source's
        /// limits and values.
        /// </summary>
        /// <param name="data">The group to copy.</param>
        public ActiLumeWiredModeGroupData(ActiLumeWiredModeGroupData data)
            : this(data.Name, data.ReadableName)
        {
            Copy(data);
        }
    }
}
