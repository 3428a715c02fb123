/*
 * Drives the player's gun every frame. Update picks a control scheme, reads the mouse or a stick
 * to get an aim angle and a unit aim vector, and poses the gun model and the character's hands to
 * match. It then maps held buttons or triggers to the brick shooter and to three cone tools:
 * melter, air and vacuum. The shooter spawns a brick a fixed distance along the aim once a box
 * cast finds no blocking tag, spending goo from the shared storage reached through ObjectManager.
 * Each cone is a spawned object that is created on press, grown and re-aimed while held, and
 * destroyed on release. A per-tool shooting flag records whether its clone exists.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Gun : MonoBehaviour
{
	public GameObject melterBody;
	public GameObject AirBody;
	public Rigidbody2D vacuumBody;
	public GameObject brickPrefab;
	public GameObject gooPrefab;
	public int bulletSpeed = 100;
	/// <summary>
	/// Scales the unit aim vector into the force given to a fired brick; with the default 200 and
	/// aim (0.6, 0.8) the force is (120, 160).
	/// </summary>
	public int solidSpeed = 200;
	public float particleSideAirForce;
	public float particleUpAirForce;
	public float enemySideAirForce;
	public float enemyUpAirForce;
	public float objectSideAirForce;
	public float objectUpAirForce;
	public int redAmmo;
	public int blueAmmo;
	public int whiteAmmo;
	public bool melterEnabled = true;
	public bool airEnabled = true;
	public bool vacuumEnabled = true;
	public bool shooterEnabled = true;
	/// <summary>
	/// Starts at -1, which no real joystick count can equal, so the first setControlScheme call
	/// always runs detection.
	/// </summary>
	public int connectedJoysticks = -1;
	/// <summary>
	/// Full scale of the melter cone; GrowMelter adds growSpeed per call while the x scale is below
	/// this, so from 0.23 it takes roughly nine calls.
	/// </summary>
	private float meltConeSize = 2.03f;
	/// <summary>
	/// Full scale shared by the air and vacuum cones, reached from 0.3 in roughly nine grow calls.
	/// </summary>
	private float otherConeSize = 2.1f;
	private float growSpeed = 0.2f;
	public Gun.ControlScheme controlScheme = Gun.ControlScheme.RightStick;
	public GooStorage gooStorage;
	/// <summary>
	/// Update lowers this by frame time; Shoot acts only at or below zero and resets it to
	/// shotDelay, so with 0.15 at most about 6.7 attempts happen per second.
	/// </summary>
	private float shootTimer;
	public float shotDelay = 0.15f;
	private GameObject meltClone;
	private GameObject AirClone;
	private Rigidbody2D vacuumClone;
	/// <summary>
	/// These three flags are true while the matching cone clone exists; Create and Recycle set
	/// them, Remove clears them, and Update reads them to choose between create, grow and remove.
	/// </summary>
	private bool shootingMelter;
	private bool shootingAir;
	private bool shootingVacuum;
	private bool shootingGun;
	private float startTime;
	/// <summary>
	/// Last stick reading, kept between frames so the aim holds when neither stick passes 0.7;
	/// starting at 1 gives a rightward aim before any stick input.
	/// </summary>
	private float currentInputX = 1f;
	private float currentInputY;
	private Vector3 currentMouseInput;
	/// <summary>
	/// Unit aim vector read by setOffsets, Shoot and getNormalX; Start zeroes it and Update
	/// rewrites it each frame.
	/// </summary>
	public Vector3 normalizedInput = new Vector3(1f, 0f, 0f);
	/// <summary>
	/// Aim angle in degrees, used both to pose the gun and to rotate the cones about z.
	/// </summary>
	private float currentInputRotation;
	/// <summary>
	/// Distance along the aim at which a brick spawns, and the length of the blocking box cast.
	/// </summary>
	public float firingDist;
	private float xOffset;
	private float yOffset;
	private GameObject RedParticle;
	private GameObject BlueParticle;
	private GameObject WhiteParticle;
	private GameObject CurrentSolid;
	private float hyp;
	private int lastRedTapTime;
	private int lastBlueTapTime;
	private int lastWhiteTapTime;
	private int tapSpeed = 1;
	protected GameObject camObj;
	protected mainCameraScript cam;
	protected GameObject buttonGraphic;
	private int centerOffset;
	private NonPhysicsPlayerTester rightCheck;
	private Vector2 shootpoint;
	private Collider[] hitColliders;
	private float topL = 120f;
	private float topR = 60f;
	private float bottomL = -120f;
	private float bottomR = -60f;
	/// <summary>
	/// Set by the rotate methods when the aim is within about 20 degrees of straight down.
	/// </summary>
	public bool aimingDown;
	/// <summary>
	/// Update clears this at the start of every frame, and Shoot copies aimingDown into it only
	/// when a brick fires, so it is true only for that frame.
	/// </summary>
	public bool shootingDown;
	public Texture2D gunRed;
	public Texture2D gunWhite;
	public Gun.ActiveAmmo activeAmmo = Gun.ActiveAmmo.WhiteSolid;
	public Transform gunModel;
	private float gunRotationZ;
	private Quaternion gunFacingRotation;
	public Transform player;
	/// <summary>
	/// Grip points for the IK component; the rotate methods swap which hand holds which depending
	/// on the side faced.
	/// </summary>
	public Transform gunFront;
	public Transform gunBack;

	/// <summary>
	/// Changes the scheme in memory and saves its enum name; setControlScheme overwrites both
	/// whenever the joystick count changes.
	/// </summary>
	public virtual void saveControls(Gun.ControlScheme scheme)
	{
		controlScheme = scheme;
		ProgressAndPrefs.SaveControlScheme(scheme.ToString());
	}
	
	public virtual float getNormalX()
	{
		return normalizedInput.x;
	}

	//INCREASE RED AMMO, THENCHECK IF OVERFLOW
	public virtual void increaseRedAmmo()
	{
		// Adds one only while below maxRed, so calls stop at the cap; unlike decreaseRedAmmo,
		// tempRed is left unchanged.
		if (ObjectManager.scr_gunGooStorage.red < ObjectManager.scr_gunGooStorage.maxRed)
			ObjectManager.scr_gunGooStorage.red = ObjectManager.scr_gunGooStorage.red + 1;
	}

	//DECREASE RED AMMO
	public virtual void decreaseRedAmmo()
	{
		// Lowers both the stored and the temporary red count with no floor, so callers must ensure
		// red is above zero.
		ObjectManager.scr_gunGooStorage.red = ObjectManager.scr_gunGooStorage.red - 1;
		ObjectManager.scr_gunGooStorage.tempRed = ObjectManager.scr_gunGooStorage.tempRed - 1;
	}


	//blue
	//INCREASE BLUE AMMO
	public virtual void increaseBlueAmmo()
	{
		// No blue cap is checked here, unlike red and white.
		ObjectManager.scr_gunGooStorage.blue = ObjectManager.scr_gunGooStorage.blue + 1;
	}

	//DECREASE BLUE AMMO
	public virtual void decreaseBlueAmmo()
	{
		ObjectManager.scr_gunGooStorage.blue = ObjectManager.scr_gunGooStorage.blue - 1;
	}


	//white
	//INCREASE WHITE AMMO, THENCHECK IF OVERFLOW
	public virtual void increaseWhiteAmmo()
	{
		if (ObjectManager.scr_gunGooStorage.white < ObjectManager.scr_gunGooStorage.maxWhite)
			ObjectManager.scr_gunGooStorage.white = ObjectManager.scr_gunGooStorage.white + 1;
	}

	//DECREASE WHITE AMMO
	public virtual void decreaseWhiteAmmo()
	{
		// Lowers both white counters by one, with the same no-floor precondition as
		// decreaseRedAmmo.
		ObjectManager.scr_gunGooStorage.white = ObjectManager.scr_gunGooStorage.white - 1;
		ObjectManager.scr_gunGooStorage.tempWhite = ObjectManager.scr_gunGooStorage.tempWhite - 1;
	}

	// quick check
	public virtual bool notShootingAny()
	{
		// True only when none of the four shooting flags is set; a held melter alone makes it
		// false.
		return shootingGun == true || shootingMelter == true || shootingVacuum == true || shootingAir == true? false : true;
	}

	public virtual void Awake()
	{
		
	}
	
	public virtual void Start()
	{
		// Expects a NonPhysicsPlayerTester on the parent.
		rightCheck = (NonPhysicsPlayerTester)this.transform.parent.GetComponent(typeof(NonPhysicsPlayerTester));
		
		buttonGraphic = GameObject.Find("Button Graphics");
		if (buttonGraphic != null)
		{
			// Tells every child of the button graphics object the current scheme name; each child
			// must carry a buttonChooser, or the call on the null result throws.
			IEnumerator childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(buttonGraphic.transform);
			while (childEnumerator.MoveNext())
			{
				Transform child = (Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(childEnumerator.Current, typeof(Transform));
				((buttonChooser)child.gameObject.GetComponent(typeof(buttonChooser))).updateButtons(controlScheme.ToString());
			}
		}
		
		// An object named Camera with mainCameraScript must exist, because Update's mouse branch
		// reads cam every frame.
		camObj = GameObject.Find("Camera");
		cam = (mainCameraScript)camObj.GetComponent(typeof(mainCameraScript));
		
		// Zeroing the aim vector leaves no aim until Update computes one.
		normalizedInput.x = 0;
		normalizedInput.y = 0;
	}
	
	public virtual void setControlScheme()
	{
		// Polled every frame but acts only when the joystick count changes. Any pad whose name
		// matches either Xbox string selects and saves RightStick; otherwise MouseAndKeyboard is
		// saved. Example: unplugging the last pad drops the count from 1 to 0, the loop runs zero
		// times, and the scheme falls back to mouse.
		int joysticks = UnityEngine.Input.GetJoystickNames().Length;
		if (connectedJoysticks != joysticks)
		{
			connectedJoysticks = joysticks;
			bool found = false;
			for (int i = 0; i < joysticks; i++)
			{
				if (UnityEngine.Input.GetJoystickNames()[i] == "Controller (XBOX 360 For Windows)" || UnityEngine.Input.GetJoystickNames()[i] == "Controller (XBOX One For Windows)")
				{
					found = true;
					ProgressAndPrefs.SaveControlScheme("RightStick");
					controlScheme = Gun.ControlScheme.RightStick;
				}
			}
			if (!found)
			{
				ProgressAndPrefs.SaveControlScheme("MouseAndKeyboard");
				controlScheme = Gun.ControlScheme.MouseAndKeyboard;
			}
		}
	}
	
	/// <summary>
	/// Runs when the fire button is released: if red ran out while red was selected, the texture,
	/// ammo and UI return to white; otherwise nothing changes.
	/// </summary>
	public virtual void CheckAmmoSwitch()
	{
		if (ObjectManager.scr_gunGooStorage.red == 0 && activeAmmo == Gun.ActiveAmmo.RedSolid)
		{
			gunModel.GetComponent<Renderer>().material.SetTexture("_MainTex", gunWhite);
			activeAmmo = Gun.ActiveAmmo.WhiteSolid;
			((uiHandler)(this.transform.root) .GetComponentInChildren(typeof(uiHandler))) .SendMessage("displayWhiteBlock");
		}	
	}

	/// <summary>
	/// Sets the red texture, ammo and UI only if red is not already active, so repeat calls send no
	/// extra UI message.
	/// </summary>
	public virtual void switchToRed()
	{
		if (activeAmmo != Gun.ActiveAmmo.RedSolid)
		{
			gunModel.GetComponent<Renderer>().material.SetTexture("_MainTex", gunRed);
			activeAmmo = Gun.ActiveAmmo.RedSolid;
			((uiHandler)(this.transform.root) .GetComponentInChildren(typeof(uiHandler))) .SendMessage("displayRedBlock");
		}
	}
	
	public virtual void Shoot()
	{
		// The cooldown restarts on every attempt, including blocked or empty ones, so an empty
		// click also waits shotDelay.
		if (shooterEnabled && shootTimer <= 0)
		{
			shootTimer = shotDelay;
			Vector2 shootpoint;
			Vector2 origin;
			Vector2 direction;
			Vector2 boxSize;
			RaycastHit2D[] results;
			
			
			// The spawn point lies firingDist along the aim, so direction equals (xOffset,
			// yOffset); with firingDist 0.5 and aim (0, 1), the brick appears 0.5 above the gun.
			shootpoint = new Vector2(this.transform.position.x + xOffset, this.transform.position.y + yOffset);
			origin = new Vector2(this.transform.position.x, this.transform.position.y);
			direction = new Vector2(shootpoint.x - this.transform.position.x, shootpoint.y - this.transform.position.y);
			boxSize = new Vector2(0.2f,0.2f);

			// Sweeps a 0.2-by-0.2 box from the gun toward the spawn point and collects every
			// collider along the way.
			results = Physics2D.BoxCastAll(origin, boxSize, 0f, direction, firingDist);
			
			//Shoot the actual gun.
			Debug.DrawRay(this.transform.position, direction * firingDist, Color.yellow);
			// Red becomes active whenever any remains. When red is zero, white fires only if white
			// is already active. If red stays selected at zero, each attempt plays the empty sound
			// until release triggers CheckAmmoSwitch.
			if (ObjectManager.scr_gunGooStorage.red > 0)
			{
				gunModel.GetComponent<Renderer>().material.SetTexture("_MainTex", gunRed);
				this.activeAmmo = Gun.ActiveAmmo.RedSolid;
				((uiHandler)(this.transform.root) .GetComponentInChildren(typeof(uiHandler))) .SendMessage("displayRedBlock");
			}

			//WE ONLY WANT TO SHOOT IF THERE IS NOTHING IN THE WAY
			bool pathClear = true;
			// A hit tagged stationary, hotWall or meltable blocks the shot; other tags do not. A
			// blocked shot spawns nothing and plays no sound.
			for (int i = 0; i < results.Length; i ++)
			{
				if (results[i].transform.gameObject.tag == "stationary" || results[i].transform.gameObject.tag == "hotWall" || results[i].transform.gameObject.tag == "meltable")
				{
					pathClear = false;
					break;
				}
			}
			
			if (results.Length == 0 || pathClear)
			{
				
				if (activeAmmo == Gun.ActiveAmmo.RedSolid)
				{
					if (ObjectManager.scr_gunGooStorage.red > 0)
					{
						shootingGun = true;
						shootingDown = aimingDown;
						// The brick spawns at the cast's end, is made non-stationary, and uses
						// continuous collision so a fast brick does not pass through thin
						// colliders. It is then pushed with solidSpeed along the aim.
						CurrentSolid = (GameObject)Instantiate(brickPrefab, shootpoint, Quaternion.identity);
						((BrickBehaviour)CurrentSolid.GetComponent(typeof(BrickBehaviour))).SetBrickType("R");
						((BrickBehaviour)CurrentSolid.GetComponent(typeof(BrickBehaviour))).SetStationary(false);
						((Rigidbody2D)CurrentSolid.GetComponent(typeof(Rigidbody2D))).collisionDetectionMode = CollisionDetectionMode2D.Continuous;
						((Rigidbody2D)CurrentSolid.GetComponent(typeof(Rigidbody2D))).AddForce(new Vector2(normalizedInput.x * solidSpeed,normalizedInput.y * solidSpeed));
						// Spending a brick lowers both counters, records the shot for level goals,
						// then plays the shot sound.
						ObjectManager.scr_gunGooStorage.red = ObjectManager.scr_gunGooStorage.red - 1;
						ObjectManager.scr_gunGooStorage.tempRed = ObjectManager.scr_gunGooStorage.tempRed - 1;
						ObjectManager.scr_levelGoals.incRedShot();
						ObjectManager.scr_sound.mm_shootSound();
					}
					else
					{
						ObjectManager.scr_sound.mm_shootEmptySound();
					}

				}
				else
				{


					if (ObjectManager.scr_gunGooStorage.white > 0)
					{
						shootingGun = true;
						shootingDown = aimingDown;
						CurrentSolid = (GameObject)Instantiate(brickPrefab, shootpoint, Quaternion.identity);
						((BrickBehaviour)CurrentSolid.GetComponent(typeof(BrickBehaviour))).SetBrickType("W");
						((BrickBehaviour)CurrentSolid.GetComponent(typeof(BrickBehaviour))).SetStationary(false);
						((Rigidbody2D)CurrentSolid.GetComponent(typeof(Rigidbody2D))).collisionDetectionMode = CollisionDetectionMode2D.Continuous;
						((Rigidbody2D)CurrentSolid.GetComponent(typeof(Rigidbody2D))).AddForce(new Vector2(normalizedInput.x * solidSpeed,normalizedInput.y * solidSpeed));
						// Same bookkeeping as the red branch, applied to the white counters and
						// the white shot tally.
						ObjectManager.scr_gunGooStorage.white = ObjectManager.scr_gunGooStorage.white - 1;
						ObjectManager.scr_gunGooStorage.tempWhite = ObjectManager.scr_gunGooStorage.tempWhite - 1;
						ObjectManager.scr_levelGoals.incWhiteShot();
						ObjectManager.scr_sound.mm_shootSound();
					}
					else
					{
						ObjectManager.scr_sound.mm_shootEmptySound();
					}
				}
			}
		}
	}
	
	public virtual int getWhite()
	{
		return ObjectManager.scr_gunGooStorage.white;
	}

	public virtual int getRed()
	{
		return ObjectManager.scr_gunGooStorage.red;
	}
	
	/// <summary>
	/// Moves each live cone to the gun's x and y while keeping separate depths (-3 melter, -2.75
	/// vacuum, -2.5 air); the flags restrict this to clones that exist.
	/// </summary>
	public virtual void positionCones()
	{
		if (shootingMelter)
		{
			meltClone.transform.position = new Vector3(gunModel.position.x, gunModel.position.y,-3f );
		}
		if (shootingVacuum)
		{
			vacuumClone.transform.position = new Vector3(gunModel.position.x, gunModel.position.y,-2.75f );
		}
		if (shootingAir)
		{
			AirClone.transform.position = new Vector3(gunModel.position.x, gunModel.position.y,-2.5f );
		}
	}

	/// <summary>
	/// Swaps the melter clone for a full-size one at the current aim; passing false keeps the melt
	/// sound running across the swap.
	/// </summary>
	public virtual void RecycleMelter()
	{
		if (melterEnabled)
		{
			RemoveMelter(false);	
			CreateMelterFull();
		}
	}

	/// <summary>
	/// Starts a small 0.23-scale melter at the gun's rotation. Update calls this only while
	/// shootingMelter is false, which keeps one clone at a time.
	/// </summary>
	public virtual void CreateMelter()
	{
		if (melterEnabled)
		{
			meltClone = (GameObject)Instantiate(melterBody, new Vector3(gunModel.position.x, gunModel.position.y,-3f ), gunModel.rotation);
			meltClone.transform.localScale = new Vector3(0.23f, 0.23f, 0f);
			shootingMelter = true;
			ObjectManager.scr_sound.mm_meltSound();
		}
	}

	/// <summary>
	/// Unlike CreateMelter, the clone starts at full size, and its rotation is reset then turned to
	/// the current aim angle.
	/// </summary>
	public virtual void CreateMelterFull()
	{
		if (melterEnabled)
		{
			meltClone = (GameObject)Instantiate(melterBody, new Vector3(gunModel.position.x, gunModel.position.y,-3f ), gunModel.rotation);
			meltClone.transform.localScale = new Vector3(meltConeSize, meltConeSize, 0f);
			meltClone.transform.rotation = Quaternion.identity;
			meltClone.transform.Rotate(0, 0, currentInputRotation);
			shootingMelter = true;
			ObjectManager.scr_sound.mm_meltSound();
		}
	}

	/// <summary>
	/// Called each frame the melt input is held: slows the player, sets the cone to the current
	/// absolute angle, and grows it until its x scale reaches meltConeSize.
	/// </summary>
	public virtual void GrowMelter()
	{
		if (melterEnabled)
		{
			if (meltClone.gameObject != null)
			{
				((NonPhysicsPlayerTester)(this.transform.root) .GetComponent(typeof(NonPhysicsPlayerTester))) .SendMessage("SlowPlayer");
				meltClone.transform.rotation = Quaternion.identity;
				meltClone.transform.Rotate(0, 0, currentInputRotation);
				if(meltClone.transform.localScale.x < meltConeSize)
				{
					meltClone.transform.localScale += new Vector3 (growSpeed, growSpeed, 0f);
				}
			}
			ObjectManager.scr_sound.mm_meltSound();
		}
	}

	/// <summary>
	/// Does nothing when the melter is disabled, leaving clone and flag in place; otherwise clears
	/// the flag and destroys the clone.
	/// </summary>
	public virtual void RemoveMelter(bool stopSound)
	{
		if (melterEnabled)
		{
			shootingMelter = false;
			Destroy(meltClone.gameObject);
			if (stopSound)
				ObjectManager.scr_sound.mm_meltSound_stop();
		}
	}

	//Air Vacuum Stuff

	public virtual void RecycleVacuum()
	{
		if (vacuumEnabled)
		{
			RemoveVacuum(false);	
			CreateVacuumFull();
		}
	}

	public virtual void CreateVacuum()
	{
		if (vacuumEnabled)
		{
			// vacuumBody is a Rigidbody2D prefab, so Instantiate returns the clone's Rigidbody2D,
			// and removal destroys its gameObject.
			vacuumClone = (Rigidbody2D)Instantiate(vacuumBody, new Vector3(gunModel.position.x, gunModel.position.y,-2.75f ), gunModel.rotation);
			vacuumClone.transform.localScale = new Vector3(0.3f, 0.3f, 0f);
			shootingVacuum = true;
			ObjectManager.scr_sound.mm_vacuumSound();
		}
	}

	public virtual void CreateVacuumFull()
	{
		if (vacuumEnabled)
		{
			vacuumClone = (Rigidbody2D)Instantiate(vacuumBody, new Vector3(gunModel.position.x, gunModel.position.y,-2.75f ), gunModel.rotation);
			vacuumClone.transform.localScale = new Vector3(otherConeSize, otherConeSize, 0f);
			vacuumClone.transform.rotation = Quaternion.identity;
			vacuumClone.transform.Rotate(0, 0, currentInputRotation);
			shootingVacuum = true;
			ObjectManager.scr_sound.mm_vacuumSound();
		}
	}

	/// <summary>
	/// Mirrors GrowMelter for the vacuum: slow the player, re-aim, grow to otherConeSize, keep the
	/// sound playing.
	/// </summary>
	public virtual void GrowVacuum()
	{
		if (vacuumEnabled)
		{
			((NonPhysicsPlayerTester)(this.transform.root) .GetComponent(typeof(NonPhysicsPlayerTester))) .SendMessage("SlowPlayer");
			vacuumClone.transform.rotation = Quaternion.identity;
			vacuumClone.transform.Rotate(0, 0, currentInputRotation);
			if(vacuumClone.transform.localScale.x < otherConeSize)
			{
				vacuumClone.transform.localScale += new Vector3 (growSpeed, growSpeed, 0f);
			}
			ObjectManager.scr_sound.mm_vacuumSound();
		}
	}

	/// <summary>
	/// Stops the sound before destroying the clone, where the melter and air stop it after.
	/// </summary>
	public virtual void RemoveVacuum(bool stopSound)
	{
		if (vacuumEnabled)
		{
			if (stopSound)
				ObjectManager.scr_sound.mm_vacuumSound_stop();

			shootingVacuum = false;
			Destroy(vacuumClone.gameObject);

		}
	}

	public virtual void RecycleAir()
	{
		if (airEnabled)
		{
			RemoveAir(false);	
			CreateAirFull();
		}
	}

	/// <summary>
	/// Unlike the small melter and vacuum, the small air cone is aimed at the current angle as soon
	/// as it spawns.
	/// </summary>
	public virtual void CreateAir()
	{
		if (airEnabled)
		{
			AirClone = (GameObject)Instantiate(AirBody, new Vector3(gunModel.position.x, gunModel.position.y,-2.5f ), gunModel.rotation);
			AirClone.transform.localScale = new Vector3(0.3f, 0.3f, 0f);
			AirClone.transform.rotation = Quaternion.identity;
			AirClone.transform.Rotate(0, 0, currentInputRotation);
			shootingAir = true;
			ObjectManager.scr_sound.mm_airPushSound();
		}
	}

	/// <summary>
	/// Full-size air cone at the current aim, used by RecycleAir.
	/// </summary>
	public virtual void CreateAirFull()
	{
		if (airEnabled)
		{
			shootingAir = true;
			AirClone = (GameObject)Instantiate(AirBody, new Vector3(gunModel.position.x, gunModel.position.y,-2.5f ), gunModel.rotation);
			AirClone.transform.localScale = new Vector3(otherConeSize, otherConeSize, 0f);
			AirClone.transform.rotation = Quaternion.identity;
			AirClone.transform.Rotate(0, 0, currentInputRotation);
			ObjectManager.scr_sound.mm_airPushSound();
		}
	}

	public virtual void GrowAir()
	{
		if (airEnabled)
		{
			((NonPhysicsPlayerTester)(this.transform.root) .GetComponent(typeof(NonPhysicsPlayerTester))) .SendMessage("SlowPlayer");
			AirClone.transform.rotation = Quaternion.identity;
			AirClone.transform.Rotate(0, 0, currentInputRotation);
			if(AirClone.transform.localScale.x < otherConeSize)
			{
				AirClone.transform.localScale += new Vector3 (growSpeed, growSpeed, 0f);
			}
			ObjectManager.scr_sound.mm_airPushSound();
		}
	}

	/// <summary>
	/// Does nothing when air is disabled; otherwise clears the flag and destroys the clone.
	/// </summary>
	public virtual void RemoveAir(bool stopSound)
	{
		if (airEnabled)
		{
			shootingAir = false;
			Destroy(AirClone.gameObject);
			if (stopSound)
				ObjectManager.scr_sound.mm_airPushSound_stop();

		}
	}

	/// <summary>
	/// Removes each live cone with its sound stopped; the flags keep it from destroying clones that
	/// do not exist.
	/// </summary>
	public virtual void RemoveAll()
	{
		if (shootingMelter)
		{
			RemoveMelter(true);
		}
		if (shootingAir)
		{
			RemoveAir(true);
		}
		if (shootingVacuum)
		{
			RemoveVacuum(true);

		}
	}

	public virtual float directionVectorX()
	{
		return this.player.forward.x;
	}

	/// <summary>
	/// In use only when raw deflection length reaches 0.7; (0.5, 0.5) has length about 0.707 and
	/// counts, while (0.6, 0) does not.
	/// </summary>
	public virtual bool rightStickInUse()
	{
		float RightStickInput = new Vector2(UnityEngine.Input.GetAxisRaw("RightstickHorizontal"), UnityEngine.Input.GetAxisRaw("RightstickVertical")).magnitude;
		return (RightStickInput < 0.7f ? false : true);
	}
	
	public virtual bool leftStickInUse()
	{
		float LeftStickInput = new Vector2(UnityEngine.Input.GetAxisRaw("Horizontal"), UnityEngine.Input.GetAxisRaw("Vertical")).magnitude;
		return (LeftStickInput < 0.7f ? false : true);
	}
	
	public virtual void activateMelter()
	{
		melterEnabled = true;
	}

	public virtual void activateAir()
	{
		airEnabled = true;
	}

	public virtual void activateVacuum()
	{
		vacuumEnabled = true;
	}
	
	public virtual void activateShooter()
	{
		shooterEnabled = true;
	}

	/// <summary>
	/// Enables all four tools.
	/// </summary>
	public virtual void setAllActive()
	{
		activateMelter();
		activateAir();
		activateVacuum();
		activateShooter();
	}


	/// <summary>
	/// Disabling a tool while its cone exists leaves the clone alive, because its Remove method
	/// checks the enabled flag first.
	/// </summary>
	public virtual void deactivateMelter()
	{
		melterEnabled = false;
	}

	public virtual void deactivateAir()
	{
		airEnabled = false;
	}

	public virtual void deactivateVacuum()
	{
		vacuumEnabled = false;
	}
	
	public virtual void deactivateShooter()
	{
		shooterEnabled = false;
	}

	/// <summary>
	/// Disables all four tools, with the same effect on live cones as each deactivate method.
	/// </summary>
	public virtual void setAllInactive()
	{
		deactivateMelter();
		deactivateAir();
		deactivateVacuum();
		deactivateShooter();
	}


	/// <summary>
	/// Must run after normalizedInput changes; Update calls it before Shoot so the spawn point
	/// follows this frame's aim.
	/// </summary>
	public virtual void setOffsets()
	{
		xOffset = normalizedInput.x * firingDist;
		yOffset = normalizedInput.y * firingDist;
	}

	/// <summary>
	/// Takes degrees in -90..270 as Update builds them. The right half, -90..90, faces the
	/// character right, gives the front grip to the left hand and mirrors the gun with y 180 and z
	/// negated. The left half, 90..270, faces left, swaps hands and flips x by 180. Exactly 90
	/// falls in the right branch. Aiming down means -90..-70 on the right or 250..270 on the left.
	/// </summary>
	public virtual void rotatePlayerAndGunFromMouse(int inputRotation)
	{
		//RIGHT
		if (inputRotation >= 0 && inputRotation <= 90 || inputRotation < 0 && inputRotation >= -90)
		{
			//CHECK IF WE ARE AIMING DOWN
			if (inputRotation >= -90 && inputRotation <= -70) 
				aimingDown = true;
			else
				aimingDown = false;
			((animatorScript)this.GetComponentInParent(typeof(animatorScript))) .Rotating(Vector3.right);
			
			// Shifts the front grip in depth for this facing; the left branch uses 0.02 instead.
			float localPosz = -0.04f;
			Vector3 newPos = gunFront.localPosition; 
			newPos.z = localPosz; 
			gunFront.localPosition = newPos;
		
			((IK)this.GetComponentInParent(typeof(IK))).leftHandObj = gunFront;
			((IK)this.GetComponentInParent(typeof(IK))).rightHandObj = gunBack;

			gunModel.eulerAngles = new Vector3(0f, 180f, inputRotation * -1);
			
			// Offsets the gun sideways for this facing; the left branch uses -0.035.
			float localPosx = 0.065f;
			Vector3 newPos2 = gunModel.transform.localPosition; 
			newPos2.x = localPosx; 
			gunModel.transform.localPosition = newPos2;
			Vector3 newRot = gunBack.localEulerAngles; 
			newRot.z = 277;
			gunBack.localEulerAngles = newRot;
		}
		//LEFT
		else if (inputRotation > 90 && inputRotation <= 270)
		{
			if (inputRotation >= 250 && inputRotation <= 270) 
				aimingDown = true;
			else
				aimingDown = false;
			((animatorScript)this.GetComponentInParent(typeof(animatorScript))) .Rotating(Vector3.left);
			
			float localPosz = 0.02f;
			Vector3 newPos = gunFront.localPosition; 
			newPos.z = localPosz; 
			gunFront.localPosition = newPos;
			
			((IK)this.GetComponentInParent(typeof(IK))).leftHandObj = gunBack;
			((IK)this.GetComponentInParent(typeof(IK))).rightHandObj = gunFront;
			
			gunModel.eulerAngles = new Vector3(180f, 180f, inputRotation);
			
			float localPosx = -0.035f;
			Vector3 newPos2 = gunModel.transform.localPosition; 
			newPos2.x = localPosx; 
			gunModel.transform.localPosition = newPos2;
			Vector3 newRot = gunBack.localEulerAngles; 
			newRot.z = 100;
			gunBack.localEulerAngles = newRot;
		}
		
		
	}



	/// <summary>
	/// Same pose logic as the mouse version, but for Atan2 output in -180..180, so the left side is
	/// 90..180 or -180..-90. Because -90 is caught by the right branch first, the left down band is
	/// effectively -110 to just above -90; -100 faces left and counts as aiming down.
	/// </summary>
	public virtual void rotatePlayerAndGunFromStick(int inputRotation)
	{
		//RIGHT
		if (inputRotation >= 0 && inputRotation <= 90 || inputRotation < 0 && inputRotation >= -90)
		{
			//CHECK IF WE ARE AIMING DOWN
			if (inputRotation >= -90 && inputRotation <= -70) 
				aimingDown = true;
			else
				aimingDown = false;
			((animatorScript)this.GetComponentInParent(typeof(animatorScript))) .Rotating(Vector3.right);
			
			float localPosz = -0.04f;
			Vector3 newPos = gunFront.localPosition; 
			newPos.z = localPosz; 
			gunFront.localPosition = newPos;
			
			((IK)this.GetComponentInParent(typeof(IK))).leftHandObj = gunFront;
			((IK)this.GetComponentInParent(typeof(IK))).rightHandObj = gunBack;
			
			gunModel.eulerAngles = new Vector3(0f, 180f, inputRotation * -1);
			
			float localPosx = 0.065f;
			Vector3 newPos2 = gunModel.transform.localPosition; 
			newPos2.x = localPosx; 
			gunModel.transform.localPosition = newPos2;
			Vector3 newRot = gunBack.localEulerAngles; 
			newRot.z = 277;
			gunBack.localEulerAngles = newRot;
		}
		//LEFT
		else if (inputRotation > 90 && inputRotation <= 180 || inputRotation < -90 && inputRotation >= -180)
		{
			if (inputRotation <= -90 && inputRotation >= -110) 
				aimingDown = true;
			else
				aimingDown = false;
			((animatorScript)this.GetComponentInParent(typeof(animatorScript))) .Rotating(Vector3.left);
			
			float localPosz = 0.02f;
			Vector3 newPos = gunFront.localPosition; 
			newPos.z = localPosz; 
			gunFront.localPosition = newPos;
			
			((IK)this.GetComponentInParent(typeof(IK))).leftHandObj = gunBack;
			((IK)this.GetComponentInParent(typeof(IK))).rightHandObj = gunFront;
			
			gunModel.eulerAngles = new Vector3(180f, 180f, inputRotation);
			
			float localPosx = -0.035f;
			Vector3 newPos2 = gunModel.transform.localPosition; 
			newPos2.x = localPosx; 
			gunModel.transform.localPosition = newPos2;
			Vector3 newRot = gunBack.localEulerAngles; 
			newRot.z = 100;
			gunBack.localEulerAngles = newRot;
		}
		
		
	}

	
	/// <summary>
	/// Order matters: scheme check, cooldown tick, the FastPlayer reset and clearing shootingDown
	/// come first. Aim is then computed and the gun posed before any input calls Shoot or a cone
	/// method, so these use this frame's angle and offsets.
	/// </summary>
	public virtual void Update()
	{
		setControlScheme();
		shootTimer -= Time.deltaTime;
		
		((NonPhysicsPlayerTester)(this.transform.root) .GetComponent(typeof(NonPhysicsPlayerTester))) .SendMessage("FastPlayer");
		shootingDown = false;

		if (controlScheme == Gun.ControlScheme.MouseAndKeyboard)
		{
			// Mouse aim is measured from the grandparent's position raised by 0.35.
			currentMouseInput.x = (cam.mouseX - (this.transform.parent.transform.parent).gameObject.transform.position.x);
			currentMouseInput.y = (cam.mouseY - ((this.transform.parent.transform.parent).gameObject.transform.position.y + 0.35f));
			// Atan yields -90..90 degrees; adding 180 when the aim's x is negative extends it to
			// -90..270. Example: offset (-1, 1) gives atan(-1) = -45, plus 180 = 135, which faces
			// left.
			currentInputRotation = Mathf.Atan(currentMouseInput.y/currentMouseInput.x);
			currentInputRotation = currentInputRotation * 180 / Mathf.PI;
			// Normalizes the offset; (3, 4) has length 5 and becomes (0.6, 0.8).
			hyp = Mathf.Sqrt(currentMouseInput.x * currentMouseInput.x + currentMouseInput.y * currentMouseInput.y);
			normalizedInput.x = currentMouseInput.x/hyp;
			normalizedInput.y = currentMouseInput.y/hyp;
			setOffsets();
			if (!(normalizedInput.x >= 0))
			{
				currentInputRotation = currentInputRotation + 180;
			}
			rotatePlayerAndGunFromMouse((int)currentInputRotation);

			// Holding S attempts a shot every frame, with the cooldown limiting the rate.
			if (UnityEngine.Input.GetButton("KeyboardS"))
			{
				Shoot();
			}

			if (UnityEngine.Input.GetButtonUp("KeyboardS"))
			{
				CheckAmmoSwitch();
			}

			// The create check and the grow check run back to back, so the press frame both
			// creates and grows a cone; release then destroys it with its sound stopped.
			if (UnityEngine.Input.GetButtonDown("KeyboardShift") && !shootingAir)
			{
				CreateAir();
			}
			if (UnityEngine.Input.GetButton("KeyboardShift") && shootingAir)
			{
				GrowAir();
			}
			if (UnityEngine.Input.GetButtonUp("KeyboardShift") && shootingAir)
			{
				RemoveAir(true);
			}
			if (UnityEngine.Input.GetButton("LClick") && !shootingMelter)
			{
				CreateMelter();
			}
			if (UnityEngine.Input.GetButton("LClick") && shootingMelter)
			{
				GrowMelter();
			}
			if(UnityEngine.Input.GetButtonUp("LClick") && shootingMelter)
			{
				RemoveMelter(true);
			}
			if (UnityEngine.Input.GetButton("RClick") && !shootingVacuum)
			{
				CreateVacuum();
			}
			if (UnityEngine.Input.GetButton("RClick") && shootingVacuum)
			{
				GrowVacuum();
			}
			if(UnityEngine.Input.GetButtonUp("RClick") && shootingVacuum)
			{
				RemoveVacuum(true);
			}
		}
		else
		{
			// The right stick takes priority over the left. If neither passes 0.7, the previous
			// currentInputX and currentInputY are kept, so the aim holds.
			if (rightStickInUse())
			{
				currentInputX = Input.GetAxisRaw("RightstickHorizontal");
				currentInputY = Input.GetAxisRaw("RightstickVertical");
			}
			else if (leftStickInUse())
			{
				currentInputX = Input.GetAxisRaw("Horizontal");
				currentInputY = Input.GetAxisRaw("Vertical");
			}
			hyp = Mathf.Sqrt(currentInputX * currentInputX + currentInputY * currentInputY);
			normalizedInput.x = currentInputX/hyp;
			// The raw vertical axis is negated for both the aim vector and Atan2; a raw reading of
			// (0, -1) gives aim (0, 1) and an angle of 90.
			normalizedInput.y = -currentInputY/hyp;
			currentInputRotation = Mathf.Atan2(-currentInputY,currentInputX);
			currentInputRotation = currentInputRotation * 180 / Mathf.PI;
			setOffsets();
			rotatePlayerAndGunFromStick((int)currentInputRotation);
			if (UnityEngine.Input.GetButton("ControllerRB"))
			{
				Shoot();
			}
			if (UnityEngine.Input.GetButtonUp("ControllerRB"))
			{
				CheckAmmoSwitch();
			}
			if (UnityEngine.Input.GetButtonDown("ControllerLB") && !shootingAir)
			{
				CreateAir();
			}
			if (UnityEngine.Input.GetButton("ControllerLB") && shootingAir)
			{
				GrowAir();
		
			}
			if (UnityEngine.Input.GetButtonUp("ControllerLB") && shootingAir)
			{
				RemoveAir(true);
			}
			// A trigger counts as pressed only at a reading of exactly 1, and any reading below 1
			// removes a live cone, so easing off slightly releases it.
			if (UnityEngine.Input.GetAxis("ControllerRT") == 1 && !shootingMelter)
			{
				CreateMelter();
			}
			if (UnityEngine.Input.GetAxis("ControllerRT") == 1 && shootingMelter)
			{
				GrowMelter();
			}
			if (!(Input.GetAxis("ControllerRT") >= 1) && shootingMelter)
			{
				RemoveMelter(true);
			}
			if (UnityEngine.Input.GetAxis("ControllerLT") == 1 && !shootingVacuum)
			{
				CreateVacuum();
			}
			if (UnityEngine.Input.GetAxis("ControllerLT") == 1 && shootingVacuum)
			{
				GrowVacuum();
			}
			if(!(Input.GetAxis("ControllerLT") >= 1) && shootingVacuum)
			{
				RemoveVacuum(true);
			}
		}
	}

	/// <summary>
	/// Only RedSolid and WhiteSolid are assigned in this class.
	/// </summary>
	[System.Serializable]
	public enum ActiveAmmo
	{
		Red = 0,
		RedSolid = 1,
		Blue = 2,
		BlueSolid = 3,
		White = 4,
		WhiteSolid = 5
	}

	/// <summary>
	/// These enum names are what setControlScheme and saveControls store and what Start passes to
	/// the button graphics.
	/// </summary>
	[System.Serializable]
	public enum ControlScheme
	{
		RightStick = 0,
		MouseAndKeyboard = 1
	}
}
