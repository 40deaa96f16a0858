/*
 * Maps each setting in the configuration section chosen by T to an instance of the type and
 * assembly that its MapTo string names, keyed by the setting's key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.IoC.Configuration;

namespace Alreren.NetConfigurator.IoC
{
    public static class Container
    {
        public static Dictionary<string, T> Resolve<T>() where T : IAggregateRoot
        {
            string name = null;

            // Only the simple type name is compared, so any other T leaves name null.
            if (typeof (T).Name == "IConfiguration") name = "NcConfiguration";
            if (typeof (T).Name == "IComposition") name = "NcComposition";
            if (typeof (T).Name == "IValidation") name = "NcValidation";

            NcConfiguration ncConfiguration = Alreren.NetConfigurator.IoC.Configuration.NcConfiguration.GetConfig(name);

            // Duplicate keys make ToDictionary throw, and failed creations appear as default(T)
            // values.
            return ncConfiguration.NcSettings.Cast<NcSettingElement>().ToDictionary(element => element.Key, element => CreateInstance<T>(element.MapTo));
        }

        private static T CreateInstance<T>(string mapTo) where T : IAggregateRoot
        {
            try
            {
                // For "Ns.Type, Asm" the type is "Ns.Type" and the file is Asm.dll in the current
                // directory.
                var typeName = mapTo.Split(',').First();
                var assemblyName = mapTo.Split(',').Last().TrimStart();

                assemblyName = string.Format("{0}.dll", Path.Combine(Directory.GetCurrentDirectory(), assemblyName));

                var assembly = Assembly.LoadFrom(assemblyName);
                // The type lookup ignores case.
                return (T)assembly.CreateInstance(typeName, true);
            }
            catch (System.Exception)
            {
                return default(T);
            }
        }
    }
}
