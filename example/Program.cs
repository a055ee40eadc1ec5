// Does the engine's part for one level: registers the "01 Level" scene, built from the game's own
// classes as the scene file would hold them, loads it, plays it as a player would and prints what
// happens, read from the objects, until the level reloads.
using System;
using System.Linq;
using UnityEngine;

Engine.scenes["01 Level"] = LevelScene.Build;
Application.LoadLevel("01 Level");
Engine.Frame();
Engine.Frame();
Console.WriteLine("Bombs: " + string.Join(", ", GameObject.FindGameObjectsWithTag("Bombs").Select(b => b.name)));
GameObject camera = GameObject.Find("Main Camera"), candy = GameObject.Find("Candy");

Explode("Bomb1");
RunUntil(() => candy == null);
Model model = GameObject.Find("Model").GetComponent<Model>();
Console.WriteLine("Candy taken: level score " + LevelScene.LevelScore() + ", Model candies " + model.candiesQuantity + " for " + model.scoreForCandies);
Explode("Bomb2");
RunUntil(() => GameObject.Find("No Bombs") != null);
Console.WriteLine("No bombs left: \"" + GameObject.Find("No Bombs").GetComponent<UILabel>().text + "\" shown at " + Time.time.ToString("0.0") + " s");
RunUntil(() => camera == null);
Console.WriteLine("Level reloaded at " + Time.time.ToString("0.0") + " s: " + Application.loadedLevelName + ", box back at " + GameObject.Find("Box").transform.position);

static void RunUntil(Func<bool> done)
{
	for (int i = 0; i < 60 * 30 && !done(); i++) Engine.Frame();
}

static void Explode(string bombName)
{
	GameObject bomb = GameObject.Find(bombName);
	Explosion explosion = bomb.GetComponent<Explosion>();
	for (int i = 0; i < 30; i++)
	{
		LevelScene.Touch(bomb, true);
		Engine.Frame();
	}
	LevelScene.Touch(bomb, false);
	Engine.Frame();
	Console.WriteLine(bombName + " exploded with power " + explosion.power.ToString("0.0") + ": box velocity " + GameObject.Find("Box").rigidbody2D.velocity);
}
