// Stand-in for the AppsFlyer SDK (global AppsFlyer): setup and rich events are printed, not sent.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static void init(string devKey)
    {
        Console.WriteLine("AppsFlyer: init");
    }

    public static void setAppID(string appID)
    {
        Console.WriteLine("AppsFlyer: app id " + appID);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Console.WriteLine("AppsFlyer: " + eventName + string.Concat(eventValues.Select(p => " " + p.Key + "=" + p.Value)));
    }
}
