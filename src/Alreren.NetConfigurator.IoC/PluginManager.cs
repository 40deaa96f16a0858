namespace Alreren.NetConfigurator.IoC
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// This class <c>PluginManager</c> manages the creation of module objects from plugins.
    /// Module objects created by this instance are going to have the type enlisted in the
    /// described plugins.
    /// </summary>
    /// <example>
    /// Sample implementation of a instance of <c>PluginManager</c>:
    /// <code>
    /// PluginManager metaDataPluginManager = new PluginManager(@"G:\Windows7-Folder\Desktop\Plugins");
    /// List &lt;PluginAttribute&gt; metaDataPluginList = metaDataPluginManager.GetPluginListForInterface("Module.Interface.IMetaPluginInerface");
    /// IMetaPluginInerface metaDataPlugin = metaDataPluginManager.CreateInstance&lt;IMetaPluginInerface&gt;(metaDataPluginList[1]);
    ///</code>
    /// </example>
    public class PluginManager
    {
        /// <summary>
        /// Stores all the defined plugins
        /// </summary>
        private readonly Dictionary<PluginAttribute, PluginInfo> _loadedPlugins = new Dictionary<PluginAttribute, PluginInfo>();

        /// <param name="pluginDirectory">
        /// Path to the location which stores all the defined plugins.
        /// </param>
        public PluginManager(string pluginDirectory)
        {
            // The whole folder is scanned here, so every library is loaded and every marked type
            // recorded before the instance can be used.
            this.ScanDirectory(pluginDirectory);
        }

        /// <summary>
        /// Analyze all files in a directory
        /// The directory specified must contain no subdirectory.
        /// </summary>
        /// <param name="directoryName">The name of the directory.</param>
        private void ScanDirectory(string directoryName)
        {
            // Scan all files in the current location
            string[] fileEntries = Directory.GetFiles(directoryName, "*.dll");

            // Directory.GetFiles without a search option looks only at the top level, so libraries
            // in subfolders are never found.
            foreach (string fileName in fileEntries)
            {
                // Analyze only files with the *.dll extension (in the current management)
                this.AnalyzeAssemblyFile(fileName);
            }
        }

        /// <summary>
        /// Analyze *.dll file
        /// </summary>
        /// <param name="fileName">The name of the file to analyze</param>
        private void AnalyzeAssemblyFile(string fileName)
        {
            // Any failure while loading or reading one file is only written to the debug output,
            // so a bad library is skipped and the scan goes on with the next file.
            try
            {
                // Load the assembly of the file
                var pluginAssembly = Assembly.LoadFrom(fileName);

                // Extract all types in the assembly
                var types = pluginAssembly.GetTypes().ToList();

                // All types are read before any is recorded, so if GetTypes throws, nothing from
                // that file is added.
                foreach (var type in types)
                {
                    // Search for a custom attribute of type: PluginAttribute
                    if (type.IsDefined(typeof(PluginAttribute), false))
                    {
                        // Get the custom attribute
                        var pluginAttribute = (PluginAttribute)Attribute.GetCustomAttribute(type, typeof(PluginAttribute));

                        // Enlist the plugin; of two equal attributes the first is kept
                        if (!_loadedPlugins.ContainsKey(pluginAttribute))
                            _loadedPlugins.Add(pluginAttribute, new PluginInfo(type));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("Exception: {0}", ex.Message), "PluginManager.AnalyzeAssemblyFile");
            }
        }

        /// <summary>
        /// Retrieves a list of attribute information of implementation types asscociated 
        /// with fully qualified interface name
        /// </summary>
        /// <param name="interfaceName">
        /// Full name of the interface for which a list of types implementing the interface is required
        /// </param>
        /// <returns>List of attribute information</returns>
        public List<PluginAttribute> GetPluginListForInterface(string interfaceName)
        {
            // Retrieve the collection of types implementing the interface
            var pluginSet = _loadedPlugins
                .Where(plugin => plugin.Value.ImplementInterface(interfaceName))
                .Select(plugin => plugin.Key);

            // Return the attribute information in a list
            return pluginSet.ToList();
        }

        /// <summary>
        /// Create an instance of a module defined from plugin
        /// </summary>
        /// <typeparam name="T">Class or interface type defining the module</typeparam>
        /// <param name="info">Information of the plugin</param>
        /// <returns>Instance of the module</returns>
        public T CreateInstance<T>(PluginAttribute info)
        {
            // Retrieve an instance of the module
            return (T)Activator.CreateInstance(_loadedPlugins[info].PluginType);
        }
    }
}
