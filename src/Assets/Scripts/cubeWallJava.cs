using System;
using UnityEngine;

/// <summary>
/// Generate a wall.
/// </summary>
[Serializable]
public class cubeWallJa : MonoBehaviour
{
    /// <summary>
    /// The prefab of cube.
    /// </summary>
    public Transform prefab;
  
    /// <summary>
    /// The cube array.
    /// </summary>
    public object[] CubeArray = new object[0];

    // Use this for initialization
    public virtual void Start()
	{
        // Uses a fixed 20 by 5 size. cubeWallJava takes its size from its fields.
        createWall(20, 5);
    }

    /// <summary>
    /// Creates the wall.
    /// </summary>
    /// <param name='length'>
    /// Length.
    /// </param>
    /// <param name='height'>
    /// Height.
    /// </param>
    public virtual void createWall(int length, int height)
    {
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < height; j++)
            {
              
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
	{
      
    }

    public virtual void startFall()
	{
    }

    public virtual void Main()
	{
    }
}
/// <summary>
/// Generate a wall.
/// </summary>
[Serializable]
public class cubeWallJava : MonoBehaviour
{
    /// <summary>
    /// The prefab of cube.
    /// </summary>
    public Transform prefab;
    /// <summary>
    /// Passed to SetBrickType on every brick, so the prefab needs a BrickBehaviour.
    /// </summary>
    public string gooType = "B";

    /// <summary>
    /// Both default to 0, which builds no bricks until they are set in the inspector.
    /// </summary>
    public int length = 0;
    public int height = 0;

    /// <summary>
    /// Holds only the most recent brick. Bricks are not parented to this object.
    /// </summary>
    private Transform currentBrick;

    public bool gunReactive = false;

    // Use this for initialization
    public virtual void Start()
    {
        createWall(length, height);
    }


    public virtual void createWall(int length, int height)
    {
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Bricks sit on a 0.25 grid from this object's position, with columns by i and
                // rows by j. For example, i=3, j=2 lands 0.75 right and 0.5 up.
                currentBrick =  (Transform) Instantiate(prefab, new Vector3(this.transform.position.x+i*0.25f, this.transform.position.y+j*0.25f, this.transform.position.z), Quaternion.identity);
                ((BrickBehaviour)currentBrick.gameObject.GetComponent(typeof(BrickBehaviour))).SetBrickType(gooType);
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
	{
      
    }

    public virtual void startFall()
	{
    }

    public virtual void Main()
	{
    }
}
