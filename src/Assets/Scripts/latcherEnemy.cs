/*
 * An enemy that chases the player through runToPlayer each frame while it is active and awakeCheck
 * passes; Awake sets the inherited jump flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class latcherEnemy : generalEnemy, enemy
{

	bool fuse;

	public void Awake ()
	{
		jump = true;
	}

	// Update is called once per frame
	public override void Update ()
	{
		if (enemyActive && awakeCheck()) {
			attackPlayer ();
		}
	}


	public override void attackPlayer ()
	{
		runToPlayer ();
	}

	public override void jumpAndBlow ()
	{
	}

	public override IEnumerator die ()
	{
		float dis = manhattanDis ();

		yield break;
	}
}
