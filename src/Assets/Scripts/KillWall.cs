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
		for (int row = 0; row < height; row++)
		{
			currentX = transform.position.x;
			for (int column = 0; column < width; column++)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(brickPrefab, new Vector2(currentX, currentY), Quaternion.identity);
				gameObject.GetComponent<Rigidbody2D>().fixedAngle = true;
				if (direction == DIRECTIONS.DOWN)
				{
					Vector3 scale = gameObject.transform.localScale;
					scale.y = -1f;
					gameObject.transform.localScale = scale;
					Vector3 position = gameObject.transform.position;
					position.y = position.y - 0.5f;
					gameObject.transform.position = position;
				}
				if (direction == DIRECTIONS.LEFT)
				{
					Vector3 angles = gameObject.transform.localEulerAngles;
					angles.z = 90f;
					gameObject.transform.localEulerAngles = angles;
					Vector3 position = gameObject.transform.position;
					position.y = position.y - 0.5f;
					gameObject.transform.position = position;
				}
				if (direction == DIRECTIONS.RIGHT)
				{
					Vector3 angles = gameObject.transform.localEulerAngles;
					angles.z = -90f;
					gameObject.transform.localEulerAngles = angles;
					Vector3 position = gameObject.transform.position;
					position.x = position.x + 0.5f;
					gameObject.transform.position = position;
				}
				currentX = currentX + 0.5f;
				gameObject.transform.name = "brick_" + row + "_" + column;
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
