/*
 * Replaces its own hidden rectangle with a grid of brick prefab instances at 0.5-unit spacing,
 * turned to face the chosen direction. The transform's local scale sets the grid size, and rows
 * are laid downward from the object's position.
 */
using System;
using UnityEngine;

[Serializable]
public class KillWall : MonoBehaviour
{
	public GameObject brickPrefab;

	public DIRECTIONS direction = DIRECTIONS.UP;

	public virtual void Start()
	{
		GetComponent<Renderer>().enabled = false;
		float width = transform.localScale.x;
		float height = transform.localScale.y;
		float currentX = transform.position.x;
		float currentY = transform.position.y;
		// Comparing an int with the float scale gives the ceiling for positive values: height 2.5
		// runs rows 0, 1 and 2.
		for (int row = 0; row < height; row++)
		{
			currentX = transform.position.x;
			for (int column = 0; column < width; column++)
			{
				GameObject brick = (GameObject)UnityEngine.Object.Instantiate(brickPrefab, new Vector2(currentX, currentY), Quaternion.identity);
				// Locks rotation so the bricks keep the orientation set below.
				brick.GetComponent<Rigidbody2D>().fixedAngle = true;
				// UP needs no change. DOWN flips vertically; LEFT and RIGHT rotate 90 and -90
				// degrees. Each direction also shifts the brick half a cell to keep it on the
				// grid.
				if (direction == DIRECTIONS.DOWN)
				{
					Vector3 scale = brick.transform.localScale;
					scale.y = -1f;
					brick.transform.localScale = scale;
					Vector3 position = brick.transform.position;
					position.y = position.y - 0.5f;
					brick.transform.position = position;
				}
				if (direction == DIRECTIONS.LEFT)
				{
					Vector3 angles = brick.transform.localEulerAngles;
					angles.z = 90f;
					brick.transform.localEulerAngles = angles;
					Vector3 position = brick.transform.position;
					position.y = position.y - 0.5f;
					brick.transform.position = position;
				}
				if (direction == DIRECTIONS.RIGHT)
				{
					Vector3 angles = brick.transform.localEulerAngles;
					angles.z = -90f;
					brick.transform.localEulerAngles = angles;
					Vector3 position = brick.transform.position;
					position.x = position.x + 0.5f;
					brick.transform.position = position;
				}
				// Example: scale (3,2) at (0,0) places bricks at x 0, 0.5, 1 on rows y 0 and -0.5.
				currentX = currentX + 0.5f;
				brick.transform.name = "brick_" + row + "_" + column;
			}
			currentY = currentY - 0.5f;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
