/*
 * Pairs a summary panel with a linked list of feature infos for one device.
 */
using System.Collections.Generic;
using MultiOne.Forms.Summary;

namespace MultiOne.Forms
{
    class DeviceFeatureInfo
    {
        public SummaryPanel Summary { get; set; }
        public LinkedList<MultiOneFeatureInfo> Features { get; set; }
    }
}
