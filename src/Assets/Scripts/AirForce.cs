/*
 * Pushes particles, enemies and meltable objects with a Rigidbody2D on entering this trigger and
 * on every physics step they stay inside it, using force settings read from the player's Gun. The
 * upward force is a constant for each kind of object. The horizontal force depends on the object's
 * distance from the player and is scaled by the gun's horizontal aim.
 */
using UnityEngine;

public class AirForce : MonoBehaviour {
//this script implements air forces! (from the gun)

	protected GameObject player;
	private float Xpower;
	private float Ypower;
	private float endY;
	private float Xdiff;
	private float Ydiff;
	private float lifetime;
	private Gun gunObj;
	private float xvsY;
	private float airForce;

	public AirForce(){
		lifetime = 2;
	}

	// Use this for initialization
	public virtual void Start () {
		player = GameObject.Find("Player");
		gunObj = ((Gun) player.GetComponentInChildren(typeof(Gun)));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}

	public virtual void applyCollision(Collider2D col){
		if(col.gameObject.tag.Equals("DynamicParticle") || col.gameObject.tag.Equals("enemy") || col.gameObject.tag.Equals("meltable"))
			if(col.gameObject.GetComponent<Rigidbody2D>()!=null){

				float x = col.gameObject.transform.position.x;
			 	float px = player.transform.position.x;
				//distance between x, px
				Xdiff = Mathf.Abs(px - x);
				// Xdiff becomes |3 - distance|: an object 1 unit from the player gets 2, one 3
				// units away gets 0, and one 5 units away gets 2 again.
				Xdiff = 3-Xdiff;
				
				Xdiff = Mathf.Abs (Xdiff);
				
				// Negated when the object is left of the player, so the sideways push points away
				// from the player.
				if (px> x)
					Xdiff *= -1;
				
				if(col.gameObject.tag.Equals("DynamicParticle")){
					Xpower = gunObj.particleSideAirForce;
					Ypower = gunObj.particleUpAirForce;
				}
				else if(col.gameObject.tag.Equals("enemy")){
					Xpower = gunObj.enemySideAirForce;
					Ypower = gunObj.enemyUpAirForce;
				}else{
					Xpower = gunObj.objectSideAirForce;
					Ypower = gunObj.objectUpAirForce;
				}
				Xpower = Xdiff * Mathf.Abs (gunObj.getNormalX()) * Xpower;

				col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(Xpower,Ypower));
		}
		
		
		
	}

	public virtual void OnTriggerEnter2D(Collider2D col){
		
		applyCollision(col);

	}

	public virtual void OnTriggerStay2D(Collider2D col){
		applyCollision(col);
	}
}// end main
