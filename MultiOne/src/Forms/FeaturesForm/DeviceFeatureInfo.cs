/*
 * Pairs the control shown for one device with that device's ordered list of feature entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MultiOne.Forms.FeaturesForm
{
    public class DeviceFeatureInfo
    {
        public Control Control { get; set; }
        public LinkedList<MultiOneFeatureInfo> Features { get; set; }
    }
}
