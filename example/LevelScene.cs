// The "01 Level" scene as its scene file would hold it, made of the game's own classes, with the
// inspector values set: what the engine builds when the level loads.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the level's objects and fills their inspector fields. It also lets a caller press on an
/// object as a finger would and read the level score.
/// </summary>
public static class LevelScene
{
	/// <summary>Puts the pointer on the object and holds or releases Fire1, as a finger does.</summary>
	public static void Touch(GameObject target, bool down)
	{
		// Camera.main only finds an enabled camera tagged MainCamera, so Build must have run. With
		// Build's camera at (0,0,-10), orthographicSize 5 and a 960x640 screen, one pixel is
		// 10/640 = 0.015625 units. A bomb at (-1,-1,0) then maps to (-64+480, -64+320, 10) = (416,
		// 256, 10).
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		// A release registers only if Fire1 was held, and GetButtonUp sees it only in the next
		// frame.
		Input.SetButton("Fire1", down);
	}

	/// <summary>The level score that ProgressController keeps to itself until it records it.</summary>
	public static int LevelScore()
	{
		// Find returns only an active object named Main Camera, so this throws
		// NullReferenceException while no camera exists, for example between a reload's clearing
		// and the rebuild. It also throws if the field is renamed, since GetField then returns
		// null. The unboxing cast needs the field to hold an int.
		return (int)typeof(ProgressController).GetField("currentLevelScore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("Main Camera").GetComponent<ProgressController>());
	}

	public static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		// The child is made at the parent's world position and then attached through the parent
		// setter, which keeps that position. Its localPosition is therefore zero and it moves with
		// its parent.
		GameObject o = Make(name, parent.transform.position.x, parent.transform.position.y);
		o.transform.parent = parent.transform;
		// An inactive child, and everything under it, is skipped by Find, by Awake, Start and
		// Update calls and by the collider list until it is activated.
		o.SetActive(active);
		return o;
	}

	public static GameObject Effect(string name)
	{
		// Engine.Prefab takes the object and its children off the scene list. It is never awoken
		// or updated and Find cannot return it; it only serves as an original to clone.
		return Engine.Prefab(new GameObject(name));
	}

	public static void Build()
	{
		// Model and PurchaseCaller are built only when no active object named Model exists. A
		// reload during which the Model survives does not add a second pair.
		if (GameObject.Find("Model") == null)
		{
			GameObject model = Make("Model", 0, 0);
			model.AddComponent<DontDestroy>();
			model.AddComponent<Model>();
			GameObject purchase = Make("PurchaseCaller", 0, 0);
			purchase.AddComponent<DontDestroy>();
			purchase.AddComponent<PurchaseCaller>();
		}
		// The MainCamera tag is what lets Camera.main, and so Touch, find this camera.
		GameObject camera = Make("Main Camera", 0, 0, "MainCamera");
		// With the camera at z -10, objects at z 0 get a screen depth of 10 from
		// WorldToScreenPoint.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		// progress and events are kept so the Candy below can be wired to them, which is why the
		// camera and audio player are built before it.
		ProgressController progress = camera.AddComponent<ProgressController>();
		BombNamesManager names = camera.AddComponent<BombNamesManager>();
		CameraController follow = camera.AddComponent<CameraController>();
		follow.thisLevelTop = 20;
		GameObject audioPlayer = Make("AudioPLayer", 0, 0);
		audioPlayer.AddComponent<AudioSource>();
		AnimationEvents events = audioPlayer.AddComponent<AnimationEvents>();
		Make("Music", 0, 0).AddComponent<AudioSource>();
		Make("Star1", 0, 0); Make("Star2", 0, 0); Make("Star3", 0, 0);
		// The label starts inactive, so GameObject.Find("No Bombs") returns null until something
		// activates it.
		names.noBombs = Make("No Bombs", 0, 0);
		names.noBombs.AddComponent<UILabel>().text = "No bombs left";
		names.noBombs.SetActive(false);

		GameObject box = Make("Box", 0, 0);
		box.AddComponent<Rigidbody2D>();
		box.AddComponent<Collider2D>();
		box.AddComponent<AudioSource>();
		Box boxScript = box.AddComponent<Box>();
		// Eight clips named impact0 to impact7; only their names tell them apart.
		boxScript.boxImpacts = Enumerable.Range(0, 8).Select(i => new AudioClip { name = "impact" + i }).ToArray();
		boxScript.particle1 = Effect("Sparks");

		GameObject candyObject = Make("Candy", 3, 3, "Candies");
		candyObject.AddComponent<Rigidbody2D>();
		candyObject.AddComponent<Collider2D>();
		Candy candy = candyObject.AddComponent<Candy>();
		candy.instanceProgressController = progress;
		candy.scoreForThis = 100;
		candy.particle1 = Effect("Candy Poof");
		candy.particle2 = Effect("Candy Stars");
		candy.particle3 = Effect("Candy Poof 2");
		candy.instanceAnimationEvents = events;
		candy.candy = new AudioClip { name = "candy" };

		Bomb(-1, -1);
		Bomb(-4, 6);
	}

	/// <summary>
	/// Each bomb has two children at its own position: Strips, which starts inactive and holds Red
	/// Stripe, and Dynamite, which holds Fire Place.
	/// </summary>
	public static void Bomb(float x, float y)
	{
		GameObject bomb = Make("Bomb", x, y, "Bombs");
		bomb.AddComponent<Collider2D>();
		Explosion explosion = bomb.AddComponent<Explosion>();
		explosion.unicPowerCoeficient = 10;
		explosion.prefab = bomb;
		explosion.explosion = new AudioClip { name = "explosion" };
		explosion.flyingPenguin = Effect("Flying Penguin");
		// Red Stripe is built under this inactive Strips object, so it stays inactive in hierarchy
		// until Strips is switched on.
		explosion.strips = Child(bomb, "Strips", false);
		explosion.redStripe = Child(explosion.strips, "Red Stripe").transform;
		explosion.redStripe.gameObject.AddComponent<SpriteRenderer>();
		// An x scale of 0 gives the stripe no width at the start.
		explosion.redStripe.localScale = new Vector3(0, 1, 1);
		explosion.dynamite = Child(bomb, "Dynamite");
		explosion.dynamite.AddComponent<Animator>();
		explosion.dynamite.AddComponent<AudioSource>();
		// The chained assignment stores the same Dynamite component in instanceDenamite and in the
		// local used below.
		Dynamite dynamite = explosion.instanceDenamite = explosion.dynamite.AddComponent<Dynamite>();
		dynamite.firePlace = Child(explosion.dynamite, "Fire Place");
		dynamite.particle0 = Effect("Fuse Sparks");
		dynamite.particleAndroid = Effect("Explosion");
		dynamite.sparks = new AudioClip { name = "fuse" };
	}
}
