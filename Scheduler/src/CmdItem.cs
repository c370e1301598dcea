using System;
using System.Xml.Serialization;

namespace Scheduler
{
    /// <summary>
    /// A schedule item that sends one command, with its data bytes, to the device.
    /// </summary>
    [XmlType(TypeName = "CmdItem")]
    public class CmdItem : ScheduleItem
    {
        private int _cmdId;
        private byte[] _data = new byte[0];

        [XmlAttribute(AttributeName = "CmdId")]
        public int CmdId
        {
            get { return _cmdId; }
            set
            {
                _cmdId = value;
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Saved with the item, so an id the commands dictionary does not know keeps this name.
        /// </summary>
        [XmlAttribute(AttributeName = "CmdName")]
        public string CmdName { get; set; }

        [XmlAttribute(AttributeName = "Data")]
        public byte[] DataArray
        {
            get { return _data; }
            set
            {
                _data = value ?? new byte[0];
                InvokePropertyChanged(this, new EventArgs());
            }
        }
    }
}
