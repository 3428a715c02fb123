/*
 * Drives the player's Animator from input on each physics step. Horizontal input turns the model
 * to face along X. When the root's run speed is nonzero and characterController.canJump is true,
 * it also sets Speed and plays the walk sound. With no horizontal input it counts idle time into
 * IdleTimer, turns FootTap on between 5 and 10 seconds, and resets the count after 10. A jump
 * press clears the idle state.
 */
using UnityEngine;

[System.Serializable]
public class animatorScript : MonoBehaviour {
    private Animator anim;
    private int bashfulHash = Animator.StringToHash("Base Layer.Blend Tree.idling");
    private int walkHash = Animator.StringToHash("Base Layer.Blend Tree.walk_forwards");
    private int jumpHash = Animator.StringToHash("Base Layer.standing_jump");
    private int runRightHash = Animator.StringToHash("Base Layer.Base Tree.run_forward");
    private int runningJumpHash = Animator.StringToHash("Base Layer.running_jump");
    private int jumpState = Animator.StringToHash("Base Layer.Player_IK_Animation_Jump_001");
    private int footTapping = Animator.StringToHash("Base Layer.Foot_Tapping");
    public float speed = 10;
    public float idleTimer;
    public float jumpPower = 100;
    public float turnSmoothing = 15f;
    public float speedDampTime = 0.1f;
    private Rigidbody2D groundedOn;
    private bool isGrounded;
    private RaycastHit2D groundedRayCast;
    public Transform gun;
    private Gun gunScript;
    public bool animActive = true;
    public bool inputDisabled;
    private CharacterController2Djs characterController;
    private SoundController sound;
    private playerHealthSystemJS playerHealth;
    public animatorScript() {
    }
    public virtual void Start() {
        anim = (Animator)this.GetComponent("Animator");
        gunScript = (Gun)this.GetComponentInChildren(typeof(Gun));
        characterController = (CharacterController2Djs)this.GetComponentInParent(typeof(CharacterController2Djs));
        playerHealth = (playerHealthSystemJS)this.GetComponentInParent(typeof(playerHealthSystemJS));
        sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
    }
    public virtual void FixedUpdate() {
        // Values are boxed in object and unboxed with casts later. When input is disabled, jump
        // keeps its false default.
        object h = null;
        object v = null;
        object jump = false;
        if (!inputDisabled) {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
            jump = Input.GetButtonDown("Jump");
        } else {
            h = 0f;
            v = 0f;
        }
        
        MovementManagement((float)h, (float)v);
        // && binds tighter than ||, so this fires when the foot-tapping state has played past one
        // full cycle and is not transitioning, or whenever Speed is above 0.
        if (anim.GetCurrentAnimatorStateInfo(0).nameHash == footTapping && (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !(anim.IsInTransition(0))) || anim.GetFloat("Speed") > 0) {
            anim.SetBool("FootTap", false);
            anim.SetTrigger("ShouldRun");
        }
        
        if ((bool)jump) {
            idleTimer = 0;
            anim.SetFloat("IdleTimer", idleTimer);
            anim.SetBool("FootTap", false);
        }
        
    }
    public virtual void MovementManagement(float horizontal, float vertical) {
        Vector3 newDir = new Vector3(horizontal, 0, 0);
        if (horizontal != 0 && animActive) {
            Rotating(newDir);
            // The run speed is read from the NonPhysicsPlayerTester on the root object on every
            // call.
            if (((NonPhysicsPlayerTester)this.transform.root.GetComponent(typeof(NonPhysicsPlayerTester))).runSpeed != 0 && characterController.canJump) {
                anim.SetFloat("Speed", horizontal);
                if (!playerHealth.isdead) {
                    sound.mm_walkSound();
                }
                
                idleTimer = 0;
                anim.SetTrigger("ShouldRun");
                anim.SetFloat("IdleTimer", 0);
            } else {
                anim.SetFloat("Speed", 0);
                sound.mm_walkSound_stop();
            }
            
        } else {
            anim.SetFloat("Speed", 0);
            anim.ResetTrigger("ShouldRun");
            sound.mm_walkSound_stop();
            // Inside FixedUpdate, Time.deltaTime gives the fixed step; at 0.02 s, FootTap starts
            // after 250 idle steps, and the count resets after 500.
            idleTimer += Time.deltaTime;
            anim.SetFloat("IdleTimer", idleTimer);
            if (idleTimer > 5f && idleTimer <= 10f) {
                anim.SetBool("FootTap", true);
            } else if (idleTimer > 10f) {
                idleTimer = 0;
                anim.SetFloat("IdleTimer", 0);
                anim.SetBool("FootTap", false);
            }
            
        }
        
    }
    public virtual void Rotating(Vector3 targetDirection) {
        // The direction is (h, 0, 0), so positive input faces +X and negative faces −X; the caller
        // never passes zero.
        Quaternion newRot = Quaternion.LookRotation(targetDirection, Vector3.up);
        this.transform.rotation = newRot;
    }
    public virtual void OnCollisionEnter2D(Collision2D theCollision) {
    }
    public virtual void OnCollisionExit2D(Collision2D theCollision) {
    }
    /// <summary>
    /// These compare the state's name hash against precomputed hashes of the run and idle state
    /// names.
    /// </summary>
    public virtual bool isRunning(AnimatorStateInfo stateInfo) {
        return stateInfo.nameHash == runRightHash;
    }
    public virtual bool isIdle(AnimatorStateInfo stateInfo) {
        return stateInfo.nameHash == bashfulHash;
    }
}
