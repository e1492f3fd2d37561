using System;
using System.IO;
using System.Linq;
using ConsoleHost;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace GARVEDOR.Tests
{
    /// <summary>
    /// The tests share the app's static state, so they run one at a time in this collection.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<SelfCareServer>
    {
    }

    /// <summary>
    /// Starts the SelfCare API stand-in on a free loopback port and points the app at it, with
    /// the preferences in a folder of the tests' own.
    /// </summary>
    public class SelfCareServer : IDisposable
    {
        readonly WebApplication server = SelfCareApi.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });

        public SelfCareServer()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "garvedor-tests-" + Guid.NewGuid())).FullName;
            Environment.SetEnvironmentVariable("GARVEDOR_PREFERENCES", Path.Combine(folder, "preferences.json"));
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("SELFCARE_API_URI", server.Urls.First() + "/api/");
        }

        public void Dispose()
        {
            server.StopAsync().Wait();
            Directory.Delete(Path.GetDirectoryName(Environment.GetEnvironmentVariable("GARVEDOR_PREFERENCES")), true);
        }
    }

    /// <summary>
    /// Each test starts as a new install: no stored preferences, the app started as the host starts it.
    /// </summary>
    [Collection("App")]
    public abstract class AppTests
    {
        protected AppTests()
        {
            File.Delete(Environment.GetEnvironmentVariable("GARVEDOR_PREFERENCES"));
            Phone.Open();
        }

        /// <summary>Carries out the host's commands; returns what they printed and the screen after them.</summary>
        protected static string Run(params string[] commands)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (var command in commands)
                    Phone.Do(command);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output + Phone.Screen();
        }

        protected static string Register(string agreementNo, string mobileNo) =>
            Run("type Agreement No=" + agreementNo, "type Mobile No=" + mobileNo, "tap Login", "tap Continue");
    }
}
