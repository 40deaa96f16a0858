/*
 * Tests writing catalogue groups into applications' files through ConfigurationManager, and holds
 * the sample files and application list that CompositionTests reuses. Setup(Root,
 * flag).Configure() is expected to yield one row per active application and group, in catalogue
 * order, and the flag decides whether original files are copied into Backup. The first test checks
 * each kind of group's effect on the files; the second covers an unknown group, a missing file and
 * an application whose file is found twice.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Alreren.NetConfigurator.Engine;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public class ConfigurationTests : CatalogueTest
    {
        /// <summary>
        /// Shop's web.config: one appSettings key, one applicationSettings setting, a forms domain
        /// also present inside defaultUrl, and one endpoint with contract IBilling.
        /// </summary>
        internal const string ShopConfig = @"<configuration>
  <appSettings><add key=""Mode"" value=""Test"" /></appSettings>
  <applicationSettings><Shop.Properties.Settings>
    <setting name=""Greeting"" serializeAs=""String""><value>Hello</value></setting>
  </Shop.Properties.Settings></applicationSettings>
  <system.web><authentication mode=""Forms"">
    <forms domain=""example.com"" defaultUrl=""http://www.example.com/home.aspx"" />
  </authentication></system.web>
  <system.serviceModel><client>
    <endpoint address=""http://old04/Billing.svc"" binding=""basicHttpBinding"" contract=""IBilling"" />
  </client></system.serviceModel>
</configuration>";

        /// <summary>
        /// Tool's exe config: a connection string and four addresses, three of them .asmx or .aspx
        /// pages, one address on the exception host and one without a page extension.
        /// </summary>
        internal const string ToolConfig = @"<configuration>
  <connectionStrings><add name=""Main"" connectionString=""Server=old;Database=Shop"" /></connectionStrings>
  <appSettings>
    <add key=""OrdersUrl"" value=""http://old01/Orders/orders.asmx"" />
    <add key=""StockUrl"" value=""http://old02/Stock/items"" />
    <add key=""PayUrl"" value=""http://pay.example.com/Pay/pay.aspx"" />
  </appSettings>
  <applicationSettings><Tool.Properties.Settings>
    <setting name=""Catalog"" serializeAs=""String""><value>http://old03/Catalog/list.asmx</value></setting>
  </Tool.Properties.Settings></applicationSettings>
</configuration>";

        /// <summary>
        /// Type values differ in case ("Web", "exe"); Idle has active="n" and no rows are expected
        /// for it.
        /// </summary>
        internal const string Applications = @"
<name id=""Shop"" type=""Web"" active=""y"">
  <configuration>app</configuration><configuration>application</configuration>
  <configuration>domain</configuration><configuration>wcf</configuration>
</name>
<name id=""Tool"" type=""exe"" active=""y"">
  <configuration>db#tools</configuration><configuration>http</configuration>
</name>
<name id=""Idle"" type=""Web"" active=""n""><configuration>app</configuration></name>";

        [Fact]
        public void ConfiguresEveryGroupIntoTheApplicationsFiles()
        {
            // Web files sit in a folder named after the application, exe files are named after it;
            // the manager is expected to find both beneath Root.
            string shop = WriteFile("sites/Shop/web.config", ShopConfig);
            string tool = WriteFile("tools/Tool.exe.config", ToolConfig);
            WriteCatalogue(Applications, @"
<name id=""app"" active=""y""><add key=""Mode"" value=""Production"" /></name>
<name id=""application"" active=""y""><add key=""Greeting"" value=""Ciao"" /></name>
<name id=""domain"" active=""y""><add value=""contoso.com"" /></name>
<name id=""wcf"" active=""y""><add key=""IBilling"" value=""http://billing01/Billing.svc"" /></name>
<name id=""db#tools"" active=""y""><add key=""Main"" value=""Server=db01;Database=Shop"" /></name>
<name id=""http"" active=""y"">
  <aspnet><add value=""web01:8080"" /><add key=""Orders"" value=""orders01"" /></aspnet>
  <java><add value=""java01:9090"" /></java>
  <exceptions><add value=""pay.example.com"" /></exceptions>
  <overrides><add key=""Orders"" value=""OrdersV2"" /></overrides>
</name>");

            var results = ConfigurationManager.Setup(Root, true).Configure().ToList();

            Assert.Equal(new[] { "Shop app", "Shop application", "Shop domain", "Shop wcf", "Tool db#tools", "Tool http" },
                         results.Select(r => r.Application + " " + r.Configuration));
            Assert.All(results, r => Assert.True(r.IsValid, r.Message));
            Assert.All(results, r => Assert.Equal(string.Empty, r.Message));

            var web = XDocument.Load(shop);
            // The app group sets appSettings Mode by key.
            Assert.Equal("Production", web.Descendants("add").Single().Attribute("value").Value);
            Assert.Equal("Ciao", web.Descendants("setting").Single().Element("value").Value);
            var forms = web.Descendants("forms").Single();
            Assert.Equal("contoso.com", forms.Attribute("domain").Value);
            Assert.Equal("http://www.contoso.com/home.aspx", forms.Attribute("defaultUrl").Value);
            // The wcf group matches the endpoint by its contract.
            Assert.Equal("http://billing01/Billing.svc", web.Descendants("endpoint").Single().Attribute("address").Value);

            var exe = XDocument.Load(tool);
            Assert.Equal("Server=db01;Database=Shop", exe.Descendants("connectionStrings").Elements("add").Single().Attribute("connectionString").Value);
            // OrdersUrl is .asmx, so aspnet applies; the Orders key gives host orders01 and
            // overrides renames Orders to OrdersV2. StockUrl has no .asmx and takes the java host
            // java01:9090; PayUrl's host is an exception and stays.
            Assert.Equal(new[] { "http://orders01/OrdersV2/orders.asmx", "http://java01:9090/Stock/items", "http://pay.example.com/Pay/pay.aspx" },
                         exe.Descendants("appSettings").Elements("add").Select(a => a.Attribute("value").Value));
            // Catalog has no key entry, so it gets the aspnet default host web01:8080.
            Assert.Equal("http://web01:8080/Catalog/list.asmx", exe.Descendants("value").Single().Value);

            // One backup per configured file, named application, stamp and file name; sorting by
            // name puts Shop before Tool.
            var backups = Directory.GetFiles("Backup").Select(Path.GetFileName).OrderBy(n => n).ToList();
            Assert.Equal(2, backups.Count);
            Assert.Matches(@"^Shop_\d{8}-\d{6}_web\.config$", backups[0]);
            Assert.Matches(@"^Tool_\d{8}-\d{6}_Tool\.exe\.config$", backups[1]);
            // The backup holds the file's text as it was before configuring.
            Assert.Equal(ShopConfig, File.ReadAllText(Path.Combine("Backup", backups[0])));
        }

        [Fact]
        public void GivesAnErrorRowForAnUnknownGroupAMissingFileAndAWarningForTwoFiles()
        {
            WriteFile("sites/Shop/web.config", ShopConfig);
            string first = WriteFile("a/Twin/web.config", ShopConfig);
            string second = WriteFile("b/Twin/web.config", ShopConfig);
            // Shop lists x and none, Ghost has no file under Root, and Twin has two copies in
            // different folders.
            WriteCatalogue(@"
<name id=""Shop"" type=""Web"" active=""y""><configuration>x</configuration><configuration>none</configuration></name>
<name id=""Ghost"" type=""Web"" active=""y""><configuration>app</configuration></name>
<name id=""Twin"" type=""Web"" active=""y""><configuration>app</configuration></name>",
                @"<name id=""x"" active=""y""><add key=""Mode"" value=""X"" /></name>
<name id=""app"" active=""y""><add key=""Mode"" value=""Production"" /></name>
<name id=""none""><add key=""Mode"" value=""None"" /></name>");

            // False means no backups, which is checked at the end.
            var results = ConfigurationManager.Setup(Root, false).Configure().ToList();

            // The none group lacks active="y", so only three rows are expected: Shop with x, Ghost
            // and Twin.
            Assert.Equal(3, results.Count);
            Assert.False(results[0].IsValid);
            // "x" exists in the catalogue, but the expected message says no configurator is known
            // for it, with the id shown as "X".
            Assert.Equal("Configurator \"X\" unknown", results[0].Message);
            Assert.False(results[1].IsValid);
            // The message names the file sought and the application folder below Root.
            Assert.Equal(string.Format("File not found (web.config) in specified directory ({0}\\...\\Ghost)", Root), results[1].Message);
            Assert.True(results[2].IsValid);
            // Twin is still valid, with a warning that names the chosen path between single
            // quotes.
            Assert.Contains("first of 2 found, configured successfully", results[2].Message);

            // Which copy is chosen is not fixed, so the test reads it from the message and checks
            // that the other copy is untouched.
            string configured = results[2].Message.Split('\'')[1];
            string other = configured == first ? second : first;
            Assert.Contains(configured, new[] { first, second });
            Assert.Equal("Production", XDocument.Load(configured).Descendants("add").Single().Attribute("value").Value);
            Assert.Equal("Test", XDocument.Load(other).Descendants("add").Single().Attribute("value").Value);
            Assert.False(Directory.Exists("Backup"));
        }
    }
}
