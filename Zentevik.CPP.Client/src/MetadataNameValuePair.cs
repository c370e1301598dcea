using System.Linq;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for representing a metadata consisting of a  key-value pair
    /// </summary>
    public class MetadataNameValuePair
    {
        private string name;  // Key
        private string value; // Value associated with the key

        /// <summary>
        /// Manual copy constructor of MetadataNameValuePair class
        /// </summary>
        /// <param name="srcObjRef">Source metadata pair to be copied from</param>
        public MetadataNameValuePair(MetadataNameValuePair srcObjRef)
        {
            // A null source leaves both Name and Value null, not empty as with the default
            // constructor.
            if (null != srcObjRef)
            {
                // Strings are immutable, so sharing the references gives an independent copy.
                this.name = srcObjRef.name;
                this.value = srcObjRef.value;
            }
        }
        /// <summary>
        /// Parameterized constructor for the MetadataNameValuePair class
        /// </summary>
        /// <param name="name">Key for a metadata used for upload operation</param>
        /// <param name="value">Value of the metadata used for upload operation</param>
        public MetadataNameValuePair(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public MetadataNameValuePair()
        {
            // Empty strings rather than null, so callers can read Name and Value without a null
            // check.
            this.name = "";
            this.value = "";
        }

        /// <summary>
        /// Key of the metadata
        /// </summary>
        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }
        /// <summary>
        /// Value for the corresponding key of the metadata
        /// </summary>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
