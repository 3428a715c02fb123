/*
 * Builds the objects of the level scenes in code. Level makes a playable level: the player with
 * its gun, the game manager with its canvas panels and wired buttons, the goals, two doors and the
 * ground. StartSequence, EndSequence and Credits first call Level and then add or change their own
 * objects. The helpers make button rows, trigger doors, the gun's cone templates and the goo
 * particle. Templates are built like scene objects and then pulled out with Engine.MakePrefab, so
 * they are never awoken or run and serve only as sources for Instantiate.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	// Every other scene: one plain level. The player with its gun and HUD, the game manager with its panels, the level goals,
	// start and end doors, the level ender, the button graphics and the ground; the prefabs that the scripts instantiate are kept out of the scene.
	static void Level(int index)
	{
		Common();
		// The goo template is made first so that the player's GooExplosion and the brick template
		// can share the same DynamicParticle.
		DynamicParticle goo = GooPrefab();

		// The ground's box is 1 high and centred at y -0.5, so its top is at y 0. The player's
		// 1.6-high box, centred at y 1, therefore starts with its bottom 0.2 above the ground.
		GameObject player = Make("Player", null, "Player");
		player.transform.position = new Vector3(0, 1, 0);
		Add<SpriteRenderer>(player);
		Add<Animator>(player);
		// CharacterController2Djs sizes its rays from this box. Sideways, half of 1.6 less the
		// 0.02 skin gives 0.78, and (int)7.8 + 2 gives 9 rays. Up or down, 0.3 less 0.02 gives
		// (int)2.8 + 2, which is 4 rays.
		Add<BoxCollider2D>(player).size = new Vector2(0.6f, 1.6f);
		Add<CharacterController2Djs>(player);
		Add<NonPhysicsPlayerTester>(player);
		Add<playerHealthSystemJS>(player).useSaves = true;
		Add<PlayerLoadBehaviour>(player);
		GooExplosion burst = Add<GooExplosion>(player);
		burst.dynamicParticle = goo;
		burst.startingRed = burst.startingWhite = 3;
		GameObject character = Make("character", player.transform);
		Add<Animator>(character);
		animatorScript anim = Add<animatorScript>(character);
		Add<IK>(character);
		Make("U_Char", character.transform);
		GameObject gunObject = Make("Gun", character.transform);
		gunObject.transform.localPosition = new Vector3(0, 0.35f, 0);
		anim.gun = gunObject.transform;
		Gun gun = Add<Gun>(gunObject);
		// The storage sits on the gun object, which is under the player. Player.Report finds it
		// with GetComponentInChildren for its ammo counts.
		gun.gooStorage = Add<GooStorage>(gunObject);
		gun.gooStorage.white = gun.gooStorage.tempWhite = 10;
		gun.firingDist = 1;
		gun.particleSideAirForce = gun.objectSideAirForce = gun.enemySideAirForce = 100;
		gun.particleUpAirForce = gun.objectUpAirForce = gun.enemyUpAirForce = 50;
		gun.player = player.transform;
		// The model hangs from character beside Gun, not under it. gunFront and gunBack are
		// children of the model, so they follow it.
		gun.gunModel = Make("GunModel", character.transform).transform;
		Add<MeshRenderer>(gun.gunModel.gameObject);
		gun.gunFront = Make("gunFront", gun.gunModel).transform;
		gun.gunBack = Make("gunBack", gun.gunModel).transform;
		GameObject brick = Make("brick");
		Add<SpriteRenderer>(brick);
		Add<BoxCollider2D>(brick).size = new Vector2(0.3f, 0.3f);
		Add<Rigidbody2D>(brick);
		Add<BrickBehaviour>(brick).dynamicParticle = goo;
		// MakePrefab takes the brick and its children out of the scene once it is fully built. The
		// gun then gets a template to copy rather than a live brick.
		gun.brickPrefab = Engine.MakePrefab(brick);
		gun.melterBody = Engine.MakePrefab(Cone("melter", "Melter", "M"));
		GameObject air = Cone("air", "air", "A");
		Add<AirForce>(air);
		gun.AirBody = Engine.MakePrefab(air);
		GameObject vacuum = Cone("vacuum", "sucker", "V");
		Add<suckerScript>(vacuum);
		// The gun holds the vacuum cone's Rigidbody2D and not its GameObject. Engine.Instantiate
		// gives back the copy's matching component, so MakePrefab's return value is not needed
		// here.
		gun.vacuumBody = Add<Rigidbody2D>(vacuum);
		Engine.MakePrefab(vacuum);
		// The HUD is a child of the player and gets six blank textures, hud0 to hud5.
		Add<uiHandler>(Make("HUD", player.transform)).uiObjects = Blanks<Texture>("hud", 6);

		GameObject canvas = Make("Canvas");
		Add<Canvas>(canvas);
		GameObject managerObject = Make("GameManager");
		GameManager manager = Add<GameManager>(managerObject);
		// The menu input object is a child of GameManager, so it is created and destroyed with it.
		Add<controllerMenuScript>(Make("controllerMenuInput", managerObject.transform));
		manager.controlImages = Blanks<Sprite>("controls", 3);

		manager.pausePanelObj = Make("pausePanel", canvas.transform);
		Add<Animator>(manager.pausePanelObj);
		Add<Image>(Make("Controller", manager.pausePanelObj.transform));
		// The array keeps the order of the pairs given. Each button's name is what the host's
		// click command looks up with GameObject.Find.
		manager.pauseButtons = Buttons(manager.pausePanelObj, ("resume", manager.resumePlay), ("checkpoint", manager.respawnAtCheckpoint),
			("restart", manager.reloadLevel), ("options", manager.switchToOptions), ("quit", manager.switchToMainMenu));
		// the volume buttons get their listeners from GameManager.Start
		manager.optionsPanelObj = Make("optionsPanel", canvas.transform);
		// A null listener makes MakeButton add none, so these four volume buttons do nothing until
		// something else adds a listener.
		manager.optionButtons = Buttons(manager.optionsPanelObj, ("musicVolumeUp", null), ("musicVolumeDown", null), ("sfxVolumeUp", null),
			("sfxVolumeDown", null), ("keyboard", manager.switchToKeyboard), ("controller", manager.switchToRightstick), ("back", manager.switchToPause));
		foreach (string name in new[] { "musicVolumeTextbox", "sfxVolumeTextbox", "currentControlSchemeText" }) MakeText(name, manager.optionsPanelObj.transform);
		manager.deathPanelObj = Make("deathPanel", canvas.transform);
		manager.deathButtons = Buttons(manager.deathPanelObj, ("respawn", manager.respawnAtCheckpoint), ("deadExit", manager.quitToMainMenu));

		// end and manager.levelEndPanelObj are the same object, and the texts and star rows below
		// are its children.
		GameObject end = manager.levelEndPanelObj = Make("levelEndPanel", canvas.transform);
		manager.levelEndedButtons = Buttons(end, ("nextLevelButton", manager.advanceLevel), ("retry", manager.reloadLevel), ("mainMenuLevelButton", manager.quitToMainMenu));
		foreach (string name in new[] { "Invoiceindex", "TimeLabel", "TotalShotLabel", "WhiteCarryLabel", "goalText0", "goalText1", "goalText2" }) MakeText(name, end.transform);
		// This makes nine texts, nextGoalText1 to nextGoalText9.
		for (int i = 1; i <= 9; i++) MakeText("nextGoalText" + i, end.transform);
		for (int goal = 0; goal < 3; goal++)
		{
			GameObject stars = Make("starImages" + goal, end.transform);
			for (int i = 0; i < 4; i++)
			{
				GameObject star = Make("star" + i, stars.transform);
				Add<Image>(star);
				Add<Animator>(star);
				// The four stars of each of the three rows get timings of 0.2, 0.4, 0.6 and 0.8.
				// All of them start inactive.
				Add<levelEndTimingScript>(star).timing = 0.2f * (i + 1);
				star.SetActive(false);
			}
		}
		manager.goalsPanelObj = Make("goalsPanel", canvas.transform);
		manager.secondsGoalsText = MakeText("secondsGoalsText", manager.goalsPanelObj.transform);
		manager.shotsGoalsText = MakeText("shotsGoalsText", manager.goalsPanelObj.transform);
		manager.carriedGoalsText = MakeText("carriedGoalsText", manager.goalsPanelObj.transform);

		Add<LevelGoals>(Make("LevelGoalsObj"));
		levelEnderScript ender = Add<levelEnderScript>(Make("levelEnder"));
		// Both arrays hold three blanks named star0 to star2.
		ender.starImages = Blanks<Texture>("star", 3);
		ender.starSprite = Blanks<Sprite>("star", 3);
		// Both doors carry startDoorScript. Only the one at x -5 is marked as the starting door,
		// and the one at x 10 is stored and set active as the end door.
		Door("startDoor", -5).startingDoor = true;
		manager.endDoorObj = Door("endDoor", 10);
		manager.endDoorObj.doorActive = true;
		GameObject graphics = Make("Button Graphics");
		foreach (string name in new[] { "shootButton", "meltButton" })
		{
			GameObject button = Make(name, graphics.transform);
			Add<SpriteRenderer>(button);
			Add<buttonChooser>(button);
		}
		// The ground box is 200 wide and centred at x 0, so it spans x -100 to 100. Its top at y 0
		// is what the player lands on.
		GameObject ground = Make("ground", null, "stationary");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		Add<SpriteRenderer>(ground);
		Add<BoxCollider2D>(ground).size = new Vector2(200, 1);
	}

	// Scene 3: the player walks in by itself from the start door, which plays no opening of its own; the trigger ahead
	// gives back control and the gun.
	static void StartSequence()
	{
		// GameObject.Find can reach startDoor only because Level has already made it. Setting the
		// flag here overrides the true that Level gave it.
		Level(3);
		((startDoorScript)GameObject.Find("startDoor").GetComponent(typeof(startDoorScript))).startingDoor = false;
		startScript walk = Add<startScript>(Make("startSeq"));
		walk.charSpeed = 3;
		walk.playerOffset = 9;
		GameObject trigger = Make("startTrigger");
		// The trigger sits at x 4, between the player's start at x 0 and the end door at x 10.
		trigger.transform.position = new Vector3(4, 1, 0);
		Add<BoxCollider2D>(trigger).isTrigger = true;
		Add<startTriggerScript>(trigger);
	}

	// Scene 26: the end trigger walks the player out, opening and closing the start door; MelterManFinal plays the walk.
	static void EndSequence()
	{
		Level(26);
		GameObject end = Make("endSeq");
		// The end trigger is placed on the player's starting point, (0, 1).
		end.transform.position = new Vector3(0, 1, 0);
		Add<BoxCollider2D>(end).isTrigger = true;
		endScript walk = Add<endScript>(end);
		walk.charSpeed = 3;
		// The door opens after 0.5 and closes after 1.5, in whatever units endScript reads them.
		walk.doorOpenTime = 0.5f;
		walk.doorCloseTime = 1.5f;
		Add<Animator>(Make("MelterManFinal"));
	}

	// Scene 27: the credits scroll the stationary bricks named CreditsBrick.
	static void Credits()
	{
		Level(27);
		Add<ScrollingCredits>(Make("credits")).scrollRate = 0.1f;
		for (int i = 0; i < 4; i++)
		{
			GameObject brick = Make("CreditsBrick" + i, null, "stationary");
			// The four bricks sit at x 10 to 13, y 3, tagged stationary like the ground.
			brick.transform.position = new Vector3(10 + i, 3, 0);
			Add<SpriteRenderer>(brick);
		}
	}

	/// <summary>
	/// Each pair becomes a button under the panel, made with an Image, the listener (if one is
	/// given) and an empty Text child. The result is in the pairs' order.
	/// </summary>
	static GameObject[] Buttons(GameObject panel, params (string name, UnityAction click)[] buttons)
	{
		GameObject[] made = new GameObject[buttons.Length];
		for (int i = 0; i < buttons.Length; i++) made[i] = MakeButton(buttons[i].name, panel.transform, buttons[i].click).gameObject;
		return made;
	}

	/// <summary>
	/// The door is a trigger at height 1 with DoorBehaviour. The startDoorScript is returned so
	/// that callers can set its flags.
	/// </summary>
	static startDoorScript Door(string name, float x)
	{
		GameObject door = Make(name);
		door.transform.position = new Vector3(x, 1, 0);
		Add<SpriteRenderer>(door);
		Add<BoxCollider2D>(door).isTrigger = true;
		Add<DoorBehaviour>(door);
		return Add<startDoorScript>(door);
	}

	// The gun's melter, air and vacuum cones: a trigger that the gun recycles.
	static GameObject Cone(string name, string tag, string type)
	{
		GameObject cone = Make(name, null, tag);
		Add<SpriteRenderer>(cone);
		Add<BoxCollider2D>(cone).isTrigger = true;
		// The type string is handed to Recycle unchanged.
		Add<Recycle>(cone).type = type;
		return cone;
	}

	// A goo particle with an image for each state it shows (water, gas, lava, white).
	static DynamicParticle GooPrefab()
	{
		GameObject goo = Make("goo", null, "DynamicParticle");
		Add<Rigidbody2D>(goo);
		Add<CircleCollider2D>(goo).radius = 0.1f;
		DynamicParticle particle = Add<DynamicParticle>(goo);
		// Each child is named by casting its index to DynamicParticle.STATES. Only image 0 starts
		// active, and it is also set as the current image.
		particle.particleImages = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			particle.particleImages[i] = Make(((DynamicParticle.STATES)i).ToString(), goo.transform);
			Add<SpriteRenderer>(particle.particleImages[i]);
			particle.particleImages[i].SetActive(i == 0);
		}
		particle.currentImage = particle.particleImages[0];
		// MakePrefab runs after the images are made, so the four children leave the scene together
		// with the particle.
		Engine.MakePrefab(goo);
		return particle;
	}
}
