using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Scheduler
{
    [XmlType(TypeName = "DCItem")]
    public class DcItem : ScheduleItem
    {
        #region Private data members

        // These have weird initializations because Scheduler files don't include these elements,
        // and the constructor is not getting called when deserializing an instance
        private string _dc = string.Empty;
        /// <summary>
        /// Deserialization skips the constructor and saved files may omit these attributes, so
        /// these defaults must keep _data, _dataString and _dataSize consistent: three zero bytes
        /// for size 3.
        /// </summary>
        private string _field = string.Empty;
        private byte[] _data = new byte[3];
        private string _dataString = "00-00-00";
        private int _dataSize = 3;
        private string _toDc = string.Empty;
        private string _toField = string.Empty;
        private DcItemType _type;
        private bool _dataCorrectlyParsed;

        #endregion

        public DcItem()
        { }


        #region Event Handling

        /// <summary>
        /// Event to track the error while parsing input data string
        /// </summary>
        public event EventHandler<ParseErrorEventArgs> DataParseErrorOccurred;

        #endregion


        #region Properties

        [XmlAttribute(AttributeName = "Type")]
        public DcItemType ItemType
        {
            get { return _type; }
            set
            {
                _type = value;
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        [XmlAttribute(AttributeName = "DC")]
        public string Dc
        {
            get { return _dc; }
            set
            {
                // Null is stored as empty so ToString and parsing never meet a null field.
                _dc = value ?? string.Empty;
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        [XmlAttribute(AttributeName = "Addr")]
        public string Field
        {
            get { return _field; }
            set
            {
                _field = value ?? string.Empty;
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        [XmlAttribute(AttributeName = "ToDC")]
        public string ToDc
        {
            get { return _toDc; }
            set
            {
                _toDc = value ?? string.Empty;
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        [XmlAttribute(AttributeName = "ToAddr")]
        public string ToField
        {
            get { return _toField; }
            set
            {
                _toField = value ?? string.Empty;
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        [XmlAttribute(AttributeName = "DataSize")]
        public int DataSize
        {
            get { return _dataSize; }
            set
            {
                // A changed size is parsed again so that DataArray always holds _dataSize bytes.
                if (_dataSize != value)
                {
                    _dataSize = value;
                    ParseData();
                }
            }
        }

        [XmlAttribute(AttributeName = "Data")]
        public string Data
        {
            get { return _dataString; }
            set
            {
                // ParseData runs before the change notification so listeners read the DataArray
                // built from the new text.
                _dataString = value;
                ParseData();
                InvokePropertyChanged(this, new EventArgs());
            }
        }

        [XmlIgnore]
        public byte[] DataArray
        {
            get { return _data; }
        }

        [XmlIgnore]
        public bool ShowMemoryBankDetails { get; set; }

        #endregion


        #region Methods

        /// <summary>
        /// Tell user about DC command details, on Schedule Item
        /// </summary>
        public override string ToString()
        {
            string dcItemString = "DC ";

            if (ShowMemoryBankDetails)
            {
                // The enum name, such as Read or Copy, follows the "DC " prefix.
                dcItemString += ItemType;

                switch (ItemType)
                {
                    case DcItemType.Read:
                        dcItemString += " " + Field + " " + Dc;
                        break;

                    case DcItemType.Write:
                    case DcItemType.Verify:
                        dcItemString += " " + Field + " " + Data;
                        break;

                    case DcItemType.Copy:
                        dcItemString += " " + Field + " " + Dc + " -> " + ToField + " " + ToDc;
                        break;

                    // Values outside the declared enum members, for example from a hand-edited
                    // file, still show the field.
                    default:
                        dcItemString += " " + Field;
                        break;
                }
            }

            return dcItemString;
        }

        /// <summary>
        /// Function to compute byte (stored in _data) value from string (_dataString)
        /// </summary>
        private void ParseData()
        {
            // If data string has more bytes than the data size
            if (_dataString.Contains("-") && _dataString.Count(x => x == '-') + 1 > _dataSize)
            {
                // Input with more dash-separated bytes than the data size is rejected before any
                // array is built, because a longer list would overrun parsedData.
                _dataCorrectlyParsed = false;
                OnDataParseError(string.Format(SchedulerResources.rq, _dataSize));
                return;
            }

            // A new buffer is used, so a failed parse leaves the previous _data in place and the
            // error is only reported. Missing trailing bytes stay zero.
            byte[] parsedData = new byte[_dataSize];

            // If data is pure numeric bytes
            if ((_dataString.Contains("-") && TryParseByteData(ref parsedData)) ||

                // Else if any memory bank command has been passed which is not standard
                (!_dataString.Contains("-") && TryParseMemoryBankData(ref parsedData)))
            {
                _dataCorrectlyParsed = true;
                _data = parsedData;
            }
        }

        /// <summary>
        /// Parse string data and convert it into byte array (separated by "-"), no memory bank operations
        /// </summary>
        /// <param name="parsedData">Resultant parsed data</param>
        /// <returns>True if parsed correctly</returns>
        private bool TryParseByteData(ref byte[] parsedData)
        {
            // The count check in ParseData guarantees splitParameters.Length <= _dataSize, so
            // parsedData[i] stays in range.
            string[] splitParameters = _dataString.Split(new char[] { '-' });

            // Parsing for loop
            for (int i = 0; i < splitParameters.Length; i++)
            {
                // Only need byte data, simple assumption
                if (!byte.TryParse(splitParameters[i], out byte tempByte) &&
                    !byte.TryParse(splitParameters[i], NumberStyles.HexNumber, null, out tempByte))
                {
                    _dataCorrectlyParsed = false;
                    OnDataParseError(string.Format(SchedulerResources.rs, splitParameters[i]));
                    return false;
                }

                parsedData[i] = tempByte;
            }

            return true;
        }

        /// <summary>
        /// Parse data string if this has memory bank operations
        /// </summary>
        /// <returns></returns>
        private bool TryParseMemoryBankData(ref byte[] parsedData)
        {
            // Text without a '-' must be a plain unsigned decimal number.
            if (!ulong.TryParse(_dataString, out ulong dataValue))
            {
                _dataCorrectlyParsed = false;
                OnDataParseError(string.Format(SchedulerResources.rt, _dataString));
                return false;
            }

            // Let the maximum possible addresses to 64 bit integer
            if (!VerifyFieldValue(dataValue, out ulong maxValue))
            {
                _dataCorrectlyParsed = false;
                OnDataParseError(string.Format(SchedulerResources.rr, _dataString, maxValue));
                return false;
            }

            // Prepare the bytes
            var bytes = BitConverter.GetBytes(dataValue);

            // The bytes are put in big-endian order so the low-order bytes sit at the end. For
            // example, 258 with size 3 becomes 00-01-02.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            // Copy the necessary address from 64 bit variable to returning byte array
            int byteIndex = bytes.Length - _dataSize;

            // Sizes above 8 would give a negative index. In that case the copy is skipped and the
            // buffer stays all zero.
            if (byteIndex >= 0)
                Array.Copy(bytes, byteIndex, parsedData, 0, _dataSize);

            return true;
        }

        /// <summary>
        /// Verify if the specified value is valid for the declared data size for current field
        /// </summary>
        /// <param name="value">Current data value</param>
        /// <param name="maxValue">Maximum value allowed by this data size</param>
        /// <returns>True if field value is according to data size</returns>
        private bool VerifyFieldValue(ulong value, out ulong maxValue)
        {
            // Shifting left by the data size in bits clears the bits that the value is allowed to
            // use, so any bit left set is out of range. For example, with size 2 the mask starts
            // at bit 16, so 65535 passes and 70000 fails.
            ulong maxNumber = UInt64.MaxValue;

            // Just simple binary math to calculate max based on data size
            maxNumber = _dataSize >= 8 ? 0UL : maxNumber << _dataSize * 8;

            // Send the final complimented value as max value, for showing in the error columns
            maxValue = ~maxNumber;

            // The value should be zero if proper variable size is selected e.g. 0xFFFF for data size 2
            return (value & maxNumber) == 0;
        }

        /// <summary>
        /// To handle the data parse error and notify the UI
        /// </summary>
        private void OnDataParseError(string message)
        {
            // The handler is copied to a local so it cannot become null between the check and the
            // call when a subscriber is removed.
            var handler = DataParseErrorOccurred;

            if (handler == null)
                return;

            handler(this, new ParseErrorEventArgs(message));
        }

        #endregion


        /// <summary>
        /// These numeric values are part of the saved Type attribute and must not be renumbered.
        /// </summary>
        public enum DcItemType
        {
            Read = 0,
            Write = 1,
            Verify = 2,
            Copy = 3
        }
    }
}
