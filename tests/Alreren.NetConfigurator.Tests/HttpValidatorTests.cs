/*
 * Tests HttpValidator, which is expected to read the addresses in each active application's file
 * under the root and request each one. One test serves a loopback HTTP listener on one port and
 * leaves another port with nothing listening, then checks one row per address plus a row for an
 * application without a file. The other test checks the row given for an empty root.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Alreren.NetConfigurator.Engine.Validation;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public class HttpValidatorTests : CatalogueTest
    {
        /// <summary>
        /// Port 0 lets the system choose a free port; the listener is stopped so the port can be
        /// used, though nothing keeps it free afterwards.
        /// </summary>
        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        [Fact]
        public void ChecksEveryAddressOfTheApplicationsFiles()
        {
            int open = FreePort();
            // Nothing listens on this port, so the request to it fails.
            int closed = FreePort();
            WriteFile("sites/Shop/web.config", string.Format(@"<configuration><appSettings>
  <add key=""Up"" value=""http://127.0.0.1:{0}/Orders/up.asmx"" />
  <add key=""Down"" value=""http://127.0.0.1:{1}/Stock/down"" />
</appSettings></configuration>", open, closed));
            // Ghost has no file under Root; the configurations catalogue is left empty.
            WriteCatalogue(@"<name id=""Shop"" type=""Web"" active=""y""><configuration>app</configuration></name>
<name id=""Ghost"" type=""Web"" active=""y""><configuration>app</configuration></name>", string.Empty);

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", open));
                listener.Start();
                // Answers exactly one request with 200 and then accepts no more, so only one
                // address may point at the open port.
                Task.Run(() =>
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                });

                var results = new HttpValidator(Root).Validate();

                // Rows come in file order for Shop's two addresses, then one for Ghost's missing
                // file.
                Assert.Equal(3, results.Count);
                Assert.Equal(string.Format("http://127.0.0.1:{0}/Orders/up.asmx", open), results[0].Target.Value);
                Assert.True(results[0].IsValid);
                Assert.Equal("Shop", results[0].Owner);
                Assert.Equal(string.Format("http://127.0.0.1:{0}/Stock/down", closed), results[1].Target.Value);
                Assert.False(results[1].IsValid);
                // The failed request on the closed port is reported as "Invalid URI".
                Assert.Equal("Invalid URI", results[1].Message);
                Assert.Equal("Ghost", results[2].Owner);
                Assert.False(results[2].IsValid);
                Assert.StartsWith("File not found (web.config)", results[2].Message);
            }
        }

        [Fact]
        public void AnEmptyRootGivesOneInvalidRow()
        {
            // An empty root gives a single invalid row rather than an exception.
            var result = new HttpValidator(string.Empty).Validate().Single();

            Assert.False(result.IsValid);
            Assert.Equal("Root path of applications to be configured not specified", result.Message);
        }
    }
}
