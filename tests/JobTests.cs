/*
 * Plays each level through SceneTest's helpers and the example's text commands, then checks what a
 * player would see. This covers note spawning, hits, health, pause and restart in level 0, lane
 * changes and gesture texts in levels 1 to 3, and gravity in level 4. It also checks background
 * tiling, animation frames and sound. All tests share the engine's static state, which SceneTest
 * resets before each one.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job in the project's list, in its order.
public class JobTests : SceneTest
{
	[Fact]
	public void NotesFallAreMissedSwitchedOffAndReused()
	{
		GameManager manager = StartNotes();
		foreach (ObstcaleGenerator generator in new[] { manager.obs_1, manager.obs_2, manager.obs_3 })
			generator.ObstaclesProbabilty[0] = 1;
		ObjBehave note = null;
		Until(() => (note = FirstNote()) != null);
		Assert.Equal(note.target.transform.position.x, note.transform.position.x, 3);
		float top = note.transform.position.y, health = 0;
		// The loop keeps the last health read before the miss, so the drop is measured over that
		// single frame.
		Until(() => !note.renderer.enabled || (health = manager.health) < 0);
		Assert.True(note.transform.position.y < top);
		Assert.False(note.isActive);
		Assert.True(health - manager.health >= 5);
		// A missed note falls below -15, is switched off and is later switched on again for reuse.
		Until(() => !note.gameObject.activeSelf);
		Assert.True(note.transform.position.y < -15);
		Until(() => note.gameObject.activeSelf);
	}

	[Fact]
	public void TapInTimeIsPerfectWithAPopupThatFadesAndGoes()
	{
		GameManager manager = StartNotes();
		// Waits for a note between 0 and 0.2 above its target, the band that yields Perfect.
		Until(() => FirstNote()?.isActive == true && Height(FirstNote()) < 0.2f && Height(FirstNote()) > 0);
		GameObject note = FirstNote().gameObject;
		float health = manager.health;
		// The extra frame is needed because a click reaches OnMouseDown only in the following
		// Step.
		Run("click Note(Clone)", "frames 1");
		Assert.Equal(health + 7.9f, manager.health, 1);
		Assert.False(note.renderer.enabled);
		Assert.Contains("[audio] Note(Clone) plays hit at volume 1", Output.ToString());
		GameObject popup = Obj("Perfect(Clone)");
		float y = popup.transform.position.y;
		Run("frames 30");
		// After 30 frames the popup is fading, shrinking and rising, and by 100 frames it has left
		// the scene.
		Assert.True(popup.renderer.material.color.a < 1 && popup.transform.localScale.x < 1 && popup.transform.position.y > y);
		Run("frames 70");
		Assert.DoesNotContain(popup, Engine.Scene);
	}

	[Fact]
	public void HealthDrainsIntoTheFireBarAndLosingStopsTime()
	{
		Play(0, "frames 1", "click Start", "frames 10");
		GameManager manager = Get<GameManager>("GameManager");
		Assert.Equal(99, manager.health, 3);
		// At health 99, both the fill and the scale read 99/100.
		Assert.Equal(0.99f, Get<Image>("FireBar").fillAmount, 2);
		Assert.Equal(0.99f, Obj("Fire").transform.localScale.x, 2);
		manager.health = 0.15f;
		// Health 0.15 is drained within three frames, which shows the lose window and freezes
		// time.
		Run("frames 3");
		Assert.True(Obj("LoseWindow").activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt()
	{
		Play(0, "frames 1", "click Start", "frames 30", "click Pause", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Obj("Resume").activeSelf);
		Assert.True(Obj("Start").transform.position.y < 1);
		Run("click Resume", "frames 1");
		Assert.False(Obj("Resume").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Run("frames 100");
		GameManager manager = Get<GameManager>("GameManager");
		// 100 frames after the resume, both buttons have reached their target positions.
		Assert.Equal(manager.startTO, Obj("Start").transform.position);
		Assert.Equal(manager.PauseTo, Obj("Pause").transform.position);
	}

	[Fact]
	public void RestartReloadsTheLevel()
	{
		Play(0, "frames 1", "click Start", "frames 10");
		GameManager before = Get<GameManager>("GameManager");
		// The reload is deferred to the end of the frame, so one frame must pass before a new
		// GameManager with health 100 exists.
		Run("call GameManager restart", "frames 1");
		Assert.NotSame(before, Get<GameManager>("GameManager"));
		Assert.Equal(100, Get<GameManager>("GameManager").health);
	}

	[Fact]
	public void GeneratorPlacesItsTargetAndKeyAStopsIt()
	{
		StartNotes();
		Transform target = Get<ObstcaleGenerator>("Left").Target.transform;
		Assert.Equal(new Vector3(-0.3f * 50 / 3f, -0.1f * 50 / 3f, 0.2f), target.position);
		Until(() => FirstNote() != null);
		// Spawn counts recorded after the key presses must stay unchanged through 1200 more
		// frames.
		Run("key A", "frames 1", "key A", "frames 1");
		int[] spawned = Engine.Scene.Select(g => g.GetComponent<ObstcaleGenerator>()).Where(g => g).Select(g => g.listCountTemp).ToArray();
		Run("frames 1200");
		Assert.Equal(spawned, Engine.Scene.Select(g => g.GetComponent<ObstcaleGenerator>()).Where(g => g).Select(g => g.listCountTemp));
	}

	[Fact]
	public void RunnerChangesLanesByKeyHalfScreenAndTilt()
	{
		Play(1, "frames 1", "key RightArrow", "frames 30");
		// One lane to the right, at 0.8 × 50/3 / 3.
		Assert.Equal(0.8f * 50 / 3f / 3, Obj("Player").transform.position.x, 3);
		// On the 800-wide screen, x = 700 is in the right half.
		Play(2, "frames 1", "touch Stationary 700 240", "frames 1");
		Assert.Equal(10 / 60f, Obj("Player").transform.position.x, 3);
		Play(3, "frames 1", "tilt 0.6 0 0", "frames 30");
		Assert.True(Obj("Player").transform.position.x > 0.1f);
	}

	[Fact]
	public void GesturesAreShownInTheTexts()
	{
		Play(1, "frames 1");
		// Swipe starts at the screen centre (400, 240), so 300 reads as Left and 480 as Right.
		Swipe(300, 240);
		Assert.Equal("Left", Get<TextMesh>("SwipeText").text);
		Swipe(480, 250);
		Assert.Equal("Right", Get<TextMesh>("SwipeText").text);
		Play(2, "frames 1", "touch Stationary 100 240", "frames 2");
		Assert.Equal("Left", Get<TextMesh>("HalfText").text);
		Play(3, "frames 1", "tilt 0 0 0.5", "frames 2");
		Assert.Equal(Get<InputTouchSc>("Player").gyroscope.ToString(), Get<TextMesh>("GyroText").text);
		Assert.NotEqual("(0.0, 0.0, 0.0)", Get<TextMesh>("GyroText").text);
	}

	[Fact]
	public void TiltTurnsGravityAndTheCameraRig()
	{
		Play(4, "frames 1", "tilt 0 0 0.5", "frames 30");
		Assert.True(Physics.gravity.x < -1);
		// Tilting turns gravity toward -x while its length is set to three times 9.81.
		Assert.Equal(9.81f * 3, Physics.gravity.magnitude, 2);
		Assert.Equal(Physics.gravity.ToString(), Get<GUIText>("GravityText").text);
		Assert.Equal("CameraParent", Camera.main.transform.parent.name);
		Get<Rigidbody>("Player").velocity = Vector3.one;
		// The call runs at once, with no frame needed, and zeroes the velocity.
		Run("call Player restartPlayer");
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Player").velocity);
	}

	[Fact]
	public void BackgroundTilesWrapAheadAndAreMarked()
	{
		Play(1, "frames 1");
		GameObject[] tiles = Engine.Scene.Where(g => g.name == "BG(Clone)").ToArray();
		Assert.Equal(3, tiles.Length);
		Assert.Equal(3, Engine.Scene.Count(g => g.name == "Hills(Clone)"));
		Until(() => tiles[0].GetComponent<ObjectBehaviour>().isUpdated);
		// Once marked isUpdated, the first tile has moved past x = 20.
		Assert.True(tiles[0].transform.position.x > 20);
	}

	[Fact]
	public void BackgroundMaterialScrollsAtItsRate()
	{
		Play(0, "frames 60");
		Assert.Equal(0.05f, Get<MeshRenderer>("Background").material.mainTextureOffset.x, 2);
	}

	[Fact]
	public void FloorScrollFollowsTheCamera()
	{
		Play(4, "frames 1", "tilt 0 0 0.5", "frames 10");
		// Tilting moves the camera, which makes the floor's texture offset change.
		Assert.NotEqual(0, Get<MeshRenderer>("Floor").material.mainTextureOffset.x);
	}

	[Fact]
	public void LavamanAndRunnerAnimate()
	{
		Play(1, "frames 1", "call Lavaman inMove", "frames 6");
		animationLavaman lavaman = Get<animationLavaman>("Lavaman");
		Assert.StartsWith("run", lavaman.Player.sprite.name);
		Assert.StartsWith("flame", lavaman.boardFlame.sprite.name);
		Assert.StartsWith("flameback", lavaman.boardFlameback.sprite.name);
		Assert.NotEqual(0, Obj("Board").transform.rotation.z);
		Assert.StartsWith("runner", Get<MeshRenderer>("Runner3D").material.mainTexture.name);
		Run("frames 120");
		// By 120 frames later, movefs no longer holds the 0.08 set when the level was built.
		Assert.NotEqual(0.08f, lavaman.movefs);
	}

	[Fact]
	public void SoundMutesPlaysAndClones()
	{
		Play(0, "frames 1");
		Assert.Equal(0, AudioListener.volume);
		// MuteAndUnMute 0 gives a volume of 0.2 and MuteAndUnMute 1 gives 0; "instant Sound" adds
		// a Sound(Clone).
		Run("call Sound MuteAndUnMute 0");
		Assert.Equal(0.2f, AudioListener.volume);
		Run("call Sound MuteAndUnMute 1", "call Sound PlayPokeSound", "call Sound instant Sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("[audio] Sound plays once poke at volume 1", Output.ToString());
		Assert.True(Obj("Sound(Clone)"));
		SoundManagerClass music = Get<SoundManagerClass>("Music");
		Assert.True(music.Bg_Source.isPlaying && music.Bg_Source.loop && music.Bg_Source.clip.name == "background");
		Run("call Music PlaySoundOne hit 0.5");
		// Scene_Source is static, so it is read from the class rather than from the Music object.
		Assert.True(SoundManagerClass.Scene_Source.isPlaying);
		Run("call Music StopSoundOne");
		Assert.False(SoundManagerClass.Scene_Source.isPlaying);
	}
}
