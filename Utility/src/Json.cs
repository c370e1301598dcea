namespace Utility
{
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;

    /// <summary>
    /// A simple-to-use wrapper for serializing and deserializing JSON objects
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Serializes an object to JSON string.
        /// </summary>
        /// <typeparam name="T">Object Type.</typeparam>
        /// <param name="obj">Object to Serialize.</param>
        /// <returns>The JSON string corresponding to the object.</returns>
        public static string Serialize<T>(T obj)
        {
            // The serializer is built from the runtime type, not T, so a derived object is written
            // with all its own members; a null obj throws here.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
            using (MemoryStream memoryStream = new MemoryStream())
            {
                serializer.WriteObject(memoryStream, obj);
                // WriteObject emits UTF-8 bytes, so they are decoded as UTF-8 here; the string
                // overload of Deserialize re-encodes the resulting string as UTF-16 bytes.
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes JSON string.
        /// </summary>
        /// <typeparam name="T">Object Type.</typeparam>
        /// <param name="json">JSON String to Deserialize.</param>
        /// <returns>The object corresponding to the JSON string.</returns>
        public static T Deserialize<T>(string json)
        {
            // T must have a public parameterless constructor; this instance exists only to supply
            // the type to the serializer and is then replaced.
            T deserializedObject = System.Activator.CreateInstance<T>();
            // DataContractJsonSerializer detects UTF-8 or UTF-16 input itself, so the UTF-16 bytes
            // from Encoding.Unicode are read directly.
            using (MemoryStream memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                DataContractJsonSerializer objDcjs = new DataContractJsonSerializer(deserializedObject.GetType());
                deserializedObject = (T)objDcjs.ReadObject(memoryStream);
            }

            return deserializedObject;
        }

        /// <summary>
        /// Deserializes JSON stream.
        /// </summary>
        /// <typeparam name="T">Object Type.</typeparam>
        /// <param name="memoryStrm">Memory Stream to Deserialize.</param>
        /// <returns>The object corresponding to the data in stream.</returns>
        public static T Deserialize<T>(MemoryStream memoryStrm)
        {
            T deserializedObject = System.Activator.CreateInstance<T>();
            // The caller's stream is disposed here and cannot be used after this call.
            using (memoryStrm)
            {
                DataContractJsonSerializer objDcjs = new DataContractJsonSerializer(deserializedObject.GetType());
                deserializedObject = (T)objDcjs.ReadObject(memoryStrm);
            }

            return deserializedObject;
        }
    }
}
