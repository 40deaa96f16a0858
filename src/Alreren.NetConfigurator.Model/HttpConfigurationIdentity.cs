/*
 * Identifies an HTTP configuration by section, resource name and host name. It also supplies a
 * comparer that matches two identities when all three parts agree ignoring case, so identities can
 * serve as keys in sets or dictionaries.
 */
namespace Alreren.NetConfigurator.Model
{
    using System;
    using System.Collections.Generic;

    public class HttpConfigurationIdentityComparer : IEqualityComparer<HttpConfigurationIdentity>
    {
        public bool Equals(HttpConfigurationIdentity x, HttpConfigurationIdentity y)
        {
            // The section is compared through its lowercased enum name, which gives the same
            // result as comparing the values when both are defined members.
            return x.HostName.ToLower() == y.HostName.ToLower() && x.ResourceName.ToLower() == y.ResourceName.ToLower()
                   && System.Enum.GetName(typeof(HttpSection), x.Section).ToLower() == System.Enum.GetName(typeof(HttpSection), y.Section).ToLower();
        }

        public int GetHashCode(HttpConfigurationIdentity obj)
        {
            // The hash joins the lowercased parts with '#' in the order section, resource, host
            // and then adds 851. For example, Aspnet, "Site" and "HOST" give "aspnet#site#host".
            // Identities that Equals matches build the same string and so get the same hash.
            return 851 + string.Format("{0}#{1}#{2}", System.Enum.GetName(typeof(HttpSection), obj.Section).ToLower(), obj.ResourceName.ToLower(), obj.HostName.ToLower()).GetHashCode();
        }
    }

    public class HttpConfigurationIdentity
    {
        private string hostName;
        private string resourceName;
        private HttpSection section;

        /// <summary>
        /// Leaves both names null and Section at Aspnet, the enum's zero value.
        /// </summary>
        public HttpConfigurationIdentity()
        {
        }

        public HttpConfigurationIdentity(HttpSection section, string resourceName, string hostName)
        {
            this.Section = section;
            this.ResourceName = resourceName;
            this.HostName = hostName;
        }

        public string HostName
        {
            get { return this.hostName; }
            set { this.hostName = value; }
        }

        public string ResourceName
        {
            get { return this.resourceName; }
            set { this.resourceName = value; }
        }

        public HttpSection Section
        {
            get { return this.section; }
            set { this.section = value; }
        }
    }
}
