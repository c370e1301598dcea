using FeaturesHandler.DataHandler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Utility;
using FeatureGenerics.Interfaces;
using FeaturesHandler;

/// <summary>
/// Cotains funtions about the plugins
/// </summary>
internal static class FeaturePluginLoader
{
    #region Fields

    private const string FEATURE_PLUGIN_INTERFACE_NAME = "IFeaturePlugin";
    private const string SEARCH_PATTERN_PLUGINS = "Feature*.dll";
    /// <summary>
    /// An empty folder name makes Path.Combine return the application folder itself, so plugins are
    /// looked for next to this assembly.
    /// </summary>
    private const string PLUGINS_FOLDER = "";
    private static readonly string _pathOfPlugins;

    /// <summary>
    /// The featurePlugins
    /// </summary>
    private static readonly List<IFeaturePlugin> featurePlugins;
    
    #endregion

    #region Construtor and Destructor

    /// <summary>
    /// Initializes static members of the <see cref="FeaturePluginLoader" /> class.
    /// </summary>
    static FeaturePluginLoader()
    {
        // Location is the folder this assembly was loaded from. If it is empty, _pathOfPlugins
        // stays null and LoadAllPlugins finds no folder and loads nothing.
        string inputPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        if (!string.IsNullOrEmpty(inputPath))
        {
            _pathOfPlugins = Path.Combine(inputPath, PLUGINS_FOLDER);
        }

        // The list has to exist before LoadAllPlugins runs, because loading adds to it through
        // Plugins.
        featurePlugins = new List<IFeaturePlugin>();
        // Runs once per process in the static constructor; files added or replaced later are not
        // picked up until a restart.
        LoadAllPlugins();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the feature plugins.
    /// </summary>
    /// <value>
    /// The feature plugins.
    /// </value>
    public static List<IFeaturePlugin> Plugins
    {
        get
        {
            return featurePlugins;
        }
    }
    #endregion Properties

    #region PUBLIC FUNCTIONS
    /// <summary>
    /// Gets data handler only for specified feature.
    /// <remarks>
    /// Plugins are NOT dynamically loadable, as this function DOESNOT have the ability to check whether the plugin file is updated
    /// with new dll while the application is running. If there is a change in the plugin file, the application needs to restart
    /// to load the new dll for the plugin.
    /// </remarks>
    /// </summary>
    /// <param name="featureId">Id of the feature to check.</param>
    /// <returns>
    /// <see cref="IFeaturePlugin"/> instance for the feature.
    /// </returns>
    public static IFeaturePlugin FindPlugin(string featureId)
    {
        // Ordinal, case-sensitive match that returns the first plugin with that id, so a duplicate
        // id from a later file is never returned. Returns null when nothing matches, and throws if
        // a plugin's FeatureId is null.
        return Plugins.FirstOrDefault(plugin => plugin.FeatureId.Equals(featureId));
    }
    #endregion

    #region PRIVATE FUNCTIONS
    /// <summary>
    /// Load all plugins using reflection.
    /// </summary>
    private static void LoadAllPlugins()
    {
        if (Directory.Exists(_pathOfPlugins))
        {
            // The pattern matches file names such as FeatureX.dll in that folder only, not in
            // subfolders.
            string[] pluginFiles = Directory.GetFiles(_pathOfPlugins, SEARCH_PATTERN_PLUGINS);

            for (int i = 0; i < pluginFiles.Length; ++i)
            {
                string pluginFilename = pluginFiles[i];

                if (!string.IsNullOrEmpty(pluginFilename.ToString()))
                {
                    List<IFeaturePlugin> plugins = LoadPluginFromFile(pluginFilename);

                    if (plugins.Any())
                    {
                        // Plugins are added in the order Directory.GetFiles returns the files,
                        // and that order decides which one FindPlugin returns for a duplicate
                        // id.
                        Plugins.AddRange(plugins.Where(CheckIfPluginLoaded));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the plugin from file.
    /// </summary>
    /// <param name="pluginFilename">The plug in filename.</param>
    /// <returns></returns>
    private static List<IFeaturePlugin> LoadPluginFromFile(string pluginFilename)
    {
        try
        {
            // LoadFile loads the exact file path. A file that cannot be loaded ends up in the
            // catch below, and that file is skipped.
            Assembly loadOnlyAssemblyFile = Assembly.LoadFile(pluginFilename);

            if (loadOnlyAssemblyFile != null)
            {
                return LoadPlugin(loadOnlyAssemblyFile);
            }
        }
        catch (Exception ex)
        {
            // Load failures are only traced and the empty list below is returned, so one bad file
            // does not stop the other files from loading.
            Trace.WriteLine(string.Format("Fatal error loading plugin:{0}  -->  {1}", (ex.InnerException ?? ex).Message,
                    ex.InnerException?.InnerException));
        }

        return new List<IFeaturePlugin>();
    }
    /// <summary>
    /// Loads all the plug in instances which implements IFeaturePlugin interface from each
    /// file. It ignores all those types which are if flagged abstarct.
    /// </summary>
    /// <param name="pluginAssembly">File containing concrete type(s).</param>
    /// <returns></returns>
    private static List<IFeaturePlugin> LoadPlugin(Assembly pluginAssembly)
    {
        // GetTypes throws if any type in the assembly cannot be loaded; that exception reaches the
        // caller's catch, so the whole file gives no plugins.
        Type[] assemblyTypes = pluginAssembly.GetTypes();

        List<IFeaturePlugin> plugin = new List<IFeaturePlugin>();

        for (int j = 0; j < assemblyTypes.Length; ++j)
        {
            Type type = assemblyTypes[j];

            try
            {
                // The interface is matched by name only, so a type implementing a different
                // interface with the same name passes this check and then fails the cast below.
                // Types must be public, concrete and have a parameterless constructor.
                if (!type.IsInterface && !type.IsAbstract && type.IsPublic && (type.GetInterface(FEATURE_PLUGIN_INTERFACE_NAME) != null))
                {
                    plugin.Add((IFeaturePlugin)Activator.CreateInstance(type));
                }
            }
            catch (Exception ex)
            {
                // A type that fails to construct or cast is traced and skipped, and the remaining
                // types in the same assembly are still tried.
                Trace.WriteLine(string.Format("Fatal error loading plugin:{0}  -->  {1}", (ex.InnerException ?? ex).Message,
                    ex.InnerException?.InnerException));
            }
        }

        return plugin;
    }

    /// <summary>
    /// Checks the if plugin loaded.
    /// </summary>
    /// <param name="pluginLoaded">The plug in loaded.</param>
    /// <returns></returns>
    private static bool CheckIfPluginLoaded(IFeaturePlugin pluginLoaded)
    {
        try
        {
            return true;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }
    #endregion
}
