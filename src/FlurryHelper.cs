/*
 * Static wrappers that pass analytics event logging and the ending of timed events to the Flurry
 * Android plugin.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryHelper
{
	public static void logEvent (string eventName, bool isTimed)
	{
		FlurryAndroid.logEvent (eventName, isTimed);
	}
	
	/// <summary>
	/// The parameters are passed through together with the timed flag.
	/// </summary>
	public static void logEventWithParameters (string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		FlurryAndroid.logEvent (eventName, parameters, isTimed);
	}
	
	public static void endTimedEvent (string eventName)
	{
		FlurryAndroid.endTimedEvent (eventName);
	}
	
	public static void endTimedEvent (string eventName, Dictionary<string, string> parameters)
	{
		FlurryAndroid.endTimedEvent (eventName);
	}
}
