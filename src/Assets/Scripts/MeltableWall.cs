/*
 * Replaces its own hidden rectangle with a grid of stationary bricks 0.25 units apart, each set to
 * the goo type given in gooType. The world scale sets the grid size: a scale of (2,1) at (0,0)
 * gives bricks at (0.125,-0.125) and (0.375,-0.125).
 */
using System;
using UnityEngine;

[Serializable]
public class MeltableWall : MonoBehaviour
{
	public string gooType;

	public GameObject brickPrefab;

	public virtual void Start()
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		// lossyScale includes parent scaling, and counts round up as in the loops' float
		// comparison.
		float width = transform.lossyScale.x;
		float height = transform.lossyScale.y;
		float currentX = transform.position.x;
		float currentY = transform.position.y;
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				GameObject brick = (GameObject)UnityEngine.Object.Instantiate(brickPrefab, new Vector2(0.125f + currentX + j * 0.25f, -0.125f + currentY + i * -0.25f), Quaternion.identity);
				// Removing the body keeps the wall fixed instead of falling.
				UnityEngine.Object.Destroy(brick.GetComponent<Rigidbody2D>());
				((BrickBehaviour)brick.GetComponent(typeof(BrickBehaviour))).SetStationary(true);
				// Only "R", "W" and "B" are applied; any other value keeps the prefab's own type.
				if (gooType == "R")
				{
					((BrickBehaviour)brick.GetComponent(typeof(BrickBehaviour))).SetBrickType("R");
				}
				else if (gooType == "W")
				{
					((BrickBehaviour)brick.GetComponent(typeof(BrickBehaviour))).SetBrickType("W");
				}
				else if (gooType == "B")
				{
					((BrickBehaviour)brick.GetComponent(typeof(BrickBehaviour))).SetBrickType("B");
				}
				brick.transform.name = "brick_" + i + "_" + j;
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
