// Stand-in for the ads SDK: no ad is shown. A request is logged, and the time each placement was
// last shown is kept; the SDK counts as loaded at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GBNHZshow
{
	static GBNHZshow instance;
	public static GBNHZshow Instance { get { return instance ?? (instance = new GBNHZshow()); } }

	public void Show(string placement)
	{
		GBNHZinit.lastShown[placement] = Time.realtimeSinceStartup;
		Debug.Log("[ad] " + placement);
	}
}

public static class GBNHZinit
{
	internal static readonly Dictionary<string, float> lastShown = new Dictionary<string, float>();

	/// <summary>Seconds since the placement was last shown; since the start when it never was.</summary>
	public static float GetDelayBetweenLastAd(string placement)
	{
		float shown;
		return Time.realtimeSinceStartup - (lastShown.TryGetValue(placement, out shown) ? shown : 0f);
	}

	public static void AddOnLoadListener(Action<bool> listener) { listener(true); }
	public static void RemoveOnLoadListener(Action<bool> listener) { }
}
