using System;

namespace Alreren.NetConfigurator.IoC
{
    /// <summary>
    /// This attribute is used to declared the implementation of an interface contract.
    /// </summary>
    /// <remarks>
    /// Mandatory Attributes:
    /// [PluginInterfaceAttribute("Alreren.NetConfigurator.Common.IMetaData")]
    /// This specifies a full qualified name of interface which this Type implements.
    /// Multiple interfaces can be specified by using multiple attribute as below for the same type
    /// [PluginInterfaceAttribute("Alreren.NetConfigurator.Common.IMetaData")]
    /// [PluginInterfaceAttribute("Alreren.NetConfigurator.Common.IFindAll")]
    /// </remarks>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class PluginInterfaceAttribute : Attribute
    {
        /// <summary>
        /// Store the name of the interface to be implemented
        /// </summary>
        private readonly string _interfaceName;

        /// <summary>
        /// Interface name
        /// </summary>
        public string InterfaceName
        {
            // The value is set once by the constructor and cannot change afterwards.
            get
            {
                // This is the name that PluginInfo collects and later compares against the name
                // passed to GetPluginListForInterface, so it must match that name exactly.
                return _interfaceName;
            }
        }

        /// <summary>
        /// Create a new instance of a Plugin interface attribute
        /// </summary>
        /// <param name="interfaceName">
        /// full name of the interface which this type implements.
        /// It gives an ability to describe a 'required'
        /// behaviour by interface in case of generic programming.
        /// </param>
        public PluginInterfaceAttribute(string interfaceName)
        {
            // Set the interface
            _interfaceName = interfaceName;
        }
    }
}
