/*
 * Spawns a burst of DynamicParticle objects around this transform. Explode creates startingRed
 * plus the white count (capped at maxWhite) plus startingBlue particles, types them red first,
 * then white, then blue, and pushes each outward with a random force.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GooExplosion : MonoBehaviour
{
    public float radius;
    public float force; //random factor, puts the max force
    public float yOffset;
    public float xOffset;
    /// <summary>
    /// Caps only the white particles in a burst.
    /// </summary>
    public int maxWhite;
    public int startingRed;
    public int startingWhite;
    public int startingBlue;
    public DynamicParticle dynamicParticle;
    DynamicParticle currentParticle;

    /// <summary>
    /// These defaults are replaced by any serialized Inspector values.
    /// </summary>
    public GooExplosion()
    {
        radius = 0.5f;
        force = 70;
        maxWhite = 50;
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Explode()
    {
        int red = startingRed;
        int white = startingWhite;
        int blue = startingBlue;

        // For example, a startingWhite of 80 spawns 50 white particles.
        if (white > maxWhite)
        {
            white = maxWhite;
        }

        // For example, 2 red, 50 white and 1 blue give 53 particles: the first 2 red, the next 50
        // white and the last one blue.
        int particles = red + white + blue;
        for (int i = 0; i < particles; i++)
        {
            float minForce = force * -1;
            // Each axis is drawn from the range from -force to force, so the push comes from a
            // square. With a force of 70, the length reaches up to about 99.
            Vector2 randomForce = new Vector2(UnityEngine.Random.Range(minForce, force), UnityEngine.Random.Range(minForce, force));
            float magnitude = Mathf.Sqrt(randomForce.x * randomForce.x + randomForce.y * randomForce.y);
            float directionX = randomForce.x / magnitude;
            float directionY = randomForce.y / magnitude;
            // The spawn point sits along the push direction, at a random distance within radius,
            // plus offsets scaled by localScale.
            float spawnX = transform.position.x + UnityEngine.Random.Range(0f, radius) * directionX + (xOffset * transform.localScale.x);
            float spawnY = transform.position.y + UnityEngine.Random.Range(0f, radius) * directionY + (yOffset * transform.localScale.y);

            currentParticle = (DynamicParticle)Instantiate(dynamicParticle, new Vector2(spawnX, spawnY), Quaternion.identity);
            if (red > 0)
            {
                currentParticle.setType("R");
                red--;
            }
            else if (white > 0)
            {
                currentParticle.setType("W");
                white--;
            }
            else if (blue > 0)
            {
                currentParticle.setType("B");
                blue--;
            }

            
            currentParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(randomForce.x, randomForce.y));
        }
    }

    public void Main()
    {
    }
}
