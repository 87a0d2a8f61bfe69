// The scenes, built in code from the project's scripts with what their Inspector fields would hold.
// Art is a blank placeholder: sprites, textures, materials and clips have a name (and a sprite a size).
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every level's scene in code by creating GameObjects, adding the project's behaviours and
/// filling their public fields. Objects made through Go stay in the scene, while Note, Popup and
/// Tile hand theirs to Engine.Prefab so that they only appear as clones.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Each Art call appends here, including every frame made by Frames, so the list grows with
	/// each level load.
	/// </summary>
	public static readonly List<UnityEngine.Object> Assets = new List<UnityEngine.Object>();

	/// <summary>
	/// The position in Engine.Levels is the level number that Engine.Load and Application.LoadLevel
	/// take, so this order fixes indices 0 to 4. A second call would append the same five builders
	/// again at 5 to 9, which is why SceneTest registers only while the list is empty.
	/// </summary>
	public static void Register()
	{
		Engine.Levels.AddRange(new System.Action[] {
			Notes,
			() => Runner(InputTouchSc.TypeOfControl.Swipe),
			() => Runner(InputTouchSc.TypeOfControl.Half),
			() => Runner(InputTouchSc.TypeOfControl.Gyro),
			Tilt
		});
	}

	// 0: tap the falling notes.
	static void Notes()
	{
		// The camera object is kept because each generator stores a reference to it.
		GameObject camera = MainCamera();
		GameManager manager = Go("GameManager", 0, 0, "GameManager").AddComponent<GameManager>();
		manager.start = Go("Start", 0, 1).AddComponent<Button>();
		manager.title = Go("Title", 0, 3).AddComponent<Button>();
		manager.Pause = Go("Pause", 7, 6).AddComponent<Button>();
		// After a resume, the tests expect the Pause button to end up at this point rather than at
		// its built (7, 6).
		manager.PauseTo = new Vector3(7, 4, 0);
		manager.resume = Go("Resume", 0, 0).AddComponent<Button>();
		manager.LoseWindow = Go("LoseWindow", 0, 0);
		// Fire and FireBar share a spot; the tests expect Fire's x scale and the bar's fillAmount
		// both to read 0.99 at health 99.
		manager.Fire = Go("Fire", -7, -4);
		manager.firebar = Go("FireBar", -7, -4).AddComponent<Image>();
		// One Perfect and one Good prefab are shared by both note prefabs, so every hit popup is a
		// clone of one of these two.
		GameObject perfect = Popup("Perfect"), good = Popup("Good");
		// All three generators get this same two-element array, and Generator pairs it with one
		// probability per entry in the same order.
		GameObject[] notes = { Note("Note", perfect, good), Note("Note2", perfect, good) };
		// The tests expect the Left generator's target at x = -0.3 × 50/3 for a ratio of -30.
		manager.obs_1 = Generator("Left", -30, camera, notes);
		manager.obs_2 = Generator("Middle", 0, camera, notes);
		manager.obs_3 = Generator("Right", 30, camera, notes);

		GameObject sound = Go("Sound", 0, 0);
		sound.AddComponent<AudioSource>();
		SoundManager effects = sound.AddComponent<SoundManager>();
		effects.BonbonEffect = Art<AudioClip>("bonbon");
		effects.Button = Art<AudioClip>("button");
		effects.FanSound = Art<AudioClip>("fan");
		effects.HandSound = Art<AudioClip>("hand");
		effects.PokeSound = Art<AudioClip>("poke");
		effects.BoatSound = Art<AudioClip>("boat");
		effects.SinkingEmileSound = Art<AudioClip>("sinking");
		effects.FlyingEmileSound = Art<AudioClip>("flying");
		// The tests expect Bg_Source to be playing this clip, looped.
		Go("Music", 0, 0).AddComponent<SoundManagerClass>().Bg_Clip = Art<AudioClip>("background");

		GameObject sky = Go("Background", 0, 0);
		Mesh(sky, "sky");
		UIAnimatingBackground scroll = sky.AddComponent<UIAnimatingBackground>();
		scroll.getAllMaterialDynamic = true;
		// At 0.05 per second in u, one second of frames (60 at timeScale 1) gives an offset of
		// 0.05, as a test checks.
		scroll.uvAnimationRate = new[] { new Vector2(0.05f, 0) };
	}

	/// <summary>
	/// Each call makes its own "hit" clip, so the two note prefabs hold different clip objects with
	/// the same name.
	/// </summary>
	static GameObject Note(string name, GameObject perfect, GameObject good)
	{
		GameObject note = Engine.Prefab(new GameObject(name));
		Mesh(note, "note");
		ObjBehave behave = note.AddComponent<ObjBehave>();
		behave.Perfect = perfect;
		behave.Good = good;
		behave.Clips.Add(Art<AudioClip>("hit"));
		note.AddComponent<GravityEffect>();
		return note;
	}

	static GameObject Popup(string name)
	{
		GameObject popup = Engine.Prefab(new GameObject(name));
		// The popup's material takes the popup's own name, "Perfect" or "Good".
		Mesh(popup, name);
		return popup;
	}

	static ObstcaleGenerator Generator(string name, float ratioX, GameObject camera, GameObject[] notes)
	{
		// The generator object gets the "ObstacleGenerator" tag, and its Target is a separate
		// scene object starting at the origin.
		ObstcaleGenerator generator = Go(name, 0, 0, "ObstacleGenerator").AddComponent<ObstcaleGenerator>();
		generator.Target = Go(name + "Target", 0, 0);
		generator.MainCamera = camera;
		generator.targrtRatioXPosition = ratioX;
		generator.Obstacles.AddRange(notes);
		// Index 0 weighs Note and index 1 weighs Note2; the tests override these entries to force
		// one kind.
		generator.ObstaclesProbabilty.AddRange(new[] { 0.5f, 0.5f });
		return generator;
	}

	// 1, 2, 3: the three-lane runner with swipe, half-screen or tilt control.
	static void Runner(InputTouchSc.TypeOfControl control)
	{
		MainCamera();
		GameObject player = Go("Player", 0, -3);
		MoveSc move = player.AddComponent<MoveSc>();
		// With speed 10, one frame of a held half-screen touch moves the player 10/60 along x, as
		// a test checks.
		move.numberOfLan = 3;
		move.speed = 10;
		move.inputSc = player.AddComponent<InputTouchSc>();
		move.inputSc.typeOfControl = control;
		move.inputSc.text = Go("SwipeText", -6, 4).AddComponent<TextMesh>();
		move.inputSc.text1 = Go("HalfText", 0, 4).AddComponent<TextMesh>();
		move.inputSc.text2 = Go("GyroText", 6, 4).AddComponent<TextMesh>();

		// Lavaman is made a child of Rig; both start at (-5, -3).
		GameObject rig = Go("Rig", -5, -3), lavaman = Go("Lavaman", -5, -3);
		lavaman.transform.parent = rig.transform;
		animationLavaman animation = lavaman.AddComponent<animationLavaman>();
		animation.Player = lavaman.AddComponent<SpriteRenderer>();
		animation.boardFlame = Go("Flame", -5, -4).AddComponent<SpriteRenderer>();
		animation.boardFlameback = Go("FlameBack", -5, -4).AddComponent<SpriteRenderer>();
		animation.PlayerBoard = Go("Board", -5, -4);
		// Frames are named from 0, so jump ends on "jump2" and crouch on "crouch1", the frames the
		// tests expect them to hold.
		animation.movingFrames = Frames<Sprite>("run", 4);
		animation.jumpFrames = Frames<Sprite>("jump", 3);
		animation.crochFrames = Frames<Sprite>("crouch", 2);
		animation.flameFrames = Frames<Sprite>("flame", 6);
		animation.flameFramesback = Frames<Sprite>("flameback", 3);
		// The angle counts 4, 3 and 2 match the run, jump and crouch frame counts.
		animation.moveBoardAngle = Angles(4);
		animation.jumpBoardAngle = Angles(3);
		animation.corchBoardAngle = Angles(2);
		animation.movefs = 0.08f;
		animation.flamefs = animation.flameBackfs = 0.05f;
		animation.stillfs = animation.waitfs = animation.winfs = 0.1f;

		BGGenerator2D3D background = Go("Background", 0, 0).AddComponent<BGGenerator2D3D>();
		background.Gametype = BGGenerator2D3D.TypeOfGame.game2D;
		background.numberOfBG = 3;
		// Tiles are 20 wide, so three of them cover 60, which is the distance a test expects a
		// tile to wrap by.
		background.BGSprite = Tile("BG", 20, 10);
		background.ParalexBGSprite = Tile("Hills", 20, 4);
		background.speedOfBG = -4;
		background.speedOfParallexBG = -2;

		GameObject runner = Go("Runner3D", 5, 2);
		AnimationController controller = runner.AddComponent<AnimationController>();
		// Mesh returns the new renderer, which the controller swaps the "runner0" to "runner3"
		// textures on.
		controller.Player = Mesh(runner, "runner");
		controller.action = Action.move;
		controller.movefs = 0.1f;
		controller.movingFrames = Frames<Texture>("runner", 4);
	}

	static GameObject Tile(string name, float width, float height)
	{
		GameObject tile = Engine.Prefab(new GameObject(name));
		tile.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(name);
		// The renderer is fetched again to give its sprite bounds of width × height centred on the
		// origin.
		tile.GetComponent<SpriteRenderer>().sprite.bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		tile.AddComponent<ObjectBehaviour>();
		return tile;
	}

	/// <summary>
	/// Steps of 5 degrees about z; for example, Angles(3) gives (0,0,0), (0,0,5) and (0,0,10).
	/// </summary>
	static Vector3[] Angles(int count) => Enumerable.Range(0, count).Select(i => new Vector3(0, 0, 5 * i)).ToArray();

	// 4: tilt to steer the world's gravity.
	static void Tilt()
	{
		MainCamera();
		GameObject player = Go("Player", 0, 0);
		player.AddComponent<Rigidbody>();
		PlayerBehavior behaviour = player.AddComponent<PlayerBehavior>();
		behaviour.WORLD_ROTATION_FACTOR = 30;
		behaviour.maximumAngularVelocity = 25;
		Go("GravityText", 0, 4, "Gyro").AddComponent<GUIText>();
		GameObject floor = Go("Floor", 0, -1);
		Mesh(floor, "floor");
		UVMaterial uv = floor.AddComponent<UVMaterial>();
		// A one-slot array whose slot is left empty.
		uv.textureToAnimateArr = new Material[1];
		uv.ratioSpeed = 1;
	}

	static GameObject MainCamera()
	{
		// The "MainCamera" tag is what Camera.main finds, and z = -10 keeps the camera in front of
		// the z = 0 objects.
		GameObject camera = Go("MainCamera", 0, 0, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Go(string name, float x, float y, string tag = "Untagged")
	{
		// Every object starts at z = 0 and, unless a tag is given, is "Untagged".
		GameObject obj = new GameObject(name) { tag = tag };
		obj.transform.position = new Vector3(x, y, 0);
		return obj;
	}

	static MeshRenderer Mesh(GameObject obj, string material)
	{
		MeshRenderer renderer = obj.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = Art<Material>(material);
		return renderer;
	}

	static T Art<T>(string name) where T : UnityEngine.Object, new()
	{
		// T needs a parameterless constructor; only the name is set.
		T art = new T { name = name };
		Assets.Add(art);
		return art;
	}

	/// <summary>
	/// Names run from name + "0"; for example, Frames("run", 4) gives run0 to run3.
	/// </summary>
	static T[] Frames<T>(string name, int count) where T : UnityEngine.Object, new() => Enumerable.Range(0, count).Select(i => Art<T>(name + i)).ToArray();
}
