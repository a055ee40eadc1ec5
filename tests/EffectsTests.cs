/*
 * Checks box impact feedback against a block, plus particle sort layers and the animation-event
 * sound player.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
	[Fact]
	public void AHardImpactSparksAndSoundsAndTheBlockShowsOneEffectAtATime()
	{
		LoadLevel();
		GameObject box = GameObject.Find("Box");
		GameObject block = LevelScene.Make("Block", 2, 0);
		block.AddComponent<Collider2D>();
		block.AddComponent<BlockTop>().particle = LevelScene.Effect("Block Effect");
		// At 6 units per second the box hits the block at x = 2 within 0.3 s; the spark is
		// expected at x ≈ 1.5, to one decimal.
		box.rigidbody2D.velocity = new Vector2(6, 0);
		Engine.Run(0.3f);
		Assert.Single(box.audio.played);
		Assert.Contains(box.audio.played[0], box.GetComponent<Box>().boxImpacts);
		Assert.Equal(1.5f, GameObject.Find("Sparks(Clone)").transform.position.x, 1);
		Assert.Equal(1, Count("Block Effect(Clone)"));

		box.transform.position = Vector3.zero;
		// A second impact at only 1 unit per second must add no sound and no second block effect.
		box.rigidbody2D.velocity = new Vector2(1, 0);
		Engine.Run(1.2f);
		Assert.Single(box.audio.played);
		Assert.Equal(1, Count("Block Effect(Clone)"));
	}

	[Fact]
	public void ParticlesSortOnTheirLayerAndAnimationEventsPlayTheirSound()
	{
		GameObject particles = Obj("Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<ParticleSortLayerScript>();
		AnimationEvents events = Obj("AudioPLayer").AddComponent<AnimationEvents>();
		events.gameObject.AddComponent<AudioSource>();
		AudioClip clip = new AudioClip();
		Engine.Frame();
		events.PlaySound(clip);
		Assert.Equal("Particles", particles.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal(new[] { clip }, events.audio.played);
	}
}
