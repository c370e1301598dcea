using System.Collections;
using System.Globalization;
using System.Resources;
using Languages.Resources;

namespace Languages
{
    /// <summary>
    /// Looks texts up across the resource classes of this part, e.g. for log lines that are
    /// written in English whatever the user's language.
    /// </summary>
    public static class Languages
    {
        private static readonly ResourceManager[] ResourceManagers =
        {
            ComponentStrings.ResourceManager,
            WorkflowStrings.ResourceManager
        };

        /// <summary>
        /// Returns the English text of the resource named <paramref name="resource"/>, or of the
        /// resource whose text in the current UI language is <paramref name="resource"/>; a text that
        /// is no resource is returned as given.
        /// </summary>
        public static string GetEnglishResourceTextFromResource(string resource)
        {
            foreach (var resourceManager in ResourceManagers)
            {
                var englishText = resourceManager.GetString(resource, CultureInfo.InvariantCulture);
                if (englishText != null)
                {
                    return englishText;
                }
            }

            foreach (var resourceManager in ResourceManagers)
            {
                var localizedSet = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
                foreach (DictionaryEntry entry in localizedSet)
                {
                    if (resource.Equals(entry.Value))
                    {
                        return resourceManager.GetString((string)entry.Key, CultureInfo.InvariantCulture);
                    }
                }
            }

            return resource;
        }

        /// <summary>
        /// The text as it is shown for a failed step: no error numbers for these texts are part of
        /// this program, so the text comes back unchanged.
        /// </summary>
        public static string PrefixWithErrorNumber(string text)
        {
            return text;
        }
    }
}
