/*
 * Spawns bomb enemies from a rotating emitter while a signal keeps it on. Spawning is rate-limited
 * by a countdown timer and can be capped by a batch count that refills after a downtime.
 * handleSignal switches it on or off. Update runs the timer and, when the firing lane is clear,
 * creates, scales and pushes a bomb along the object's z rotation. checkForFire both tests the
 * lane and sets the child indicator light. Start caches the light and sound components that the
 * other methods use.
 */
using System;
using UnityEngine;

[Serializable]
public class bombSpawner : MonoBehaviour, ActiveObject
{

    public float spawnDistance = 1.5f;
    public float bombSize = 0.0f;
    public bool bombSpawnerOn = false;

	public System.Object startTime;
	private double gap = 0;	
    public double timeGap = 0.2f;
	
    public GameObject enemy;	
    public float outAngle;
    public float outForce = 0.0f;
    public int enemiesToSpawn;
    private int currentEnemyAmount;
	public bool infiniteEnemies = false;
	public bool repeating = false;
    public int downtime = 10; // delay after all batches have spawned before repeating
	public int blocked = 0;
	
	private int downtimeReset;

    private GameObject newParticle;
    private switchLightScript switchLightObj;
    private SoundController sound;
    
    public virtual void Start()
    {
        currentEnemyAmount = enemiesToSpawn;
        gap = timeGap;
		// Scaled once here and saved in downtimeReset. Update takes about one unit off per frame,
		// so the default 10 becomes roughly 300 frames.
		downtime *= 30;
		downtimeReset = downtime;
		blocked = 0;
        switchLightObj = (switchLightScript)gameObject.GetComponentInChildren(typeof(switchLightScript));

        switchLightObj.setLight(bombSpawnerOn);
        sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
    }

    public virtual void handleSignal(bool signalType)
    {
        bombSpawnerOn = signalType;
        switchLightObj.setLight(bombSpawnerOn && checkForFire());
    }

    public virtual bool active() { handleSignal(true); return bombSpawnerOn; }
    public virtual bool deactive() { handleSignal(false); return bombSpawnerOn; }

    public virtual void Update()
    {
        gap -= Time.deltaTime;

        if (bombSpawnerOn)
        {
            // Converts degrees to radians for Mathf.Cos and Mathf.Sin; checkForFire aims its box
            // cast with the same value.
            outAngle = transform.rotation.eulerAngles.z * Mathf.PI / 180;          

            bool isFree = checkForFire();
            // gap keeps falling even while off or blocked, so the first clear frame after either
            // spawns at once.
            if (gap <= 0)
            {
                if (isFree)
                {
                    gap = timeGap;
                    // The spawn point sits spawnDistance + bombSize × 0.35 along the facing; for
                    // example 1.5 + 2 × 0.35 = 2.2 units.
                    var bomb = Instantiate(enemy, new Vector3(transform.position.x + Mathf.Cos(outAngle) * (spawnDistance + bombSize * 0.35f), transform.position.y + Mathf.Sin(outAngle) * (spawnDistance+bombSize*0.35f), 0), Quaternion.identity);
                    
                    sound.mm_bombSpawnSound(new Vector2(transform.position.x, transform.position.y));
                    ((bombenemy)bomb.GetComponent(typeof(bombenemy))).UpdateScale(bombSize);
                    bomb.GetComponent<Rigidbody2D>().AddForce(new Vector2(Mathf.Cos(outAngle) * outForce, Mathf.Sin(outAngle) * outForce));

                    if (!infiniteEnemies) currentEnemyAmount--;

                }
            }

            // Exact equality matters: with infiniteEnemies the count never decrements, so no
            // refill happens.
            if (currentEnemyAmount == 0 && repeating)
            {
                // Casting truncates: 300 − 0.016 = 299.984 becomes 299, so each frame with
                // deltaTime below one removes one unit.
                if (downtime > 0) downtime = (int)(downtime - Time.deltaTime);
                
                if (downtime <= 0)
                {
                    currentEnemyAmount = enemiesToSpawn;
                    downtime = downtimeReset;
                }
            }

        }

    }
	public virtual bool checkForFire ()
    {
        float boxCastScale = 0.3f * transform.localScale.x;
        Vector2 boxSize = new Vector2(boxCastScale, boxCastScale);
        Vector2 origin = new Vector2(transform.position.x, transform.position.y);
        Vector2 direction = new Vector2(Mathf.Cos(outAngle), Mathf.Sin(outAngle));
        RaycastHit2D[] hit;
        // The cast length matches the spawn offset, so it covers the path to where a bomb would
        // appear.
        hit = Physics2D.BoxCastAll(origin, boxSize, 0.0f, direction, spawnDistance + bombSize * 0.35f);
        Debug.DrawRay(origin, direction * spawnDistance, Color.yellow);
        for (int i = 0; i<hit.Length;i++) {
			if ( hit[i].transform.gameObject.tag == "bullet" || hit[i].transform.gameObject.tag == "meltable" || hit[i].transform.gameObject.tag == "stationary" || hit[i].transform.gameObject.tag == "Player" || hit[i].transform.gameObject.tag == "enemy"){
				// Objects with the same name as this spawner, including itself, do not block it.
				if (hit[i].transform.gameObject.name!=gameObject.name) {
                    switchLightObj.setLight(false);
                    return false;
                }
			}
        }
		// An exhausted finite batch reports blocked, turning the light off until the refill.
		if (currentEnemyAmount <= 0 && !infiniteEnemies)
        {
            switchLightObj.setLight(false);
            return false;
        } 

        switchLightObj.setLight(true);
        return true;
    }
}
