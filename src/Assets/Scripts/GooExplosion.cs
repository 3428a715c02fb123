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
    public int maxWhite;
    public int startingRed;
    public int startingWhite;
    public int startingBlue;
    public DynamicParticle dynamicParticle;
    DynamicParticle currentParticle;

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

        if (white > maxWhite)
        {
            white = maxWhite;
        }

        int particles = red + white + blue;
        for (int i = 0; i < particles; i++)
        {
            float num = force * -1;
            Vector2 vector = new Vector2(UnityEngine.Random.Range(num, force), UnityEngine.Random.Range(num, force));
            float num2 = Mathf.Sqrt(vector.x * vector.x + vector.y * vector.y);
            float num3 = vector.x / num2;
            float num4 = vector.y / num2;
            float num5 = transform.position.x + UnityEngine.Random.Range(0f, radius) * num3 + (xOffset * transform.localScale.x);
            float num6 = transform.position.y + UnityEngine.Random.Range(0f, radius) * num4 + (yOffset * transform.localScale.y);

            currentParticle = (DynamicParticle)Instantiate(dynamicParticle, new Vector2(num5, num6), Quaternion.identity);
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

            
            currentParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(vector.x, vector.y));
        }
    }

    public void Main()
    {
    }
}
