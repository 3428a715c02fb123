/*
 * In Awake, if the checkpoint flag is set, moves this object to the saved X and Y with z at 0;
 * otherwise it stays where it was placed.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class PlayerLoadBehaviour : MonoBehaviour
{
	public virtual void Awake()
	{
		if (ProgressAndPrefs.IsAtCheckpoint()) 
		{
			this.transform.position = new Vector3(PlayerPrefs.GetFloat("XPosition"), PlayerPrefs.GetFloat("YPosition"), 0);
		}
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
