/*
 * Checks the thresholds and edge cases behind the level behaviours: note colour bands and tap
 * windows, generator bursts and levelling, lane limits, vertical swipes, background wrapping in
 * both directions, 3D and resized tiling, and the frames that jump and crouch hold. Most tests
 * build a level, set public fields or inputs, step frames and compare the result with exact
 * numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : SceneTest
{
	[Fact]
	public void NoteColourFollowsItsHeightOverTheTarget()
	{
		StartNotes();
		ObjBehave note = null;
		Until(() => (note = FirstNote()) != null);
		Run("frames 1");
		while (note.isActive) {
			float height = Height(note);
			Color colour = note.renderer.material.color;
			// Every frame while the note is active, heights from 0.9 up to 2.2 must be yellow,
			// heights between 0.2 and 0.9 must be green, and any other height must be white.
			if (height < 2.2f && height >= 0.9f)
				Assert.Equal(Color.yellow, colour);
			else if (height < 0.9f && height > 0.2f)
				Assert.Equal(Color.green, colour);
			else
				Assert.Equal(Color.white, colour);
			Engine.Step();
		}
		// The note switches off with its renderer hidden once it is below -0.4.
		Assert.True(Height(note) < -0.4f && !note.renderer.enabled);
	}

	[Fact]
	public void ATapTooFarIsIgnoredAndANearOneIsGood()
	{
		GameManager manager = StartNotes();
		manager.obs_1.ObstaclesProbabilty[0] = 1;
		// Only Left spawns "Note" while the others spawn "Note2", so FirstNote always finds Left's
		// note.
		foreach (ObstcaleGenerator other in new[] { manager.obs_2, manager.obs_3 }) {
			other.ObstaclesProbabilty[0] = 0;
			other.ObstaclesProbabilty[1] = 1;
		}
		Until(() => FirstNote()?.isActive == true);
		ObjBehave note = FirstNote();
		float health = manager.health;
		Run("click Note(Clone)", "frames 1");
		// A tap while the note is still high costs 0.1 health and leaves the note in play.
		Assert.Equal(health - 0.1f, manager.health, 1);
		Assert.True(note.isActive && note.renderer.enabled);
		// Between 0.2 and 1.1 above the target, the tap yields Good and no Perfect.
		Until(() => Height(note) < 1.1f && FirstNote() == note);
		Run("click Note(Clone)", "frames 1");
		Assert.False(note.isActive);
		Assert.True(Obj("Good(Clone)"));
		Assert.DoesNotContain(Engine.Scene, g => g.name == "Perfect(Clone)");
	}

	[Fact]
	public void GeneratorBurstsTwoOrThreeCyclesItsPoolAndLevelsUpEveryTenBursts()
	{
		StartNotes();
		ObstcaleGenerator generator = Get<ObstcaleGenerator>("Left");
		generator.ObstaclesProbabilty[0] = 0;
		generator.ObstaclesProbabilty[1] = 1;
		List<int> bursts = new List<int>();
		int spawns = 0, last = 0;
		bool wrapped = false;
		// Each change of listCountTemp counts as a spawn, and a burst closes when
		// IsGenerateObstacle turns true. A return to 0 shows that the pool has cycled.
		Until(() => {
			if (generator.listCountTemp != last) {
				spawns++;
				wrapped |= generator.listCountTemp == 0;
				last = generator.listCountTemp;
				Assert.Equal(1, generator.indexOfObstacles);
			}
			if (generator.IsGenerateObstacle && spawns > 0) {
				bursts.Add(spawns);
				spawns = 0;
			}
			return generator.LevelNum == 1;
		}, 20000);
		// Reaching LevelNum 1 takes 11 bursts of 2 or 3 spawns each, with generatedObj at 10.
		Assert.Equal(11, bursts.Count);
		Assert.All(bursts, n => Assert.InRange(n, 2, 3));
		Assert.Contains(2, bursts);
		Assert.Contains(3, bursts);
		Assert.True(wrapped);
		Assert.Equal(10, generator.generatedObj);
	}

	[Fact]
	public void LanesStopAtTheEdges()
	{
		// Two left presses stop at the leftmost lane, and two right swipes plus a right key stop
		// at the rightmost.
		Play(1, "frames 1", "key LeftArrow", "frames 1", "key LeftArrow", "frames 60");
		Assert.Equal(-0.8f * 50 / 3f / 3, Obj("Player").transform.position.x, 3);
		Swipe(600, 240, 1);
		Swipe(600, 240, 1);
		Run("key RightArrow", "frames 90");
		Assert.Equal(0.8f * 50 / 3f / 3, Obj("Player").transform.position.x, 3);
	}

	[Fact]
	public void VerticalSwipesAreShownAndARightSwipeStillChangesLane()
	{
		Play(1, "frames 1");
		// Screen y grows upward, so 300 reads as Up and 180 as Down.
		Swipe(400, 300);
		Assert.Equal("Up", Get<TextMesh>("SwipeText").text);
		Swipe(400, 180);
		Assert.Equal("Down", Get<TextMesh>("SwipeText").text);
		Swipe(480, 240, 60);
		Assert.Equal(0.8f * 50 / 3f / 3, Obj("Player").transform.position.x, 3);
		Assert.DoesNotContain("Exception", Output.ToString());
	}

	[Fact]
	public void BackgroundWrapsBackWhenTheCameraGoesBack()
	{
		Play(1, "frames 1");
		GameObject last = Engine.Scene.Last(g => g.name == "BG(Clone)");
		float x = last.transform.position.x;
		Camera.main.transform.position += new Vector3(-0.5f, 0, 0);
		Run("frames 2");
		// Moving the camera back makes the last tile jump back 60, which is three tiles of width
		// 20.
		Assert.Equal(x - 60, last.transform.position.x, 0);
		Assert.True(last.GetComponent<ObjectBehaviour>().isUpdated);
	}

	[Fact]
	public void BackgroundRunningForwardWrapsBehindTheCameraAhead()
	{
		BGGenerator2D3D background = UnstartedBackground();
		background.movingDirection = BGGenerator2D3D.MovingDirection.runForward;
		background.zOffset = 10;
		Run("frames 1");
		// With a zOffset of 10, the second tile sits at z 9; after the camera moves to z 1, only
		// the first tile wraps, to 29.
		Assert.Equal(9, background.BG[1].transform.position.z, 3);
		Camera.main.transform.position = new Vector3(0, 0, 1);
		Run("frames 2");
		Assert.Equal(29, background.BG[0].transform.position.z, 3);
		Assert.Equal(9, background.BG[1].transform.position.z, 3);
	}

	[Fact]
	public void BackgroundTilesOn3DCollidersVerticallyOrResizedToTheScreen()
	{
		BGGenerator2D3D background = UnstartedBackground();
		background.Gametype = BGGenerator2D3D.TypeOfGame.game3D;
		background.movingDirection = BGGenerator2D3D.MovingDirection.Vertical;
		background.BGSprite.AddComponent<Collider>().size = new Vector3(8, 6, 1);
		background.ParalexBGSprite = null;
		Run("frames 1");
		// In 3D mode the collider's height of 6 spaces the vertical tiles.
		Assert.Equal(6, background.BG[1].transform.position.y - background.BG[0].transform.position.y, 3);

		background = UnstartedBackground();
		background.needResize = true;
		Run("frames 1");
		// With needResize, each 20-wide tile is scaled to 50/3 / 20 and the tiles are spaced 50/3
		// apart.
		Assert.Equal(50 / 3f / 20, background.BG[0].transform.localScale.x, 3);
		Assert.Equal(50 / 3f, background.BG[1].transform.position.x - background.BG[0].transform.position.x, 3);
	}

	[Fact]
	public void JumpAndCrouchHoldTheirLastFrame()
	{
		Play(1, "frames 1", "call Lavaman OnJump 0.05", "frames 30");
		animationLavaman lavaman = Get<animationLavaman>("Lavaman");
		// Jump stops on its last frame, jump2, and sets onAir; crouch stops on crouch1.
		Assert.Equal("jump2", lavaman.Player.sprite.name);
		Assert.True(lavaman.onAir);
		Run("call Lavaman croch 0.05", "frames 30");
		Assert.Equal("crouch1", lavaman.Player.sprite.name);
	}

	// The runner's background before its Start, for a test to set as its Inspector would.
	static BGGenerator2D3D UnstartedBackground()
	{
		// No Step has run yet, so Start has not been sent and any field set now still shapes the
		// setup.
		Engine.Load(1);
		return Get<BGGenerator2D3D>("Background");
	}
}
