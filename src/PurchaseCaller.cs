/*
 * Decides which scene to load next. Every 60 seconds a coroutine marks it as time for the no-ads
 * purchase scene; LoadRightScene then sends the next call without a scene name there once, and
 * otherwise reloads the current scene or loads the named one. After each scene load it records the
 * last scene other than the purchase scene, and it removes the ad plugin object if no_advertising
 * was bought.
 */
using System.Collections;
using UnityEngine;

public class PurchaseCaller : MonoBehaviour 
{
	private bool isTimeForPurchase;
	public string lastLevel;
	private bool noAdvertisingBuyed;

	void Start()
	{
		StartCoroutine("TimeForPurchase");
	}

	void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName != "0 Purshase NoAdMob") {
			lastLevel = Application.loadedLevelName;
		}
		AndroidPurchases.Load();
		if (AndroidPurchases.HasPurchased("no_advertising")) {	// if we db`t destroy AdMobPlugin
			noAdvertisingBuyed = true;
			if (GameObject.Find("AdMobPlugin") != null) {
				GameObject adMobPlugin = GameObject.Find("AdMobPlugin");
				Destroy(adMobPlugin);
			}
		}
	}

	public void LoadRightScene(string sceneName = null) 
	{
		if (isTimeForPurchase == true && sceneName == null && noAdvertisingBuyed == false) {	// if it`s time for Purchase
			Application.LoadLevel("0 Purshase NoAdMob");
			isTimeForPurchase = false;
		} else if (isTimeForPurchase == false && sceneName == null || noAdvertisingBuyed == true) {	// reload scene
			Application.LoadLevel(Application.loadedLevelName);
		} else if (sceneName != null) {
			Application.LoadLevel(sceneName);
		}
	}

	IEnumerator TimeForPurchase() 
	{
		yield return new WaitForSeconds(60);
		isTimeForPurchase = true;
		print("isTimeForPurchase = true");
		// The coroutine restarts itself, so the flag is set again every 60 seconds.
		StartCoroutine("TimeForPurchase");
	}
}
