using System;

namespace FileHandler
{
    /// <summary>
    /// File access passed in as an instance, so that its users can be given another one.
    /// </summary>
    public interface INonStaticFileAccessor
    {
        /// <summary>
        /// Reads an XML file into an object of the given type.
        /// </summary>
        object Load(string path, Type type);

        /// <summary>
        /// Writes the object as a plain XML file of the given type.
        /// </summary>
        void SaveObjectToXml(string path, object obj, Type type);

        /// <summary>
        /// Serializes the object to XML and writes it encrypted to the file.
        /// </summary>
        void SerializeObjectAndEncrypt(object obj, string path);
    }
}
