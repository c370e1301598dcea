using System.Xml.Serialization;

namespace Scheduler
{
    /// <summary>
    /// Starts a loop; the items up to the matching EndForItem run MaxCount times.
    /// </summary>
    [XmlType(TypeName = "BeginForItem")]
    public class BeginForItem : ScheduleItem
    {
        private int _maxCount;

        [XmlAttribute(AttributeName = "MaxCount")]
        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                _maxCount = value;
                InvokePropertyChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Passes completed in the current run; not saved.
        /// </summary>
        [XmlIgnore]
        public int CurrCount { get; set; }
    }

    /// <summary>
    /// Ends the loop opened by the nearest unmatched BeginForItem before it.
    /// </summary>
    [XmlType(TypeName = "EndForItem")]
    public class EndForItem : ScheduleItem
    {
    }
}
