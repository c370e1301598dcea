using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWirelessModeGroupData
    {
        /// <summary>
        ///     Copy constructor used by Clone: the copy gets its own occupancy mode parameter.
        /// </summary>
        public ActiLumeWirelessModeGroupData(ActiLumeWirelessModeGroupData data) : base(data.Name, string.Empty)
        {
            _parameters = new Dictionary<string, Parameter>();
            _occupancyMode = (Parameter<int>)data.OccupancyMode.Clone();

            PrepareViews();

            RegisterToParameterChanged();
        }
    }
}
