/*
 * Starts AppsFlyer by initializing it with the dev key, then sets the Android package name as its
 * app ID.
 */
using UnityEngine;

/// <summary>
/// Wrapper class for ease of use
/// </summary>
public static class AppsFlyerWrapper {

	private const string devKey = "YOUR_APPSFLYER_DEV_KEY";
	private const string iosAppId = "";
	private const string androidPackageName = "com.example.fuse";

	public static void Setup() {
		Debug.Log("AppsFlyer: Setup");
		AppsFlyer.init(devKey);
		AppsFlyer.setAppID(androidPackageName);
	}
}
