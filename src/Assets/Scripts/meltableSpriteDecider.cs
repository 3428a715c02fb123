using UnityEngine;

[System.Serializable]
public class meltableSpriteDecider : MonoBehaviour {
	public Sprite redSprite;
	public Sprite whiteSprite;
	private SpriteRenderer spriteRenderer;
	public virtual void Start (){
        spriteRenderer = (SpriteRenderer) ((Component)this).GetComponent(typeof(SpriteRenderer));
		
		if (((GooExplosion)((Component)this).GetComponent(typeof(GooExplosion))).startingWhite < ((GooExplosion)((Component)this).GetComponent(typeof(GooExplosion))).startingRed) {
			spriteRenderer.sprite = redSprite;
		}else{
			spriteRenderer.sprite = whiteSprite;
		}
	}
}
