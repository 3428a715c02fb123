/*
 * Drives the gun, goo, bricks, walls and spawners of the host's plain level through the input
 * commands the host accepts, then checks ammo, goo states, sprite names, positions and velocities.
 * Helpers build test objects with Scenes.Make and Scenes.Add, so blank art is filled in and each
 * blank sprite or clip carries its field's name, which the sprite and sound checks read. Test goo
 * is instantiated from the DynamicParticle that the gun's brick prefab points at, and contacts are
 * forced with Player.Touch instead of waiting for physics.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = DynamicParticle.STATES;

// Jobs 12-15 in the plain level (scene 4): the gun's bricks and cones, goo, bricks and walls, toys and their spawners.
public class GunTests
{
	/// <summary>
	/// The gun and its ammo store are two components on the same object named Gun.
	/// </summary>
	static Gun Gun => Game.Find<Gun>("Gun");
	static GooStorage Ammo => Game.Find<GooStorage>("Gun");
	/// <summary>
	/// The goo that the gun's bricks melt into; goo made by these tests is copied from it.
	/// </summary>
	static GameObject GooPrefab => Gun.brickPrefab.GetComponent<BrickBehaviour>().dynamicParticle.gameObject;
	static T[] All<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	/// <summary>
	/// Spawned objects keep Unity's (Clone) suffix, which is how a live cone is found; null means
	/// that cone is not out.
	/// </summary>
	static GameObject Cone(string name) => GameObject.Find(name + "(Clone)");
	/// <summary>
	/// Blank clips are named after their fields, so a name such as shootEmptySound names the sound
	/// field being played.
	/// </summary>
	static bool Playing(string clip) => All<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
	/// <summary>
	/// Components stand for their game object; any other Object is cast as a GameObject.
	/// </summary>
	static GameObject G(Object o) => o is Component c ? c.gameObject : (GameObject)o;
	static void Touch(Object a, Object b) => Player.Touch(G(a), G(b));
	static T Put<T>(GameObject go) where T : Component => Scenes.Add<T>(go);
	static Vector2 V(Object o) => G(o).GetComponent<Rigidbody2D>().velocity;
	static string Sprite(Object o) => G(o).GetComponent<SpriteRenderer>().sprite.name;
	static S State(string name) => Game.Find<DynamicParticle>(name).currentState;
	/// <summary>
	/// A brick that sticks has lost its Rigidbody2D, so no body counts as fixed in place.
	/// </summary>
	static bool Fixed(Object o) => G(o).GetComponent<Rigidbody2D>() == null;
	static int Count(S state) => All<DynamicParticle>().Count(d => d.currentState == state);
	/// <summary>
	/// Lava first, white second, as the explosion and spawner tests compare them.
	/// </summary>
	static (int, int) Goos() => (Count(S.LAVA), Count(S.WHITE));

	// The level, past its fade-in: the gun is on.
	static void Play() { Game.Start(4); Game.Run("frames 80"); }

	/// <summary>
	/// Scenery: a tagged box of width w and height h with a collider but no body, so it stays where
	/// it is put.
	/// </summary>
	static GameObject Place(string name, string tag, float x, float y, float w = 1, float h = 1)
	{
		GameObject go = Scenes.Make(name, null, tag);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		Put<SpriteRenderer>(go);
		Put<BoxCollider2D>(go);
		return go;
	}

	/// <summary>
	/// Defaults to three units up; type R gives lava and W white goo, as the state checks show.
	/// </summary>
	static DynamicParticle Goo(string type, float x = 0, float y = 3)
	{
		DynamicParticle goo = Object.Instantiate(GooPrefab, new Vector3(x, y, 0), Quaternion.identity).GetComponent<DynamicParticle>();
		goo.setType(type);
		return goo;
	}

	/// <summary>
	/// A meltable body that bursts into the given numbers of red and white goo of the shared kind.
	/// </summary>
	static GameObject Toy(int red, int white)
	{
		GameObject toy = Place("toy", "meltable", 0, 0);
		Put<Rigidbody2D>(toy);
		GooExplosion goo = Put<GooExplosion>(toy);
		(goo.startingRed, goo.startingWhite, goo.dynamicParticle) = (red, white, GooPrefab.GetComponent<DynamicParticle>());
		return toy;
	}

	/// <summary>
	/// The toy gets a red melt threshold of 2 before it becomes a prefab, so every thrown copy
	/// carries it. The light child gets its sprite renderer before the light script.
	/// </summary>
	static toySpawner Spawner(int max)
	{
		GameObject toy = Toy(1, 3);
		Put<MeltableSprite>(toy).redThreshold = 2;
		GameObject spawner = Place("spawner", "stationary", 0, 5);
		GameObject light = Scenes.Make("light", spawner.transform);
		Put<SpriteRenderer>(light);
		Put<switchLightScript>(light);
		// The first list entry is the plain goo with its check off, the second the toy with its
		// check on; max caps the toys kept out, and an out force of 50 gives the speed of 1
		// checked below.
		toySpawner s = Put<toySpawner>(spawner);
		(s.toyList, s.spawnToyCheckList) = (new[] { GooPrefab, Engine.MakePrefab(toy) }, new[] { false, true });
		(s.maxToyAmount, s.toyScaleSize, s.outForce) = (max, 1, 50);
		return s;
	}

	[Fact]
	public void ShootingFiresRedBricksFirstThenWhiteAndClicksWhenEmpty()
	{
		Play();
		// One red shot is loaded, so the first press fires red and the next finds red empty.
		Ammo.red = Ammo.tempRed = 1;
		Game.Run("hold ControllerRB", "frames 1");
		BrickBehaviour red = All<BrickBehaviour>().Single();
		// A fired brick is tagged bullet, and firing takes from both the red count and its temp
		// count.
		Assert.Equal(("R", "bullet", 0, 0), (red.gooType, red.tag, Ammo.red, Ammo.tempRed));
		// It starts one unit right of the gun and moves at (4, 0).
		Assert.Equal((new Vector2(4, 0), Gun.transform.position + Vector3.right), (V(red), red.transform.position));
		Game.Run("frames 8");
		// With red gone and the trigger still held, the gun clicks empty, fires nothing more and
		// shows 0.
		Assert.Equal((true, 1, "0"), (Playing("shootEmptySound"), All<BrickBehaviour>().Length, GUI.labels.Last()));
		// A fresh press after the release fires white, taking white from 10 to 9, shown as 9.
		Game.Run("release ControllerRB", "frames 8", "hold ControllerRB", "frames 2");
		Assert.Equal("W", All<BrickBehaviour>().Last().gooType);
		Assert.Equal((9, 9, "9"), (Ammo.white, Ammo.tempWhite, GUI.labels.Last()));
		LevelGoals goals = Game.Find<LevelGoals>("LevelGoalsObj");
		// LevelGoals counts both shots and each colour.
		Assert.Equal((2, 1, 1), (goals.getTotalShot(), goals.getRedShot(), goals.getWhiteShot()));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ThePadPicksTheSchemeTheMouseAimsAndWallsBlockShots()
	{
		Game.Start(4);
		// With no joystick names the gun falls back to mouse and keyboard.
		Input.SetJoystickNames(new string[0]);
		// The mouse at the screen's left edge aims left, so the S shot passes x = -5.9 within 8
		// frames.
		Game.Run("frames 80", "mouse 0 540", "hold KeyboardS", "frames 1", "release KeyboardS", "frames 8");
		Assert.Equal("MouseAndKeyboard", PlayerPrefs.GetString("ControlScheme"));
		Assert.True(All<BrickBehaviour>().Single().transform.position.x < -5.9f);
		// The scheme follows the pad list each frame: an Xbox pad anywhere in it gives RightStick,
		// and removing it brings back MouseAndKeyboard.
		Input.SetJoystickNames(new[] { "USB Joystick", "Controller (XBOX 360 For Windows)" });
		Game.Run("frames 1");
		Assert.Equal("RightStick", PlayerPrefs.GetString("ControlScheme"));
		Input.SetJoystickNames(new[] { "USB Joystick" });
		Game.Run("frames 1");
		Assert.Equal("MouseAndKeyboard", PlayerPrefs.GetString("ControlScheme"));
		// A solid wall just left of the gun stops the shot: no new brick, and white stays at 9.
		GameObject wall = Place("wall", "stationary", -5.8f, 1.2f, 0.4f, 2);
		Game.Run("hold KeyboardS", "frames 1", "release KeyboardS", "frames 8");
		Assert.Equal((1, 9), (All<BrickBehaviour>().Length, Ammo.white));
		wall.tag = "bullet"; // a flying brick is not solid
		Game.Run("hold KeyboardS", "frames 1");
		Assert.Equal((2, 8), (All<BrickBehaviour>().Length, Ammo.white));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MelterAirAndVacuumConesGrowMeltPushSuckAndRecycle()
	{
		Play();
		Input.SetJoystickNames(new string[0]);
		// With the mouse at the right edge, one white brick is fired right, then the melter is
		// held for ten frames.
		Game.Run("mouse 1900 540", "hold KeyboardS", "frames 1", "release KeyboardS", "hold LClick", "frames 10");
		GameObject melter = Cone("melter");
		// The melter cone grows while held, reaching a scale of 2.03 after ten frames.
		Assert.Equal(2.03f, melter.transform.localScale.x, 3);
		BrickBehaviour brick = All<BrickBehaviour>().Single();
		// The melter turns the brick into one white goo.
		Touch(melter, brick);
		Game.Run("frames 1");
		DynamicParticle goo = All<DynamicParticle>().Single();
		Assert.True(brick == null && Count(S.WHITE) == 1);
		Game.Run("frames 100");
		// A hundred frames on, the first melter cone has been destroyed and a new one is out while
		// the button stays held.
		Assert.True(melter == null && Cone("melter") != null);
		// Shift brings the air cone; the melter is gone within two frames.
		Game.Run("release LClick", "hold KeyboardShift", "frames 2");
		Assert.Null(Cone("melter"));
		Vector2 before = V(goo);
		Touch(Cone("air"), goo);
		// The air cone pushes the goo by more than 1 in both x and y at once.
		Assert.True(V(goo).x > before.x + 1 && V(goo).y > before.y + 1);
		Game.Run("release KeyboardShift", "hold RClick", "frames 1");
		Assert.Null(Cone("air"));
		Touch(Cone("vacuum"), goo);
		Game.Run("frames 20");
		// The vacuum draws the goo in within 20 frames, bringing white back from 9 to 10.
		Assert.True(goo == null && Ammo.white == 10);
		Game.Run("release RClick", "frames 1");
		Assert.Null(Cone("vacuum"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PickupsEnableTheToolsThatTheTriggersAndBumperUse()
	{
		Play();
		// Both tools start off, so held triggers make no cones.
		Gun.melterEnabled = Gun.vacuumEnabled = false;
		GameObject pickup = Place("pickup", "Untagged", 0, 0);
		pickup.GetComponent<BoxCollider2D>().isTrigger = true;
		equipmentTrigger tools = Put<equipmentTrigger>(pickup);
		tools.activatesMelter = tools.activatesVacuum = true;
		// Touching the ground does not take the pickup; the player's touch does.
		Game.Run("axis ControllerRT 1", "axis ControllerLT 1", "frames 1", "touch pickup ground");
		Assert.True(Cone("melter") == null && Cone("vacuum") == null && !Gun.melterEnabled);
		Game.Run("touch pickup Player", "frames 1");
		// The pickup enables both tools and clears its melter flag.
		Assert.True(Gun.melterEnabled && Gun.vacuumEnabled && !tools.activatesMelter);
		// With the triggers still held, the cones appear on the frame the tools are enabled.
		Assert.True(Cone("melter") != null && Cone("vacuum") != null);
		// With RT at 0.5, LT released and LB held, melter and vacuum are gone and the air cone is
		// out.
		Game.Run("axis ControllerRT 0.5", "axis ControllerLT 0", "hold ControllerLB", "frames 1");
		Assert.True(Cone("melter") == null && Cone("vacuum") == null && Cone("air") != null);
		Game.Run("release ControllerLB", "frames 1");
		Assert.Null(Cone("air"));
	}

	[Fact]
	public void LavaTurnsWhiteRedAndSuckedGooShrinksIntoAmmoWhileThereIsRoom()
	{
		Play();
		DynamicParticle white = Goo("W"), other = Goo("W"), lava = Goo("R");
		// White touching white stays white.
		Touch(white, other);
		Assert.Equal(S.WHITE, white.currentState);
		// White touching lava turns both to lava, and the particle shows its third image, not its
		// fourth.
		Touch(white, lava);
		Assert.Equal((S.LAVA, S.LAVA), (white.currentState, lava.currentState));
		Assert.True(white.particleImages[2].activeSelf && !white.particleImages[3].activeSelf);
		Game.Run("axis ControllerLT 1", "frames 1");
		GameObject vacuum = Cone("vacuum");
		(Ammo.red, Ammo.tempRed, Ammo.tempWhite) = (15, 15, 50);
		// With temp red at 15 and temp white at 50, the vacuum takes neither the lava nor the
		// white goo.
		Touch(vacuum, lava);
		Touch(vacuum, other);
		Assert.Equal((S.LAVA, S.WHITE), (lava.currentState, other.currentState));
		// With temp red one short at 14, the lava is sucked: state SUCKED, tag ParticleInside.
		Ammo.tempRed = 14;
		Touch(vacuum, lava);
		Assert.Equal((S.SUCKED, "ParticleInside"), (lava.currentState, lava.tag));
		float distance = Vector3.Distance(lava.transform.position, Gun.gunModel.position);
		Game.Run("frames 5");
		// A sucked goo shrinks below 0.8 and moves toward the gun model.
		Assert.True(lava.transform.localScale.x < 0.8f && Vector3.Distance(lava.transform.position, Gun.gunModel.position) < distance);
		Game.Run("frames 12");
		// It is gone 17 frames after the suck; red ends at 15 and red becomes the active ammo.
		Assert.True(lava == null);
		Assert.Equal((15, 15, Gun.ActiveAmmo.RedSolid), (Ammo.red, Ammo.tempRed, Gun.activeAmmo));
		// With temp white at 10, the white goo is taken in 17 frames, raising white and temp white
		// to 11.
		Ammo.tempWhite = 10;
		Touch(vacuum, other);
		Game.Run("frames 17");
		Assert.Equal((11, 11), (Ammo.white, Ammo.tempWhite));
		// A Drained message removes a goo by the next frame.
		white.SendMessage("Drained");
		Game.Run("frames 1");
		Assert.True(white == null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WallsAndPoolsBuildAndGooConvertsMeltsBricksAndSticks()
	{
		Play();
		// A 2 by 1 wall of red bricks from the gun's brick prefab, and beside it a 2 by 1 pool of
		// white goo.
		MeltableWall wall = Put<MeltableWall>(Place("meltWall", "Untagged", 2, 3, 2, 1));
		(wall.gooType, wall.brickPrefab) = ("R", Gun.brickPrefab);
		GooPool pool = Put<GooPool>(Place("pool", "Untagged", -2, 3, 2, 1));
		(pool.gooType, pool.gooPrefab) = ("W", GooPrefab);
		Put<gooConverter>(Place("converter", "Untagged", 0, 6));
		Put<hotWallScript>(Place("hotWall", "hotWall", 6, 1));
		Game.Run("frames 1");
		BrickBehaviour brick = Game.Find<BrickBehaviour>("brick_0_1");
		// Wall bricks are red, stationary and without a body, each named by a two-part index.
		Assert.Equal(("R", "stationary", 2.375f, true), (brick.gooType, brick.tag, brick.transform.position.x, Fixed(brick)));
		// Wall and pool hide their own renderers once built.
		Assert.False(Game.Find<Renderer>("meltWall").enabled || Game.Find<Renderer>("pool").enabled);
		Assert.Equal(S.WHITE, State("goo_0_1"));
		// The converter turns goo_0_0 red, which turns goo_0_1 red by touch, and red goo melts the
		// red brick into a further red goo.
		Game.Run("touch converter goo_0_0", "touch goo_0_0 goo_0_1", "touch goo_0_1 brick_0_1", "frames 1");
		Assert.Equal((S.LAVA, S.LAVA), (State("goo_0_0"), State("goo_0_1")));
		// The converter sends goo out at 0.85 of its width past its centre: 0.85 for this width of
		// 1, 1.7 for the width of 2 in the converter test.
		Assert.Equal(0.85f, GameObject.Find("goo_0_0").transform.position.x, 3);
		Assert.True(brick == null && State("goo(Clone)") == S.LAVA);
		// A brick heated by the hot wall in flight sticks on landing, stationary and without a
		// body, and the newest goo is white.
		Game.Run("hold ControllerRB", "frames 1", "touch hotWall brick(Clone)", "frames 8", "touch brick(Clone) ground", "frames 1");
		Assert.Equal(S.WHITE, All<DynamicParticle>().Last().currentState);
		brick = All<BrickBehaviour>().Last();
		Assert.True(brick.tag == "stationary" && Fixed(brick));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BricksStickOnlyToSolidThingsAndMeltIntoTheirGoo()
	{
		Play();
		Game.Run("hold ControllerRB", "frames 1");
		BrickBehaviour white = All<BrickBehaviour>().Single();
		// The player is not solid, so the white brick does not stick to it.
		Touch(white, GameObject.Find("Player"));
		// Red goo melts the flying white brick into a white goo moving at (2, 0).
		Touch(Goo("R"), white);
		DynamicParticle goo = All<DynamicParticle>().Last();
		Assert.Equal((S.WHITE, new Vector2(2, 0)), (goo.currentState, V(goo)));
		Ammo.red = 1;
		Game.Run("frames 8");
		BrickBehaviour red = All<BrickBehaviour>().Last();
		// After a spike and then a hot wall touch it, the red brick is stuck: stationary and
		// without a body.
		Touch(Place("spike", "spike", 9, 9), red);
		hotWallScript hot = Put<hotWallScript>(Place("hot", "hotWall", 9, 9));
		Touch(hot, red);
		Game.Run("frames 1");
		Assert.True(white == null && red.tag == "stationary" && Fixed(red));
		// A stuck brick melts into goo with zero velocity; this one is red, so it gives lava.
		Touch(red, Goo("R"));
		goo = All<DynamicParticle>().Last();
		Assert.Equal((S.LAVA, Vector2.zero), (goo.currentState, V(goo)));
		int goos = All<DynamicParticle>().Length;
		// A brick touched by a melter and by red goo before the frame ends gives one goo, so the
		// count rises by two, counting the red goo itself.
		BrickBehaviour twice = Object.Instantiate(Gun.brickPrefab, new Vector3(9, 9, 0), Quaternion.identity).GetComponent<BrickBehaviour>();
		GameObject melter = Place("melter", "Melter", 9, 9);
		melter.GetComponent<BoxCollider2D>().isTrigger = true;
		Touch(melter, twice);
		Touch(twice, Goo("R"));
		Assert.Equal(goos + 2, All<DynamicParticle>().Length);
		// A cube wall of length 3 and height 2 lays 3 × 2 = 6 B bricks, all untagged.
		cubeWallJava cube = Put<cubeWallJava>(Scenes.Make("cube"));
		(cube.prefab, cube.length, cube.height) = (Gun.brickPrefab.transform, 3, 2);
		Game.Run("frames 1");
		BrickBehaviour[] bricks = All<BrickBehaviour>().Where(b => b.gooType == "B").ToArray();
		Assert.Equal((6, "Untagged"), (bricks.Length, bricks[0].tag));
		// Touching a solid box retags a B brick as brick.
		Touch(Place("box", "Untagged", 9, 9), bricks[0]);
		Assert.Equal("brick", bricks[0].tag);
		// The hot wall melts that brick away, leaving five.
		Touch(hot, bricks[0]);
		Game.Run("frames 1");
		Assert.Equal(5, All<BrickBehaviour>().Count(b => b.gooType == "B"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SolidAndKillWallsLayTheirTilesAndSpikes()
	{
		Play();
		GameObject tile = Engine.MakePrefab(Place("tile", "stationary", 0, 0, 0.5f, 0.5f));
		// A 1 by 1.5 wall of 0.5 tiles lays 2 × 3 = 6 tiles, named tile_ with a number.
		Put<SolidWall>(Place("solid", "Untagged", 0, 6, 1, 1.5f)).tilePrefab = tile;
		KillWall kill = Put<KillWall>(Place("kill", "Untagged", 4, 6, 2, 1));
		GameObject spike = Engine.MakePrefab(Place("spike", "spike", 0, 0));
		Put<Rigidbody2D>(spike);
		(kill.brickPrefab, kill.direction) = (spike, DIRECTIONS.DOWN);
		// The kill wall lays spike copies facing down.
		Game.Run("frames 1");
		Assert.Equal(6, All<BoxCollider2D>().Count(c => c.name.StartsWith("tile_")));
		Assert.Equal(new Vector3(0, 5.75f, 0), GameObject.Find("tile_5").transform.position);
		Transform last = GameObject.Find("brick_0_1").transform;
		// A spike laid for DOWN is flipped to a y scale of -1 and sits at (4.5, 5.5) for the wall
		// centred at (4, 6).
		Assert.Equal((new Vector3(4.5f, 5.5f, 0), -1f), (last.position, last.localScale.y));
		Assert.True(last.GetComponent<Rigidbody2D>().fixedAngle);
	}

	[Fact]
	public void ConvertersTurnGooTheirColourAndSendItOutTheOtherSide()
	{
		Play();
		gooConverter converter = Put<gooConverter>(Place("converter", "Untagged", 0, 6, 2, 1));
		DynamicParticle left = Goo("W", -1, 5), right = Goo("R", 1, 7);
		Game.Run("frames 1");
		// A converter starts red, shown by its redSprite.
		Assert.Equal("redSprite", Sprite(converter));
		Touch(converter, left);
		// White goo entering from the left leaves as lava 1.7 right of the centre, at the
		// converter's height, moving right at 2.
		Assert.Equal((S.LAVA, new Vector3(1.7f, 6, 0), new Vector2(2, 0)), (left.currentState, left.transform.position, V(left)));
		// The signal switches it to white: red goo from the right leaves white on the left, moving
		// left at 2, and the sprite follows.
		converter.handleSignal(true);
		Touch(right, converter);
		Assert.Equal((S.WHITE, new Vector3(-1.7f, 6, 0), new Vector2(-2, 0)), (right.currentState, right.transform.position, V(right)));
		Assert.Equal("whiteSprite", Sprite(converter));
	}

	[Fact]
	public void ExplosionsCountTheirGooWithWhiteCappedAndVolcanoesSpitLava()
	{
		Play();
		// A toy asked for 2 red, 60 white and 1 blue bursts into 2 lava and 51 white goo.
		GooExplosion burst = Toy(2, 60).GetComponent<GooExplosion>();
		burst.startingBlue = 1;
		burst.Explode();
		Assert.Equal((2, 51), Goos());
		// The volcano adds two more lava within 25 frames, making four.
		Put<explodeGoo>(Scenes.Make("volcano")).gooPrefab = GooPrefab;
		Game.Run("frames 25");
		Assert.Equal(4, Count(S.LAVA));
	}

	[Fact]
	public void GooBulletsLeaveBricksAndBulletsTurnBlocksToLiquid()
	{
		Play();
		GameObject brick = Engine.MakePrefab(Scenes.Make("gooBrick", null, "brick"));
		GameObject bullet = Scenes.Make("gooBullet", null, "gooBullet"), old = Scenes.Make("oldBrick", null, "brick");
		// These pieces use 3D colliders; the goo bullet is a trigger carrying the goo brick
		// prefab.
		Put<Collider>(brick);
		Put<Collider>(old);
		Put<Collider>(bullet).isTrigger = true;
		Put<gooBullet>(bullet).brick = brick.transform;
		bullet.transform.position = Vector3.up;
		// A goo bullet that touches a brick is destroyed and leaves a goo brick at (0, 1.17), 0.17
		// above where it was.
		Game.Run("touch gooBullet oldBrick", "frames 1");
		Assert.Null(GameObject.Find("gooBullet"));
		Assert.Equal(new Vector3(0, 1.17f, 0), GameObject.Find("gooBrick(Clone)").transform.position);
		GameObject stone = Scenes.Make("stone");
		Put<Collider>(stone);
		Put<blockParams>(stone).liquidType = Engine.MakePrefab(Scenes.Make("liquid")).transform;
		// A block survives a brick's touch but is replaced by its liquid when an object named
		// Bullet(Clone) touches it.
		Put<Collider>(Scenes.Make("Bullet(Clone)")).isTrigger = true;
		Game.Run("touch stone oldBrick", "frames 1");
		Assert.NotNull(GameObject.Find("stone"));
		Game.Run("touch stone Bullet(Clone)", "frames 1");
		Assert.True(GameObject.Find("stone") == null && GameObject.Find("liquid(Clone)") != null);
	}

	[Fact]
	public void SpawnersThrowToysWhileOnAndUnblockedAndToysBurstIntoGoo()
	{
		Play();
		toySpawner spawner = Spawner(2);
		GameObject light = GameObject.Find("light");
		// The spawner throws nothing and shows offLight until it gets a signal.
		Game.Run("frames 20");
		Assert.Equal((0, "offLight"), (All<MeltableSprite>().Length, Sprite(light)));
		spawner.handleSignal(true);
		Game.Run("frames 20");
		GameObject toy = All<MeltableSprite>().Single().gameObject;
		// The first toy appears 1.5 units right of the spawner at its height, moving at (1, 0),
		// and the light is off again.
		Assert.Equal((new Vector3(1.5f, 5, 0), new Vector2(1, 0), "offLight"), (toy.transform.position, V(toy), Sprite(light)));
		// Moving each toy away frees the spawner to throw the next, but it stops at the maximum of
		// two.
		toy.transform.position = new Vector3(-4, 3, 0);
		Game.Run("frames 20");
		Assert.Equal(2, All<MeltableSprite>().Length);
		All<MeltableSprite>()[1].transform.position = new Vector3(4, 3, 0);
		Game.Run("frames 20");
		Assert.Equal((2, 2), (All<MeltableSprite>().Length, spawner.currentToyAmount));
		// The melter is brought out for the touch below.
		Game.Run("axis ControllerRT 1", "frames 1");
		Touch(Cone("melter"), toy);
		Touch(toy, Goo("R"));
		Touch(toy, Goo("R"));
		Game.Run("frames 1");
		// The two lava goo are used up, and the first toy's burst of 1 red and 3 white leaves (1,
		// 3).
		Assert.Equal((1, 3), Goos());
		MeltableSprite last = All<MeltableSprite>().Single();
		// The second toy survives one lava touch and bursts at the second, its red threshold of 2,
		// adding 1 red and 3 white to make (2, 6).
		Touch(last, Goo("R"));
		Game.Run("frames 1");
		Assert.NotNull(last);
		Touch(last, Goo("R"));
		Game.Run("frames 1");
		Assert.True(last == null);
		Assert.Equal((2, 6), Goos());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RedSpawnersSwapTheGooScaledToysCarryMoreAndLettersPickTheirSprite()
	{
		Play();
		// Red mode, infinite mode and a toy scale of 2 are set before the signal.
		toySpawner spawner = Spawner(1);
		(spawner.toyGooRed, spawner.infiniteMode, spawner.toyScaleSize) = (true, true, 2);
		Game.Run("frames 1");
		spawner.handleSignal(true);
		Game.Run("frames 12");
		MeltableSprite toy = All<MeltableSprite>().Single();
		GooExplosion goo = toy.GetComponent<GooExplosion>();
		// The toy's 1 red and 3 white come out swapped and doubled as 6 red and 2 white, infinite
		// mode leaves the toy count at 0, and it starts 1.5 × 2 = 3 units out.
		Assert.Equal(("redSprite", 6, 2, 0, 1f, 3f), (Sprite(toy), goo.startingRed, goo.startingWhite, spawner.currentToyAmount, goo.radius, toy.transform.position.x));
		GameObject letter = Toy(1, 2);
		// Letter C picks index 2, and blanks are named with their index, so white2 is the third
		// white sprite.
		ABCScript abc = Put<ABCScript>(letter);
		(abc.letter, abc.RedSprites, abc.WhiteSprites) = ("C", Scenes.Blanks<Sprite>("red", 3), Scenes.Blanks<Sprite>("white", 3));
		meltableSpriteDecider decider = Put<meltableSpriteDecider>(Toy(2, 1));
		Game.Run("frames 1");
		// The letter with 1 red and 2 white shows white2; the decider on a toy with 2 red and 1
		// white shows redSprite.
		Assert.Equal(("white2", "redSprite"), (Sprite(letter), Sprite(decider)));
		// White then red goo melt the letter away, leaving three white goo.
		Touch(letter, Goo("W"));
		Touch(letter, Goo("R"));
		Game.Run("frames 1");
		Assert.True(letter == null);
		Assert.Equal(3, Count(S.WHITE));
	}
}
