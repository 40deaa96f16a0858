/*
 * String extension methods that classify and rewrite URLs and connection strings. URL checks build
 * their patterns from the enum member names, lowercased, so adding a member widens what matches.
 * GetDomain, ReplaceHost and ReplaceDomain all start from GetHost, which parses only strings that
 * IsUrl accepts and otherwise uses the whole string as the host. Connection-string rewriting
 * splits on ';' and uses ExtractValue to find each key's current value. Two general helpers
 * capitalize a word and cut a '#' fragment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alreren.NetConfigurator.Extensions
{
    #region ENUMS

    enum CommunicationProtocol
    {
        Ftp,
        Http,
        Https
    }

    /// <summary>
    /// Each name becomes a marker for IsAspnetUrl, such as ".svc".
    /// </summary>
    enum DotNetUriExtension
    {
        Aspx,
        Asmx,
        Svc
    }

    #endregion

    public static class ConfigurationExtensions
    {
        #region URLS

        public static bool IsUrl(this string str)
        {
            var value = false;

            foreach (CommunicationProtocol protocol in System.Enum.GetValues(typeof (CommunicationProtocol)))
            {
                // concat communication proto with `://`
                var prot = string.Format("{0}://", System.Enum.GetName(typeof (CommunicationProtocol), protocol).ToLower());

                // check if the url contains that particular protocol at start
                if (str.StartsWith(prot))
                    value = true;
            }

            return value;
        }

        public static bool IsRelativeUrl(this string str)
        {
            // Only the last character is tested. For an empty string the start index is -1, and
            // Substring throws.
            return str.Substring((str.Length - 1), 1) == "/";
        }

        public static bool IsAspnetUrl(this string str)
        {
            var aspx = false;

            foreach (DotNetUriExtension extension in System.Enum.GetValues(typeof (DotNetUriExtension)))
            {
                // concat dot net proto with `.`
                var ext = string.Format(".{0}", System.Enum.GetName(typeof (DotNetUriExtension), extension).ToLower());

                // Contains matches anywhere, so "/page.aspx?id=1" and "/x.svc/op" both count.
                if (str.Contains(ext))
                    aspx = true;
            }

            return aspx;
        }

        public static bool IsExceptionUrl(this string str, IEnumerable<string> exceptions)
        {
            return exceptions.Any(exception => str.ToLower().Contains(exception.ToLower()) || exception.ToLower().Contains(str.ToLower()));
        }

        public static bool IsRootUrl(this string str)
        {
            // should just have 1 segments
            return new System.Uri(str).Segments.Length <= 1;
        }

        public static string GetDomain(this string str)
        {
            var domain = str.GetHost().ExtractDomain();
            if (string.IsNullOrEmpty(domain))
                domain = str.ExtractDomain();

            return domain;
        }

        private static string ExtractDomain(this string host)
        {
            var parts         = host.Split('.');
            var numberOfParts = parts.Length;
            // Keeps the last two dot-separated labels, so "a.b.co.uk" gives "co.uk". A single
            // label comes back unchanged.
            var root          = numberOfParts >= 2 ? string.Format("{0}.{1}", parts[numberOfParts - 2], parts[numberOfParts - 1]) : parts[0];

            return root;
        }

        public static string GetHost(this string str)
        {
            if (str.IsUrl())
            {
                var uri = new System.Uri(str);
                return uri.Authority;
            }

            return str;
        }

        public static string ReplaceHost(this string str, string replacement)
        {
            var host             = str.GetHost();
            var replacementHost  = replacement.GetHost();
            // Only the first ordinal occurrence in the lowercased string is replaced. Its
            // character offsets are then applied to the original string.
            var replacementIndex = str.ToLower().IndexOf(host, System.StringComparison.Ordinal);

            if (replacementIndex < 0)
                return str;

            var builder = new StringBuilder();

            builder.Append(str.Substring(0, replacementIndex));  // part preceding the word
            builder.Append(replacementHost);                     // new part
            builder.Append(str.Substring(replacementIndex + host.Length)); // the rest

            return builder.ToString();
        }

        public static string ReplaceDomain(this string str, string domain)
        {
            // string.Replace swaps every occurrence of the domain, including any in the path or
            // query.
            return str.Replace(str.GetDomain(), domain);
        }

        public static string GetResourceName(this string str)
        {
            var requestedResource = string.Empty;
            if (str.IsUrl())
            {
                var uri      = new System.Uri(str);
                var segments = uri.Segments;

                // we need to make sure that we have a rooted path
                if (segments.Length > 1)
                {
                    var res = segments[1];

                    // last bit of a URL will be a '/'
                    if(res.Substring(res.Length-1,1) == "/")
                        requestedResource = res.Substring(0, res.Length - 1);
                }
            }

            return requestedResource;
        }

        public static string ReplaceResourceName(this string str, string replacement)
        {
            var name             = str.GetResourceName();
            // The first occurrence anywhere in the string is used, the host included.
            var replacementIndex = str.IndexOf(name, System.StringComparison.Ordinal);

            // An empty name from GetResourceName leaves the string as it is.
            if (replacementIndex < 0 || name.Length == 0)
                return str;

            var builder = new StringBuilder();

            builder.Append(str.Substring(0, replacementIndex));  // part preceding
            builder.Append(replacement);                         // new part
            builder.Append(str.Substring(replacementIndex + name.Length)); // the rest

            return builder.ToString();
        }

        #endregion

        #region CONNECTION STRINGS

        public static string ReplaceConnectionString(this string str, Dictionary<string, string> dictionary)
        {
            var builder = new StringBuilder();
            var parts   = str.Split(';');

            foreach (var p in parts)
            {
                var result = string.Empty;

                // A part takes the first key it starts with, compared case-sensitively. Parts with
                // no matching key are appended unchanged.
                foreach (var pair in dictionary.Where(pair => p.StartsWith(pair.Key)))
                {
                    // The old value is read from the whole string, so it comes from the key's
                    // first occurrence there, not necessarily from this part.
                    result = p.Replace(str.ExtractValue(pair.Key), pair.Value);
                    break;
                }

                builder.AppendFormat("{0};", !string.IsNullOrEmpty(result) ? result : p);
            }

            // Removes the separator added after the last part. Input ending in ';' ends with an
            // empty part, so one ';' is kept. Empty input gives an empty string.
            return builder.ToString().Remove((builder.Length - 1), 1);
        }

        public static string ExtractValue(this string str, string key)
        {
            // Assumes exactly one character, normally '=', between the key and the value. In
            // "Server=a;Database=b", the key "Database" starts at 9, so 9+8+1=18 and the result is
            // "b".
            var index = str.IndexOf(key, System.StringComparison.Ordinal) + key.Length + 1;
            var charArray = str.Substring(index).ToCharArray();

            var count = 0;
            foreach (var c in charArray)
            {
                if (c != ';') count++;
                else break;
            }

            return str.Substring(index, count);
        }

        #endregion

        #region GENERAL

        public static string Capitalize(this string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;

            var builder = new StringBuilder();
            // "hELLO" gives "Hello". The rest is lowercased, not left as it was.
            builder.AppendFormat("{0}{1}", char.ToUpper(str[0]), str.ToLower().Substring(1));

            return builder.ToString();
        }

        public static string Generalize(this string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;

            // Cuts at the first '#', so "page#top" gives "page".
            return !str.Contains("#") ? str : str.Substring(0, str.IndexOf("#", System.StringComparison.Ordinal));
        }

        #endregion
    }
}
