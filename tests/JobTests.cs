/*
 * Unit tests that build tiny scenes in this UnityEngine, drive the game scripts with SendMessage
 * and 0.1 s frames, and check flags, sounds, positions and level loads. xUnit runs the constructor
 * before each test, and its Application.LoadLevel(null) destroys every object and nulls
 * loadedLevelName, so each test starts from an empty scene. Coroutines left over from the previous
 * test are dropped because Host.Run skips destroyed owners. Statics such as Time.time, Input and
 * DeathMarkCheckpoints.hasBossKey carry over, so each test sets the ones it reads. Helpers make
 * players, clips of a given length, doors and rows of checkpoints.
 */
using System.Linq;
using RAIN.Core;
using UnityEngine;
using Xunit;

/// <summary>
/// Counts its Attack calls; the AIShoot test expects exactly one after Start, Execute and Stop on
/// an AI whose Body is this object.
/// </summary>
public class Enemy : MonoBehaviour
{
	public int attacks;
	public void Attack () => attacks++;
}

/// <summary>The scene is one static world: one class, so the tests run one at a time.</summary>
public class JobTests
{
	public JobTests ()
	{
		Application.LoadLevel(null);
		// GUI.drawn keeps the last texture drawn, so it is cleared here for the door test's
		// Assert.Same.
		GUI.drawn = null;
	}

	/// <summary>
	/// Each read makes a fresh object tagged "Player"; checkPoint compares that tag on the Collider
	/// passed with OnTriggerEnter.
	/// </summary>
	static Collider player => new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();

	static AudioSource Sound (GameObject g, float seconds)
	{
		var audio = g.AddComponent<AudioSource>();
		audio.clip = new AudioClip { length = seconds };
		return audio;
	}

	static void Frames (float seconds)
	{
		// Frames(2.3f) runs t = 0 … 2.2, which is 23 frames; the 0.01 margin stops drift in the
		// summed 0.1f steps from adding one more.
		for (var t = 0f; t < seconds - .01f; t += .1f)
			Host.Frame(.1f);
	}

	static Door MakeDoor (bool requiresKey)
	{
		new GameObject("Arbitor").AddComponent<DeathMarkCheckpoints>();
		var door = new GameObject("door").AddComponent<Door>();
		door.level = "next";
		door.requiresKey = requiresKey;
		door.deadTexture = new Texture();
		Sound(door.gameObject, 3);
		// One frame runs the door's Start before the caller sends OnTriggerEnter.
		Host.Frame(.1f);
		return door;
	}

	static Transform Checkpoints (MonoBehaviour manager, int count)
	{
		for (var i = 0; i < count; i++)
			new GameObject("point").AddComponent<checkPoint>().transform.parent = manager.transform;
		return manager.transform;
	}

	/// <summary>
	/// The checkpoint reports its index to the parent with setBoolCheck, sends IncCount, then
	/// deactivates itself.
	/// </summary>
	static void Pass (Transform points, int index) => points.GetChild(index).SendMessage("OnTriggerEnter", player);

	[Fact]
	public void AIShootAttacksOnceAndSucceeds ()
	{
		var enemy = new GameObject("enemy").AddComponent<Enemy>();
		var ai = new AI { Body = enemy.gameObject };
		var action = new AIShoot();
		action.Start(ai);
		Assert.Equal(AIShoot.ActionResult.SUCCESS, action.Execute(ai));
		action.Stop(ai);
		Assert.Equal(1, enemy.attacks);
	}

	[Fact]
	public void AmbienceResumesWhereItPaused ()
	{
		var g = new GameObject("ambience");
		var audio = Sound(g, 60);
		g.AddComponent<Ambience>();
		g.SendMessage("Play");
		// Play resets timeSamples to 0 in this UnityEngine, so reading 4410 after the second Play
		// shows that Ambience saved the position on Pause and restored it.
		audio.timeSamples = 4410;
		g.SendMessage("Pause");
		g.SendMessage("Play");
		Assert.Equal(4410, audio.timeSamples);
	}

	[Fact]
	public void KillMeRemovesTheWholeObject ()
	{
		var g = new GameObject("parent");
		new GameObject("child").transform.parent = g.transform;
		g.AddComponent<DestroyChild>();
		g.SendMessage("killMe");
		// Destroy removes children recursively and at once here, so both Finds return null
		// straight after killMe.
		Assert.Null(GameObject.Find("parent"));
		Assert.Null(GameObject.Find("child"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OpenDoorCoversTheScreenAndLoadsHalfASecondBeforeTheSoundEnds (bool lockedWithBossKey)
	{
		DeathMarkCheckpoints.hasBossKey = lockedWithBossKey;
		var door = MakeDoor(lockedWithBossKey);
		door.SendMessage("OnTriggerEnter", player);
		// Timeline with the 3 s clip: at 0.1 s the sound plays and OnGUI has drawn deadTexture; at
		// 2.4 s nothing is loaded; by 2.6 s "next" is, so the load lands between them, near 3 −
		// 0.5 = 2.5 s.
		Frames(.1f);
		Assert.True(door.audio.isPlaying);
		Assert.Same(door.deadTexture, GUI.drawn);
		Frames(2.3f);
		Assert.Null(Application.loadedLevelName);
		Frames(.2f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void LockedDoorKnocksEachChildInTurnWithAShake ()
	{
		DeathMarkCheckpoints.hasBossKey = false;
		var cam = new GameObject("cam");
		cam.AddComponent<CameraShake>();
		var door = MakeDoor(true);
		var knocks = new[] { Sound(new GameObject("a"), 1), Sound(new GameObject("b"), 1) };
		foreach (var k in knocks)
			k.transform.parent = door.transform;
		door.SendMessage("OnTriggerEnter", player);
		Frames(.1f);
		// isPlaying never resets here, so the handover shows as the second knock starting near 1
		// s, one clip length after the first.
		Assert.True(knocks[0].isPlaying && !knocks[1].isPlaying);
		// The camera starts at the origin, so any offset means a shake is running; by 2.2 s it
		// must be home again, with no level loaded because the door is locked.
		Assert.NotEqual(default, cam.transform.position);
		Frames(1);
		Assert.True(knocks[1].isPlaying);
		Frames(1.1f);
		Assert.Equal(default, cam.transform.position);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void DragTransformTintsOnHoverAndKeepsTheGrabbedPointUnderTheCursor ()
	{
		new GameObject("cam").AddComponent<Camera>();
		var box = new GameObject("box");
		box.transform.position = new Vector3(0, 0, 10);
		var renderer = box.AddComponent<Renderer>();
		renderer.material.color = Color.red;
		box.AddComponent<DragTransform>();
		Host.Frame(.1f);
		box.SendMessage("OnMouseEnter");
		Assert.Equal(Color.blue, renderer.material.color);
		box.SendMessage("OnMouseExit");
		Assert.Equal(Color.red, renderer.material.color);
		Input.mousePosition = new Vector3(430, 300, 0);
		Input.buttons[0] = true;
		box.SendMessage("OnMouseDown");
		Input.mousePosition = new Vector3(460, 330, 0);
		Host.Frame(.1f);
		// Trace with the camera at the origin and a focal length of 300 (half the 600-pixel
		// height): at depth 10, a 30-pixel move is 30 × 10 / 300 = 1 unit, so dragging from
		// (430,300) to (460,330) should carry the box from (0,0,10) to (1,1,10).
		Assert.Equal(new Vector3(1, 1, 10), box.transform.position);
		// Input is static, so the button is released for later tests.
		Input.buttons[0] = false;
	}

	[Fact]
	public void EventSpawnHidesThenSlidesToEndPosOnceWaitTimeHasPassed ()
	{
		var end = new GameObject("end").transform;
		end.position = new Vector3(4, 0, 0);
		var spawn = new GameObject("creature").AddComponent<EventSpawn>();
		spawn.time = 1;
		spawn.waitTime = .5f;
		spawn.endPos = end;
		Host.Frame(.1f);
		Assert.False(spawn.gameObject.active);
		// The first frame's Start hid the creature; it is shown again by hand, as SendOn does in
		// the next test.
		spawn.gameObject.active = true;
		spawn.SendMessage("On");
		// At 0.3 s after On the creature is still inside the 0.5 s wait and has not left the
		// origin; at 2 s after On it must sit exactly on endPos.
		Frames(.3f);
		Assert.Equal(default, spawn.transform.position);
		Frames(1.7f);
		Assert.Equal(end.position, spawn.transform.position);
	}

	[Fact]
	public void SendOnBringsItsCreaturesOn ()
	{
		var spawn = new GameObject("creature").AddComponent<EventSpawn>();
		spawn.transform.position = new Vector3(1, 0, 0);
		spawn.time = 1;
		spawn.coOrd = true;
		spawn.endCord = new Vector3(0, 5, 0);
		var trigger = new GameObject("trigger").AddComponent<SendOn>();
		trigger.creatures = new[] { spawn.gameObject };
		Host.Frame(.1f);
		trigger.SendMessage("OnTriggerEnter", player);
		Assert.True(spawn.gameObject.active && spawn.begin);
		Frames(1.1f);
		// With coOrd set, the expected end is the start plus endCord: (1,0,0) + (0,5,0) = (1,5,0),
		// reached within 1.1 s for a time of 1.
		Assert.Equal(new Vector3(1, 5, 0), spawn.transform.position);
	}

	[Fact]
	public void BossKeySetsTheFlagAndPlaysItsSoundOnAnObjectRemovedAfterTheClip ()
	{
		DeathMarkCheckpoints.hasBossKey = false;
		var key = new GameObject("key");
		key.AddComponent<KeyPickup>();
		var highlight = key.AddComponent<HighlightFX>();
		Sound(key, .5f);
		key.SendMessage("Interact");
		Assert.True(DeathMarkCheckpoints.hasBossKey);
		Assert.False(key.active || highlight.enabled);
		// The sound plays from a new object named PickupSound while the key is already inactive;
		// the test allows its removal anywhere between 0.5 and 0.8 s, after the 0.5 s clip ends.
		Assert.True(GameObject.Find("PickupSound").audio.isPlaying);
		Frames(.5f);
		Assert.NotNull(GameObject.Find("PickupSound"));
		Frames(.3f);
		Assert.Null(GameObject.Find("PickupSound"));
	}

	[Fact]
	public void LevelKeyHidesItsChildrenAndLoadsItsLevelAfterTheSound ()
	{
		var key = new GameObject("key");
		key.AddComponent<KeyPickup>().transitionLevel = "two";
		key.AddComponent<HighlightFX>();
		Sound(key, .5f);
		var mesh = new GameObject("mesh").AddComponent<Renderer>();
		mesh.transform.parent = key.transform;
		key.SendMessage("Interact");
		// The child's renderer is switched off at once; the level load is expected between 0.5 and
		// 0.7 s, after the 0.5 s clip.
		Assert.False(mesh.enabled);
		Frames(.5f);
		Assert.Null(Application.loadedLevelName);
		Frames(.2f);
		Assert.Equal("two", Application.loadedLevelName);
	}

	[Fact]
	public void MusicStartsWithTheLevel ()
	{
		var music = Sound(new GameObject("music"), 60);
		music.gameObject.AddComponent<TriggerMusicPlayer>();
		// The first frame runs Start, which must start the clip without any trigger.
		Host.Frame(.1f);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void CheckManagerRemembersPassedCheckpointsAcrossReloads ()
	{
		var points = Checkpoints(new GameObject("checks").AddComponent<checkManager>(), 3);
		// Round one passes checkpoint 1 and expects [on, off, on] after a reload; round two passes
		// checkpoint 2 of the new row and expects [on, off, off], so passed checkpoints pile up
		// even though LoadLevel destroyed the old manager.
		foreach (var (pass, left) in new[] { (1, new[] { true, false, true }), (2, new[] { true, false, false }) })
		{
			// This frame runs Start on the new manager and its checkpoints before one is passed.
			Host.Frame(.1f);
			Pass(points, pass);
			Application.LoadLevel("level");
			points = Checkpoints(new GameObject("checks").AddComponent<checkManager>(), 3);
			Host.Frame(.1f);
			Assert.Equal(left, Enumerable.Range(0, 3).Select(i => points.GetChild(i).gameObject.active));
		}
	}

	[Fact]
	public void CountDisableBringsCreaturesOnOnceEachCheckpointIsReachedUnlessReset ()
	{
		var spawn = new GameObject("creature").AddComponent<EventSpawn>();
		foreach (var reset in new[] { false, true })
		{
			// No frame runs in this test, so no Start is called and counting works through
			// messages alone; without a reset both passes bring the creature on, while resetCount
			// after the first pass leaves it off.
			spawn.gameObject.active = false;
			var counter = new GameObject("counter").AddComponent<countDisable>();
			counter.creatures = new[] { spawn.gameObject };
			var points = Checkpoints(counter, 2);
			Pass(points, 0);
			if (reset)
				counter.SendMessage("resetCount");
			Assert.False(spawn.gameObject.active);
			Pass(points, 1);
			Assert.Equal(!reset, spawn.gameObject.active && spawn.begin);
		}
	}

	[Fact]
	public void CrosshairTurnsRedForLayers0And8Only ()
	{
		new GameObject("mainCam").AddComponent<Camera>();
		var crosshair = new GameObject("crosshair").AddComponent<Renderer>();
		crosshair.gameObject.AddComponent<shotgunRed>();
		var target = new GameObject("target") { layer = 8 };
		target.AddComponent<Collider>();
		target.transform.position = new Vector3(2, 0, 50);
		// Layer 8 is in the cast's mask, so the crosshair turns red; layer 2 fails SphereCastAll's
		// layer-bit test, so the same target must leave it white.
		Host.Frame(.1f);
		Assert.Equal(Color.red, crosshair.material.color);
		target.layer = 2;
		Host.Frame(.1f);
		Assert.Equal(Color.white, crosshair.material.color);
	}
}
