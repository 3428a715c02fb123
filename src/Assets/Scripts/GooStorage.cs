/*
 * Holds goo counts for each colour, with caps for red and white; GameManager reads white for the
 * carried-bricks goal.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GooStorage : MonoBehaviour
{
    public int red;
    public int blue;
    public int white;
    public int maxRed;
    public int maxWhite;
    public int tempWhite;
    public int tempRed;

    public GooStorage()
    {
        // Any serialized Inspector values replace these defaults.
        maxRed = 15;
        maxWhite = 50;
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Main()
    {
    }

}
