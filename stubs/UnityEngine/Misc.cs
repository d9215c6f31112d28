// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, Screen, SleepTimeout, SystemInfo, Application, Resources, WWW and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // key=value lines in playerprefs.txt in the working folder; read at first use, written on every Set.
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        internal static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs is not null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FileName))
                    foreach (string line in File.ReadAllLines(FileName))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
                    }
                return prefs;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        /// <summary>
        /// Every Set rewrites the file at once, unlike Unity, which keeps changes in memory until
        /// Save or until the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                try { string id = File.ReadAllText("/etc/machine-id").Trim(); if (id.Length > 0) return id; } catch (IOException) { } catch (UnauthorizedAccessException) { }
                return Environment.MachineName;
            }
        }
        /// <summary>
        /// Gives the operating system's description, unlike Unity, which gives the device's
        /// hardware model.
        /// </summary>
        public static string deviceModel => RuntimeInformation.OSDescription;
    }

    public static class Application
    {
        public static string version
        {
            get
            {
                Version v = Assembly.GetEntryAssembly()?.GetName().Version;
                // Comes from the entry assembly's version, unlike Unity, which returns the version
                // set in the project's player settings.
                return v is null ? "0.0.0" : v.Major + "." + v.Minor + "." + Math.Max(v.Build, 0);
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Always null, whatever the path and type, unlike Unity, which loads the asset from a
        /// Resources folder.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => null;
        public static void UnloadUnusedAssets() { }
    }

    // A real HTTP GET on a background task; a coroutine that yields it waits until isDone.
    public class WWW : IDisposable
    {
        static HttpClient client;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        public string url { get; }
        public bool isDone => done;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text => bytes is null ? "" : Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            this.url = url;
            // No scheme is not fixed up: the URL is invalid and no request is made.
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                error = "Invalid URL: " + url;
                done = true;
                return;
            }
            client ??= new HttpClient();
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = await client.GetAsync(url, cancel.Token);
                    bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }

        // Cancels a request still running.
        public void Dispose() => cancel.Cancel();
    }

    public class SerializeField : Attribute { }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
