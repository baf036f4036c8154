/*
 * Initializes the Facebook SDK once and signals app activation. Setup either calls Init, whose
 * callback activates the app on success, or activates directly when the SDK is already
 * initialized.
 */
using UnityEngine;
using Facebook.Unity;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.CreateOnNewGameObject)]
public class FacebookManager : UnitySingleton<FacebookManager> 
{
	public void Setup() {
		Debug.Log("Facebook: Setup");
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(InitCallback, OnHideUnity);
			Debug.Log("Facebook: Init");
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}
	
	// Initialize FB SDK
	private void InitCallback() {
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp();
			Debug.Log("Facebook: Activate App");
		} else {
			Debug.Log("Facebook: Failed to Initialize the Facebook SDK");
		}
	}
	
	/// <summary>
	/// This is passed to FB.Init as the hide callback and ignores the flag it receives.
	/// </summary>
	private void OnHideUnity(bool isGameShown) {
	}

}
