using System.Windows.Forms;
using FeatureFieldTaskTuning;
using FeatureOccupancyDaylight;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the combined field task tuning and occupancy/daylight feature: the occupancy
    /// and daylight view above the task tuning view, each bound to its own view model.
    /// </summary>
    internal class FttOsDhView : UserControl
    {
        internal FttOsDhView(OccupancyDaylightViewModel occupancyDaylightViewModel, FieldTaskTuningViewModel fieldTaskTuningViewModel, IPrivilegesAdapter privileges)
        {
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            layout.Controls.Add(new OccupancyDaylightView(occupancyDaylightViewModel, privileges));
            layout.Controls.Add(new FieldTaskTuningView(fieldTaskTuningViewModel, privileges));
            Controls.Add(layout);
        }
    }
}
