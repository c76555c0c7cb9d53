// Stand-ins for the two outside SDKs that the scripts call: the ad SDK (GBNHZshow, GBNHZinit) and
// the analytics SDK (LANRIDORFlurry). No ad or analytics server is reached; what they would show or
// send is printed.
using System;

/// <summary>
/// Ad SDK stand-in: prints the placement of the ad shown.
/// </summary>
public class GBNHZshow
{
    static GBNHZshow instance;

    public static GBNHZshow Instance => instance ?? (instance = new GBNHZshow());

    public void Show(string placement) => Console.WriteLine("[ad] " + placement);
}

/// <summary>
/// Ad SDK stand-in: the SDK gets the policy address from its server, which is not reachable here,
/// so it is whatever privacyPolicyUrl holds (empty unless a test sets it).
/// </summary>
public static class GBNHZinit
{
    public static string privacyPolicyUrl = "";

    public static string GetPrivacyPolicyUrl() => privacyPolicyUrl;
}

/// <summary>
/// Analytics SDK stand-in: prints each event.
/// </summary>
public class LANRIDORFlurry
{
    static LANRIDORFlurry instance;

    public static LANRIDORFlurry Instance => instance ?? (instance = new LANRIDORFlurry());

    public void pSetEventStr(string name) => Console.WriteLine("[event] " + name);

    public void pSetEventKeyVal(string key, string value) => Console.WriteLine("[event] " + key + ": " + value);
}
