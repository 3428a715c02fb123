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
		float x = transform.lossyScale.x;
		float num = transform.lossyScale.y;
		float currentX = transform.position.x;
		float currentY = transform.position.y;
		for (int i = 0; i < num; i++)
		{
			for (int j = 0; j < x; j++)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(brickPrefab, new Vector2(0.125f + currentX + (float)j * 0.25f, -0.125f + currentY + (float)i * -0.25f), Quaternion.identity);
				UnityEngine.Object.Destroy(gameObject.GetComponent<Rigidbody2D>());
				((BrickBehaviour)gameObject.GetComponent(typeof(BrickBehaviour))).SetStationary(true);
				if (gooType == "R")
				{
					((BrickBehaviour)gameObject.GetComponent(typeof(BrickBehaviour))).SetBrickType("R");
				}
				else if (gooType == "W")
				{
					((BrickBehaviour)gameObject.GetComponent(typeof(BrickBehaviour))).SetBrickType("W");
				}
				else if (gooType == "B")
				{
					((BrickBehaviour)gameObject.GetComponent(typeof(BrickBehaviour))).SetBrickType("B");
				}
				gameObject.transform.name = "brick_" + i + "_" + j;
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
