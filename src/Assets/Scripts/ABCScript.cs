/*
 * A lettered block whose sprite index is its letter's offset from "A" and whose color follows the
 * attached GooExplosion's starting amounts. It dies on a Melter trigger or after absorbing enough
 * lava particles. Dying plays a pop sound at its position, calls Explode and destroys the object.
 */
using UnityEngine;

public class ABCScript : MonoBehaviour {

	private int redCarried;
	public int redThreshold = 1;
	public string letter = "A";
	private string baseLetter = "A";
	protected GameObject soundObj;
	protected SoundController sound;
	public Sprite[] RedSprites;
	public Sprite[] WhiteSprites;
	private SpriteRenderer spriteRenderer;
	private int intValue;
	private int baseIntValue;


	// Use this for initialization
	public virtual void Start () {
		soundObj = GameObject.Find ("SoundControllerObj");
		sound = (SoundController)soundObj.GetComponent (typeof(SoundController));
		// Subtracting the character codes gives the sprite index: letter "C" yields 67 - 65 = 2,
		// the third sprite, so both sprite arrays need an entry at that index.
		intValue = letter[0];
		baseIntValue = baseLetter[0];
		intValue -= baseIntValue;
		changeSpriteBaseOnGooAmount ();
	}

	public virtual void changeSpriteBaseOnGooAmount(){
		spriteRenderer = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
		// Red sprites are used only when starting red strictly exceeds starting white; equal
		// amounts pick the white sprite.
		if (((GooExplosion)this.GetComponent(typeof(GooExplosion))).startingWhite <((GooExplosion)this.GetComponent(typeof(GooExplosion))).startingRed)
			spriteRenderer.sprite = RedSprites [intValue];
		else
			spriteRenderer.sprite = WhiteSprites [intValue];
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag.Equals ("Melter"))
			die ();
	}

	public virtual void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "DynamicParticle") {
			if (((DynamicParticle)other.gameObject.GetComponent (typeof(DynamicParticle))).currentState == DynamicParticle.STATES.LAVA) {
				// Each lava particle counts once and is destroyed on contact; with the default
				// threshold of 1 the first one kills the block.
				redCarried++;
				Destroy (other.gameObject);
				if (redCarried >= redThreshold)
					die ();
			}
		}
	}

	public virtual void die(){
		sound.mm_objectPopSound (new Vector2 (this.transform.position.x, this.transform.position.y));
		((GooExplosion)this.GetComponent(typeof(GooExplosion))).Explode();
		Destroy (gameObject);
	}
}
