using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using FeatureGenerics.FileHandler;

namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// Reads and writes feature configuration files (SaveData) and project files (ProjectFile) as
    /// XML.
    /// </summary>
    public static partial class FeatureFileHandler
    {
        /// <summary>
        /// Reads a feature configuration file. A file that is no valid configuration gives an
        /// IOException, the same as a read failure.
        /// </summary>
        public static SaveData OpenFeatureFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return Deserialize<SaveData>(stream, path);
            }
        }

        public static void SaveFeatureFile(string path, SaveData data)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(SaveData)).Serialize(stream, data);
            }
        }

        public static ProjectFile OpenProjectFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return Deserialize<ProjectFile>(stream, path);
            }
        }

        /// <summary>
        /// Reads a project file from its XML text, e.g. after decrypting it.
        /// </summary>
        public static ProjectFile DeserializeProjectFileXmlBlob(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (ProjectFile)new XmlSerializer(typeof(ProjectFile)).Deserialize(reader);
            }
        }

        /// <summary>
        /// True when two features of the file have the same id and id extension.
        /// </summary>
        public static bool ContainsDuplicateFeatures(SaveData data)
        {
            return data.Features
                .GroupBy(f => new { f.FeatureId, f.FeatureIdExtension })
                .Any(g => g.Count() > 1);
        }

        private static T Deserialize<T>(Stream stream, string path)
        {
            try
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (InvalidOperationException e)
            {
                throw new IOException($"{path} is no valid {typeof(T).Name} file.", e);
            }
        }
    }
}
