using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs the frame loop until Ctrl+C or SIGTERM, and prints the
/// screen whenever it changed (at most once a second) and once more on exit.
/// </summary>
public static class Program
{
    static volatile bool Stop;

    public static void Main()
    {
        // The code's default host is a LAN address; never dial it from here.
        if (PlayerPrefs.GetString("ipsave", "") == "")
        {
            PlayerPrefs.SetString("ipsave", "127.0.0.1");
            Console.WriteLine("playerprefs.txt had no ipsave: wrote ipsave=127.0.0.1");
        }
        SceneBuilder.Build();

        ManualResetEventSlim done = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; Stop = true; };
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { Stop = true; done.Wait(2000); };

        string shown = null;
        DateTime next = DateTime.MinValue;
        EngineHost.Run(() =>
        {
            if (Stop) return false;
            if (DateTime.UtcNow >= next)
            {
                next = DateTime.UtcNow.AddSeconds(1);
                shown = Print(shown);
            }
            return true;
        });
        Print(null);
        done.Set();
    }

    static string Print(string shown)
    {
        string screen = EngineHost.RenderScreen();
        if (screen != shown)
            Console.WriteLine("---- screen at " + Time.time.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " s ----\n" + screen);
        return screen;
    }
}
