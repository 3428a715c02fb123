using UnityEngine;
using System;
using UnityScript.Lang;

/// <summary>
/// General enemy.
/// </summary>
[Serializable]
public class generalEnemy : MonoBehaviour
{
    /// <summary>
    /// The awake distance.
    /// </summary>
    public float awakeDis;

    /// <summary>
    /// The player position.
    /// </summary>
    protected GameObject playerPos;

    /// <summary>
    /// The move around distance.
    /// </summary>
    public float moveAroundDis;

    /// <summary>
    /// The max speed.
    /// </summary>
    public float maxSpeed;

    /// <summary>
    /// The move temporary.
    /// </summary>
    public float moveTemp;

    /// <summary>
    /// The acceleration.
    /// </summary>
    public float acceleration;

    /// <summary>
    /// The move threshold.
    /// </summary>
    public float moveThreshold;

    /// <summary>
    /// The jump.
    /// </summary>
    public bool jump;

    /// <summary>
    /// The air speed.
    /// </summary>
    public float airSpeed;
    protected float lastY;
    protected bool enemyActive;

    /// <summary>
    /// The red threshold.
    /// </summary>
    public int redThreshold = 1;
    
    /// <summary>
    /// The white threshold.
    /// </summary>
    protected int whiteThreshold = 10;

    /// <summary>
    /// The blue threshold.
    /// </summary>
    protected int blueThreshold = 10;

    /// <summary>
    /// The dead.
    /// </summary>
    public bool dead;

    /// <summary>
    /// The absorbs goo.
    /// </summary>
    public bool absorbsGoo = true;

    /// <summary>
    /// The slowest speed that the AI will ever go.
    /// </summary>
    public int slowestSpeed = 1;

    /// <summary>
    /// The amount the enemy slows by when it is touching white goo.
    /// </summary>
    public float whiteSlowing = 0.35f;

    /// <summary>
    /// Touchings the white amount. Represents how quickly the enemy falls out of an
    /// existing white goo that is currently touching it.
    /// </summary>
    private int touchingWhiteAmount = 0;

    // Use this for initialization
    public virtual void Start()
    {
       
        // Found by name once. If there is no Player, manhattanDis returns 0 and awakeCheck always
        // passes.
        playerPos = GameObject.Find("Player");
        // moveTemp starts as a copy of moveAroundDis.
        moveTemp = moveAroundDis;
        // Set here, so an enemy does nothing before Start runs. Lava clears it.
        enemyActive = true;
    }

    // Update is called once per frame
    public virtual void Update()
	{
	
    }

    public virtual void attackPlayer()
	{
    }

    public virtual void runToPlayer()
	{
        Rigidbody2D body = (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
        // Only the sign of the gap matters. Each call adds one acceleration step toward the
        // player, capped at maxSpeed either way. For example, vx 3, acceleration 1 and max 3.5
        // give 3.5.
        float dir = Mathf.Sign(playerPos.transform.position.x - transform.position.x);
        // Vertical velocity is kept, so gravity and jumps still apply.
        body.velocity = new Vector2(Mathf.Clamp(body.velocity.x + dir * acceleration, -maxSpeed, maxSpeed), body.velocity.y);
    }

    public virtual void moveAround()
	{
    }

    public virtual void touchingWhite()
	{
        touchingWhiteAmount++;
    }

    public virtual void jumpAndBlow()
	{
    }

    /// <summary>
    /// Manhattans the distance.
    /// </summary>
    /// <returns>
    /// The distance.
    /// </returns>
    public virtual float manhattanDis()
	{
        if (playerPos != null)
        {
            // Straight-line distance in x and y; z is dropped by the Vector2 conversion.
            return Vector2.Distance(playerPos.transform.position, transform.position);
        }
        else
        {
            // No player counts as distance 0, that is, as close as possible.
            return 0;
        }
    }

    /// <summary>
    /// Awakes the check.
    /// </summary>
    /// <returns>
    /// The check.
    /// </returns>
    public virtual bool awakeCheck()
	{
        float dis = manhattanDis();
        // Strictly less, so an enemy exactly awakeDis away stays asleep.
        if (dis < awakeDis)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D coll)
	{
        if (coll.gameObject.tag == "DynamicParticle")
         {
            // Only lava particles kill; other goo states pass.
            if (((DynamicParticle)coll.gameObject.GetComponent(typeof(DynamicParticle))).currentState == DynamicParticle.STATES.LAVA)
            {
                // Cleared before die() starts, so subclass Update stops attacking and the Player
                // branch below cannot start die() again.
                enemyActive = false;
                StartCoroutine( (die()));
            }

        }

        // Touching the player kills the enemy itself. dead and enemyActive guard against a repeat.
        if (coll.gameObject.tag == "Player" && enemyActive && !dead)
        {
            StartCoroutine( (die()));
        }
    }

    /// <summary>
    /// Die this instance.
    /// </summary>
    public virtual System.Collections.IEnumerator die()
	{
        // Base enemies do nothing on death; subclasses override this.
        yield break;
    }
}
