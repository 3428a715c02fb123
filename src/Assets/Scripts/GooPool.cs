/*
 * Fills a rectangular area with goo at Start. It hides its own renderer and instantiates one
 * gooPrefab for each grid cell, taking the row and column counts from its lossy scale and setting
 * each particle's type to gooType.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GooPool : MonoBehaviour
{
    public string gooType;
    public GameObject gooPrefab;

    public GooPool()
    {
    }

    public void Start()
    {
        gameObject.GetComponent<Renderer>().enabled = false;
        float xSize = transform.lossyScale.x;
        float ySize = transform.lossyScale.y;
        GameObject gooHolder;
        DynamicParticle gooParticle;
        float currentX = transform.position.x;
        float currentY = transform.position.y;

        // Counts round up; for example, a scale of 3.2 gives 4 rows (indices 0 to 3).
        for (int row = 0; row < ySize; row++)
        {
            currentX = transform.position.x;
            for (int i = 0; i < xSize; i++)
            {
                gooHolder = (GameObject)Instantiate(gooPrefab, new Vector2(currentX, currentY), Quaternion.identity);
                gooParticle = (DynamicParticle)gooHolder.GetComponent(typeof(DynamicParticle));
                gooParticle.setType(gooType);
                
                // The cells are spaced 0.251 units apart, and the grid grows right and down from
                // the pool's position.
                currentX += 0.251F;
                gooHolder.transform.name = "goo_" + row + "_" + i;
            }
            currentY -= 0.251F;
        }
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
