/*
 * Checks the enemy scripts inside the host's plain level. Each test loads scene 4, lets it run,
 * then builds its enemies, bullets, lava and spawners in code through Scenes.Make and Scenes.Add,
 * so blank art fills their empty fields. Every burstable object comes from Thing, which points its
 * GooExplosion at the goo used by the player's own GooExplosion, so all bursts make the one kind
 * of goo that the tests count by tag. Positions are taken relative to the player, contacts are
 * forced with Player.Touch, and time advances with frame commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies are placed in the host's plain level (scene 4) as a level would hold them; the player stands at the start door.
public class EnemyTests
{
	/// <summary>
	/// Offsets are from the player's current position, so At(-3) is three units to the player's
	/// left whatever the level's layout.
	/// </summary>
	static Vector3 At(float dx, float dy = 0) { return GameObject.Find("Player").transform.position + new Vector3(dx, dy, 0); }
	/// <summary>
	/// Goo copies in these tests start from this object: lava is instantiated from it, and each
	/// Thing's burst points at its DynamicParticle.
	/// </summary>
	static GameObject Goo { get { return ((GooExplosion)GameObject.Find("Player").GetComponent(typeof(GooExplosion))).dynamicParticle.gameObject; } }
	/// <summary>
	/// Goo is counted by its tag, so lava, spit and burst goo all add to the same total.
	/// </summary>
	static int Goos { get { return GameObject.FindGameObjectsWithTag("DynamicParticle").Length; } }
	static int Count<T>() { return Object.FindObjectsOfType(typeof(T)).Length; }
	static Rigidbody2D Body(Component c) { return (Rigidbody2D)c.GetComponent(typeof(Rigidbody2D)); }
	/// <summary>
	/// Blank sprites are named after the field they fill, so the name read here tells which sprite
	/// field the light script last assigned, such as offLight or onLight.
	/// </summary>
	static string Light(Component c) { return ((SpriteRenderer)c.transform.Find("light").GetComponent(typeof(SpriteRenderer))).sprite.name; }
	/// <summary>
	/// Mirrors the volume the bomb loop is expected to take: full at the camera and falling
	/// linearly to zero at 15 units, so a bomb 3 units away gives (15 - 3) / 15 = 0.8.
	/// </summary>
	static float Loudness(Component bomb) { return (15 - Vector2.Distance(GameObject.Find("Camera").transform.position, bomb.transform.position)) / 15; }

	/// <summary>
	/// Loads scene 4 with no saved data and lets 120 frames pass before a test adds its own
	/// objects.
	/// </summary>
	static void Level()
	{
		Game.Start(4);
		Game.Run("frames 120");
	}

	/// <summary>
	/// Enemies, bullets and turret heads are all built here: a tagged sprite with a box collider, a
	/// body and a GooExplosion that bursts into two red goo of the shared kind.
	/// </summary>
	static GameObject Thing(string name, string tag, Vector3 at, bool trigger = false)
	{
		GameObject go = Scenes.Make(name, null, tag);
		go.transform.position = at;
		Scenes.Add<SpriteRenderer>(go);
		Scenes.Add<BoxCollider2D>(go).isTrigger = trigger;
		Scenes.Add<Rigidbody2D>(go);
		GooExplosion burst = Scenes.Add<GooExplosion>(go);
		burst.dynamicParticle = (DynamicParticle)Goo.GetComponent(typeof(DynamicParticle));
		burst.startingRed = 2;
		return go;
	}

	/// <summary>
	/// The optional empty child is made before the enemy script is added, so a turret's gun child
	/// already exists. With acceleration 0.5 and maxSpeed 2, an awake enemy gains 0.5 of horizontal
	/// speed per frame until it reaches 2.
	/// </summary>
	static T Enemy<T>(string name, Vector3 at, string child = null) where T : generalEnemy
	{
		GameObject go = Thing(name, "enemy", at);
		if (child != null) Scenes.Make(child, go.transform);
		T enemy = Scenes.Add<T>(go);
		enemy.awakeDis = 6;
		enemy.maxSpeed = 2;
		enemy.acceleration = 0.5f;
		return enemy;
	}

	/// <summary>
	/// Lava is the shared goo set to type R, five units above the player; touching an enemy with it
	/// is how these tests kill one.
	/// </summary>
	static GameObject Lava()
	{
		GameObject lava = (GameObject)Object.Instantiate(Goo, At(0, 5), Quaternion.identity);
		((DynamicParticle)lava.GetComponent(typeof(DynamicParticle))).setType("R");
		return lava;
	}

	/// <summary>
	/// The bullet and head become prefabs before their scripts are added, and the bullet is a
	/// trigger. A bullet speed of 5 and a cooldown of 1 give the velocities and firing times
	/// checked in the turret test.
	/// </summary>
	static projectileEnemy Turret(string name, Vector3 at)
	{
		projectileEnemy turret = Enemy<projectileEnemy>(name, at, "gun");
		turret.bullet = Engine.MakePrefab(Thing("bullet", "projectileEnemyBullet", Vector3.zero, true)).transform;
		Scenes.Add<projectileBullet>(turret.bullet.gameObject);
		turret.projectileHead = Engine.MakePrefab(Thing("head", "meltable", Vector3.zero)).transform;
		Scenes.Add<MeltableSprite>(turret.projectileHead.gameObject);
		turret.bulletSpeed = 5;
		turret.attackCD = 1;
		return turret;
	}

	[Fact]
	public void EnemiesInTheLevelChaseSpitShootKillThePlayerAndMeltIntoGoo()
	{
		// Puker and latcher stand to the player's right, so chasing shows as negative x velocity
		// after one frame.
		Level();
		pukerEnemy puker = Enemy<pukerEnemy>("puker", At(2));
		puker.goo = Goo;
		latcherEnemy latcher = Enemy<latcherEnemy>("latcher", At(4));
		projectileEnemy turret = Turret("turret", At(3, 3));
		Game.Run("frames 1");
		Assert.True(Body(puker).velocity.x < 0 && Body(latcher).velocity.x < 0);
		Assert.Equal(1, Goos);
		// The four goo after the puker's death are the one counted before, the lava, and the
		// puker's burst of two red.
		Player.Touch(puker.gameObject, Lava());
		Game.Run("frames 1");
		Assert.Null(GameObject.Find("puker"));
		Assert.Equal(4, Goos);
		// The turret's first bullet is made to touch the player, which is expected to kill it.
		Game.Run("touch bullet(Clone) Player", "frames 1");
		Assert.True(Game.Find<playerHealthSystemJS>("Player").isdead);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AwakeEnemiesSpeedTowardThePlayerUpToTheirMaximumKeepingTheirFall()
	{
		Level();
		// right stands at 5.9, inside the wake distance of 6, while asleep at exactly 6 is
		// expected to stay still.
		latcherEnemy right = Enemy<latcherEnemy>("right", At(5.9f)), left = Enemy<latcherEnemy>("left", At(-3)), asleep = Enemy<latcherEnemy>("asleep", At(6));
		// This downward speed must survive the chase, which only changes x: after one frame the
		// body moves at (-0.5, -3).
		Body(right).velocity = new Vector2(0, -3);
		Game.Run("frames 1");
		Assert.Equal(new Vector2(-0.5f, -3), Body(right).velocity);
		Assert.Equal(0.5f, Body(left).velocity.x);
		Assert.Equal(Vector2.zero, Body(asleep).velocity);
		// left is killed; five more frames would take right from -0.5 to -3, so it holds at the
		// cap of -2, while the dead latcher keeps the 0.5 it had.
		Player.Touch(left.gameObject, Lava());
		Game.Run("frames 5");
		Assert.Equal(-2f, Body(right).velocity.x);
		// Moved to the player's left, right now accelerates toward the player by 0.5, from -2 to
		// -1.5 in one frame.
		right.transform.position = At(-1);
		Game.Run("frames 1");
		Assert.Equal(-1.5f, Body(right).velocity.x);
		Assert.Equal(0.5f, Body(left).velocity.x);
	}

	[Fact]
	public void PukerSpitsLavaTowardThePlayerInRangeTenAtATimeThenCoolsDown()
	{
		Level();
		pukerEnemy puker = Enemy<pukerEnemy>("puker", At(4));
		puker.goo = Goo;
		// At four units the puker is out of its spitting range and makes no goo.
		Game.Run("frames 5");
		Assert.Equal(0, Goos);
		puker.transform.position = At(-2.5f);
		Game.Run("frames 1");
		DynamicParticle spit = (DynamicParticle)GameObject.FindGameObjectsWithTag("DynamicParticle")[0].GetComponent(typeof(DynamicParticle));
		Assert.Equal(DynamicParticle.STATES.LAVA, spit.currentState);
		// The spit leaves 0.9 units in front of the puker toward the player: -2.5 + 0.9 = -1.6.
		Assert.Equal(At(-1.6f).x, spit.transform.position.x, 4);
		Assert.True(Body(spit).velocity.x > 0 && Body(spit).velocity.y > 0);
		Game.Run("frames 20");
		// Ten spits come within 21 frames; the count is still ten 256 frames after the first spit
		// and grows within ten frames more, which bounds the cooldown.
		Assert.Equal(10, Goos);
		Game.Run("frames 235");
		Assert.Equal(10, Goos);
		Game.Run("frames 10");
		Assert.True(Goos > 10);
	}

	[Fact]
	public void DeadPukerBurstsIntoGooOnlyOnce()
	{
		Level();
		// Placed 20 units away, the puker neither chases nor spits, so only the touches below act
		// on it.
		pukerEnemy puker = Enemy<pukerEnemy>("puker", At(20));
		GameObject player = GameObject.Find("Player"), lava = Lava();
		Game.Run("frames 1");
		// Whichever touch kills it, the three goo are the lava plus one burst of two red, so the
		// later touches burst nothing more.
		Player.Touch(player, puker.gameObject);
		Player.Touch(puker.gameObject, lava);
		Player.Touch(player, puker.gameObject);
		Assert.True(puker.dead);
		Assert.Equal(3, Goos);
		Game.Run("frames 1");
		Assert.Null(GameObject.Find("puker"));
		// Destroying the dead puker a frame later does not burst it again.
		Assert.Equal(3, Goos);
	}

	[Fact]
	public void TurretAimsOnEachSideFiresOnCooldownAndItsBulletsSpareIt()
	{
		Level();
		// right and turned share a position; turned is rotated 90 degrees.
		projectileEnemy right = Turret("right", At(4, 3)), left = Turret("left", At(-4, 3)), turned = Turret("turned", At(4, 3));
		turned.transform.rotation = Quaternion.Euler(0, 0, 90);
		Game.Run("frames 1");
		// The gun points at the player: from the right turret the player lies at (-4, -3), whose
		// angle is 180 + 36.87 = 216.87 degrees, and from the left turret (4, -3) gives 323.13.
		Assert.Equal(216.87f, right.transform.Find("gun").localEulerAngles.z, 2);
		Assert.Equal(323.13f, left.transform.Find("gun").localEulerAngles.z, 2);
		projectileBullet[] bullets = Object.FindObjectsOfType(typeof(projectileBullet)).Cast<projectileBullet>().ToArray();
		Assert.Equal(3, bullets.Length);
		// The turned turret's gun angle is local, so the same aim less its 90 degree turn gives
		// 126.87.
		Assert.Equal(126.87f, turned.transform.Find("gun").localEulerAngles.z, 2);
		foreach (projectileBullet b in bullets)
			Assert.True((Body(b).velocity - new Vector2(b == bullets[1] ? 4 : -4, -3)).magnitude < 0.001f);
		// Each turret fires again between 49 and 51 frames after its first shot, doubling the
		// bullets to six.
		Game.Run("frames 48");
		Assert.Equal(3, Count<projectileBullet>());
		Game.Run("frames 3");
		Assert.Equal(6, Count<projectileBullet>());
		// The first bullet survives touching the right turret while the second does not, and a
		// bullet hitting the ground is destroyed.
		Player.Touch(bullets[0].gameObject, right.gameObject);
		Player.Touch(bullets[1].gameObject, right.gameObject);
		Player.Touch(bullets[2].gameObject, GameObject.Find("ground"));
		Game.Run("frames 1");
		Assert.True(bullets[0] != null && bullets[1] == null && bullets[2] == null);
		// After the right turret melts, one MeltableSprite remains and the goo count is the lava
		// plus the turret's two red.
		Player.Touch(right.gameObject, Lava());
		Game.Run("frames 1");
		Assert.Null(GameObject.Find("right"));
		Assert.Equal(1, Count<MeltableSprite>());
		Assert.Equal(3, Goos);
	}

	[Fact]
	public void BombLightsItsFuseOnceNearThePlayerJumpsAndBlowsUpAndSoundFollowsLiveBombs()
	{
		Level();
		// Both bombs share a name; stomped sits one unit up and right of the player, bomb three
		// units left.
		bombenemy bomb = Enemy<bombenemy>("bombEnemy", At(-3)), stomped = Enemy<bombenemy>("bombEnemy", At(1, 1));
		// A moveThreshold of 1 makes the bomb jump within a Manhattan distance of 1; airSpeed 500
		// is the upward force of that jump.
		bomb.moveThreshold = 1;
		bomb.airSpeed = 500;
		SoundController sound = Game.Find<SoundController>("SoundControllerObj");
		AudioSource loop = sound.GetComponents<AudioSource>().First(a => a.clip == sound.bombLoop);
		Game.Run("frames 1");
		Assert.False(bomb.fuse);
		// Out of reach, the bomb only runs: one frame of 0.5 acceleration toward the player on its
		// right.
		Assert.Equal(0.5f, Body(bomb).velocity.x);
		// Scanning the bombs sets the loop's volume from the stomped bomb while it lives and from
		// the other once it has died.
		sound.mm_scanBombs();
		Assert.Equal(Loudness(stomped), loop.volume, 4);
		Player.Touch(GameObject.Find("Player"), stomped.gameObject);
		Assert.True(stomped.dead);
		sound.mm_scanBombs();
		Assert.Equal(Loudness(bomb), loop.volume, 4);
		Rigidbody2D body = Body(bomb);
		// Half a unit away is within moveThreshold, so the next Update calls jumpAndBlow and
		// lights the fuse.
		bomb.transform.position = At(-0.5f);
		Game.Run("frames 1");
		Assert.True(bomb.fuse && !bomb.dead);
		// A second call returns at the fuse check, so no second force or coroutine starts.
		bomb.jumpAndBlow();
		// The half-second fuse wait ends between the 25th and 26th frame after lighting, when die
		// bursts and destroys the bomb.
		Game.Run("frames 24");
		Assert.Equal(10f, body.velocity.y);
		Assert.Equal(1, Count<bombenemy>());
		Game.Run("frames 1");
		Assert.True(bomb.dead);
		// Four goo: two red from the stomped bomb's burst and two from this one.
		Assert.Equal(4, Goos);
		Assert.Equal(0, Count<bombenemy>());
	}

	[Fact]
	public void SpawnerReleasesItsBombsOnTheSignalWhileFreeAndRepeatsAfterItsDowntime()
	{
		Level();
		// The prefab is built from an enemy placed far below the level, and its collider is
		// removed.
		GameObject bomb = Engine.MakePrefab(Enemy<bombenemy>("bomb", At(0, -20)).gameObject);
		Object.DestroyImmediate(bomb.GetComponent(typeof(BoxCollider2D)));
		GameObject spawnerObject = Thing("spawner", "stationary", At(8, 1));
		// Turning the spawner 90 degrees points its output upward, which the y checks below rely
		// on.
		spawnerObject.transform.rotation = Quaternion.Euler(0, 0, 90);
		Scenes.Add<switchLightScript>(Scenes.Make("light", spawnerObject.transform));
		Scenes.Add<SpriteRenderer>(spawnerObject.transform.Find("light").gameObject);
		bombSpawner spawner = Scenes.Add<bombSpawner>(spawnerObject);
		spawner.enemy = bomb;
		spawner.enemiesToSpawn = 2;
		spawner.bombSize = 1;
		spawner.outForce = 100;
		spawner.repeating = true;
		spawner.downtime = 1;
		Game.Run("frames 20");
		Assert.Equal(0, Count<bombenemy>());
		Assert.Equal("offLight", Light(spawner));
		// The light changes at once on the signal, before any frame runs.
		spawnerObject.SendMessage("handleSignal", true);
		Assert.Equal("onLight", Light(spawner));
		Game.Run("frames 1");
		bombenemy first = (bombenemy)Object.FindObjectOfType(typeof(bombenemy));
		Assert.Equal(At(8, 2.85f).y, first.transform.position.y, 4);
		// UpdateScale adds bombSize to x and y: the prefab's scale of 1 plus 1 gives 2.
		Assert.Equal(2f, first.transform.localScale.x);
		// An out force of 100 is expected to give an upward speed of 2.
		Assert.Equal(2f, Body(first).velocity.y, 4);
		Game.Run("frames 12");
		// Both bombs are out within 13 frames and the light goes off again.
		Assert.Equal(2, Count<bombenemy>());
		Assert.Equal("offLight", Light(spawner));
		// A meltable block over the spawner's mouth holds back the repeat well past the one-second
		// downtime; once it is gone a third bomb follows within two frames.
		GameObject block = Thing("block", "meltable", At(8, 3));
		Game.Run("frames 40");
		Assert.Equal(2, Count<bombenemy>());
		Object.Destroy(block);
		Game.Run("frames 2");
		Assert.Equal(3, Count<bombenemy>());
		// Turning the signal off stops the repeats.
		spawnerObject.SendMessage("handleSignal", false);
		Game.Run("frames 50");
		Assert.Equal(3, Count<bombenemy>());
		Assert.Empty(Engine.errors);
	}
}
