/*
 * Logs the object's x position once at Start and again every frame; the other Unity callbacks are
 * empty.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class SelectionWheel : MonoBehaviour
{
	public virtual void Start()
	{
		Debug.Log(this.transform.position.x);
	}
	
	public virtual void Awake()
	{
	}
	
	public virtual void OnGUI()
	{
	}
	
	public virtual void Update()
	{
		Debug.Log(this.transform.position.x);
	}
}
