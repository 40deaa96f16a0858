using System;

namespace Alreren.NetConfigurator.IoC
{
    /// <summary>
    /// Marks a class as a plug-in that PluginManager records and creates.
    /// </summary>
    /// <remarks>
    /// The name tells the plug-ins of one library apart, since PluginManager keys them by this
    /// attribute:
    /// [Plugin("MetaData")]
    /// [PluginInterfaceAttribute("Alreren.NetConfigurator.Common.IMetaData")]
    /// </remarks>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class PluginAttribute : Attribute
    {
        /// <summary>
        /// Store the name of the plugin
        /// </summary>
        private readonly string _name;

        /// <summary>
        /// Plugin name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Create a new instance of a Plugin attribute
        /// </summary>
        /// <param name="name">Name of the plugin</param>
        public PluginAttribute(string name)
        {
            // Set the name
            _name = name;
        }
    }
}
