// Stand-in for the Chartboost ad service (not available here): records the calls it gets and shows no ad.
using System.Collections.Generic;

public static class Chartboost
{
	public static readonly List<string> calls = new List<string>();

	public static void init(string appId, string appSignature, string appId2, string appSignature2, bool autoCache)
	{
		calls.Add("init " + appId);
	}

	public static void cacheInterstitial(string location)
	{
		calls.Add("cacheInterstitial " + location);
	}
}
