/*
 * Builds switches, doors and devices in a started scene, then drives them by frames, touches and
 * direct calls to handleSignal, invertSignal and the power methods. It checks sprites, each
 * object's light-child sprite, clone counts and whether doors are open. Put<T> is the common
 * builder, and Switch<T> adds the target names, which must match names given to Put. Goo and Bomb
 * supply the prefabs: the player's dynamic particle, and a bomb passed through Engine.MakePrefab.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Switches and their targets are placed in the host's plain level as a level designer would: a sprite, a box collider,
// a light child and the script with its inspector values set before it wakes.
public class SwitchTests
{
	static T Put<T>(string name, float x, Action<T> set = null) where T : Component
	{
		GameObject go = Scenes.Make(name);
		// While the object is inactive, Unity defers Awake and OnEnable of the added scripts until
		// SetActive(true), after set has filled in their fields.
		go.SetActive(false);
		go.transform.position = new Vector3(x, 3, 0);
		Scenes.Add<SpriteRenderer>(go);
		// Only the pressure plate's collider is a trigger; the rest are solid.
		Scenes.Add<BoxCollider2D>(go).isTrigger = typeof(T) == typeof(onOffSwitch);
		// Every object gets a child named light with its own sprite and switchLightScript, and
		// Light() reads that child's sprite.
		GameObject light = Scenes.Make("light", go.transform);
		Scenes.Add<SpriteRenderer>(light);
		Scenes.Add<switchLightScript>(light);
		T script = Scenes.Add<T>(go);
		if (set != null) set(script);
		go.SetActive(true);
		return script;
	}

	static T Switch<T>(string name, float x, params string[] targets) where T : Switchable { return Put<T>(name, x, s => s.targetObjects = targets); }
	static GameObject Goo() { return Game.Find<GooExplosion>("Player").dynamicParticle.gameObject; }
	static GameObject Bomb()
	{
		GameObject bomb = Scenes.Make("bomb", null, "enemy");
		Scenes.Add<BoxCollider2D>(bomb);
		Scenes.Add<Rigidbody2D>(bomb);
		Scenes.Add<bombenemy>(bomb);
		// Engine.MakePrefab's result is what the spawners get as enemy, and their copies are
		// counted as bomb(Clone).
		return Engine.MakePrefab(bomb);
	}
	static GameObject Block(float x) { GameObject b = Scenes.Make("block", null, "stationary"); b.transform.position = new Vector3(x, 3, 0); Scenes.Add<BoxCollider2D>(b); return b; }
	/// <summary>
	/// Instantiate names copies after the source plus (Clone), so Count("goo") counts faucet drops
	/// and spawned toys alike but never the source.
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects().Count(g => g.name == name + "(Clone)"); }
	static string Sprite(string name) { return Game.Find<SpriteRenderer>(name).sprite.name; }
	static string Light(string name) { return ((SpriteRenderer)GameObject.Find(name).transform.Find("light").GetComponent(typeof(SpriteRenderer))).sprite.name; }
	/// <summary>
	/// A door counts as open only when both its collider and its renderer are off.
	/// </summary>
	static bool Open(string door) { return !Game.Find<Collider2D>(door).enabled && !Game.Find<Renderer>(door).enabled; }
	/// <summary>
	/// One player touch on the plate, then one frame, repeated frames times.
	/// </summary>
	static void Press(int frames) { for (int i = 0; i < frames; i++) Game.Run("touch plate Player", "frames 1"); }

	[Fact]
	public void ShotPressureAndGooSwitchesSignalTheirNamedTargets()
	{
		Game.Start(4);
		foreach (string door in new[] { "door1", "door2", "door3" }) Put<DoorBehaviour>(door, 30);
		Put<gooConverter>("converter", 32);
		gooGenerator faucet = Put<gooGenerator>("faucet", 40, f => { f.goo = Goo(); f.gooType = "W"; });
		Put<toySpawner>("toys", 50, t => { t.toyList = new[] { Goo() }; t.spawnToyCheckList = new[] { true }; t.maxToyAmount = 1; t.toyScaleSize = 1; });
		Put<bombSpawner>("bombs", 60, b => { b.enemy = Bomb(); b.enemiesToSpawn = 1; });
		rotationScript gear = Put<rotationScript>("gear", 70, r => r.rotateOn = false);
		Switch<targetSwitch>("target", -3, "door1", "door2");
		Switch<onOffSwitch>("plate", 20, "faucet", "converter", "gear");
		Put<gooSwitch>("counter", 45, s => { s.targetObjects = new[] { "toys", "bombs" }; s.activePoint = 2; s.countText = Scenes.Add<TextMesh>(Scenes.Make("count", s.transform)); });
		Switch<drainSwitch>("drain", 47, "door3");
		// After 200 idle frames nothing has fired: door1 is closed, the converter is still red and
		// the faucet light is off.
		Game.Run("frames 200");
		Assert.False(Open("door1"));
		Assert.Equal("redSprite", Sprite("converter"));
		Assert.Equal("offLight", Light("faucet"));

		// One shot fired to the right, with its brick(Clone) touched against the target, opens
		// both named doors and removes both the target and the shot.
		Game.Run("axis RightstickHorizontal 1", "hold ControllerRB", "frames 1", "release ControllerRB", "touch brick(Clone) target", "frames 1");
		Assert.True(Open("door1") && Open("door2"));
		Assert.Null(GameObject.Find("target"));
		Assert.Null(GameObject.Find("brick(Clone)"));

		// Thirteen frames of pressure turn the plate on and signal its three targets. The
		// converter turns white and the faucet lights with one goo copy out, its gooAmount reading
		// 1000. The gear has turned 12 degrees.
		Press(13);
		Assert.Equal("onSprite", Sprite("plate"));
		Assert.Equal("whiteSprite", Sprite("converter"));
		Assert.Equal("onLight", Light("faucet"));
		Assert.Equal(1, Count("goo"));
		Assert.Equal(1000, faucet.gooAmount);
		Assert.Equal(12f, gear.transform.eulerAngles.z);

		// The counter shows its activePoint, 2. Two goo drops touching it remove it, and within 12
		// frames its targets have made one bomb and a second goo copy.
		TextMesh left = Game.Find<TextMesh>("counter/count");
		Assert.Equal("2", left.text);
		for (int i = 0; i < 2; i++)
		{
			UnityEngine.Object.Instantiate(Goo(), new Vector3(45, 4, 0), Quaternion.identity).name = "drop";
			Game.Run("touch drop counter", "frames 1");
		}
		Assert.Null(GameObject.Find("counter"));
		Game.Run("frames 12");
		Assert.Equal(1, Count("bomb"));
		Assert.Equal(2, Count("goo"));
		Assert.False(Open("door3"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SignalsGoOnlyOnChangeTheFirstSilentlyAndFollowInvertAndPower()
	{
		Game.Start(4);
		Put<DoorBehaviour>("door", 30);
		onOffSwitch plate = Switch<onOffSwitch>("plate", 20, "door");
		targetSwitch target = Switch<targetSwitch>("target", 22, "door");
		target.switchOn = false;
		// A touch by the ground does nothing, and the plate's first state is set without playing
		// either switch sound.
		Game.Run("frames 1", "touch plate ground", "frames 1");
		Assert.False(Open("door"));
		Assert.Equal("offSprite", Sprite("plate"));
		Assert.Null(Game.Playing("switchOffSound") ?? Game.Playing("switchOnSound"));

		Game.Run("touch plate Player", "frames 1");
		Assert.True(Open("door"));
		Assert.NotNull(Game.Playing("switchOnSound"));
		// Closing the door directly leaves the plate on, so the next press turns the plate off.
		// That sends off, leaving the door closed, and the off sound plays a frame later.
		Game.Find<DoorBehaviour>("door").handleSignal(false);
		Game.Run("touch plate Player", "frames 1");
		Assert.False(Open("door"));
		Game.Run("frames 1");
		Assert.NotNull(Game.Playing("switchOffSound"));
		Assert.Equal("offSprite", Sprite("plate"));

		// invertSignal flips the plate to on, and the door opens by the next frame. While powered
		// off, presses change nothing, and once powered on again a press turns it off.
		plate.invertSignal();
		Game.Run("frames 1");
		Assert.True(Open("door"));
		Assert.Equal("onSprite", Sprite("plate"));
		plate.powerSwitchOff();
		Game.Run("touch plate Player", "frames 1");
		Assert.True(Open("door"));
		Assert.Equal("onSprite", Sprite("plate"));
		plate.powerSwitchOn();
		Game.Run("touch plate Player", "frames 1");
		Assert.False(Open("door"));

		// target.switchOn was set false at placement, so the target ignores the bullet-tagged shot
		// until powerSwitchOn. After that, the hit opens the door and removes both objects.
		plate.powerSwitchOff();
		Scenes.Add<BoxCollider2D>(Scenes.Make("shot", null, "bullet"));
		Game.Run("touch shot target", "frames 1");
		Assert.False(Open("door"));
		Assert.NotNull(GameObject.Find("shot"));
		target.powerSwitchOn();
		Game.Run("touch shot target", "frames 1");
		Assert.True(Open("door"));
		Assert.Null(GameObject.Find("shot"));
		Assert.Null(GameObject.Find("target"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FaucetPoursItsAmountRestsItsDowntimeAndStopsWhenBlocked()
	{
		Game.Start(4);
		gooGenerator faucet = Put<gooGenerator>("faucet", 40, f => { f.goo = Goo(); f.gooType = "W"; f.gooAmount = 2; f.repeating = true; f.downtime = 0.5f; f.timeGap = 0.04; });
		faucet.handleSignal(true);
		// Two drops come out, then the light goes off for the rest. No drop comes by 16 frames,
		// and a third appears with the light back on by 22.
		Game.Run("frames 8");
		Assert.Equal(2, Count("goo"));
		Assert.Equal("offLight", Light("faucet"));
		Game.Run("frames 8");
		Assert.Equal(2, Count("goo"));
		Game.Run("frames 6");
		Assert.Equal(3, Count("goo"));
		Assert.Equal("onLight", Light("faucet"));

		// A block half a unit from the faucet holds the count at 3 and keeps its light off.
		Block(40.5f);
		Game.Run("frames 30");
		Assert.Equal(3, Count("goo"));
		Assert.Equal("offLight", Light("faucet"));
		faucet.gooType = "R";
		Game.Run("frames 2");
		Assert.Equal(4, Count("goo"));
		// With the signal off, no more goo comes and the light stays off.
		faucet.handleSignal(false);
		Game.Run("frames 30");
		Assert.Equal(4, Count("goo"));
		Assert.Equal("offLight", Light("faucet"));
	}

	[Fact]
	public void SpawnersStartOnTheSignalAndStopWhenBlockedSpentOrResting()
	{
		Game.Start(4);
		GameObject block = Block(51);
		toySpawner toys = Put<toySpawner>("toys", 50, t => { t.toyList = new[] { Goo() }; t.spawnToyCheckList = new[] { true }; t.maxToyAmount = 2; t.toyScaleSize = 1; });
		bombSpawner bombs = Put<bombSpawner>("bombs", 60, b => { b.enemy = Bomb(); b.enemiesToSpawn = 1; b.repeating = true; b.downtime = 1; });
		// The block one unit right of the toy spawner keeps it from spawning. The bomb spawner
		// makes its one bomb and rests with its light off.
		Game.Run("frames 1");
		toys.handleSignal(true);
		bombs.handleSignal(true);
		Game.Run("frames 12");
		Assert.Equal(0, Count("goo"));
		Assert.Equal("offLight", Light("toys"));
		Assert.Equal(1, Count("bomb"));
		Assert.Equal("offLight", Light("bombs"));

		// With the block and the bomb gone, the toy spawner makes its two toys, and the bomb
		// spawner is still resting after 25 frames.
		UnityEngine.Object.Destroy(block);
		UnityEngine.Object.Destroy(GameObject.Find("bomb(Clone)"));
		Game.Run("frames 25");
		Assert.Equal(2, Count("goo"));
		Assert.Equal(0, Count("bomb"));
		// 45 frames later the toys have stopped at two with the light off, and the repeating bomb
		// spawner has made another bomb.
		Game.Run("frames 45");
		Assert.Equal(2, Count("goo"));
		Assert.Equal("offLight", Light("toys"));
		Assert.Equal(1, Count("bomb"));
		// Turning the signal off stops the repeat even once its bomb is removed.
		bombs.handleSignal(false);
		UnityEngine.Object.Destroy(GameObject.Find("bomb(Clone)"));
		Game.Run("frames 60");
		Assert.Equal(0, Count("bomb"));
	}

	[Fact]
	public void PlatformTurnsWhileOnKeepsItsLightUprightAndPushesBodies()
	{
		Game.Start(4);
		rotationScript gear = Put<rotationScript>("gear", 70, r => { r.speed = 2; r.transform.localScale = new Vector3(2, 2, 1); });
		Transform light = gear.transform.Find("light");
		// With speed 2 the gear turns 2 degrees a frame, 6 after three. The light child stays at
		// zero rotation, with local scale 0.2 under the parent's 2.
		Game.Run("frames 3");
		Assert.Equal(6f, gear.transform.eulerAngles.z);
		Assert.Equal(0f, light.eulerAngles.z);
		Assert.Equal(0.2f, light.localScale.x);
		Assert.Equal("onLight", Light("gear"));
		UnityEngine.Object.Instantiate(Goo(), new Vector3(70, 4, 0), Quaternion.identity).name = "drop";
		Rigidbody2D drop = Game.Find<Rigidbody2D>("drop");
		drop.velocity = Vector2.zero;
		// A drop touching the turning gear gets an x velocity of -0.2.
		Game.Run("touch drop gear");
		Assert.Equal(-0.2f, drop.velocity.x, 4);

		// Switched off, the gear stays at 6 degrees with its light off, while the drop still reads
		// about -0.2 after another touch.
		gear.handleSignal(false);
		Game.Run("touch drop gear", "frames 3");
		Assert.Equal(6f, gear.transform.eulerAngles.z);
		Assert.Equal("offLight", Light("gear"));
		Assert.Equal(-0.2f, drop.velocity.x, 1);
	}
}
