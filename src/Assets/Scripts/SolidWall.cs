/*
 * Hides its own renderer and fills its scaled area with copies of tilePrefab on a 0.5-unit grid,
 * recording each tile's transform in tiles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class SolidWall : MonoBehaviour
{
	public int mapSizeX;
	public int mapSizeY;
	public int xIndex;
	public int yIndex;
	public GameObject tilePrefab;
	public System.Collections.Generic.List<Transform> tiles;
	
	public SolidWall()
	{
		this.tiles = new System.Collections.Generic.List<Transform>();
	}
	
	public virtual void Start()
	{
		this.gameObject.GetComponent<Renderer>().enabled = false;
		int localTile = 0;
		// Two tiles per unit of world scale, truncated: a scale of 3 by 2 gives 6 columns and 4
		// rows, 24 tiles.
		this.mapSizeY = (int)(this.transform.lossyScale.y * 2);
		this.mapSizeX = (int)(this.transform.lossyScale.x * 2);
		// Starts from the left and top edges; columns step right and rows step down, each 0.5
		// apart.
		float x0 = this.transform.position.x - this.transform.lossyScale.x / 2;
		float y0 = this.transform.position.y + this.transform.lossyScale.y / 2;
		GameObject tile;
		// yIndex is a field and is not reset here, so rows start from its current value.
		while (this.yIndex < this.mapSizeY)
		{
			this.xIndex = 0;
			while (this.xIndex < this.mapSizeX)
			{
				tile = (GameObject)UnityEngine.Object.Instantiate(this.tilePrefab, new Vector3(x0 + this.xIndex * 0.5f, y0 - this.yIndex * 0.5f, 0), Quaternion.identity);
				this.tiles.Add(tile.transform);
				// Names run tile_0, tile_1 and so on, row by row.
				tile.transform.name = "tile_" + localTile;
				localTile++;
				this.xIndex += 1;
			}
			this.yIndex++;
		}
	}
	
	public virtual void Main()
	{
	}
}
