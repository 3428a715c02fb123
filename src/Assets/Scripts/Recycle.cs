/*
 * Counts down a two-second lifetime. Once it falls below zero, it asks the player's Gun to run the
 * recycle method chosen by type: V vacuum, M melter, A air.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Recycle : MonoBehaviour
{
	private float lifetime;
	public string type;
	private Gun gun;
	
	public Recycle()
	{
		this.lifetime = 2;
	}
	
	public virtual void Start()
	{
		this.gun = (Gun)GameObject.Find("Player/character/Gun").GetComponent(typeof(Gun));
	}
	
	public virtual void Update()
	{
		this.lifetime -= Time.deltaTime;
		// The check repeats on every frame after expiry; a type other than V, M or A does nothing.
		if (!(this.lifetime >= 0))
		{
			if (this.type == "V")
			{
				this.gun.RecycleVacuum();
			}
			else
			{
				if (this.type == "M")
				{
					this.gun.RecycleMelter();
				}
				else
				{
					if (this.type == "A")
					{
						this.gun.RecycleAir();
					}
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
