/*
 * Pins the string extension rules for addresses, connection strings and group ids, each with
 * literal inputs and expected outputs.
 */
using System.Collections.Generic;
using Alreren.NetConfigurator.Extensions;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public class ConfigurationExtensionsTests
    {
        [Fact]
        public void AddressConnectionStringAndKeyRules()
        {
            // GetHost keeps the port, works for https, and returns a value without a scheme
            // unchanged.
            Assert.Equal("web01:8080", "http://web01:8080/Orders/list.asmx".GetHost());
            Assert.Equal("orders01", "orders01".GetHost());
            Assert.Equal("secure01", "https://secure01/Cart/cart.aspx".GetHost());
            Assert.Equal("Orders", "http://web01/Orders/list.asmx".GetResourceName());
            // With no segment between host and file name there is no resource name.
            Assert.Equal(string.Empty, "http://web01/list.asmx".GetResourceName());

            Assert.True("http://web01/Billing.svc".IsAspnetUrl());
            Assert.False("http://java01/Stock/items".IsAspnetUrl());
            // The exception list is matched against the host regardless of case.
            Assert.True("http://pay.example.com/Pay/".IsExceptionUrl(new[] { "other", "PAY.example.com" }));
            Assert.False("http://web01/Pay/".IsExceptionUrl(new[] { "pay.example.com" }));
            Assert.True("http://web01/".IsRootUrl());
            Assert.False("http://web01/Orders/list.asmx".IsRootUrl());
            Assert.True("http://web01/Orders/".IsRelativeUrl());
            Assert.False("http://web01/Orders/list.asmx".IsRelativeUrl());

            // The new host may be a bare host:port or a whole address, of which only the host is
            // taken; the path is kept.
            Assert.Equal("http://new01:81/Orders/list.asmx", "http://OLD01/Orders/list.asmx".ReplaceHost("new01:81"));
            Assert.Equal("http://new02/Orders/list.asmx", "http://old01/Orders/list.asmx".ReplaceHost("http://new02/Other/"));
            Assert.Equal("http://web01/OrdersV2/list.asmx", "http://web01/Orders/list.asmx".ReplaceResourceName("OrdersV2"));
            // With no resource name the address is returned unchanged.
            Assert.Equal("http://web01/list.asmx", "http://web01/list.asmx".ReplaceResourceName("OrdersV2"));

            var replacements = new Dictionary<string, string> { { "Server", "db01" }, { "User Id", "app" } };
            // Only the listed keys change; Database and the order of parts are kept.
            Assert.Equal("Server=db01;Database=Shop;User Id=app", "Server=old;Database=Shop;User Id=sa".ReplaceConnectionString(replacements));
            Assert.Equal("Shop", "Server=old;Database=Shop;User Id=sa".ExtractValue("Database"));
            Assert.Equal("sa", "Server=old;Database=Shop;User Id=sa".ExtractValue("User Id"));

            // Together they turn "dB#tools" into "Db": the part from '#' on is dropped and only
            // the first letter is upper case.
            Assert.Equal("Db", "dB#tools".Capitalize().Generalize());
            Assert.Equal("Http", "http".Capitalize().Generalize());
            Assert.Equal(string.Empty, string.Empty.Capitalize());
        }
    }
}
