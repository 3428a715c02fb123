using UnityEngine;
using System;

[Serializable]
public class gooBullet : MonoBehaviour
{
    public Transform brick;
    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    /// <summary>
    /// Other bullets and the player are ignored. Any other contact places a brick and destroys this
    /// bullet.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (!other.tag.Equals("gooBullet") && !other.tag.Equals("Player"))
        {
            if (other.tag.Equals("brick"))
            {
                //brick already exist
                //new brick may overlie existing brick
                //draw it in the outer boundary of existing brick
                float diffx = this.transform.position.x - other.gameObject.transform.position.x;
                float diffy = this.transform.position.y - other.gameObject.transform.position.y;
                float dist = Mathf.Sqrt(diffx * diffx + diffy * diffy);
                diffx /= dist;
                diffy /= dist;
                float cubeSize = 0.17f;

                // This places the new brick 0.17 beyond the bullet, away from the hit brick's
                // centre. A bullet 0.1 right of the brick gives a brick at bullet x + 0.17.
                Instantiate(brick, new Vector3(this.transform.position.x + diffx * cubeSize, this.transform.position.y + diffy * cubeSize, this.transform.position.z), Quaternion.identity);

            }
            else Instantiate(brick, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
