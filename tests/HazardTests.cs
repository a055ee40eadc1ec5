/*
 * Tests the electric hazards, a cable and a lightning ball. Hazard makes a level object with a
 * collider, and each test wires effects and audio by hand, sends the box in, then checks effects,
 * destroyed box and level reload.
 */
using UnityEngine;
using Xunit;

public class HazardTests : SceneTest
{
	static GameObject Hazard(string name, float x, float y)
	{
		GameObject hazard = LevelScene.Make(name, x, y);
		hazard.AddComponent<Collider2D>();
		return hazard;
	}

	[Fact]
	public void ALiveCableDestroysTheBoxRestartsTheLevelAndPushesACandy()
	{
		LoadLevel();
		Cabels cable = Hazard("Cable", 2, 0).AddComponent<Cabels>();
		cable.turnedOn = true;
		cable.intencivity = 0.5f;
		cable.electricity = LevelScene.Effect("Arc");
		cable.poof = LevelScene.Effect("Poof");
		cable.sparks = LevelScene.Effect("Candy Sparks");
		cable.audioPlayer = Find<AnimationEvents>("AudioPLayer");
		cable.electricitySound = new AudioClip();
		cable.boxCrash = new AudioClip();
		GameObject box = GameObject.Find("Box"), candy = GameObject.Find("Candy");
		// The box at 3 units per second reaches the cable at x = 2, and the candy dropped at x =
		// 2.5 also hits it and must bounce up and right.
		box.rigidbody2D.velocity = new Vector2(3, 0);
		candy.transform.position = new Vector3(2.5f, 3, 0);
		candy.rigidbody2D.velocity = new Vector2(0, -6);
		Engine.Run(0.4f);
		Assert.True(box == null);
		Assert.Equal(1, Count("Arc(Clone)"));
		Assert.Equal(1, Count("Poof(Clone)"));
		Assert.Contains(cable.boxCrash, cable.audioPlayer.audio.played);
		Assert.True(candy.rigidbody2D.velocity.x > 0 && candy.rigidbody2D.velocity.y > 0);
		GameObject camera = GameObject.Find("Main Camera");
		// Half a second after the crash the level has reloaded, so the old camera is gone and a
		// new one exists.
		Engine.Run(0.5f);
		Assert.True(camera == null && GameObject.Find("Main Camera") != null);
	}

	[Fact]
	public void ASwitchedOffCableLosesItsCollider()
	{
		// With turnedOn never set, the cable disables its own collider on the first frame.
		Cabels cable = Hazard("Cable", 0, 0).AddComponent<Cabels>();
		Engine.Frame();
		Assert.False(cable.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void ALightningBallPulsesReversesOnAWallAndDestroysTheBox()
	{
		LoadLevel();
		GameObject ballObject = Hazard("Ball", 0, -3);
		ballObject.AddComponent<Rigidbody2D>();
		LightingBall ball = ballObject.AddComponent<LightingBall>();
		ball.scaleFactor = 0.01f;
		ball.intencivity = 1;
		ball.electricity = LevelScene.Effect("Wave");
		ball.poof = LevelScene.Effect("Poof");
		ball.sparks = LevelScene.Effect("Candy Sparks");
		ball.audioPlayer = Find<AnimationEvents>("AudioPLayer");
		Engine.Frame();
		// Heading down-left into a wall at (-0.5, -3.5), the ball must reverse to (1, 1, 0) and
		// schedule exactly one ToCreateCaller invoke.
		ball.translation = new Vector3(-1, -1, 0);
		Hazard("Wall", -0.5f, -3.5f);
		Engine.Frame();
		Assert.Equal(new Vector3(1, 1, 0), ball.translation);
		Assert.Single(Engine.invokes, i => i.method == "ToCreateCaller");
		Engine.Run(2);
		Assert.InRange(ball.transform.localScale.x, ball.minSize - 0.02f, ball.maxSize + 0.02f);
		Assert.Equal(1, Count("Wave(Clone)"));

		GameObject box = GameObject.Find("Box"), camera = GameObject.Find("Main Camera");
		box.transform.position = ball.transform.position;
		Engine.Frame();
		Assert.True(box == null);
		Assert.Equal(1, Count("Poof(Clone)"));
		Engine.Run(0.5f);
		Assert.True(camera == null && GameObject.Find("Box") != null);
	}
}
