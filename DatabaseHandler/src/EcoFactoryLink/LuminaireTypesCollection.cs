using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// One page of luminaire types as the cloud's luminaire API answers it in JSON.
    /// </summary>
    [DataContract]
    public class LuminaireTypesCollection
    {
        [DataMember]
        public List<LuminaireType> LuminaireTypes { get; set; }

        /// <summary>
        /// The number of types from the page's start index to the end of the cloud's list.
        /// </summary>
        [DataMember]
        public int TotalItems { get; set; }

        /// <summary>
        /// The index the next page starts at.
        /// </summary>
        [DataMember]
        public uint LastItemIndex { get; set; }
    }
}
