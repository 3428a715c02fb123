using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class projectileEnemy : generalEnemy, enemy
{
    private bool fuse; //If the fuse is lit
    
    public Transform bullet; //The bullet to fire (Make it a child so we can move its position!)
    public float bulletSpeed; //The speed to fire the bullet at
    public float attackCD; //The cd on the bullet
    public bool headIsWhite = true; //If the head produced by dying is white
    public Transform projectileHead; //The head the enemy drops when they die
    public float headForce = 1000; //The force on the head dropped
    
    private float currentCD; //The current cooldown
    public virtual void Awake()
    {
        currentCD = 0;
        player = GameObject.Find ("Player");
        sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
        foreach (var gun in transform)
        {
            // Iterating a Transform walks its children, so the last child becomes turretGun. With
            // no children, turretGun stays null.
            turretGun = (Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(gun, typeof(Transform));
        }
    }
    private Transform turretGun; //Points turret to the correct spot
    private GameObject player;
    private SoundController sound;

    public virtual void Update()
    {
        //Update Rotation
        if(enemyActive)
		{
	        rotateGun();
			
	        if(awakeCheck())
			{
	            currentCD -= Time.deltaTime;
	            // Awake sets currentCD to 0, so the first shot comes on the first awake frame.
	            // After that, shots are attackCD seconds apart.
	            if(currentCD <= 0)
	            {
	                currentCD = attackCD;
	                attackPlayer();
	            }
			}
		}
    }
    
    public override void attackPlayer()
    {
		
		sound.mm_enemyShootSound(new Vector2(transform.position.x, transform.position.y));
		
        float angle = this.getAngle();
        
        //Firing the bullet at the right angle
        float x = Mathf.Cos(angle * Mathf.PI/180);
        float y = Mathf.Sin(angle * Mathf.PI/180);
        // res is a unit vector in the enemy's local frame. TransformDirection turns it into world
        // space, which is why getAngle subtracts the enemy's own rotation.
        Vector2 res = new Vector2(x, y);
        
        //Instantiate the bullet
        var spawnedBullet = (Transform)Object.Instantiate(bullet, new Vector2(turretGun.transform.position.x, turretGun.transform.position.y), Quaternion.identity);
        ((Rigidbody2D)spawnedBullet.GetComponent(typeof(Rigidbody2D))).velocity = transform.TransformDirection(res * bulletSpeed);
        //Tell the bullet who shot it
        var bulletScript = (projectileBullet)spawnedBullet.GetComponent(typeof(projectileBullet));
        // Tells the bullet who fired it, so the bullet skips its collision with this enemy.
        bulletScript.SetParentEnemy(gameObject);
	
    }
    
    public virtual void rotateGun()
    {
        turretGun.localEulerAngles = new Vector3(0, 0, getAngle());
    }
    
    public virtual float getAngle()
    {
        //Getting the TANgent
        Vector2 relative = new Vector2(0, 0);
        relative.x = player.transform.position.x - transform.position.x;
        relative.y = player.transform.position.y - transform.position.y;
        // Atan only covers -90..90 degrees, so the 180 added below handles the left half. Example:
        // relative (-1, 1) gives atan(-1) = -45, then 135. If x is 0, y/x is ±infinity and Atan
        // gives ±90. If both are 0, the result is NaN.
        float angle = Mathf.Atan(relative.y / relative.x) * 180 / Mathf.PI;
        //To handle negative x-values
        if(relative.x < 0)
        {
            angle += 180;
        }
        
        // The result is relative to the enemy's own z rotation. It is used directly as turretGun's
        // local angle and as the local firing direction.
        angle -= transform.localEulerAngles.z;
        
        return angle;
    }
    
	
    public override IEnumerator die()
    {
		//Sounds
		sound.mm_objectPopSound(new Vector2(transform.position.x, transform.position.y));
		sound.mm_projectileDeathSound(new Vector2(transform.position.x, transform.position.y));
		
        //Get the degrees away from the enemy we was spawned in (to drop it straight down)
        float degrees = manhattanDis();
        // The gun position and rotation are read before the Destroy call. The head spawns where
        // the gun was.
        float xPos = turretGun.transform.position.x;
        float yPos = turretGun.transform.position.y;
        float offset = gameObject.transform.localEulerAngles.z;
        float realD = gameObject.transform.localEulerAngles.z * Mathf.PI/180;
        // Adding the enemy's rotation back turns the local aim angle into a world angle for the
        // head.
        float facing = getAngle() + offset;
        
        //Release the liquid mass in gun
        ((GooExplosion)GetComponent(typeof(GooExplosion))).Explode();
        
        //Make invisible
        Object.Destroy(gameObject);
        
        //Spawn the head
        var spawnedHead = (Transform)Object.Instantiate(projectileHead, new Vector2(xPos, yPos), Quaternion.identity);
        spawnedHead.localEulerAngles = new Vector3(0, 0, facing);
        // (-sin, cos) of the enemy's z angle is its local up. At 0 degrees the force is (0,
        // headForce). At 90 degrees it is (-headForce, 0).
        spawnedHead.GetComponent<Rigidbody2D>().AddForce(new Vector2(Mathf.Sin(realD) * headForce * -1 ,Mathf.Cos(realD) * headForce));
        
        if (!headIsWhite)
        {
            // A non-white head swaps the red and white starting amounts of its goo. The sprite is
            // then refreshed so it matches the new amounts.
            var headExplosion = (GooExplosion)spawnedHead.GetComponent(typeof(GooExplosion));
            var keep = headExplosion.startingRed;
            headExplosion.startingRed = headExplosion.startingWhite;
            headExplosion.startingWhite = keep;
            var headSprite = (MeltableSprite)spawnedHead.GetComponent(typeof(MeltableSprite));
            headSprite.changeSpriteBaseOnGooAmount();
        }
	
		// die does no waiting; it finishes at once and returns an empty enumerator.
		return UnityRuntimeServices.EmptyEnumerator;
    }
}
