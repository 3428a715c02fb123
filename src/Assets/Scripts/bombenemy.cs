using UnityEngine;
using System.Collections;

[System.Serializable]
public class bombenemy : generalEnemy, enemy
{
    public bool fuse; //Lit once we have jumped at the player

    public override void Update()
    {
        //Attack while we are active, alive and the player is close enough to wake us
        if (enemyActive && !dead && awakeCheck())
        {
            attackPlayer();
        }
    }

    public override void attackPlayer()
    {
        runToPlayer();

        // Once it is within moveThreshold it jumps, and runToPlayer keeps it chasing until the
        // fuse ends.
        if (manhattanDis() <= moveThreshold)
            jumpAndBlow();
    }

    public override void jumpAndBlow()
    {
        if (!fuse) //Only the first time
        {
            // Set before the jump and the timer, because attackPlayer calls this every frame while
            // in range. Without it the jumps and fuse timers would stack.
            fuse = true;
            ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).AddForce(new Vector2(0, airSpeed));
            StartCoroutine(blowAfterFuse());
        }
    }

    public virtual IEnumerator blowAfterFuse()
    {
        yield return new WaitForSeconds(0.5f); //The lit fuse burns a moment before we blow
        StartCoroutine(die());
    }

    public override IEnumerator die()
    {
        if (!dead) //If we weren't already dead, we is now
        {
            // Set first, so a later die() from a collision or from the fuse does nothing.
            dead = true;

            if (ObjectManager.scr_sound != null)
                ObjectManager.scr_sound.mm_explosionSound(new Vector2(transform.position.x, transform.position.y));

            GooExplosion explosion = (GooExplosion)GetComponent(typeof(GooExplosion));
            if (explosion != null)
                explosion.Explode();

            Object.Destroy(gameObject);
        }

        yield break;
    }

    public virtual void UpdateScale(float size)
    {
        // Adds size to x and y and leaves z alone, so a negative size shrinks it. For example,
        // scale (1,1,1) with size 0.5 becomes (1.5,1.5,1).
        transform.localScale = new Vector3(transform.localScale.x + size, transform.localScale.y + size, transform.localScale.z);
    }
}
