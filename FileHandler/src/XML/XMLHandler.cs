using System;
using System.IO;
using System.Xml.Serialization;

namespace FileHandler.XML
{
    /// <summary>
    /// Reads and writes objects as XML files with XmlSerializer. A file that does not match the
    /// type throws InvalidOperationException; a file that cannot be opened throws IOException.
    /// </summary>
    public static class XMLHandler
    {
        public static object Load(string path, Type type)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        /// <summary>
        /// Without a type the object's own runtime type is written. An existing file is
        /// overwritten.
        /// </summary>
        public static void SaveObjectToXml(string path, object obj, Type type = null)
        {
            XmlSerializer serializer = new XmlSerializer(type ?? obj.GetType());
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                serializer.Serialize(writer, obj);
            }
        }
    }
}
