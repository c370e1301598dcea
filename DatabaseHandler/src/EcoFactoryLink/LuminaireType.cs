using System.Runtime.Serialization;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// One luminaire type as a cloud lists it: its name and version.
    /// </summary>
    [DataContract]
    public class LuminaireType
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Version { get; set; }
    }
}
