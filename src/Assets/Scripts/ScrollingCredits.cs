/*
 * Moves credit bricks left at a constant rate. The first FixedUpdate collects every object tagged
 * stationary and blanks out those whose name lacks CreditsBrick; each later step shifts the
 * remaining bricks along x by scrollRate.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class ScrollingCredits : MonoBehaviour
{
	public float scrollRate;
	private bool loaded;
	private GameObject[] bricks;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
		if (!this.loaded)
		{
			this.bricks = GameObject.FindGameObjectsWithTag("stationary");
			int i = 0;
			for (; i < this.bricks.Length; i++)
			{
				if (!this.bricks[i].name.Contains("CreditsBrick")) 
				{
					// Non-credit entries are nulled rather than removed, so the logged count
					// includes them and the move loop skips them.
					this.bricks[i] = null;
				}
			}
			Debug.Log(this.bricks.Length + " bricks loaded!");
			this.loaded = true;
		}
		else
		{
			int j = 0;
			for (; j < this.bricks.Length; j++)
			{
				if (this.bricks[j] == null)
				{
					continue;
				}
				// The shift is applied per fixed step and is not scaled by time.
				this.bricks[j].transform.position = new Vector2(this.bricks[j].transform.position.x - this.scrollRate, this.bricks[j].transform.position.y);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
