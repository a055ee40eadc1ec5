/*
 * Tests bombs in a loaded level: held bombs charge and explode, blasts push nearby bodies, and a
 * candy touched twice scores once. Input goes through LevelScene.Touch, and the checks follow
 * Engine.Frame or Engine.Run.
 */
using UnityEngine;
using Xunit;

public class BombTests : SceneTest
{
	[Fact]
	public void HoldingABombChargesItAndReleasingPushesTheBoxAndCandyAway()
	{
		LoadLevel();
		GameObject bomb = GameObject.Find("Bomb1"), box = GameObject.Find("Box"), candy = GameObject.Find("Candy");
		Explosion explosion = bomb.GetComponent<Explosion>();
		// Ten held frames push power past 1.6 and grow the red stripe, but the bomb survives until
		// release; the next test needs up to 55 held frames for it to go off while still held.
		for (int i = 0; i < 10; i++)
		{
			LevelScene.Touch(bomb, true);
			Engine.Frame();
		}
		Assert.Equal(new[] { "Explosion" }, explosion.dynamite.GetComponent<Animator>().triggers);
		Assert.Equal(1, Count("Fuse Sparks(Clone)"));
		Assert.True(explosion.power > 1.6f && explosion.strips.activeSelf && explosion.redStripe.localScale.x > 0.19f);

		LevelScene.Touch(bomb, false);
		Engine.Frame();
		Assert.True(bomb == null);
		Assert.True(box.rigidbody2D.velocity.x > 0 && box.rigidbody2D.velocity.y > 0);
		Assert.True(candy.rigidbody2D.velocity.x > 0 && candy.rigidbody2D.velocity.y > 0);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.Contains(explosion.explosion, Find<AudioSource>("AudioPLayer").played);

		Engine.Run(1);
		BombNamesManager names = Find<BombNamesManager>("Main Camera");
		Assert.Equal("Bomb1", Assert.Single(names.bombs).name);
		Assert.False(names.noBombs.activeSelf);
	}

	[Fact]
	public void AFullStripeExplodesAndWithNoBombsLeftTheLabelFadesAndTheLevelReloads()
	{
		LoadLevel();
		GameObject bomb1 = GameObject.Find("Bomb1"), bomb2 = GameObject.Find("Bomb2"), box = GameObject.Find("Box");
		// The loop stops once bomb1 is gone, so only "exploded within 55 frames" is checked, not
		// the exact frame.
		for (int i = 0; i < 55 && bomb1 != null; i++)
		{
			LevelScene.Touch(bomb1, true);
			Engine.Frame();
		}
		Assert.True(bomb1 == null);
		LevelScene.Touch(bomb2, false);
		LevelScene.Touch(bomb2, true);
		Engine.Frame();
		LevelScene.Touch(bomb2, false);
		Engine.Frame();
		Assert.True(bomb2 == null);

		BombNamesManager names = Find<BombNamesManager>("Main Camera");
		Engine.Run(1);
		Assert.True(names.noBombs.activeSelf);
		// At 11.5 s the label is mid-fade (alpha strictly between 0 and 1) and the old box still
		// exists; 0.6 s later the level has reloaded, so a new Box is found.
		Engine.Run(11.5f);
		float alpha = names.noBombs.GetComponent<UILabel>().color.a;
		Assert.True(alpha > 0 && alpha < 1 && box != null);
		Engine.Run(0.6f);
		Assert.True(box == null && GameObject.Find("Box") != null);
	}

	[Fact]
	public void ACandyScoresOnceWhenTwoBoxesTouchItInOneFrame()
	{
		LoadLevel();
		GameObject candy = GameObject.Find("Candy");
		// Both boxes appear at the same spot in one frame, yet the asserts require one 100-point
		// score, one sound and one star effect.
		for (int i = 0; i < 2; i++)
		{
			GameObject box = LevelScene.Make("Box", 3, 3);
			box.AddComponent<Rigidbody2D>();
			box.AddComponent<Collider2D>();
		}
		Engine.Frame();
		Model model = Find<Model>("Model");
		Assert.True(candy == null);
		Assert.Equal(100, LevelScene.LevelScore());
		Assert.Equal(1, model.candiesQuantity);
		Assert.Equal(100, model.scoreForCandies);
		Assert.Single(Find<AudioSource>("AudioPLayer").played);
		Assert.Equal(1, Count("Candy Stars(Clone)"));
	}
}
