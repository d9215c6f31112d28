using System.Text;
using UnityEngine;

/// <summary>
/// Values the hello sends about this display.
/// </summary>
public class Menu
{
    /// <summary>
    /// FNV-1a over the identifier's bytes, so the same device gives the same number on every run
    /// (string.GetHashCode changes per process). The uint is reinterpreted as int as in
    /// MessageToServer.TestConvert.
    /// </summary>
    public static int ConvertDeviceUniqueIdentifierToInt(string DeviceUniqueIdentifier)
    {
        uint hash = 2166136261;
        unchecked
        {
            foreach (byte b in Encoding.UTF8.GetBytes(DeviceUniqueIdentifier))
            {
                hash = (hash ^ b) * 16777619;
            }
            return (int)hash;
        }
    }

    /// <summary>
    /// Part Index of Application.version "major.minor.release": 1 major, 2 minor, 3 release.
    /// </summary>
    public static int ConvertVersionToInt(int Index)
    {
        string[] parts = Application.version.Split('.');
        int value = 0;
        if (Index >= 1 && Index <= parts.Length)
        {
            int.TryParse(parts[Index - 1], out value);
        }
        return value;
    }
}
