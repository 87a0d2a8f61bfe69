using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test plays a level as the example builds it, driven by the example's own commands.
public abstract class SceneTest
{
	protected readonly StringWriter Output = new StringWriter();

	protected SceneTest()
	{
		// Engine.Levels is static, so the levels are registered once across all tests.
		if (Engine.Levels.Count == 0)
			Levels.Register();
		// Console output is captured so tests can check the "[audio]" lines.
		Console.SetOut(Output);
		Input.axes.Clear();
		Input.acceleration = Vector3.zero;
		Time.timeScale = 1;
		Physics.gravity = new Vector3(0, -9.81f, 0);
		// The fixed seed makes the generators' random choices repeat from run to run.
		UnityEngine.Random.seed = 1;
	}

	protected static void Play(int level, params string[] commands)
	{
		Engine.Load(level);
		Run(commands);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	// A swipe from the screen's centre to (x, y) within a frame, then that many frames.
	protected static void Swipe(int x, int y, int frames = 2)
	{
		Run("touch Began 400 240", "frames 1", "touch Moved " + x + " " + y, "frames " + frames);
	}

	protected static GameObject Obj(string name) => Program.Find(name, false);
	protected static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

	protected static void Until(Func<bool> condition, int frames = 6000)
	{
		// Stepping stops at frames and fails the test rather than hanging.
		for (int i = 0; !condition(); i++) {
			Assert.True(i < frames, "not within " + frames + " frames");
			Engine.Step();
		}
	}

	// The notes round, started, with health enough not to lose.
	protected static GameManager StartNotes()
	{
		Play(0, "frames 1", "click Start");
		GameManager manager = Get<GameManager>("GameManager");
		// The health is high enough that drain and misses never end the round.
		manager.health = 100000;
		return manager;
	}

	// The first active note of that name, as `click` finds it, and its height over its target.
	protected static ObjBehave FirstNote(string name = "Note(Clone)")
	{
		// This returns the first match in Scene order, the same note that click picks.
		GameObject note = Engine.Scene.Find(g => g.name == name && g.activeInHierarchy);
		return note ? note.GetComponent<ObjBehave>() : null;
	}

	protected static float Height(ObjBehave note) => note.transform.position.y - note.target.transform.position.y;
}
