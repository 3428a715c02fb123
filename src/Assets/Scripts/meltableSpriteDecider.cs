/*
 * Picks the sprite once at start: red when GooExplosion's startingWhite is below startingRed,
 * otherwise white, so a tie shows white.
 */
using UnityEngine;

[System.Serializable]
public class meltableSpriteDecider : MonoBehaviour {
	public Sprite redSprite;
	public Sprite whiteSprite;
	private SpriteRenderer spriteRenderer;
	public virtual void Start (){
        spriteRenderer = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		
		if (((GooExplosion)GetComponent(typeof(GooExplosion))).startingWhite < ((GooExplosion)GetComponent(typeof(GooExplosion))).startingRed) {
			spriteRenderer.sprite = redSprite;
		}else{
			spriteRenderer.sprite = whiteSprite;
		}
	}
}
