/*
 * Sets the object's SpriteRenderer to the keyboard sprite when the scheme equals
 * ProgressAndPrefs.MOUSEANDKEYBOARD_KEY and to the controller sprite for any other scheme. It does
 * nothing when the object has no renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class buttonChooser : MonoBehaviour
{
	public Sprite keyboardSprite;
	public Sprite controllerSprite;
	
	public virtual void updateButtons(string scheme)
	{
		SpriteRenderer spriteRenderer = (SpriteRenderer)this.GetComponent(typeof(SpriteRenderer));
		if (spriteRenderer == null)
		{
			return;
		}
		if (scheme == ProgressAndPrefs.MOUSEANDKEYBOARD_KEY)
		{
			spriteRenderer.sprite = this.keyboardSprite;
		}
		else
		{
			spriteRenderer.sprite = this.controllerSprite;
		}
	}
}
