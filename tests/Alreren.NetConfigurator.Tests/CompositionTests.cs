/*
 * Tests reading applications' configuration files back into the catalogue through
 * CompositionManager. Each test writes the applications' files under Root and a catalogue with
 * empty values, runs Setup(...).Compose(), and then reads the rewritten configurations.xml from
 * the working folder. The first test covers every kind of group and the Backup copies; the second
 * covers an http section tied to another application.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Alreren.NetConfigurator.Engine;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public class CompositionTests : CatalogueTest
    {
        [Fact]
        public void ComposesEveryGroupBackIntoTheCatalogue()
        {
            WriteFile("sites/Shop/web.config", ConfigurationTests.ShopConfig);
            WriteFile("tools/Tool.exe.config", ConfigurationTests.ToolConfig);
            // Group ids match those listed for Shop and Tool in ConfigurationTests.Applications;
            // Idle is inactive and gets no row in the expected list.
            WriteCatalogue(ConfigurationTests.Applications, @"
<name id=""app"" active=""y""><add key=""Mode"" value="""" /><add key=""Missing"" value="""" /></name>
<name id=""application"" active=""y""><add key=""Greeting"" value="""" /></name>
<name id=""domain"" active=""y""><add value="""" /></name>
<name id=""wcf"" active=""y""><add key=""IBilling"" value="""" /></name>
<name id=""db#tools"" active=""y""><add key=""Main"" value="""" /></name>
<name id=""http"" active=""y"">
  <aspnet><add value="""" /><add key=""Orders"" value="""" /></aspnet>
  <java><add value="""" /></java>
  <exceptions><add value=""pay.example.com"" /></exceptions>
</name>");
            // Snapshot of the catalogue before composing, compared later with its backup.
            string catalogue = File.ReadAllText("configurations.xml");

            // True asks for backups, which are checked below; the second test passes false.
            var results = CompositionManager.Setup(Root, true).Compose().ToList();

            Assert.Equal(new[] { "Shop app", "Shop application", "Shop domain", "Shop wcf", "Tool db#tools", "Tool http" },
                         results.Select(r => r.Application + " " + r.Configuration));
            Assert.All(results, r => Assert.True(r.IsValid, r.Message));
            // Shop's appSettings has no "Missing" key, yet the row is still valid, its message
            // names the key and its value stays empty.
            Assert.Equal("Setting keys missing: Missing", results[0].Message);
            Assert.All(results.Skip(1), r => Assert.Equal(string.Empty, r.Message));

            var groups = XDocument.Load("configurations.xml").Descendants("name").ToDictionary(n => n.Attribute("id").Value);
            string[] Values(string id) => groups[id].Descendants("add").Select(a => a.Attribute("value").Value).ToArray();
            Assert.Equal(new[] { "Test", "" }, Values("app"));
            Assert.Equal(new[] { "Hello" }, Values("application"));
            Assert.Equal(new[] { "example.com" }, Values("domain"));
            Assert.Equal(new[] { "http://old04/Billing.svc" }, Values("wcf"));
            Assert.Equal(new[] { "Server=old;Database=Shop" }, Values("db#tools"));
            // The aspnet default takes old03 from Catalog, the Orders key takes old01 from
            // OrdersUrl, java takes old02 from StockUrl, and the exception keeps its value.
            Assert.Equal(new[] { "old03", "old01", "old02", "pay.example.com" }, Values("http"));

            var backups = Directory.GetFiles("Backup").Select(Path.GetFileName).OrderBy(n => n).ToList();
            Assert.Equal(2, backups.Count);
            Assert.Matches(@"^\d{8}-\d{6}_applications\.xml$", backups[0]);
            Assert.Matches(@"^\d{8}-\d{6}_configurations\.xml$", backups[1]);
            // The configurations backup holds the catalogue text as it was before composing.
            Assert.Equal(catalogue, File.ReadAllText(Path.Combine("Backup", backups[1])));
        }

        [Fact]
        public void KeepsTheAddressesComposedBeforeASectionOfAnotherApplication()
        {
            WriteFile("tools/Tool.exe.config", ConfigurationTests.ToolConfig.Replace("/Orders/", "/OrdersService/"));
            // The java section names another application through appref, so Tool's run must leave
            // it empty while keeping the aspnet values composed before it.
            WriteCatalogue(ConfigurationTests.Applications, @"
<name id=""http"" active=""y"">
  <aspnet><add value="""" /><add key=""Orders"" value="""" /></aspnet>
  <java appref=""Other""><add value="""" /></java>
</name>");

            var results = CompositionManager.Setup(Root, false).Compose().ToList();

            Assert.True(results.Single(r => r.Application == "Tool").IsValid);
            // Reads every add in document order: the two aspnet values, then the java one.
            Assert.Equal(new[] { "old03", "old01", "" },
                         XDocument.Load("configurations.xml").Descendants("add").Select(a => a.Attribute("value").Value));
        }
    }
}
