using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class gooConverter : MonoBehaviour
{

    public bool convertToRed = true;


    public float Xforce = 2f;

    /// <summary>
    /// The red sprite.
    /// </summary>
    public Sprite redSprite;

    /// <summary>
    /// The white sprite.
    /// </summary>
    public Sprite whiteSprite;


    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
        // Shows the colour chosen in the inspector from the first frame.
        setSprite();
    }

    /// <summary>
    /// Handles a switch signal: an active signal converts to white, otherwise to red.
    /// </summary>
    /// <param name='signal'>
    /// Signal.
    /// </param>
    public virtual void handleSignal(bool signal)
    {
        if (signal)
        {
            convertToRed = false;
        }
        else
        {
            convertToRed = true;
        }
        setSprite();
    }

    /// <summary>
    /// Raises the collision enter2 d event.
    /// </summary>
    /// <param name='other'>
    /// Other.
    /// </param>
    public virtual void OnCollisionEnter2D(Collision2D other)
	{
        // Every particle that hits is recoloured before it is pushed through.
        if (other.gameObject.tag == "DynamicParticle")
        {
            // Convert to sided conversion
            if (convertToRed)
            {
                ((DynamicParticle)other.gameObject.GetComponent(typeof(DynamicParticle))).setType("R");
            }
            else
            {
                ((DynamicParticle)other.gameObject.GetComponent(typeof(DynamicParticle))).setType("W"); 
            }


            // Positive when the particle is left of the converter. The particle is moved to the
            // opposite side, 0.85 of the converter's x scale from its centre, so it keeps going
            // the way it came.
            float direction = gameObject.transform.position.x - other.gameObject.transform.position.x;

            if (direction > 0)
            {
                other.gameObject.transform.position = new Vector3(gameObject.transform.position.x + (gameObject.transform.localScale.x * 0.85f), other.gameObject.transform.position.y, other.gameObject.transform.position.z); // bounce particle to the right
            }
            else
            {
                other.gameObject.transform.position = new Vector3(gameObject.transform.position.x - (gameObject.transform.localScale.x * 0.85f), other.gameObject.transform.position.y, other.gameObject.transform.position.z); // bounce particle to the left
            }

            // The particle's y is snapped to the converter's centre and its vertical speed is
            // zeroed, so it leaves level.
            other.gameObject.transform.position = new Vector3( other.gameObject.transform.position.x, gameObject.transform.position.y, other.gameObject.transform.position.z); // align particle with the converter's height
        

            // Speed grows with how far off centre it hit. For example, 0.4 left at Xforce 2 gives
            // 0.8 to the right. A dead-centre hit gives direction 0, which places it left with no
            // speed.
            other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Xforce * direction, 0);
        }
    }


    /// <summary>
    /// Sets the sprite.
    /// </summary>
    public virtual void setSprite()
	{
        if (convertToRed)
        {
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = redSprite;
        }
        else
        {
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = whiteSprite;          
        }
    }

}
