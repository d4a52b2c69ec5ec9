using System;
using System.Diagnostics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a level through the example's builders and runs its frames without waiting.
/// </summary>
static class Play
{
	public static void Load(int level)
	{
		Scenes.Register();
		UnityEngine.Random.InitState(7);
		Engine.Hold("Vertical", 0);
		Engine.Hold("Horizontal", 0);
		Engine.Load(level);
		Run(1);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	public static void Key(KeyCode key, int frames)
	{
		Engine.Press(key);
		Run(frames);
	}

	// Holds the axis until the drone has moved that many units (10 a second).
	public static void Fly(string axis, float units)
	{
		Engine.Hold(axis, Math.Sign(units));
		Run((int) Math.Round(Math.Abs(units) * 5));
		Engine.Hold(axis, 0);
	}

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static GameObject Drone => GameObject.Find("Quadrocopter");

	// Runs frames in real time, as the example does, until the level is built again (at most 8 s).
	public static bool Restarted()
	{
		Health before = Get<Health>("PlayerHealth");
		var clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < 8 && Get<Health>("PlayerHealth") == before)
			Program.Run(1);
		Run(1);
		return Get<Health>("PlayerHealth") != before;
	}
}
