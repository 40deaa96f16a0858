/*
 * Checks that Application.EqualityComparer treats two IDs differing only in case as equal,
 * whatever their Type.
 */
using System.Collections.Generic;
using Alreren.NetConfigurator.Model;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void ApplicationsEqualByIdIgnoringCaseAreOneKey()
        {
            // The second item equals the first under the comparer, so the set keeps one.
            var applications = new HashSet<Application>(new Application.EqualityComparer())
            {
                new Application { ID = "Shop", Type = ApplicationType.Web },
                new Application { ID = "SHOP", Type = ApplicationType.Exe }
            };

            Assert.Single(applications);
        }
    }
}
