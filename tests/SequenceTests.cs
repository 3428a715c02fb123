/*
 * Boots numbered scenes through Game.Start and drives them with frame counts, touches, clicks,
 * keys and controller input. It then checks positions, enabled flags, audio volumes, PlayerPrefs
 * and the save file. Put places a bare named object at a point, and Faucet, Bomb and Lights build
 * on it or on Scenes.Make, adding the components and children their scripts read. Faucet and the
 * Man, Cam, Control and Sound properties look objects up by name, so they only work once
 * Game.Start has loaded a scene that holds them. Volume checks compare against AtDistance, which
 * recomputes the falloff from the camera.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 18 (start and end sequences, credits: the host's scenes 3, 26 and 27), 19 (sound) and 21 (the rest: each script
// is added to the booted plain level the way its scene holds it), driven by frames, input and touches.
public class SequenceTests
{
	/// <summary>
	/// Each property looks its object up again on every read, so it reflects whatever scene is
	/// loaded at that moment, including after a second Game.Start.
	/// </summary>
	static Transform Man { get { return GameObject.Find("Player").transform; } }
	static Transform Cam { get { return GameObject.Find("Camera").transform; } }
	static NonPhysicsPlayerTester Control { get { return Game.Find<NonPhysicsPlayerTester>("Player"); } }
	static SoundController Sound { get { return Game.Find<SoundController>("SoundControllerObj"); } }

	/// <summary>
	/// The object is placed with z 0 and y 1 unless given. It gets a trigger BoxCollider2D only
	/// when asked; otherwise it has no collider until the caller adds one.
	/// </summary>
	static GameObject Put(string name, float x, float y = 1, string tag = null, bool trigger = false)
	{
		GameObject go = Scenes.Make(name, null, tag);
		go.transform.position = new Vector3(x, y, 0);
		if (trigger) Scenes.Add<BoxCollider2D>(go).isTrigger = true;
		return go;
	}

	// The sound controller's source that holds this clip (the blank clips are named after their fields).
	static AudioSource Audio(string clip)
	{
		foreach (AudioSource a in GameObject.Find("SoundControllerObj").GetComponents<AudioSource>())
			if (a.clip != null && a.clip.name == clip) return a;
		return null;
	}

	// What a sound at this place plays at: full effects volume at the camera, nothing from the radius (15) on.
	static float AtDistance(Vector3 place, bool whole = false)
	{
		// Vector2.Distance drops z, so only the x-y separation from the camera counts.
		float d = Vector2.Distance(place, Cam.position);
		// With sfx volume 0.6 and a distance of 5.7, whole truncates it to 5 and gives 0.6 * 10 /
		// 15 = 0.4, while the exact distance gives 0.6 * 9.3 / 15 = 0.372. From 15 on the product
		// is zero or negative, and Clamp01 returns 0.
		return Mathf.Clamp01(Sound.getSFXVolume() * (15 - (whole ? (int)d : d)) / 15);
	}

	static gooGenerator Faucet(string name, float x, float y)
	{
		GameObject faucet = Put(name, x, y, "stationary");
		Scenes.Add<SpriteRenderer>(faucet);
		gooGenerator generator = Scenes.Add<gooGenerator>(faucet);
		// The goo prefab is the player's GooExplosion dynamic particle, so the loaded scene must
		// hold a Player with that component.
		generator.goo = Game.Find<GooExplosion>("Player").dynamicParticle.gameObject;
		return generator;
	}

	static GameObject Bomb(float x, float awake)
	{
		GameObject bomb = Put("bombEnemy", x, 1, "enemy");
		Scenes.Add<BoxCollider2D>(bomb);
		Scenes.Add<Rigidbody2D>(bomb);
		Scenes.Add<bombenemy>(bomb).awakeDis = awake;
		return bomb;
	}

	static hangingLightsScript Lights(string name)
	{
		hangingLightsScript lights = Scenes.Add<hangingLightsScript>(Scenes.Make(name));
		GameObject[] bulbs = new GameObject[3];
		for (int i = 0; i < 3; i++) Scenes.Add<SpriteRenderer>(bulbs[i] = Scenes.Make("bulb" + i, lights.transform));
		lights.bulbOne = bulbs[0];
		lights.bulbTwo = bulbs[1];
		lights.bulbThree = bulbs[2];
		return lights;
	}

	/// <summary>
	/// Relies on the bulbs being the first three children in the order Lights made them, so index 0
	/// is bulbOne.
	/// </summary>
	static SpriteRenderer Bulb(hangingLightsScript lights, int i) { return (SpriteRenderer)lights.transform.GetChild(i).GetComponent(typeof(SpriteRenderer)); }

	[Fact]
	public void StartSequenceWalksThePlayerInAndTheTriggerHandsControlAndTheGunBack()
	{
		Game.Start(3);
		Gun gun = Game.Find<Gun>("Gun");
		// One frame in, the player has been moved to x -4.9 at y 1, and the character animator's
		// Speed is 3.
		Game.Run("frames 1");
		Assert.Equal(-4.9f, Man.position.x, 4);
		Assert.Equal(1f, Man.position.y);
		Assert.Equal(3f, Game.Find<Animator>("character").GetFloat("Speed"));
		Vector3 locked = Cam.position;
		// A trigger touch by the ground rather than the player must not hand over control. The
		// walk goes on to x 4, and the camera stays where it was.
		Game.Run("touch ground startTrigger", "frames 89");
		Assert.Equal(4f, Man.position.x, 4);
		Assert.False(Control.enabled || gun.enabled || gun.shooterEnabled);
		Assert.Equal(locked, Cam.position);

		// The player's own touch restores the controller, the character animator and the gun; the
		// player stays at x 4 and the camera starts moving again.
		Game.Run("touch Player startTrigger", "frames 20");
		Assert.True(Control.enabled && Game.Find<animatorScript>("character").enabled && gun.enabled);
		Assert.Equal(4f, Man.position.x, 4);
		Assert.NotEqual(locked, Cam.position);
		// Aiming right and holding fire for one frame leaves 9 white goo in the gun's storage.
		Game.Run("axis RightstickHorizontal 1", "hold ControllerRB", "frames 1");
		Assert.Equal(9, gun.gooStorage.white);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EndSequenceWalksOutOpeningAndClosingTheDoor()
	{
		Game.Start(26);
		Animator walk = Game.Find<Animator>("MelterManFinal");
		Collider2D door = Game.Find<Collider2D>("startDoor");
		// As with the start trigger, the ground touching endSeq starts nothing, and after 101
		// frames the player still has control at x -5.
		Game.Run("frames 100", "touch ground endSeq", "frames 1");
		Assert.True(Control.enabled);
		Assert.Equal(-5f, Man.position.x);

		// Once the player touches it, control and shooting stop. 20 frames in, the player is at -3
		// and the door's collider is still on.
		Game.Run("touch Player endSeq", "frames 20");
		Assert.False(Control.enabled || Game.Find<Gun>("Gun").shooterEnabled);
		Assert.Equal(3f, walk.GetFloat("Speed"));
		Assert.Equal(-3f, Man.position.x, 4);
		Assert.True(door.enabled);
		// Between 20 and 40 frames the door opens, with both its collider and renderer off, and by
		// 80 frames its collider is back.
		Game.Run("frames 20");
		Assert.False(door.enabled || Game.Find<Renderer>("startDoor").enabled);
		Game.Run("frames 40");
		Assert.True(door.enabled);
		// walked the time it takes at half speed to (endSeq.x + 12, endSeq.y - 1): then control comes back and the walk stops
		Game.Run("frames 60");
		Assert.False(Control.enabled);
		// Counted from the player's touch, control is still off at frame 140 and back by frame
		// 145.
		Game.Run("frames 5");
		Assert.True(Control.enabled);
		float x = Man.position.x;
		// A second touch of endSeq must not replay the sequence: control stays on and the player
		// does not move.
		Game.Run("touch Player endSeq", "frames 10");
		Assert.True(Control.enabled);
		Assert.Equal(x, Man.position.x);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CreditsScrollOnlyTheirStationaryBricks()
	{
		Game.Start(27);
		// Put gives this extra brick no tag, and it is expected to stay at x 12 while the scene's
		// CreditsBrick objects move.
		GameObject loose = Put("CreditsBrickLoose", 12);
		Assert.Contains("bricks loaded!", Player.Run("frames 1"));
		Game.Run("frames 10");
		// Ten frames after loading, brick 0 is at x 9 and brick 3 at 12, while the ground stays at
		// 0.
		Assert.Equal(9f, GameObject.Find("CreditsBrick0").transform.position.x, 4);
		Assert.Equal(12f, GameObject.Find("CreditsBrick3").transform.position.x, 4);
		Assert.Equal(12f, loose.transform.position.x);
		Assert.Equal(0f, GameObject.Find("ground").transform.position.x);
	}

	[Fact]
	public void SoundPlaysAtTheSavedVolumesAndHalvesTheMusicAtTheLevelEnd()
	{
		Game.Start(5);
		// The saved volumes set here are what the checks below expect: music at 0.4, effects at
		// 0.6.
		PlayerPrefs.SetFloat("musicVolume", 0.4f);
		PlayerPrefs.SetFloat("sfxVolume", 0.6f);
		gooGenerator faucet = Faucet("faucet", -1, 4);
		Game.Run("frames 100");
		AudioSource music = Audio("inGameBackground");
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(0.4f, music.volume);
		Assert.True(Audio("faucetLoop").isPlaying);
		// The faucet loop follows AtDistance with the distance truncated to whole units.
		Assert.Equal(AtDistance(faucet.transform.position, true), Audio("faucetLoop").volume, 4);

		// Touching endDoor plays the complete sound at the full effects volume, not scaled by
		// distance.
		Game.Run("touch Player endDoor");
		Assert.Equal(0.6f, Audio("completeSound").volume);
		// 150 frames later the music is down to half, 0.2, and the faucet object is gone.
		Game.Run("frames 150");
		Assert.Equal(0.2f, music.volume, 1);
		Assert.Null(GameObject.Find("faucet"));
		// Clicking the next-level button takes the music to silence within 55 frames.
		Game.Run("click nextLevelButton", "frames 55");
		Assert.Equal(0f, music.volume, 3);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MusicFadesOutOnLoadingAndPlacedSoundsFollowTheDistance()
	{
		Game.Start(2);
		PlayerPrefs.SetFloat("musicVolume", 0.8f);
		// With music at 0.8, starting a new game halves it within 50 frames and silences it 50
		// frames later, as a steady fade would.
		Game.Run("frames 60", "click newGame", "frames 50");
		Assert.Equal(0.4f, Audio("inGameBackground").volume, 3);
		Game.Run("frames 50");
		Assert.Equal(0f, Audio("inGameBackground").volume, 3);

		Game.Start(5);
		PlayerPrefs.SetFloat("sfxVolume", 0.6f);
		GameObject near = Bomb(-8, 4), far = Bomb(30, 40);
		Game.Run("frames 100");
		// The bomb loop volume follows the exact, untruncated distance to the near bomb.
		Assert.Equal(AtDistance(near.transform.position), Audio("bombLoop").volume, 4);
		// The player touching the near bomb plays the explosion at that bomb's distance volume and
		// silences its loop.
		Player.Touch(GameObject.Find("Player"), near);
		Game.Run("frames 1");
		Assert.Equal(AtDistance(near.transform.position), Audio("explosionSound").volume, 4);
		Assert.Equal(0f, Audio("bombLoop").volume);
		// The far bomb's explosion is checked straight after the touch, with no frame run, and
		// reads 0.
		Player.Touch(GameObject.Find("Player"), far);
		Assert.Equal(0f, Audio("explosionSound").volume);
	}

	[Fact]
	public void FaucetLoopFollowsTheNearestRunningFaucet()
	{
		Game.Start(5);
		gooGenerator high = Faucet("redFaucet", -5, 9), near = Faucet("whiteFaucet", -3, 1);
		Faucet("faucetFar", 20, 1);
		Put("pipe", -5, 2, "stationary");
		Game.Run("frames 100");
		// With the near faucet off, the loop takes high's volume. Turning near back on switches it
		// to near's, and with both off it drops to 0.
		near.handleSignal(false);
		Game.Run("frames 1");
		Assert.Equal(AtDistance(high.transform.position, true), Audio("faucetLoop").volume, 4);
		near.handleSignal(true);
		Game.Run("frames 1");
		Assert.Equal(AtDistance(near.transform.position, true), Audio("faucetLoop").volume, 4);
		near.handleSignal(false);
		high.handleSignal(false);
		Game.Run("frames 1");
		Assert.Equal(0f, Audio("faucetLoop").volume);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LightsGreysLayersSaveFileQuitPromptAndClearing()
	{
		// Deleting the file first lets FileIO write a fresh one; the finally block removes it
		// again so later tests start without it.
		File.Delete("SaveFile.txt");
		Game.Start(4);
		// The Respawn key set here is expected to be gone after three frames.
		PlayerPrefs.SetInt("Respawn", 1);
		hangingLightsScript fade = Lights("fadingLights"), flicker = Lights("flickeringLights");
		fade.fading = true;
		flicker.flickering = true;
		flicker.fastestFlickerTiming = 1;
		GameObject brick = Put("groundBrick", 0, 0, "stationary");
		Scenes.Add<SpriteRenderer>(brick);
		Scenes.Add<groundBrickColorScript>(brick);
		layeringScript[] layers = new layeringScript[3];
		for (int i = 0; i < 3; i++) (layers[i] = Scenes.Add<layeringScript>(Put("layer" + i, 1, 2))).layeringName = (layeringNames)i;
		Scenes.Add<FileIO>(Scenes.Make("saveFile"));
		HeroDie hero = Scenes.Add<HeroDie>(Put("hero", 3));
		Scenes.Add<textboxBehaviour>(Scenes.Make("textbox")).enterTextHere = "Hello";
		Scenes.Add<SelectionWheel>(Put("wheel", 2.5f));
		try
		{
			Assert.Contains("log: 2.5", Player.Run("frames 3"));
			// After three frames the fading bulb's alpha is 0.9 and each flickering bulb is fully
			// on or fully off.
			Assert.Equal(0.9f, Bulb(fade, 0).color.a, 4);
			for (int i = 0; i < 3; i++) Assert.Contains(Bulb(flicker, i).color.a, new[] { 0f, 1f });
			Color grey = brick.GetComponent<SpriteRenderer>().color;
			// The brick's colour must be a grey, with equal channels somewhere from 0.4 to 1.
			Assert.True(grey.r == grey.g && grey.g == grey.b && grey.r >= 0.4f && grey.r <= 1);
			// Layer values 0, 1 and 2 give z 3, 2 and -1, while x and y stay where Put left them.
			Assert.Equal(new[] { 3f, 2f, -1f }, System.Array.ConvertAll(layers, l => l.transform.position.z));
			Assert.Equal(new Vector2(1, 2), (Vector2)layers[0].transform.position);
			// A freshly written save file has 14 lines.
			Assert.Equal(14, File.ReadAllLines("SaveFile.txt").Length);
			Assert.Equal(-57.89521f, hero.transform.position.y, 3);
			Assert.False(PlayerPrefs.HasKey("Respawn"));
			// askQuit is private, so it is read by reflection. The first Escape, with a frame run,
			// sets it, and a second clears it.
			FieldInfo asking = typeof(HeroDie).GetField("askQuit", BindingFlags.NonPublic | BindingFlags.Instance);
			Game.Run("key Escape", "frames 1");
			Assert.True((bool)asking.GetValue(hero));
			Game.Run("key Escape");
			Assert.False((bool)asking.GetValue(hero));

			// memClear must remove CurrentLevel within one frame of being added.
			PlayerPrefs.SetInt("CurrentLevel", 6);
			Scenes.Add<memClearScript>(Scenes.Make("memClear"));
			Game.Run("frames 1");
			Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
			Assert.Empty(Engine.errors);
		}
		finally { File.Delete("SaveFile.txt"); }
	}

	[Fact]
	public void SaveFileIsRemadeWhenEmptyAndReadWhenWritten()
	{
		try
		{
			// Runs twice. An empty file must be rebuilt with defaults, with RedGoo=0 as the second
			// of 14 lines and Music=1 as the last. A written file must be read and left as it was.
			foreach (string written in new[] { "", "LastSave=1\nRedGoo=3\n" })
			{
				File.WriteAllText("SaveFile.txt", written);
				Game.Start(4);
				Scenes.Add<FileIO>(Scenes.Make("saveFile"));
				// Neither case may log that the file could not be read.
				Assert.DoesNotContain("could not be read", Player.Run("frames 1"));
				string[] lines = File.ReadAllLines("SaveFile.txt");
				if (written.Length > 0) Assert.Equal(new[] { "LastSave=1", "RedGoo=3" }, lines);
				else Assert.Equal(new[] { "RedGoo=0", "Music=1" }, new[] { lines[1], lines[13] });
			}
		}
		finally { File.Delete("SaveFile.txt"); }
	}
}
