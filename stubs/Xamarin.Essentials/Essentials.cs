// Stand-in for the platform part of Xamarin.Essentials: on a phone the platform's own
// Xamarin.Essentials assembly replaces the package's netstandard one, which only throws; here
// the host and the tests load this one. Only the members that GARVEDOR calls, with their real
// signatures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Keeps the preferences in a JSON file, so that a second start finds what the first stored:
    /// the file that GARVEDOR_PREFERENCES names, else preferences.json in the user's
    /// application data folder under GARVEDOR.
    /// </summary>
    public static class Preferences
    {
        static string FilePath => Environment.GetEnvironmentVariable("GARVEDOR_PREFERENCES")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GARVEDOR", "preferences.json");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static string Get(string key, string defaultValue) =>
            Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void Set(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0
    }

    /// <summary>
    /// The phone would open its browser; here the address is printed.
    /// </summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine("BROWSER " + uri);
            return Task.CompletedTask;
        }
    }
}
