/*
 * A goo-filled object that pops when it touches a Melter trigger or takes enough lava particles.
 * On start it scales its GooExplosion radius, goo amounts and body mass by its vertical scale. die
 * runs at most once: it plays a pop sound, lets GooExplosion release the goo and destroys the
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class MeltableSprite : MonoBehaviour
{
	/// <summary>
	/// Lava particles absorbed so far, compared with redThreshold.
	/// </summary>
	private int redCarried;

	public int redThreshold = 1;

	protected GameObject soundObj;

	protected SoundController sound;

	public Sprite redSprite;

	public Sprite whiteSprite;

	private SpriteRenderer spriteRenderer;

	/// <summary>
	/// Guards die, because a trigger and a collision can both fire before Destroy takes effect at
	/// the end of the frame.
	/// </summary>
	private bool melted;

	public virtual void Start()
	{
		soundObj = GameObject.Find("SoundControllerObj");
		sound = (SoundController)soundObj.GetComponent(typeof(SoundController));
		// The sprite is picked before the scaling in the lines below. Mass is scaled by y + 0.075:
		// scale 2 turns mass 1 into 2.075 and startingRed 5 into 10, and fractions are truncated.
		changeSpriteBaseOnGooAmount();
		((GooExplosion)GetComponent(typeof(GooExplosion))).radius = ((GooExplosion)GetComponent(typeof(GooExplosion))).radius * gameObject.transform.localScale.y;
		((GooExplosion)GetComponent(typeof(GooExplosion))).startingRed = (int)(((GooExplosion)GetComponent(typeof(GooExplosion))).startingRed * gameObject.transform.localScale.y);
		((GooExplosion)GetComponent(typeof(GooExplosion))).startingWhite = (int)(((GooExplosion)GetComponent(typeof(GooExplosion))).startingWhite * gameObject.transform.localScale.y);
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).mass = ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).mass * (gameObject.transform.localScale.y + 0.075f);
	}

	public virtual void changeSpriteBaseOnGooAmount()
	{
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		// Red is shown only when there is strictly more red; a tie shows white.
		if (((GooExplosion)GetComponent(typeof(GooExplosion))).startingWhite < ((GooExplosion)GetComponent(typeof(GooExplosion))).startingRed)
		{
			spriteRenderer.sprite = redSprite;
		}
		else
		{
			spriteRenderer.sprite = whiteSprite;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("Melter"))
		{
			die();
		}
	}

	public virtual void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "DynamicParticle" && ((DynamicParticle)other.gameObject.GetComponent(typeof(DynamicParticle))).currentState == DynamicParticle.STATES.LAVA)
		{
			redCarried++;
			UnityEngine.Object.Destroy(other.gameObject);
			// With the default threshold of 1, the first lava particle pops the object.
			if (redCarried >= redThreshold)
			{
				die();
			}
		}
	}

	public virtual void die()
	{
		if (melted)
		{
			return;
		}
		melted = true;
		sound.mm_objectPopSound(new Vector2(transform.position.x, transform.position.y));
		((GooExplosion)GetComponent(typeof(GooExplosion))).Explode();
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
