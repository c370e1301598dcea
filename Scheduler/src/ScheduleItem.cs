/*
 * Base class for every kind of schedule entry. It holds the timing, address and timeout attributes
 * shared by its four included subclasses, plus a change event that callers raise explicitly.
 */
using System;
using System.Xml.Serialization;
using NetworkLayout;

namespace Scheduler
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read these four subclasses wherever a ScheduleItem
    /// is expected, such as in a serialized item list.
    /// </summary>
    [XmlInclude(typeof(CmdItem))]
    [XmlInclude(typeof(BeginForItem))]
    [XmlInclude(typeof(EndForItem))]
    [XmlInclude(typeof(DcItem))]
    public abstract class ScheduleItem
    {
        #region Constructors

        protected ScheduleItem()
        {
            AddressType = default(AddressType);
            Address = string.Empty;
            TimeOut = 5000;
        }

        #endregion Constructors

        #region Events

        public event EventHandler PropertyChanged;

        #endregion Events

        #region Properties

        [XmlAttribute(AttributeName = "UseStartTime")]
        public bool UseStartTime { get; set; }

        [XmlAttribute(AttributeName = "StartTime")]
        public DateTime StartTime { get; set; }

        [XmlAttribute(AttributeName = "TimeOut")]
        public int TimeOut { get; set; }

        [XmlAttribute(AttributeName = "Address")]
        public string Address { get; set; }

        [XmlAttribute(AttributeName = "AddressType")]
        public AddressType AddressType { get; set; }

        /// <summary>
        /// Not serialized, so a response is never stored in or restored from a schedule file.
        /// </summary>
        [XmlIgnore]
        public string Response { get; set; }

        #endregion Properties

        #region Methods

        public virtual bool IsValid()
        {
            return true;
        }

        public void InvokePropertyChanged(object sender, EventArgs e)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion Methods
    }
}
