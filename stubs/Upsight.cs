// Stands in for the Upsight (PlayHaven) Unity plugin (Upsight, UpsightManager).
// No content is ever shown: every content request answers with contentRequestFailedEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UpsightManager
{
	// Only the failure is ever raised; the others are there for the game to subscribe to.
#pragma warning disable 67
	public static event Action<string> contentDidDisplayEvent;
	public static event Action<string, string> contentDismissedEvent;
	public static event Action<string, string> contentRequestFailedEvent;
#pragma warning restore 67

	internal static void RequestFailed(string placement)
	{
		if (contentRequestFailedEvent != null)
			contentRequestFailedEvent(placement, "No content");
	}
}

public static class Upsight
{
	public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> customParameters = null)
	{
		EngineHost.Print("Upsight sendContentRequest " + placement);
		UpsightManager.RequestFailed(placement);
	}

	public static void preloadContentRequest(string placement, Dictionary<string, object> customParameters = null)
	{
		EngineHost.Print("Upsight preloadContentRequest " + placement);
		UpsightManager.RequestFailed(placement);
	}
}
