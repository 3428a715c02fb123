/*
 * Turns the block into liquidType when a bullet hits it. A collision with an object named exactly
 * "Bullet", or a trigger entry by one named "Bullet(Clone)", spawns liquidType at the block's
 * position and destroys the block. Every contact logs the other object's name.
 */
using UnityEngine;

[System.Serializable]
public class blockParams : MonoBehaviour {
    public string name = "stone";
    public float size = 0.5f;
    public Transform liquidType;
    public blockParams() {
    }
    public virtual void Start() {
    }
    public virtual void Update() {
    }
    public virtual void OnCollisionEnter(Collision collision) {
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.name == "Bullet") {
            Transform p = (Transform)Instantiate(liquidType, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
        
    }
    public virtual void OnTriggerEnter(Collider other) {
        Debug.Log(other.name);
        // Unity adds "(Clone)" to the names of instantiated copies, so only spawned bullets match
        // this check.
        if (other.name == "Bullet(Clone)") {
            Transform p = (Transform)Instantiate(liquidType, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
        
    }
}
