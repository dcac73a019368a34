// Stand-in for the MTA analytics SDK's MtaService: prints each event instead of reporting it.
using System;
using System.Collections.Generic;
using System.Linq;

public static class MtaService
{
    public static void TrackCustomKVEvent(string eventId, Dictionary<string, string> properties)
    {
        string pairs = properties == null ? "" : string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
        Console.WriteLine("MTA event " + eventId + " {" + pairs + "}");
    }

    public static void TrackEndPage(string page)
    {
        Console.WriteLine("MTA end page " + page);
    }
}
