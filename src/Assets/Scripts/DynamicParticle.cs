/*
 * A physics-driven goo particle whose state sets its gravity scale and which child image is
 * visible. Start gives it a random sideways push and random sound indices. Each physics step,
 * FixedUpdate plays slosh or drip sounds when the velocity changes sharply, pulls SUCKED particles
 * toward the gun model and stretches the image by speed. Sucked checks the gun's storage capacity,
 * strips the physics components and starts a countdown that SuckedScaleDown turns into shrinking.
 * When the countdown ends, SuckedScaleDown sends ammo messages chosen by prevState and destroys
 * the particle. startTime and particleLifeTime are shared by SetState, Sucked and SuckedScaleDown.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DynamicParticle : MonoBehaviour
{

    /// <summary>
    /// SetState casts these values to int to index particleImages, so this order must match that
    /// array; for example, LAVA is 2 and selects particleImages[2].
    /// </summary>
    [System.Serializable]
    public enum STATES
    {
        //start with state names equal to array element #
        WATER, GAS, LAVA, WHITE, SUCKED, NONE, DRAINED
    }

    public STATES currentState = STATES.NONE;
    public STATES prevState = STATES.NONE;
    public GameObject currentImage;
    public GameObject[] particleImages;
    public float GAS_FLOATABILITY = 7.0f;
    public float particleLifeTime = 1.5f;
    /// <summary>
    /// Boxed Time.time value, set when the particle becomes WHITE or is sucked; SuckedScaleDown
    /// unboxes it as the start of its countdown.
    /// </summary>
    private System.Object startTime;
    private float currentTemp;
    public GameObject prefab;
    private GameObject currentBrick;
    public float heatDamage = 0.5f;
    private bool stuckInVaccum;
    /// <summary>
    /// Chosen in Start and passed to the drip sound; the int Random.Range excludes its max, so the
    /// value is 0 to 6 (slosh is 0 to 14).
    /// </summary>
    private int dripIndex;
    private int sloshIndex;
    public Vector2 lastForce;

    protected SoundController sound;

    private float idealScale = 0.8f;
    private float scaleStep = 0.1f;         //how much current particles scale changes when drained
    /// <summary>
    /// While false, MovementAnimation stretches the image each step; when true, it leaves the image
    /// scale alone.
    /// </summary>
    private bool useScale = false;

    //SET GOO TYPE
    public virtual void setType(string gooType)
    {
        // Any string other than "R", including null, gives a white particle.
        if (gooType == "R")
        {
            SetState(STATES.LAVA);
        }
        else
        {
            SetState(STATES.WHITE);
        }
    }


    public virtual void setScaleUp()
    {

    }
                             
	//tell the regular particles what to do
	public virtual void Start () {

        // A sideways push between -0.5 and 0.5, so particles spawned together don't fall in
        // identical columns.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), 0.0f));

		dripIndex = UnityEngine.Random.Range(0, 7);
		sloshIndex = UnityEngine.Random.Range(0, 15);
	
	}

	//used to set new particle state#
	public virtual void SetState(STATES newState) {


		// Setting the current state again does nothing, so a WHITE particle's timer is not
		// restarted.
		if (newState != this.currentState) {
			
			switch (newState) {
			
			case STATES.LAVA:
					gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.3f;
				break;
				
			case STATES.WHITE:
					gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.3f;
					this.startTime = Time.time;
					this.particleLifeTime = 5.0f;
				break;
				
			case STATES.SUCKED:
				break;
				
			// Destroy runs at the end of the frame; the block below skips NONE, so currentState
			// stays unchanged until then.
			case STATES.NONE:
					UnityEngine.Object.Destroy(gameObject);

				break;
				
			};

			if (newState != STATES.NONE) {
				this.currentState = newState;
				currentImage.SetActive (false);
				// If the state has no matching array slot, the exception is swallowed and the
				// previous image is shown again.
				try {
					currentImage = particleImages [(int)currentState];
				} catch(Exception e) {}
				currentImage.SetActive (true);
			}
		}

	}
	
	//constantly running state machine behavior
	public virtual void FixedUpdate () {
		// Sucked removes the Rigidbody2D, so sucked particles skip the sounds here.
		if (GetComponent (typeof(Rigidbody2D)) != null) {
						// This is the change in velocity since the last step. A change of 2.5
						// plays a slosh, 1.5 plays a drip, and 0.8 plays nothing.
						float forceDifference = Vector2.Distance (lastForce, gameObject.GetComponent<Rigidbody2D> ().velocity);
						if (forceDifference > 2) {
								ObjectManager.scr_sound.mm_sloshSound (sloshIndex, gameObject.transform.position);
						} else if (forceDifference > 1) {
								ObjectManager.scr_sound.mm_dripSound (dripIndex, gameObject.transform.position);
				}
				// Stored after the comparison, so the next step measures against this step's
				// velocity.
				lastForce = gameObject.GetComponent<Rigidbody2D> ().velocity;
		}
		if (currentState == STATES.SUCKED) {
				// Moves at most 0.1 units per physics step toward the gun.
				transform.position = Vector2.MoveTowards(transform.position, ObjectManager.scr_gun.gunModel.position, 0.1f);
				this.SuckedScaleDown();								
        }
		
		MovementAnimation();

    }

        public virtual void MovementAnimation()
        {
        if(!useScale)
        {
            if (currentState == STATES.DRAINED)
                return;

            if (!this.GetComponent(typeof(Rigidbody2D)))
                return;

            Vector3 stretch = new Vector3(1.0f, 1.0f, 1.0f);

            // A horizontal speed of 4 gives an x scale of 1 + 4/8 = 1.5; vertical speed goes into
            // z, and y stays 1.
            stretch.x += (Mathf.Abs(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.x)) / 8;
            stretch.z += (Mathf.Abs(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.y)) / 8;
            stretch.y = 1;
            currentImage.gameObject.transform.localScale = stretch;
        }

    }

    //puts the particle into a vacuum standstill, and scales it appropriately
    public virtual void SuckedScaleDown() {
		// t falls from 1 to 0 over particleLifeTime; with the 0.3 s from Sucked, 0.15 s elapsed
		// gives t = 0.5, or half size.
		var t = 1.0f - ((Time.time - (float)startTime) / particleLifeTime);
		var newScale = Vector2.one;
		
		if (t < 0.0f) {
			// prevState must be set before the SUCKED state, which Sucked does, or no ammo message
			// is sent.
			if(prevState == STATES.LAVA){
            	ObjectManager.scr_gun.SendMessage("increaseRedAmmo");
            	ObjectManager.scr_gun.SendMessage("switchToRed");
			}
			else if(prevState == STATES.WHITE){
				ObjectManager.scr_gun.SendMessage("increaseWhiteAmmo");
			}

			UnityEngine.Object.Destroy(gameObject);
		} else {
		
			newScale.x = t;
			newScale.y = t;
		
			this.transform.localScale = newScale;
		}
	}

	//scale down when drained
	public virtual void DrainScaleDown() {
		// Subtracts scaleStep from x and then from y on each call; the particle is destroyed once
		// x reaches zero or below.
		float curScale = gameObject.transform.localScale.x - scaleStep;
		Vector3 scaleTemp = gameObject.transform.localScale;
		scaleTemp.x = curScale;
		gameObject.transform.localScale = scaleTemp;
		curScale = gameObject.transform.localScale.y - scaleStep;
		scaleTemp = gameObject.transform.localScale;
		scaleTemp.y = curScale;
		gameObject.transform.localScale = scaleTemp;
		
		if(gameObject.transform.localScale.x <= 0){
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual void OnCollisionEnter2D(Collision2D other){
        // A white particle touching a lava particle becomes lava itself.
        if (currentState == STATES.WHITE && other.gameObject.tag == "DynamicParticle") {
			DynamicParticle particleScript = (DynamicParticle)other.gameObject.GetComponent(typeof(DynamicParticle));
			if (particleScript.currentState == STATES.LAVA) {
				this.setType("R");
			}
		}
	}

	//suckied into the gun
	public virtual void Sucked() {
        if (currentState != STATES.SUCKED) {
            bool passedSuck = false;
            // Only WHITE counts against white capacity; every other state counts against red.
            if(currentState == STATES.WHITE )
            {
                if(ObjectManager.scr_gunGooStorage.tempWhite < ObjectManager.scr_gunGooStorage.maxWhite)
                {
                    passedSuck = true;
                    ObjectManager.scr_gunGooStorage.tempWhite++;

                }
            }
            else if(ObjectManager.scr_gunGooStorage.tempRed < ObjectManager.scr_gunGooStorage.maxRed)
            {
                passedSuck = true;
                ObjectManager.scr_gunGooStorage.tempRed++;

            }

            if(passedSuck)
            {
                // Records what was sucked so SuckedScaleDown knows which ammo to grant.
                prevState = currentState;
                currentState = STATES.SUCKED;
					
                this.startTime = Time.time;
                this.particleLifeTime = 0.3f;

                // Removing the collider and rigidbody stops collisions and makes FixedUpdate skip
                // the sound block and MovementAnimation.
                UnityEngine.Object.Destroy ((Collider2D)GetComponent (typeof(Collider2D)));
                UnityEngine.Object.Destroy ((Rigidbody2D)GetComponent (typeof(Rigidbody2D)));
                base.tag = "ParticleInside";
            }

            
        }
	}
	
	//drained like a can of soda
	public virtual void Drained(){
		UnityEngine.Object.Destroy(gameObject);
	}
}
