using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a cleared scene; the engine stand-in's state is static.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		FB.Logout();
		FB.scores.Clear();
		FB.feeds.Clear();
		AndroidPurchases.Purchase(null);
	}

	protected static GameObject Obj(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	protected static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static GameObject Prefab(string name)
	{
		return Engine.Prefab(new GameObject(name));
	}

	/// <summary>Loads "01 Level" as the example builds it and runs the frame that starts it.</summary>
	protected static void LoadLevel()
	{
		Engine.scenes["01 Level"] = LevelScene.Build;
		Application.LoadLevel("01 Level");
		Engine.Frame();
		Engine.Frame();
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>The object of that name in the scene, active or not.</summary>
	protected static GameObject Any(string name)
	{
		return Engine.objects.Find(o => o.name == name);
	}

	protected static int Count(string name)
	{
		return Engine.objects.FindAll(o => o.name == name).Count;
	}
}
