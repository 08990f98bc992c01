// Stands in for the Flurry Android analytics plugin (FlurryAndroid): each event is printed, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void logEvent(string eventName, bool isTimed)
	{
		EngineHost.Print("Flurry logEvent " + eventName + (isTimed ? " timed" : ""));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters)
			pairs.Add(p.Key + "=" + p.Value);
		EngineHost.Print("Flurry logEvent " + eventName + " {" + string.Join(", ", pairs) + "}" + (isTimed ? " timed" : ""));
	}

	public static void endTimedEvent(string eventName)
	{
		EngineHost.Print("Flurry endTimedEvent " + eventName);
	}
}
