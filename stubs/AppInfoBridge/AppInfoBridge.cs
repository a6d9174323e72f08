// Stand-in for AppInfoBridge (the native plug-in that reports device and app information to Hive and the
// game): answers from the machine the program runs on.
using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using UnityEngine;

public class AppInfoBridge
{
    // The game's application id (the prefix of its store product ids).
    private const string GameId = "com.miveno.dungeonlink";

    public string getCountry()
    {
        // The machine's region; "US" when it has none (an invariant culture reports "IV").
        string region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
        return region == "IV" ? "US" : region;
    }

    public string getOsVersion()
    {
        return Environment.OSVersion.VersionString;
    }

    public string getDeviceModel()
    {
        return Environment.MachineName;
    }

    public string getDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string getMacAddress()
    {
        PhysicalAddress address = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(n => n.GetPhysicalAddress())
            .FirstOrDefault(a => a.GetAddressBytes().Length == 6);
        return address == null ? "00:00:00:00:00:00" : string.Join(":", address.GetAddressBytes().Select(b => b.ToString("X2")));
    }

    public string getVersion()
    {
        Assembly entry = Assembly.GetEntryAssembly() ?? typeof(AppInfoBridge).Assembly;
        Version v = entry.GetName().Version;
        return v == null ? "1.0.0" : v.ToString(3);
    }

    public string getGameId()
    {
        return GameId;
    }
}
