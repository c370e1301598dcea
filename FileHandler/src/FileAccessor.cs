using System.Collections.Generic;
using System.IO;

namespace FileHandler
{
    /// <summary>
    /// Plain text file access.
    /// </summary>
    public static class FileAccessor
    {
        /// <summary>
        /// Writes each string as one line, replacing any existing file. Failures throw
        /// IOException.
        /// </summary>
        public static void WriteToFile(string path, List<string> lines)
        {
            File.WriteAllLines(path, lines);
        }
    }
}
