/*
 * Holds brick grid fields and a prefab slot; its only method, Update, has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class groundBrickSpawn : MonoBehaviour
{
	
	float xStart;
	float yStart;
	float xSpawn;
	float ySpawn;

	float xAmount;
	float yAmount;
	float spacing = 0.5f;
	GameObject newBrick;

	public GameObject groundBrickPrefab;
	// Update is called once per frame

	public void Update ()
	{
	
	}
}
