/*
 * Supplies the file locations, backups, XML readers and file searches the configuration engine
 * runs on. Every path is resolved against the process's current directory at each call, not
 * stored. GetApplicationSettings and GetConfigurationSettings turn applications.xml and
 * configurations.xml into dictionaries that ConfigurationManager joins by configuration name. The
 * backup methods copy files into a Backup folder with a timestamp in their names. The recursive
 * searches walk a directory tree with an explicit stack to find an application's config file by
 * the name ConfigurationFileName builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alreren.NetConfigurator.Exceptions;
using Alreren.NetConfigurator.Model;
using System.Xml.Schema;
using FileNotFoundException = Alreren.NetConfigurator.Exceptions.FileNotFoundException;

namespace Alreren.NetConfigurator.Engine
{
    internal static class ConfigurationHelper
    {
        #region Constants Definition

        private const string APPS_FILE_NAME = "applications.xml";
        private const string APPS_SCHEMA_NAME = "applications.xsd";

        private const string CONFIGS_FILE_NAME = "configurations.xml";
        private const string CONFIGS_SCHEMA_NAME = "configurations.xsd";

        private const string BACKUP_FOLDER_NAME = "Backup";

        #endregion Constants Definition

        #region Internal Properties Definition

        internal static string ApplicationsFileName
        {
            get { return APPS_FILE_NAME; }
        }

        internal static string ConfigurationsFileName
        {
            get { return CONFIGS_FILE_NAME; }
        }

        /// <summary>
        /// Returns the current working directory, which can differ from the folder holding the
        /// executable.
        /// </summary>
        internal static string ExecutablePath
        {
            get { return Directory.GetCurrentDirectory(); }
        }

        internal static string ApplicationsFilePath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), APPS_FILE_NAME); }
        }

        internal static string BackupFolderPath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), BACKUP_FOLDER_NAME); }
        }

        internal static string ConfigurationsFilePath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), CONFIGS_FILE_NAME); }
        }

        internal static string DateTimeNow
        {
            // Day-first timestamp with hours to seconds; it is read again on every access, so two
            // calls a second apart give different values.
            get { return DateTime.Now.ToString("ddMMyyyy-HHmmss"); }
        }

        #endregion Internal Properties Definition

        #region Internal Methods Definition

        /// <summary>
        /// Exe applications get "&lt;ID&gt;.exe.config". Every other type gets just
        /// "&lt;type&gt;.config", so for an application of type Web the result is "web.config".
        /// </summary>
        internal static string ConfigurationFileName(Application application)
        {
            // The enum member's name, lowercased, is both the extension for Exe files and the
            // whole base name for every other type.
            string applicationType = Enum.GetName(typeof(ApplicationType), application.Type).ToLower();
            string fileName = (application.Type == ApplicationType.Exe)
                                  ? string.Format("{0}.{1}", application.ID, applicationType)
                                  : applicationType;

            return fileName + ".config";
        }

        /// <summary>
        /// Backs up each application's reference config file into the Backup folder, creating that
        /// folder first if needed.
        /// </summary>
        internal static void CopyConfigurationsFileReference(string path, IEnumerable<Application> applications)
        {
            if (!Directory.Exists(BackupFolderPath))
            {
                Directory.CreateDirectory(BackupFolderPath);
            }

            string configurationReferenceFilePath;
            string backupFilePath;

            foreach (Application application in applications)
            {
                try
                {
                    configurationReferenceFilePath = GetConfigurationFileReferencePath(path, application);
                }
                catch (FileNotFoundException)
                {
                    // An application whose file cannot be found gets an empty path, so File.Exists
                    // below is false and it is skipped rather than aborting the other backups.
                    configurationReferenceFilePath = string.Empty;
                }

                // The backup name is the application ID, the timestamp and the config file name
                // joined by underscores; the copy overwrites an existing backup of the same name.
                backupFilePath = Path.Combine(BackupFolderPath, string.Format("{0}_{1}_{2}", application.ID, DateTimeNow, ConfigurationFileName(application)));

                if (File.Exists(configurationReferenceFilePath))
                {
                    File.Copy(configurationReferenceFilePath, backupFilePath, true);
                }
            }
        }

        /// <summary>
        /// Backs up both applications.xml and configurations.xml, skipping either one that does not
        /// exist.
        /// </summary>
        internal static void CopyConfigurationsFile()
        {
            if (!Directory.Exists(BackupFolderPath))
            {
                Directory.CreateDirectory(BackupFolderPath);
            }

            string filePath = Path.Combine(Directory.GetCurrentDirectory(), APPS_FILE_NAME);
            string backupFilePath = Path.Combine(BackupFolderPath, string.Format("{0}_{1}", DateTimeNow, APPS_FILE_NAME));

            if (File.Exists(filePath))
            {
                File.Copy(filePath, backupFilePath, true);
            }

            filePath = Path.Combine(Directory.GetCurrentDirectory(), CONFIGS_FILE_NAME);
            // DateTimeNow is read again here, so the two backups can carry different timestamps if
            // the clock passes a second boundary in between.
            backupFilePath = Path.Combine(BackupFolderPath, string.Format("{0}_{1}", DateTimeNow, CONFIGS_FILE_NAME));

            if (File.Exists(filePath))
            {
                File.Copy(filePath, backupFilePath, true);
            }
        }

        /// <summary>
        /// Builds a map from each active application to the names of the configurations it uses,
        /// read from the text of the application element's children.
        /// </summary>
        internal static IDictionary<Application, List<String>> GetApplicationSettings()
        {
            string filePath = ApplicationsFilePath;

            // The dictionary uses Application.EqualityComparer, so two entries that the comparer
            // treats as equal make Add throw ArgumentException.
            var dictionary = new Dictionary<Application, List<String>>(new Application.EqualityComparer());

            XDocument doc = XDocument.Load(filePath);
            IEnumerable<XElement> applications = doc.Descendants("application").Elements("name");

            foreach (XElement application in applications)
            {
                // Only applications whose active attribute is y, in any case, are included; all
                // others are ignored.
                if (application.Attribute("active").Value.ToLower() == "y")
                {
                    IEnumerable<XElement> settings = application.Elements();
                    var configurations = settings.Select(element => element.Value).ToList();

                    var app = new Application
                    {
                        ID = application.Attribute("id").Value,
                        Type = (ApplicationType)Enum.Parse(typeof(ApplicationType), application.Attribute("type").Value, true)
                    };

                    dictionary.Add(app, configurations);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Builds a map from configuration ID to its settings, read from configuration/name
        /// elements in configurations.xml.
        /// </summary>
        internal static IDictionary<string, List<ConfigurationSetting>> GetConfigurationSettings()
        {
            string filePath = ConfigurationsFilePath;

            var dictionary = new Dictionary<string, List<ConfigurationSetting>>();

            XDocument doc = XDocument.Load(filePath);
            IEnumerable<XElement> configurations = doc.Descendants("configuration").Elements("name");

            foreach (XElement configuration in configurations)
            {
                // A configuration without an active attribute is skipped, as is one whose value is
                // not y in any case.
                if (configuration.Attribute("active") != null)
                {
                    if (configuration.Attribute("active").Value.ToLower() == "y")
                    {
                        IEnumerable<XElement> settings = configuration.Elements();

                        // The choice is made once for the whole configuration: if any child has
                        // descendants, every descendant of the children becomes a setting and
                        // children without descendants add nothing themselves.
                        bool hasDescendants = settings.Descendants().Any();
                        
                        if (hasDescendants)
                            settings = settings.Descendants();

                        // Each setting's Name is its parent element's local name when nested, else
                        // its own; missing key or value attributes become empty strings. For
                        // example, an appSettings child holding an add with key A and value 1
                        // yields Name appSettings, Key A, Value 1.
                        List<ConfigurationSetting> configurationSettings = settings.Select(element => new { element, name = hasDescendants ? element.Parent.Name.LocalName : element.Name.LocalName })
                                                                                   .Select(f => new { f, key = f.element.Attribute("key") != null ? f.element.Attribute("key").Value : string.Empty })
                                                                                   .Select(g => new { g, value = g.f.element.Attribute("value") != null ? g.f.element.Attribute("value").Value : string.Empty })
                                                                                   .Select(a => new ConfigurationSetting
                                                                                   {
                                                                                       Name = a.g.f.name,
                                                                                       Key = a.g.key,
                                                                                       Value = a.value
                                                                                   })
                                                                                   .ToList();

                        // A second active configuration with the same id makes Add throw
                        // ArgumentException.
                        dictionary.Add(configuration.Attribute("id").Value, configurationSettings);
                    }
                }
            }

            return dictionary;
        }

        internal static XmlSchemaSet GetApplicationsSchemaSet()
        {
            return GetSchemaSet(APPS_SCHEMA_NAME);
        }

        internal static XmlSchemaSet GetConfigurationsSchemaSet()
        {
            return GetSchemaSet(CONFIGS_SCHEMA_NAME);
        }

        /// <summary>
        /// Loads an XSD embedded in this assembly under the resource name formed from the
        /// assembly's simple name, the Schemas folder and the file name.
        /// </summary>
        private static XmlSchemaSet GetSchemaSet(string resourceName)
        {
            var schemaSet = new XmlSchemaSet();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceManifest = string.Format("{0}.Schemas.{1}", assembly.FullName.Split(',')[0], resourceName);

            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceManifest))
            {
                // If the resource is absent the set is returned empty instead of throwing.
                if (resourceStream != null)
                {
                    XmlSchema schema = XmlSchema.Read(resourceStream, null);
                    schemaSet.Add(schema);
                }
            }

            return schemaSet;
        }

        internal static string GetAppSettingsKeyValue(string key)
        {
            // A key absent from the application's appSettings yields an empty string, never null.
            return System.Configuration.ConfigurationManager.AppSettings[key] ?? string.Empty;
        }

        /// <summary>
        /// Searches basePath and its subfolders for the application's config file and returns its
        /// full path, throwing when none is found.
        /// </summary>
        internal static string GetConfigurationFileReferencePath(string basePath, Application application)
        {
            string path = string.Empty;
            var stack = new Stack<string>();
            stack.Push(basePath);

            while (stack.Count > 0)
            {
                string dir = stack.Pop();

                List<string> candidates;

                // Web applications are only looked for inside a subfolder named by the application
                // ID; other types are also tried directly in the current folder.
                if (application.Type == ApplicationType.Web)
                {
                    candidates = new List<string>(1)
                          {
                              Path.Combine(dir, application.ID, ConfigurationFileName(application))
                          };
                }
                else
                {
                    candidates = new List<string>(2)
                          {
                              Path.Combine(dir, application.ID, ConfigurationFileName(application)),
                              Path.Combine(dir, ConfigurationFileName(application))
                          };
                }

                // A found file is recorded, but the loop keeps going, so if several folders match,
                // the path recorded last wins rather than the first.
                foreach (string filePath in candidates)
                {
                    if (File.Exists(filePath))
                    {
                        path = filePath;
                    }
                    else
                    {
                        // Subfolders are pushed only when a candidate is missing; the Contains
                        // check stops them being pushed twice when both non-Web candidates are
                        // missing in the same folder.
                        foreach (string directory in Directory.GetDirectories(dir))
                        {
                            if (!stack.Contains(directory))
                                stack.Push(directory);
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(path))
            {
                throw new FileNotFoundException(ConfigurationFileName(application), basePath, application.ID);
            }

            return path;
        }

        /// <summary>
        /// Returns every matching config file under basePath instead of only one, so callers can
        /// tell when more than one exists.
        /// </summary>
        internal static List<string> GetFilesRecursively(string basePath, Application application)
        {
            var paths = new List<string>();
            var stack = new Stack<string>();
            stack.Push(basePath);

            while (stack.Count > 0)
            {
                string dir = stack.Pop();
                // Exe files are looked for directly in each folder, while all other types are
                // looked for inside a subfolder named by the application ID.
                string filePath = Path.Combine(dir,
                                             application.Type == ApplicationType.Exe ?
                                             ConfigurationFileName(application)
                                             : Path.Combine(application.ID, ConfigurationFileName(application)));

                if (File.Exists(filePath))
                {
                    paths.Add(filePath);
                }

                // Every subfolder is always pushed, so the whole tree below basePath is searched,
                // depth-first in stack order.
                foreach (string directory in Directory.GetDirectories(dir))
                {
                    stack.Push(directory);
                }
            }

            return paths;
        }

        /// <summary>
        /// Keeps the settings whose Name equals the HttpSection member name, ignoring case; this
        /// Name is the section element name set by GetConfigurationSettings.
        /// </summary>
        internal static List<ConfigurationSetting> GetSettings(IEnumerable<ConfigurationSetting> configurationSettings, HttpSection httpSection)
        {
            return new List<ConfigurationSetting>(configurationSettings
                .Where(s => s.Name.ToLower() == Enum.GetName(typeof(HttpSection), httpSection).ToLower()));
        }

        #endregion Internal Methods Definition
    }
}
