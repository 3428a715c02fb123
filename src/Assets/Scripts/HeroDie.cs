/*
 * Handles the player's respawn position, quit toggle and scene reload. Start runs once when a
 * "Respawn" key is saved, moves the player and then clears preferences. Update toggles askQuit on
 * Escape. RespawnPlayer reloads the scene at build index 0.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroDie : MonoBehaviour
{
	private DynamicParticle collidingParticle;

	public bool playerIsDead;

	private bool askQuit;

	public float deathTimerFromCollision = 5f;

	public float deathTimerFromStorage = 5f;

	private bool collidingWithHazard;

	public virtual bool setPlayerDead(bool value)
	{
		// Stores the flag; the return value is always false whatever is passed in.
		playerIsDead = value;
		return false;
	}

	public virtual void Start()
	{
		if (PlayerPrefs.HasKey("Respawn"))
		{
			transform.position = new Vector3(0.4519164f, -57.89521f, -1.511395E-06f);
			// DeleteAll removes every saved key, not only "Respawn", so the move happens once per
			// saved key.
			PlayerPrefs.DeleteAll();
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Each Escape press flips the flag, so two presses restore it.
			askQuit = !askQuit;
		}
	}

	public virtual void OnGUI()
	{
	}

	public virtual void RespawnPlayer()
	{
		Application.LoadLevel(0);
	}

	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
	}

	public virtual void OnCollisionExit2D(Collision2D coll)
	{
	}

	public virtual void Main()
	{
	}
}
