using UnityEngine;

[System.Serializable]
public class playerHealthSystemJS : MonoBehaviour
{
	public bool useSaves;
	public bool clearSaves;
	private float maxHealth;
	
	public float curHealth;
	
	private float maxHeat; //Max heat - always set to 100
	public float curHeat; //Cur heat - read by other scripts
	
	private object healLength; //Used to track health bar size
	private object heatMeter;  //Used to track heat bar size
	public int coolDownSpeed = -12; //how fast heat dissapears
	
	public Texture imgHealth; //Display the health indicator
	public Texture imgHeat;   //Display the heat indicator
	public Texture imgTherm;
	public Texture imgThermShadow;
	
	public bool isdead; //checks to see if the player is dead
	public bool overHeated; //checks to see if the player overheated
	public int maxHoldOverheat = 10; //The maximum amount of held mass that counts towards overheating
	public float holdOverheat = .15f; //How fast will holding goo cause an overheat
	public float touchingHeat = .3f; //How fast will Touching hot goo cause an overheat
	public float solidHeat = .40f;
	private bool touchingSolid = false;
    
    private GameObject animationObj;
    private GameObject gunModelObj;
    private NonPhysicsPlayerTester movement;
	 
	//Start
	public virtual void Start()
	{ 
		//Check if we need to erase saves for whatever reason - on levels after the first
		if (clearSaves) 
        {
			ProgressAndPrefs.setLevelStart(1);    
        }
        
        
		//Setup heat bars 
		maxHealth = 100; 
		// The caps and meters below are scaled against these values.
		maxHeat = 100;
		isdead = false;
		healLength = Screen.width / 3;
		heatMeter = Screen.width / 3;

		//Get the aminationObj
		animationObj = GameObject.Find("Player/character/U_Char");
		
        //Get the gun model
        gunModelObj = GameObject.Find("GunModel");
		
		//Make sure we have our movement component
		movement = (NonPhysicsPlayerTester)GetComponent(typeof(NonPhysicsPlayerTester));
	}
	
	//Called at game start and new level start to use saves on player heat - only used on level loads, not respawn
	public virtual void movePlayerStart(bool useCheckpoint)
	{
		
	    //If we are given the ok to use saves
        if (useSaves)
		{
			//Load from checkpoint if we have one
			if (useCheckpoint)
			{
				
				//Move player X direction
				var playerXPosSave = PlayerPrefs.GetFloat("XPosition");
				// Vector3 is a struct, so the position is copied, changed and assigned back.
				// Assigning transform.position.x directly does not compile.
				var positionWithNewX = gameObject.transform.position;
				positionWithNewX.x = playerXPosSave;
				gameObject.transform.position = positionWithNewX;
				
				//Move player Y direction
				var playerYPosSave = PlayerPrefs.GetFloat("YPosition");
				// A missing saved key reads as 0.
				var positionWithNewY = gameObject.transform.position;
				positionWithNewY.y = playerYPosSave;
				gameObject.transform.position = positionWithNewY;
			}
			else 
			{
					//Move player X direction
					var startDoorXPos = GameObject.Find("startDoor").transform.position.x;
					// Without a checkpoint the player starts at startDoor, in x and y only.
					var positionWithNewX = gameObject.transform.position;
					positionWithNewX.x = startDoorXPos;
					gameObject.transform.position = positionWithNewX;
				
					//Move player Y direction
					var startDoorYPos = GameObject.Find("startDoor").transform.position.y ;
					var positionWithNewY = gameObject.transform.position;
					positionWithNewY.y = startDoorYPos;
					gameObject.transform.position = positionWithNewY;
			}
		} 
	}
	
	//FixedUpdate
	public virtual void FixedUpdate()
	{
		//Reset touching solid
		touchingSolid = false;

		//Cool down over time
		increaseHeat(Time.deltaTime * coolDownSpeed); 

		// Held red goo heats every step, counting at most maxHoldOverheat units. For example, 10
		// red at 0.15 adds 1.5 heat per step.
		var redStorage = ObjectManager.scr_gunGooStorage.red;
		if(redStorage > maxHoldOverheat)
		{
			redStorage = maxHoldOverheat;
		}
		if(movement.isControllable) increaseHeat(redStorage * holdOverheat); 

		//If YOu're dead..DiE
		if(isdead)
		{
			var gameManager = GameObject.Find("GameManager");
			// Sent again on every physics step while isdead stays true.
			gameManager.SendMessage("PlayerDied");
		}
	}
	
	//Return current heat
	public virtual float getHeat()
	{
		return curHeat;
	}
	
	//Increase current heat by adj
	public virtual void increaseHeat(float adj)
	{ 
		//Make sure we are controllable and not dying
		if (!((NonPhysicsPlayerTester)GetComponent(typeof(NonPhysicsPlayerTester))).isControllable && adj > 0)
        {
			// While the player is not controllable, heat can still fall but never rise.
			return;
        }
        
		//Heat by that amount unless it was touching solid, in which case we want
		//To heat by a set amt
		if (adj == 999 && !touchingSolid)
		{
			curHeat = curHeat + solidHeat; 
			touchingSolid = true;
		}
		else if (adj != 999)
        {
			curHeat = curHeat + adj;
        }
        
		//cap heat between 0 and max
		if (curHeat < 0)
		{
			curHeat = 0;
		}
		// Going over the max clamps heat to max, then overheats and kills. Reaching exactly max
		// does neither.
		if (curHeat > maxHeat)
		{
			curHeat = maxHeat;
			overHeat();
			dead();
		}
        
        
		//manipulate the heat meter to reflect the current heat
        heatMeter = (-1 * ( (Screen.height / 3) * (curHeat / maxHeat) ) / 1.65f) ;
		
		//adjust the redSound
		ObjectManager.scr_sound.mm_redVol(curHeat/ maxHeat);
	}
   
	
	//decreases health by adjusting curHealth by abj amount
	public virtual void AdjustcurHealth(int adj)
	{
		//take the adjustment and add it to the player's health
         curHealth -= adj;

		//cap health between 0 and 100
		if (curHealth < 0)
		{
			// Clamped to 0 through maxHealth. adj is subtracted, so a negative adj heals.
			curHealth = 0;
		}
		if (curHealth > maxHealth)
		{
			curHealth = maxHealth;
		}

		//if our max health is somehow less than 1 then maxHealth = 1
		if (maxHealth < 1)
		{
			maxHealth = 1;
		}
		
		//if our health is less than 0 - die
		if (curHealth <= 0 && !isdead)
		{
			// dead() checks isdead as well, so death runs once.
			dead();
		}
		
		//manipulate our health meter to reflect player's health
        healLength = Screen.width / 2 * (curHealth / maxHealth);
	}
	
    public virtual void RespawnPlayer()
    {
        // Loads scene index 0 of the build, not a checkpoint.
        Application.LoadLevel(0);
    }

    public virtual void dead()
	{
		// Runs only once, and only while the player is controllable.
		if (!isdead && ((NonPhysicsPlayerTester)GetComponent(typeof(NonPhysicsPlayerTester))).isControllable)
		{
			// Set first, so calls made during the teardown below return early.
			isdead = true;
			((Gun)GetComponentInChildren(typeof(Gun))).RemoveAll();
			
			//Turn off music
			ObjectManager.scr_sound.mm_inGameBackgroundMusic_stop();
			
			//Play deathSiezureSound
			Vector2 pos = new Vector2(transform.position.x, transform.position.y);
			ObjectManager.scr_sound.mm_objectPopSound(pos);
			
			//Turn off walk sound
			ObjectManager.scr_sound.mm_walkSound_stop();
			
			//Disable movement
			((NonPhysicsPlayerTester)GetComponent(typeof(NonPhysicsPlayerTester))).isControllable = false;
			
			//Disable gun
			((Gun)GetComponentInChildren(typeof(Gun))).enabled = false;
			
			//Release liquid mass in gun
			((GooExplosion)GetComponent(typeof(GooExplosion))).Explode();
			
			//Make invisible
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = false;
            // The character and gun models are hidden separately; the SpriteRenderer covers only
            // this object.
            animationObj.SetActive(false);
            gunModelObj.SetActive(false);
			
			//Disable Collider
			((BoxCollider2D)gameObject.GetComponent(typeof(BoxCollider2D))).enabled = false;
			
			ObjectManager.scr_sound.mm_redSound_stop(); //Not while dying
		}
	}

	//Called when the player overheats
	public virtual void overHeat()
	{
		overHeated = true;
	}

	//This describes how the player interacts with the dynamic particles
	public virtual void OnCollisionStay2D ( Collision2D other) 
	{
		//Handle health and heat for lava
		if (other.gameObject.tag == "DynamicParticle")
		{
			var dynamicObj = (DynamicParticle)other.gameObject.GetComponent(typeof(DynamicParticle));
			//raise body heat if touching lava
			if (dynamicObj.currentState == DynamicParticle.STATES.LAVA)
			{
				// Added once per step for each lava particle in contact, so more particles heat
				// faster.
				increaseHeat(touchingHeat);
			} 
		}
	}
}
