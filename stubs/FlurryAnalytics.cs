// Stand-in for Prime31's Flurry analytics plug-in (not its code): sends nothing, keeps the session and its events in order.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static string Session;
        public static readonly List<string> Events = new List<string>();

        public static void startSession(string apiKey, bool enableCrashReporting)
        {
            Session = apiKey;
            Events.Clear();
            Console.WriteLine("Flurry: session started");
        }

        public static void logEvent(string eventName)
        {
            // Only kept in the list; Flurry's plug-in sends each event to its service.
            Events.Add(eventName);
            Console.WriteLine("Flurry: event " + eventName);
        }
    }
}
