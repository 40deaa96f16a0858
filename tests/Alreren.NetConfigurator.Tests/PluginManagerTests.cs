/*
 * Defines two text plugins marked with plugin attributes and checks that a PluginManager scanning
 * the test output directory finds both by their declared interface name, creates working
 * instances, and finds nothing for an interface no plugin declares.
 */
using System;
using System.Linq;
using Alreren.NetConfigurator.IoC;
using Xunit;

namespace Alreren.NetConfigurator.Tests
{
    public interface ITextPlugin
    {
        string Apply(string text);
    }

    [Plugin("Upper")]
    [PluginInterface("Alreren.NetConfigurator.Tests.ITextPlugin")]
    public class UpperPlugin : ITextPlugin
    {
        public string Apply(string text)
        {
            return text.ToUpperInvariant();
        }
    }

    [Plugin("Reverse")]
    [PluginInterface("Alreren.NetConfigurator.Tests.ITextPlugin")]
    public class ReversePlugin : ITextPlugin
    {
        public string Apply(string text)
        {
            return new string(text.Reverse().ToArray());
        }
    }

    public class PluginManagerTests
    {
        [Fact]
        public void ListsEveryPluginOfALibraryAndCreatesIt()
        {
            var manager = new PluginManager(AppContext.BaseDirectory);

            var plugins = manager.GetPluginListForInterface("Alreren.NetConfigurator.Tests.ITextPlugin");

            // Names are sorted before comparing, so the test does not rely on the order in which
            // plugins are listed.
            Assert.Equal(new[] { "Reverse", "Upper" }, plugins.Select(p => p.Name).OrderBy(n => n));
            // For input "ab", Upper yields "AB" and Reverse yields "ba"; these results are sorted
            // too.
            var results = plugins.Select(p => manager.CreateInstance<ITextPlugin>(p).Apply("ab")).OrderBy(r => r);
            Assert.Equal(new[] { "AB", "ba" }, results);
            Assert.Empty(manager.GetPluginListForInterface("Alreren.NetConfigurator.Tests.IOther"));
        }
    }
}
