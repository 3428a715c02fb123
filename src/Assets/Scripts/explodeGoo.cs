/*
 * Throws red goo out of this object's position. Update spawns a particle no more than once every
 * 0.4 seconds and sets its type to "R". It then pushes the particle upward and randomly left or
 * right.
 */
using UnityEngine;
using System;

[Serializable]
public class explodeGoo : MonoBehaviour
{
    public int force;

    public int radius;

    private float interval;

    private float lastUpdate;

    /// <summary>
    /// The goo prefab.
    /// </summary>
    public GameObject gooPrefab;

    // Use this for initialization
    public virtual void Start()
    {
        interval = (Time.deltaTime * 1);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        Debug.Log("WE UPDATIN");
        // lastUpdate starts at 0, so the first particle appears once Time.time reaches 0.4.
        if (Time.time - lastUpdate < 0.4f)
        {
			return;
        }

        interval = (Time.deltaTime * 1);

        GameObject newGoo = (GameObject)Instantiate(gooPrefab, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
        ((DynamicParticle) newGoo.GetComponent(typeof(DynamicParticle))).setType("R");
        // The integer Random.Range excludes its upper bound, so the sideways force is a multiple
        // of 10 from -1000 to 990, and the upward force is always 100.
        newGoo.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-100, 100) * 10, 100));       

        lastUpdate = Time.time;
    }
}
