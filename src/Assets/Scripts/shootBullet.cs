/*
 * Empty MonoBehaviour: its constructor, Start, Update and Main have no bodies.
 */
using System;
using UnityEngine;

[System.Serializable]
public class shootBullet : MonoBehaviour
{
    public shootBullet()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
