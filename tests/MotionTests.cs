/*
 * Tests moving platforms and the camera: a box landing on an X platform becomes its child, a Y
 * platform turns at its bounds, and the camera follows the box height clamped to 0-20.
 */
using UnityEngine;
using Xunit;

public class MotionTests : SceneTest
{
	[Fact]
	public void ABoxLandingOnAnXPlatformRidesItUntilItsCloneLeavesTheTrigger()
	{
		LoadLevel();
		GameObject box = GameObject.Find("Box");
		GameObject platformObject = LevelScene.Make("Platform", 0, -1);
		platformObject.AddComponent<Collider2D>().size = new Vector2(4, 1);
		Collider2D trigger = platformObject.AddComponent<Collider2D>();
		trigger.size = new Vector2(4, 2);
		trigger.isTrigger = true;
		MovebleBlocksX platform = platformObject.AddComponent<MovebleBlocksX>();
		platform.minXpoint = -0.5f;
		platform.maxXpoint = 2;
		platform.box = box;
		platform.boxClone = LevelScene.Make("BoxClone", 0, 0);
		platform.boxClone.AddComponent<Rigidbody2D>();
		platform.boxClone.AddComponent<Collider2D>();
		platform.boxClone.SetActive(false);
		box.transform.position = new Vector3(0, 0.2f, 0);
		box.rigidbody2D.velocity = new Vector2(0, -3);
		// Up to 30 frames let the box fall onto the trigger and be parented; its velocity is then
		// zeroed so only the platform moves it.
		for (int i = 0; i < 30 && box.transform.parent == null; i++) Engine.Frame();
		box.rigidbody2D.velocity = Vector2.zero;
		Assert.True(box.transform.parent == platform.transform && platform.boxClone.activeSelf);

		Engine.Run(0.3f);
		// After 0.3 s the carried box must lie between x = -0.35 and -0.25; 0.3 s later the
		// direction reads left and the clone shares the box's x.
		Assert.InRange(box.transform.position.x, -0.35f, -0.25f);
		Engine.Run(0.3f);
		Assert.Equal(MovebleBlocksX.Dirrections.left, platform.direction);
		Assert.Equal(box.transform.position.x, platform.boxClone.transform.position.x);

		// Lifting the box away unparents it within two frames.
		box.transform.position = new Vector3(0, 5, 0);
		Engine.Frame();
		Engine.Frame();
		Assert.True(box.transform.parent == null);
	}

	[Fact]
	public void AYPlatformTurnsAtItsBounds()
	{
		MovebleBlocksY platform = Add<MovebleBlocksY>("Platform");
		platform.minYpoint = -1;
		platform.maxYpoint = 1;
		Engine.Run(1.1f);
		Assert.Equal(MovebleBlocksY.Dirrections.up, platform.direction);
		Engine.Run(2.1f);
		Assert.Equal(MovebleBlocksY.Dirrections.down, platform.direction);
	}

	[Fact]
	public void TheCameraFollowsTheBoxWithinTheLevelBounds()
	{
		LoadLevel();
		GameObject box = GameObject.Find("Box");
		Transform camera = GameObject.Find("Main Camera").transform;
		foreach (float y in new[] { 5f, 30f, -5f })
		{
			box.transform.position = new Vector3(1, y, 0);
			Engine.Frame();
			// Heights 5, 30 and -5 give camera y 5, 20 and 0.
			Assert.Equal(Mathf.Clamp(y, 0, 20), camera.position.y);
		}
		box.transform.position = new Vector3(0, 7, 0);
		Engine.Frame();
		// Once the box is destroyed the camera keeps its last height, 7.
		Object.Destroy(box);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(7, camera.position.y);
	}
}
