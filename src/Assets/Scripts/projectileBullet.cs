/*
 * Fades a spawned bullet in from transparent and resolves what it hits. Start zeroes the sprite
 * alpha and Update raises it each frame. OnTriggerEnter2D kills a Player through its health
 * component, destroys the bullet on the listed obstacle tags, and ignores the enemy stored by
 * SetParentEnemy, which the shooter calls right after spawning it.
 */
using UnityEngine;

[System.Serializable]
public class projectileBullet : MonoBehaviour
{
    private float fadeIn;
    
    private GameObject parentEnemy; //The gameObject of the enemy that shot the projectile
    
    public projectileBullet()
    {
        // Alpha added per frame: starting from 0, about ten frames reach full opacity.
        fadeIn = 0.1f;
    }
    
    public virtual void Start()
    {
        var newColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
        newColor.a = 0;
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = newColor;
    }
    
    public virtual void Update()
    {
        if(((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color.a < 1)
        {
            var newVal = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color.a + fadeIn;
            var newColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
            newColor.a = newVal;
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = newColor;
        }
    }
    
    public virtual void SetParentEnemy(GameObject p)
    {
        parentEnemy = p;
    }
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        //If we have hit the player
        if(coll.gameObject.tag == "Player")
        {
            var playerHealth = (playerHealthSystemJS)coll.gameObject.GetComponent(typeof(playerHealthSystemJS));
            playerHealth.dead();
            Object.Destroy(gameObject);
		} else if (coll.gameObject.tag == "stationary" || coll.gameObject.tag == "bullet" || coll.gameObject.tag == "brick" || coll.gameObject.tag == "DynamicParticle" || coll.gameObject.tag == "conveyor" || coll.gameObject.tag == "rotatingGear" || coll.gameObject.tag == "meltable") {
            Object.Destroy(gameObject);
        } else if (coll.gameObject.tag == "enemy") {
            // Lets the bullet pass through the enemy that fired it, while any other enemy absorbs
            // it.
            if (coll.gameObject != parentEnemy)
            {
                Object.Destroy(gameObject);
            }
        }
	
    }
	public virtual void Main () {}
}
