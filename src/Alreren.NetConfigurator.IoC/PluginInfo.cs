namespace Alreren.NetConfigurator.IoC
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class <c>PluginInfo</c> is used to extract plugin attributes 
    /// </summary>
    internal class PluginInfo
    {
        /// <summary>
        /// Type of the plugin that will be loaded
        /// </summary>
        private readonly Type _pluginType;

        /// <summary>
        /// Store the attribute defining the interface implementation type
        /// </summary>
        private readonly List<string> _interfaceList = new List<string>();

        /// <summary>
        /// Type of the plugin
        /// </summary>
        internal Type PluginType
        {
            // The value is set once by the constructor and cannot change afterwards.
            get
            {
                // PluginManager passes this type to Activator.CreateInstance, so it needs a public
                // constructor with no parameters.
                return _pluginType;
            }
        }

        /// <summary>
        /// Determine whether the plugin implements a specific interface
        /// </summary>
        /// <param name="interfaceName">Interface name to look for</param>
        /// <returns>Is the interface implemented ?</returns>
        public bool ImplementInterface(string interfaceName)
        {
            // This is an exact, case-sensitive match on the declared name; the type's real
            // interfaces are never checked.
            return _interfaceList.Contains(interfaceName);
        }

        /// <summary>
        /// Create a new instance of a <c>PluginInfo</c> class
        /// </summary>
        /// <param name="pluginType">Plugin Type</param>
        public PluginInfo(Type pluginType)
        {
            // Set the plugin type
            _pluginType = pluginType;

            // Extract information about the plugin
            ExtractPluginInformation(pluginType);
        }

        /// <summary>
        /// Extracts the plugin attributes
        /// </summary>
        /// <param name="pluginType">Type of the plugin</param>
        private void ExtractPluginInformation(Type pluginType)
        {
            // Inherited is false, so only the attributes placed on this type itself count, not
            // those on its base classes.
            var pluginInterfaceAttributes =
                pluginType.GetCustomAttributes(typeof(PluginInterfaceAttribute), false);

            // AllowMultiple is true, so one type can list several contract names, and each one is
            // added.
            foreach (PluginInterfaceAttribute pia in pluginInterfaceAttributes)
            {
                // A name that appears twice is stored twice, which does not change the result of
                // Contains.
                _interfaceList.Add(pia.InterfaceName);
            }
        }
    }
}
