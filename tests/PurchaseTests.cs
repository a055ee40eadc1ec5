/*
 * Tests restart routing. After enough play time one restart opens the purchase scene and records
 * the last level; a bought no_advertising removes the ad plugin and the prompt.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : SceneTest
{
	[Fact]
	public void AfterSixtySecondsOneRestartGoesToThePurchaseSceneAndTheNextReloads()
	{
		LoadLevel();
		PurchaseCaller purchase = Find<PurchaseCaller>("PurchaseCaller");
		// At 59 s a restart still reloads the level; one more second makes the next restart open
		// the purchase scene.
		Engine.Run(59);
		purchase.LoadRightScene(null);
		Engine.Frame();
		Assert.Equal("01 Level", Application.loadedLevelName);
		Engine.Run(1);
		purchase.LoadRightScene(null);
		Engine.Frame();
		Assert.Equal("0 Purshase NoAdMob", Application.loadedLevelName);
		Assert.Equal("01 Level", purchase.lastLevel);

		purchase.LoadRightScene("01 Level");
		Engine.Frame();
		GameObject box = GameObject.Find("Box");
		purchase.LoadRightScene(null);
		Engine.Frame();
		Assert.Equal("01 Level", Application.loadedLevelName);
		Assert.True(box == null && GameObject.Find("Box") != null);
	}

	[Fact]
	public void PausedTimeDoesNotCountAndABoughtNoAdsRemovesTheAdPluginAndThePrompt()
	{
		LoadLevel();
		PurchaseCaller purchase = Find<PurchaseCaller>("PurchaseCaller");
		// With timeScale 0, 61 seconds of running do not count toward the threshold.
		Time.timeScale = 0;
		Engine.Run(61);
		Time.timeScale = 1;
		purchase.LoadRightScene(null);
		Engine.Frame();
		Assert.Equal("01 Level", Application.loadedLevelName);

		Add<DontDestroy>("AdMobPlugin");
		Engine.Frame();
		Application.LoadLevel("01 Level");
		Engine.Frame();
		Assert.NotNull(GameObject.Find("AdMobPlugin"));
		AndroidPurchases.Purchase("no_advertising");
		Application.LoadLevel("01 Level");
		Engine.Run(61);
		Assert.True(GameObject.Find("AdMobPlugin") == null);
		purchase.LoadRightScene(null);
		Engine.Frame();
		Assert.Equal("01 Level", Application.loadedLevelName);
	}
}
