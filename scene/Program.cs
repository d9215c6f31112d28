using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs the frame loop until Ctrl+C or SIGTERM, and prints the
/// screen whenever it changed (at most once a second) and once more on exit.
/// </summary>
public static class Program
{
    static volatile bool Stop;
    static PosixSignalRegistration[] Signals;

    public static void Main()
    {
        // The code's default host is a LAN address; never dial it from here.
        if (PlayerPrefs.GetString("ipsave", "") == "")
        {
            PlayerPrefs.SetString("ipsave", "127.0.0.1");
            Console.WriteLine("playerprefs.txt had no ipsave: wrote ipsave=127.0.0.1");
        }
        SceneBuilder.Build();

        // Ctrl+C and SIGTERM end the loop instead of the process, so the last screen is printed.
        Signals = new[] { PosixSignal.SIGINT, PosixSignal.SIGTERM }.Select(signal =>
            PosixSignalRegistration.Create(signal, c => { c.Cancel = true; Stop = true; })).ToArray();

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
    }

    static string Print(string shown)
    {
        string screen = EngineHost.RenderScreen();
        if (screen != shown)
            Console.WriteLine("---- screen at " + Time.time.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " s ----\n" + screen);
        return screen;
    }
}
