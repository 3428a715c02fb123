/*
 * Caches the object's MeshFilter and its mesh once at Start; Update and Main are empty.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class PivotScript : MonoBehaviour
{
	private Vector3 pivot;
	private Vector3 lastPivot;
	private MeshFilter meshFilter;
	private Mesh mesh;
	
	public virtual void Start()
	{
		this.meshFilter = (MeshFilter)this.GetComponent(typeof(MeshFilter));
		this.mesh = this.meshFilter.mesh;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
