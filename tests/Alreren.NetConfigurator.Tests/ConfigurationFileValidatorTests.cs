/*
 * Tests ConfigurationFileValidator on the catalogue files in the working folder. Every test
 * expects one row per file, applications.xml first and configurations.xml second, each owned by
 * its file name. The shipped copies must pass, while a missing file, an application without a
 * type, a group without an id and an unknown element give invalid rows with messages.
 */
using System.IO;
using System.Linq;
using Alreren.NetConfigurator.Engine.Validation;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public class ConfigurationFileValidatorTests : CatalogueTest
    {
        [Fact]
        public void TheShippedCatalogueIsValid()
        {
            // Overwrites whatever an earlier test left in the shared working folder; tests in the
            // assembly run one at a time.
            File.Copy(Path.Combine("Shipped", "applications.xml"), "applications.xml", true);
            File.Copy(Path.Combine("Shipped", "configurations.xml"), "configurations.xml", true);

            var results = new ConfigurationFileValidator().Validate();

            Assert.Equal(new[] { "applications.xml", "configurations.xml" }, results.Select(r => r.Owner));
            Assert.All(results, r => Assert.True(r.IsValid, r.Message));
        }

        [Fact]
        public void AnApplicationWithoutTypeIsInvalidAndAMissingFileIsReported()
        {
            WriteCatalogue(@"<name id=""Shop"" active=""y""><configuration>app</configuration></name>", string.Empty);
            // Deleting the configurations file just written makes the second row take the
            // missing-file path.
            File.Delete("configurations.xml");

            var results = new ConfigurationFileValidator().Validate();

            Assert.Equal(2, results.Count);
            Assert.False(results[0].IsValid);
            Assert.Contains("'type'", results[0].Message);
            Assert.False(results[1].IsValid);
            // The message gives the full path under the working directory.
            Assert.Equal(string.Format("File not found '{0}'", Path.Combine(Directory.GetCurrentDirectory(), "configurations.xml")), results[1].Message);
        }

        /// <summary>
        /// One case lacks a group id; the other puts a soap element, which is not a known section,
        /// inside the http group.
        /// </summary>
        [Theory]
        [InlineData(@"<configurations><configuration><name active=""y""><add key=""a"" value=""b"" /></name></configuration></configurations>")]
        [InlineData(@"<configurations><configuration><name id=""http"" active=""y""><soap><add value=""b"" /></soap></name></configuration></configurations>")]
        public void AGroupWithoutIdOrAnUnknownElementIsInvalid(string configurations)
        {
            File.Copy(Path.Combine("Shipped", "applications.xml"), "applications.xml", true);
            File.WriteAllText("configurations.xml", configurations);

            var results = new ConfigurationFileValidator().Validate();

            // The shipped applications file keeps the first row valid, so only the second fails.
            Assert.True(results[0].IsValid, results[0].Message);
            Assert.False(results[1].IsValid);
            Assert.NotEmpty(results[1].Message);
        }
    }
}
