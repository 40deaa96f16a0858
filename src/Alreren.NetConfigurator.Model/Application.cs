/*
 * Holds an application's identifier and type, and supplies a comparer that matches applications by
 * identifier alone, ignoring case, so they can be deduplicated in hashed collections.
 */
namespace Alreren.NetConfigurator.Model
{
    using System.Collections.Generic;

    public class Application
    {
        private string id;
        private ApplicationType type;

        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public ApplicationType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public class EqualityComparer : IEqualityComparer<Application>
        {
            public bool Equals(Application x, Application y)
            {
                // Only the lowercased IDs are compared and Type is ignored, so "Web1" of type Exe
                // equals "WEB1" of type Web.
                return x.ID.ToLower() == y.ID.ToLower();
            }

            public int GetHashCode(Application obj)
            {
                // A null ID hashes like an empty one.
                return (obj.ID ?? string.Empty).ToLower().GetHashCode();
            }
        }
    }
}
