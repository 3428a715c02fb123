/*
 * A goo brick that flies as a projectile, sticks in place, and melts back into a goo particle.
 * Awake caches the SpriteRenderer before Start applies gooType, so SetBrickType relies on Awake
 * having run. Hitting a stationary or spike object retags it stationary and removes its
 * Rigidbody2D. A Melter trigger, a lava particle or reaching meltingTemperature calls MeltBrick,
 * which spawns a DynamicParticle of the same type and destroys the brick. Its tag doubles as its
 * state.
 */
using UnityEngine;

public class BrickBehaviour : MonoBehaviour {


	public DynamicParticle dynamicParticle;
	public float heatDamage = .25f;
	public Sprite redSolidSprite;
	public Sprite blueSolidSprite;
	public Sprite whiteSolidSprite;
	public Sprite killSprite;
	private SolidType currentSolidType;
	public string gooType;
	private DynamicParticle currentParticle;
	private float meltingTemperature=100;
	private float currentTemperature;
	private float colliderTemperature;
	private float conductivity=.25f;
	private float bumpDist = .25f;
	private SpriteRenderer spriteRenderer;
	private bool melted;

	/// <summary>
	/// Any string other than R, B or W, including null, becomes the kill type K.
	/// </summary>
	public virtual void SetBrickType(string type){
		if(type=="R"){
			spriteRenderer.sprite=redSolidSprite;
			gooType	= "R";
		}else if(type =="B"){
			spriteRenderer.sprite = blueSolidSprite;
			gooType="B";
		}else if(type=="W"){
			gooType="W";
			spriteRenderer.sprite = whiteSolidSprite;
		}else{
			gooType="K";
			spriteRenderer.sprite = killSprite;
		}
	}
	public virtual void SetStationary(bool status){
		// The tag is reset to bullet first, so false marks a moving projectile and true overrides
		// it to stationary.
		gameObject.tag="bullet";
		if(status){
			gameObject.tag = "stationary";
			Destroy ((Rigidbody2D) gameObject.GetComponent(typeof(Rigidbody2D)));
		}
	}
	public virtual bool GetStationary(){
		return gameObject.tag=="stationary";
	}
	
	// Use this for initialization
	public virtual void Start () {
		if(gooType!=string.Empty)
		SetBrickType(gooType);
	
	}
	
	public virtual void Awake(){
		spriteRenderer = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		//check to see if they should melt
		if(currentTemperature>= meltingTemperature)
			MeltBrick();
	}
	
	public virtual void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag.Equals ("Melter"))
			MeltBrick ();

		// Only a brick without one of the listed special tags is relabelled brick, and contact
		// with the Player never changes it.
		if(col.gameObject.tag!="Player" && gameObject.tag!="stationary" 
		   && gameObject.tag!="spike" && gameObject.tag!="air" 
		   && gameObject.tag!="sucker" && gameObject.tag!="bullet"){
			Debug.Log("TRIGGER: " +gameObject.tag);
			gameObject.tag="brick";
		}
	}
	
	public virtual void MeltBrick(){
		// Guards against spawning a second particle when several melt triggers fire before the
		// destroy takes effect.
		if(melted)
			return;
		melted = true;
		currentParticle = ((DynamicParticle)Object.Instantiate(dynamicParticle,
		                                                       new Vector3(transform.position.x,
		                                                                   transform.position.y,
		                                                                   transform.position.z),
		                                                       Quaternion.identity)); 
		currentParticle = (DynamicParticle)currentParticle.GetComponent(typeof(DynamicParticle));
		currentParticle.setType(gooType);
		
		Destroy(gameObject);
		// Unity defers Destroy to the end of the frame, so the Rigidbody2D can still be read here;
		// the particle gets half the brick's velocity, e.g. (4, -2) becomes (2, -1). Stationary
		// bricks have no Rigidbody2D.
		if(gameObject.tag!="stationary")
			((Rigidbody2D)currentParticle.GetComponent(typeof(Rigidbody2D))).velocity = new Vector2(((Rigidbody2D)this.gameObject.GetComponent(typeof(Rigidbody2D))).velocity.x/2,
		                                                                                 ((Rigidbody2D)this.gameObject.GetComponent(typeof(Rigidbody2D))).velocity.y/2);
		if(ObjectManager.scr_sound!=null)
			ObjectManager.scr_sound.mm_meltedSound(
				new Vector2(this.transform.position.x, this.transform.position.y));
	}	
	
	public virtual void TransferHeat(){
		// Moves temperature a quarter of the way toward colliderTemperature per call: starting at
		// 0 toward 200 gives 50, then 87.5.
		currentTemperature += conductivity*(colliderTemperature - currentTemperature);
	}

	public virtual void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag=="stationary" || coll.gameObject.tag=="spike")
		if(gameObject.tag!="stationary"){
				if(ObjectManager.scr_sound!=null)
					ObjectManager.scr_sound.mm_stickSound(
						new Vector2(this.transform.position.x, this.transform.position.y));
				SetStationary(true);
				return;
		}
		if(coll.gameObject.tag!="Player" && gameObject.tag!="stationary" 
		         && gameObject.tag!="spike" && gameObject.tag!="air" 
		         && gameObject.tag!="sucker" && gameObject.tag!="bullet"){
			
			Debug.Log("COLLISION: " +gameObject.tag);
			gameObject.tag="brick";
		}
		
	}

	public virtual void OnCollisionStay2D(Collision2D other){
		if(other.gameObject.tag=="DynamicParticle"){
			DynamicParticle dp = (DynamicParticle)other.gameObject.GetComponent(typeof(DynamicParticle));
			if(dp.currentState == DynamicParticle.STATES.LAVA)
				MeltBrick();
		}
	}
}
