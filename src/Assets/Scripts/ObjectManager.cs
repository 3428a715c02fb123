/*
 * Keeps scene-wide references to key objects and their scripts in static fields, so other scripts
 * can reach them without searching. GetObjects fills them by looking objects up by name, and it
 * reads each script only from an object that was found. It then calls WakeUpObjects, which starts
 * the start door. None of these fields can be relied on until GetObjects has run in the current
 * scene.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

public static class ObjectManager
{
	public static GameObject go_buttonGraphic;
	public static GameObject go_player;
	public static GameObject go_gun;
	public static GameObject go_levelGoals;
	public static GameObject go_sound;
	public static GameObject go_camera;
	public static GameObject go_startDoor;
	public static GameObject go_gameManager;
	public static GooStorage scr_gunGooStorage;
	public static LevelGoals scr_levelGoals;
	public static NonPhysicsPlayerTester scr_playerMovement;
	public static animatorScript scr_playerAnim;
	public static playerHealthSystemJS scr_playerHealth;
	public static CharacterController2Djs scr_playerController;
	public static Gun scr_gun;
	public static SoundController scr_sound;
	public static mainCameraScript scr_camera;
	public static startDoorScript scr_startDoor;
	public static GameManager scr_gameManager;
	
	public static void GetObjects()
	{
		// GameObject.Find matches by name and returns only active objects, so an inactive or
		// renamed object leaves its field null.
		ObjectManager.go_buttonGraphic = GameObject.Find("Button Graphics");
		ObjectManager.go_gun = GameObject.Find("Gun");
		ObjectManager.go_player = GameObject.Find("Player");
		ObjectManager.go_levelGoals = GameObject.Find("LevelGoalsObj");
		ObjectManager.go_sound = GameObject.Find("SoundControllerObj");
		ObjectManager.go_camera = GameObject.Find("Camera");
		ObjectManager.go_startDoor = GameObject.Find("startDoor");
		ObjectManager.go_gameManager = GameObject.Find("GameManager");
		// When an object is missing, its script fields are not assigned here and keep whatever a
		// previous call stored.
		if (ObjectManager.go_gun != null)
		{
			ObjectManager.scr_gunGooStorage = (GooStorage)ObjectManager.go_gun.GetComponent(typeof(GooStorage));
			ObjectManager.scr_gun = (Gun)ObjectManager.go_gun.GetComponent(typeof(Gun));
		}
		if (ObjectManager.go_player != null)
		{
			ObjectManager.scr_playerMovement = (NonPhysicsPlayerTester)ObjectManager.go_player.GetComponent(typeof(NonPhysicsPlayerTester));
			// The animator script is searched on the player and its children; the other player
			// scripts are taken from the player itself.
			ObjectManager.scr_playerAnim = (animatorScript)ObjectManager.go_player.GetComponentInChildren(typeof(animatorScript));
			ObjectManager.scr_playerHealth = (playerHealthSystemJS)ObjectManager.go_player.GetComponent(typeof(playerHealthSystemJS));
			ObjectManager.scr_playerController = (CharacterController2Djs)ObjectManager.go_player.GetComponent(typeof(CharacterController2Djs));
		}
		if (ObjectManager.go_levelGoals != null)
		{
			ObjectManager.scr_levelGoals = (LevelGoals)ObjectManager.go_levelGoals.GetComponent(typeof(LevelGoals));
		}
		if (ObjectManager.go_sound != null)
		{
			ObjectManager.scr_sound = (SoundController)ObjectManager.go_sound.GetComponent(typeof(SoundController));
		}
		if (ObjectManager.go_camera != null)
		{
			ObjectManager.scr_camera = (mainCameraScript)ObjectManager.go_camera.GetComponent(typeof(mainCameraScript));
		}
		if (ObjectManager.go_startDoor != null)
		{
			ObjectManager.scr_startDoor = (startDoorScript)ObjectManager.go_startDoor.GetComponent(typeof(startDoorScript));
		}
		if (ObjectManager.go_gameManager != null)
		{
			ObjectManager.scr_gameManager = (GameManager)ObjectManager.go_gameManager.GetComponent(typeof(GameManager));
		}
		ObjectManager.WakeUpObjects();
	}
	
	/// <summary>
	/// Runs after every lookup so CustomStart can use the filled fields; without a start door it
	/// only logs.
	/// </summary>
	private static void WakeUpObjects()
	{
		if (ObjectManager.go_startDoor != null)
		{
			ObjectManager.scr_startDoor.CustomStart();
		}
		else
		{
			Debug.Log("No Start Door found in the scene");
		}
	}
}
