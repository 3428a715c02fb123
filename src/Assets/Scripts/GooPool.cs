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
        float first = transform.position.x;
        float firstRow = transform.position.y;

        for (int level = 0; level < ySize; level++)
        {
            first = transform.position.x;
            for (int i = 0; i < xSize; i++)
            {
                gooHolder = (GameObject)Instantiate(gooPrefab, new Vector2(first, firstRow), Quaternion.identity);
                gooParticle = (DynamicParticle)gooHolder.GetComponent(typeof(DynamicParticle));
                gooParticle.setType(gooType);
                
                first += 0.251F;
                gooHolder.transform.name = "goo_" + level + "_" + i;
            }
            firstRow -= 0.251F;
        }
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
