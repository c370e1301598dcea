using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using PluginInterface;

namespace PluginManager
{
    /// <summary>
    /// Loads the program's plug-ins: every public, concrete type implementing
    /// <see cref="IMultiOnePlugin"/> in the *.dll files of the Plugins folder beside this assembly.
    /// </summary>
    public class PluginManager
    {
        private const string PLUGINS_FOLDER = "Plugins";
        private const string SEARCH_PATTERN_PLUGINS = "*.dll";

        public PluginManager()
        {
            Plugins = new List<IMultiOnePlugin>();

            string inputPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!string.IsNullOrEmpty(inputPath))
            {
                string pathOfPlugins = Path.Combine(inputPath, PLUGINS_FOLDER);
                // Without the folder there are no plug-ins.
                if (Directory.Exists(pathOfPlugins))
                {
                    foreach (string pluginFilename in Directory.GetFiles(pathOfPlugins, SEARCH_PATTERN_PLUGINS))
                    {
                        Plugins.AddRange(LoadPluginsFromFile(pluginFilename));
                    }
                }
            }
        }

        /// <summary>
        /// All plug-ins found, loaded or not.
        /// </summary>
        public List<IMultiOnePlugin> Plugins { get; private set; }

        /// <summary>
        /// The first plug-in with that name, or null.
        /// </summary>
        public IMultiOnePlugin GetPlugin(string name)
        {
            return Plugins.FirstOrDefault(plugin => plugin.Name == name);
        }

        /// <summary>
        /// A file or type that cannot be loaded is traced and skipped, so the other plug-ins
        /// still load.
        /// </summary>
        private static List<IMultiOnePlugin> LoadPluginsFromFile(string pluginFilename)
        {
            List<IMultiOnePlugin> plugins = new List<IMultiOnePlugin>();
            Type[] assemblyTypes;
            try
            {
                assemblyTypes = Assembly.LoadFile(pluginFilename).GetTypes();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Error loading plugin file {0}: {1}", pluginFilename, ex.Message));
                return plugins;
            }

            foreach (Type type in assemblyTypes)
            {
                if (type.IsPublic && !type.IsAbstract && !type.IsInterface && typeof(IMultiOnePlugin).IsAssignableFrom(type))
                {
                    try
                    {
                        plugins.Add((IMultiOnePlugin)Activator.CreateInstance(type));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("Error loading plugin {0}: {1}", type.FullName, (ex.InnerException ?? ex).Message));
                    }
                }
            }

            return plugins;
        }
    }
}
