using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class pukerEnemy : generalEnemy, enemy
{
    public float pukeDistance;
    public double timeGap; //Time in between throws
	
	public GameObject goo; //The goo particle it spawns
	
	public string gooType; //The type of goo to spawn
    
    public float startForce; //It's starting force direction
    public int pukeAmount; //Amt of puke until cooldown
    private int thisPuke; // Amt pukes thrown in a row
    public float pukeForce; //throwing force amt

    private double gap; //Timer for cooldown

	private GameObject newParticle; //The object we will spawn

    private float XSpawn; //How far away from this object we will spawn

    public pukerEnemy()
    {
        pukeDistance = 3;
        timeGap = 5f;
        gooType = "R";
        pukeAmount = 10;
        pukeForce = 3f;
    }

    public virtual void Awake()
    {
        
    }

    public virtual void Update()
    {
        //We are awake if we were awake and the player is in the chase state and we are alive
		if(enemyActive && awakeCheck()) {
			attackPlayer();
		}

    }
    
    public override void attackPlayer()
    {
        var dis = manhattanDis();
        var xDir = playerPos.transform.position.x - gameObject.transform.position.x; //Diretion not dist
        // One particle is spawned per frame while in range and off cooldown. With the defaults,
        // that is 10 particles on consecutive frames, then a 5 second pause.
        if(dis <= pukeDistance && gap <= 0) //When in puke range and off cd
        {
            thisPuke++; //We just puked again

            // The limit is checked before spawning, so the pukeAmount-th particle is still spawned
            // in this call.
            if(thisPuke >= pukeAmount) //If we reached the puke limit
            {
                gap = timeGap; //Reset the cooldown!
                thisPuke = 0; //Reset amount of pukes we have made
            }

            // When xDir is exactly 0, the puke goes left.
            if (xDir > 0) //We gonna puke the right way
                XSpawn = 0.9f;
            else //Here we go
                XSpawn = -0.9f;

            // XSpawn is scaled by localScale.x, so a negative scale flips the side.
            // Random.Range(-1, 2) on ints returns -1, 0 or 1, giving a vertical offset of -0.2, 0
            // or 0.2.
            newParticle = (GameObject)Instantiate(goo, new Vector3(
                transform.position.x + XSpawn * transform.localScale.x, transform.position.y +
                UnityEngine.Random.Range(-1, 2) * .2f, 0),
                Quaternion.identity);

            //Have to do this cause the fucking package doesn't have a body type script
            var particleBody = ((DynamicParticle)newParticle.gameObject.GetComponent("DynamicParticle"));
            particleBody.setType(gooType);

            //Add it's starting force to it
            newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(pukeForce * XSpawn, 10));
        }

        if(Mathf.Abs(xDir) > 1) //If we are not close to the player, run towards them
            runToPlayer();

        // gap counts down every call, even out of range, so the cooldown keeps running while the
        // player is away.
        gap -= Time.deltaTime; //Lower our gap timer

	}

    public override IEnumerator die()
    {
        // The guard makes Explode and Destroy run only once, even if die is called again.
        if(!dead) //If we weren't already dead, we is now 
        {
            dead = true;

            ((GooExplosion)GetComponent(typeof(GooExplosion))).Explode();
            Object.Destroy(gameObject);
        }

        return UnityRuntimeServices.EmptyEnumerator;
    }
}
