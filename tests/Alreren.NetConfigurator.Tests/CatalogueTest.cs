using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alreren.NetConfigurator.Tests
{
    /// <summary>
    /// Runs the engine as the program joins it: the shipped app.config handed to the process the
    /// way Shell does, the working folder holding the engine and the catalogue, and the
    /// applications' files under a new temporary root.
    /// </summary>
    public abstract class CatalogueTest : IDisposable
    {
        static CatalogueTest()
        {
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "app.config"));
        }

        protected CatalogueTest()
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            if (Directory.Exists("Backup"))
            {
                Directory.Delete("Backup", true);
            }

            Root = Path.Combine(Path.GetTempPath(), "nc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        protected string Root { get; private set; }

        /// <summary>
        /// Writes applications.xml and configurations.xml into the working folder.
        /// </summary>
        protected static void WriteCatalogue(string applications, string configurations)
        {
            File.WriteAllText("applications.xml", "<applications><application>" + applications + "</application></applications>");
            File.WriteAllText("configurations.xml", "<configurations><configuration>" + configurations + "</configuration></configurations>");
        }

        /// <summary>
        /// Writes a file under the root and returns its full path.
        /// </summary>
        protected string WriteFile(string relativePath, string content)
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
