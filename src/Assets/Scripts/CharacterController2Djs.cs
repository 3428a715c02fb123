/*
 * Moves a box-shaped body by casting rays instead of relying on physics. move first shifts along x
 * and then along y, and castMove shortens each step to stop a skin width short of the nearest
 * solid collider that is not part of this object's own hierarchy. A downward hit marks the body as
 * standing on something, and velocity is taken from the distance actually covered. castMove also
 * sends onControllerCollider to this object's own scripts, once for each collider met at the
 * stopping distance. Awake must have cached the BoxCollider2D before move is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CharacterController2Djs : MonoBehaviour
{
	public Vector3 velocity;
	public bool below;
	public bool maybeDie;
	private float skinWidth;
	private BoxCollider2D boxCollider;
	
	public CharacterController2Djs()
	{
		this.skinWidth = 0.02f;
	}
	
	/// <summary>
	/// Both isGrounded and canJump report what the last move's downward cast found.
	/// </summary>
	public virtual bool isGrounded
	{
		get { return this.below; }
	}
	
	public virtual bool canJump
	{
		get { return this.below; }
	}
	
	public virtual void Awake()
	{
		this.boxCollider = (BoxCollider2D)this.GetComponent(typeof(BoxCollider2D));
	}
	
	public virtual void move(Vector3 deltaMovement)
	{
		Vector3 startPosition = this.transform.position;
		this.below = false;
		if (deltaMovement.x != 0)
		{
			float dirX = (deltaMovement.x > 0 ? 1f : -1f);
			bool hitX = false;
			// The x step is taken first, so the y cast starts from the already shifted position.
			deltaMovement.x = dirX * this.castMove(new Vector2(dirX, 0), Mathf.Abs(deltaMovement.x), ref hitX);
			this.transform.position = new Vector3(this.transform.position.x + deltaMovement.x, this.transform.position.y, this.transform.position.z);
		}
		// cast down even when not moving, so standing on the ground stays grounded
		float dirY = (deltaMovement.y > 0 ? 1f : -1f);
		// When y is zero it counts as downward with distance 0. The ray then reaches halfAlong +
		// 0.04, and a floor found at halfAlong + 0.01 gives Clamp(-0.01, 0, 0) = 0 movement while
		// below becomes true.
		bool hitY = false;
		deltaMovement.y = dirY * this.castMove(new Vector2(0, dirY), Mathf.Abs(deltaMovement.y), ref hitY);
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + deltaMovement.y, this.transform.position.z);
		if (hitY && dirY < 0)
		{
			this.below = true;
		}
		// Velocity comes from the actual displacement, so a blocked step gives a smaller velocity.
		// With a zero deltaTime the previous velocity is kept and no division is done.
		if (Time.deltaTime > 0)
		{
			this.velocity = (this.transform.position - startPosition) / Time.deltaTime;
		}
	}
	
	private float castMove(Vector2 direction, float distance, ref bool hitSomething)
	{
		Vector3 scale = this.transform.lossyScale;
		Vector2 centre = new Vector2(this.transform.position.x + this.boxCollider.offset.x * scale.x, this.transform.position.y + this.boxCollider.offset.y * scale.y);
		// lossyScale turns the collider's size and offset into world units. Abs keeps the half
		// extents positive when the scale is flipped.
		float halfX = Mathf.Abs(this.boxCollider.size.x * scale.x) / 2;
		float halfY = Mathf.Abs(this.boxCollider.size.y * scale.y) / 2;
		float halfAlong = (direction.x != 0 ? halfX : halfY);
		// The ray row is inset by the skin, so the outermost rays run 0.02 inside the box's sides.
		float halfAcross = (direction.x != 0 ? halfY : halfX) - this.skinWidth;
		if (halfAcross < 0)
		{
			halfAcross = 0;
		}
		Vector2 across = new Vector2(Mathf.Abs(direction.y), Mathf.Abs(direction.x));
		float rayLength = halfAlong + distance + this.skinWidth * 2;
		
		// rays across the leading face, under 0.2 apart so nothing as small as a brick slips between them
		RaycastHit2D[] firstHits = new RaycastHit2D[(int)(halfAcross * 10) + 2];
		float nearest = rayLength;
		for (int i = 0; i < firstHits.Length; i++)
		{
			// The factor runs evenly from -1 for the first ray to +1 for the last. For the player
			// moving sideways, 9 rays span ±0.78, spaced 0.195 apart.
			Vector2 origin = centre + across * (halfAcross * (2f * i / (firstHits.Length - 1) - 1));
			RaycastHit2D[] hits = Physics2D.RaycastAll(origin, direction, rayLength);
			for (int j = 0; j < hits.Length; j++)
			{
				// Null, trigger and own colliders are skipped. Each ray records only the first
				// remaining hit in RaycastAll's order.
				if (hits[j].collider == null || hits[j].collider.isTrigger || this.isOwnCollider(hits[j].collider))
				{
					continue;
				}
				firstHits[i] = hits[j];
				if (hits[j].distance < nearest)
				{
					nearest = hits[j].distance;
				}
				break;
			}
		}
		
		float moved = distance;
		// A RaycastHit2D converts to true only when it has a collider, so rays that hit nothing
		// count as false.
		if (Array.Exists(firstHits, h => h))
		{
			hitSomething = true;
			// For example, a downward step of 0.1 with halfAlong 0.8 and a hit at 0.85 moves 0.85
			// - 0.8 - 0.02 = 0.03. The box stops 0.02 above the surface.
			moved = Mathf.Clamp(nearest - halfAlong - this.skinWidth, 0, distance);
		}
		
		// tell our scripts about what we ran into, once each
		List<Collider2D> told = new List<Collider2D>();
		for (int i = 0; i < firstHits.Length; i++)
		{
			// Only hits within one skin of the nearest count, and each collider is reported once
			// even if several rays hit it.
			if (firstHits[i] && firstHits[i].distance <= nearest + this.skinWidth && !told.Contains(firstHits[i].collider))
			{
				told.Add(firstHits[i].collider);
				this.gameObject.SendMessage("onControllerCollider", firstHits[i], SendMessageOptions.DontRequireReceiver);
			}
		}
		return moved;
	}
	
	/// <summary>
	/// Walks up from the collider to the root and returns true if it reaches this transform.
	/// Colliders on this object and on any of its children therefore count as its own.
	/// </summary>
	private bool isOwnCollider(Collider2D col)
	{
		Transform t = col.transform;
		while (t != null)
		{
			if (t == this.transform)
			{
				return true;
			}
			t = t.parent;
		}
		return false;
	}
}
