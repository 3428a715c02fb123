/*
 * Drives a 2D character each fixed step without the physics engine. It reads the horizontal axis
 * and the Jump button and builds a velocity by hand. It then passes this step's displacement to
 * CharacterController2Djs through move. Horizontal speed eases toward the input direction times
 * runSpeed, while vertical speed gets gravity, fall caps and an edge-triggered jump. Other scripts
 * steer it through public setters that change runSpeed, controllability or responsiveness. The
 * controller reports hits through onControllerCollider, which routes them by tag to the health
 * system, enemies or goo bricks.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class NonPhysicsPlayerTester : MonoBehaviour
{
	public int gravity;
	public float shootingDownFall;
	public int maxFall;
	public int runSpeed;
	public int fastSpeed;
	public int slowSpeed;
	public int slowestSpeed;
	public float whiteSlowing;
	public int groundDamping;
	public int inAirDamping;
	public int jumpHeight;
	public bool isControllable;
	public bool facingRight;
	private int normalizedHorizontalSpeed;
	private int touchingWhiteAmount;
	private float last_y;
	private CharacterController2Djs _controller;
	private Animator _animator;
	public playerHealthSystemJS _health;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private Animator anim;
	private Gun gun;
	/// <summary>
	/// Jump button state this step and last step; comparing the two makes a jump fire only on the
	/// press, not while the button is held.
	/// </summary>
	private bool pressedJump;
	private bool pressedJumpLastFrame;
	private bool playerResponsive;
	
	public NonPhysicsPlayerTester()
	{
		this.gravity = -25;
		this.shootingDownFall = 3;
		this.maxFall = 5;
		this.runSpeed = 6;
		this.fastSpeed = 6;
		this.slowSpeed = 3;
		this.slowestSpeed = 1;
		this.whiteSlowing = 0.35f;
		this.groundDamping = 20;
		this.inAirDamping = 5;
		this.jumpHeight = 3;
		this.isControllable = true;
		this.facingRight = true;
		// Starting as pressed means a Jump button already held when the scene begins gives no jump
		// until it is released and pressed again.
		this.pressedJump = true;
		this.playerResponsive = true;
	}
	
	public virtual void Awake()
	{
		this._controller = (CharacterController2Djs)this.gameObject.GetComponent(typeof(CharacterController2Djs));
		this._animator = (Animator)this.gameObject.GetComponent(typeof(Animator));
		this._health = (playerHealthSystemJS)this.gameObject.GetComponent(typeof(playerHealthSystemJS));
	}
	
	public virtual void Start()
	{
		// anim and gun are looked up by scene path rather than on this object, so the hierarchy
		// must contain Player/character and Player/character/Gun.
		this.anim = (Animator)GameObject.Find("Player/character").GetComponent(typeof(Animator));
		this.gun = (Gun)GameObject.Find("Player/character/Gun").GetComponent(typeof(Gun));
	}
	
	public virtual void SetPlayerUnresponsive()
	{
		this.playerResponsive = false;
	}
	
	public virtual void FixedUpdate()
	{
		// Once SetPlayerUnresponsive has run, this method neither moves nor animates the player,
		// and this class has no setter that turns it back on.
		if (!this.playerResponsive) 
		{
			return;
		}
		this.last_y = this._velocity.y;
		// Starting from the controller's velocity lets the easing and gravity below continue from
		// what actually happened last step.
		this._velocity = this._controller.velocity;
		if (this.isControllable)
		{
			if (!(Input.GetAxis("Horizontal") <= 0))
			{
				this.facingRight = true;
				this.normalizedHorizontalSpeed = 1;
				// Negates localScale.x so the sprite faces right; the sign check stops it flipping
				// back and forth on every step.
				if (!(this.transform.localScale.x >= 0)) 
				{
					this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
				}
				// With runSpeed at zero (after StopPlayer) the Idle state shows and the animator
				// is frozen at speed 0; in the air with a nonzero speed the current animation is
				// left alone.
				if (this._controller.isGrounded && this.runSpeed != 0) 
				{
					this._animator.Play(Animator.StringToHash("Run"));
				}
				else
				{
					if (this.runSpeed == 0)
					{
						this._animator.Play(Animator.StringToHash("Idle"));
						this._animator.speed = 0;
					}
				}
			}
			else
			{
				if (!(Input.GetAxis("Horizontal") >= 0))
				{
					this.facingRight = false;
					this.normalizedHorizontalSpeed = -1;
					if (!(this.transform.localScale.x <= 0)) 
					{
						this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
					}
					if (this._controller.isGrounded && this.runSpeed != 0) 
					{
						this._animator.Play(Animator.StringToHash("Run"));
					}
					else
					{
						if (this.runSpeed == 0)
						{
							this._animator.Play(Animator.StringToHash("Idle"));
							this._animator.speed = 0;
						}
					}
				}
				else
				{
					this.normalizedHorizontalSpeed = 0;
					if (this._controller.isGrounded) 
					{
						this._animator.Play(Animator.StringToHash("Idle"));
					}
				}
			}
			int damping_factor = (!this._controller.isGrounded ? this.inAirDamping : this.groundDamping);
			// Eases x toward -1, 0 or 1 times runSpeed, and deltaTime times damping is the share
			// of the gap closed this step. With a 0.02 s step, ground damping 20 gives 0.4 and air
			// damping 5 gives 0.1, so turning is quicker on the ground.
			this._velocity.x = Mathf.Lerp(this._velocity.x, this.normalizedHorizontalSpeed * this.runSpeed, Time.deltaTime * damping_factor);
		}
		else
		{
			this._velocity.x = 0;
			this._animator.Play(Animator.StringToHash("Idle"));
			this._animator.speed = 0;
		}
		// The small downward nudge is overwritten when grounded; in the air it adds to gravity.
		this._velocity.y = this._velocity.y - 0.01f;
		if (this._controller.isGrounded) 
		{
			this._velocity.y = 0;
		}
		else
		{
			this._velocity.y = this._velocity.y + this.gravity * Time.deltaTime;
			// Caps downward speed at -maxFall (-5 by default); while the gun shoots down it is
			// capped tighter at -shootingDownFall (-3), which slows the fall.
			if (!(this._velocity.y >= this.maxFall * -1)) 
			{
				this._velocity.y = this.maxFall * -1;
			}
			if (this.gun.shootingDown && !(this._velocity.y >= this.shootingDownFall * -1)) 
			{
				this._velocity.y = this.shootingDownFall * -1;
			}
		}
		this.pressedJumpLastFrame = this.pressedJump;
		this.pressedJump = false;
		if (Input.GetButton("Jump")) 
		{
			this.pressedJump = true;
		}
		// Fires only on the step the button goes down, and only when the controller allows a jump
		// and control is enabled.
		if (this._controller.canJump && this.pressedJump && !this.pressedJumpLastFrame && this.isControllable)
		{
			this.anim.SetTrigger("Jump");
			// v = sqrt(2·h·g) reaches jumpHeight under this gravity; with 3 and 25 that is
			// sqrt(150), about 12.25 units per second.
			this._velocity.y = Mathf.Sqrt(2.0f * this.jumpHeight * -gravity);
			this._animator.Play(Animator.StringToHash("Jump"));
			this._controller.below = false;
			this.pressedJump = true;
		}
		// Velocity is per second, so it is scaled to this step's displacement before the
		// controller moves.
		this._controller.move(this._velocity * Time.deltaTime);
	}
	
	/// <summary>
	/// SlowPlayer and FastPlayer copy preset speeds into runSpeed, which FixedUpdate uses as the
	/// horizontal target.
	/// </summary>
	public virtual void SlowPlayer()
	{
		this.runSpeed = this.slowSpeed;
	}
	
	public virtual void FastPlayer()
	{
		this.runSpeed = this.fastSpeed;
	}
	
	public virtual void touchingWhite()
	{
		this.touchingWhiteAmount++;
	}
	
	public virtual void StopPlayer()
	{
		this.runSpeed = 0;
	}
	
	/// <summary>
	/// Tags are tested in order: hot wall, enemy bullet, enemy, spike. Only an object matching none
	/// of them is checked for a BrickBehaviour goo brick.
	/// </summary>
	public virtual void onControllerCollider(RaycastHit2D col)
	{
		if (col.collider.gameObject.tag == "hotWall") 
		{
			this._health.increaseHeat(999);
		}
		else
		{
			if (col.collider.gameObject.tag == "projectileEnemyBullet") 
			{
				this._health.dead();
				UnityEngine.Object.Destroy(col.collider.gameObject);
			}
			else
			{
				bombenemy enemy_script;
				if (col.collider.gameObject.tag == "enemy") 
				{
					enemy_script = (bombenemy)col.collider.gameObject.GetComponent(typeof(bombenemy));
					if (enemy_script != null)
					{
						// The enemy dies only when it is strictly higher than the player, and its
						// die coroutine runs on this component.
						if (!(col.collider.gameObject.transform.position.y <= this.gameObject.transform.position.y)) 
						{
							this.StartCoroutine(enemy_script.die());
						}
					}
				}
				else
				{
					if (col.collider.gameObject.tag == "spike") 
					{
						this._health.dead();
					}
					else
					{
						BrickBehaviour goo_script;
						goo_script = (BrickBehaviour)col.collider.gameObject.GetComponent(typeof(BrickBehaviour));
						if (goo_script != null)
						{
							// Touching any goo brick clears the controller's maybeDie flag before
							// the red check.
							this._controller.maybeDie = false;
							if (goo_script.gooType == "R") 
							{
								this._health.increaseHeat(999);
							}
						}
					}
				}
			}
		}
	}
	
	public virtual void onTriggerEnterEvent(Collider2D col)
	{
	}
	
	public virtual void onTriggerExitEvent(Collider2D col)
	{
	}
	
	public virtual void setControllableFalse()
	{
		this.isControllable = false;
	}
	
	public virtual void setControllableTrue()
	{
		this.isControllable = true;
	}
	
	public virtual void Main()
	{
	}
}
