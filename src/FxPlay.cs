/*
 * Destroys its own game object once the sprite animation reports the end of clip index 0; Start
 * hooks the animation-end event to make that happen.
 */
using UnityEngine;

public class FxPlay : MonoBehaviour {

    private Uni2DSprite fxSpr;
    private Uni2DSpriteAnimation fxAni;
    // Use this for initialization
    void Start()
    {
        fxSpr = gameObject.GetComponent<Uni2DSprite>();
        fxAni = fxSpr.spriteAnimation;
        fxAni.onAnimationEndEvent = AnimationEndEventHandle;
    }

    void AnimationEndEventHandle(Uni2DAnimationEvent evt)
    {
        // Ends of any other clip leave the object alive.
        if (evt.clipIndex == 0)
        {
            GameObject.Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
