using System.IO;

namespace Utility
{
  /// <summary>
  /// String helpers called as Utility.String by this part. Internal, so that no other part sees a
  /// Utility.String next to System.String.
  /// </summary>
  internal static class String
  {
    /// <summary>
    /// True if the path is not empty, holds no invalid path characters and ends in a file name
    /// without invalid file name characters.
    /// </summary>
    internal static bool IsValidFilePath(string filePath)
    {
      if (string.IsNullOrWhiteSpace(filePath) || filePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
      {
        return false;
      }

      string fileName = Path.GetFileName(filePath);
      return !string.IsNullOrWhiteSpace(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    /// <summary>
    /// Returns the text with its first letter in upper case; an empty text is returned as it is.
    /// </summary>
    internal static string ToUpperFirstLetter(string text)
    {
      if (string.IsNullOrEmpty(text))
      {
        return text;
      }

      return char.ToUpperInvariant(text[0]) + text.Substring(1);
    }
  }
}
