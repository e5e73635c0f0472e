/*
 * Pulses the green channel of a Uni2D sprite's vertex color between about 128 and 255 each frame,
 * starting from the color it had in Start.
 */
using UnityEngine;


public class TweenVectorColor : MonoBehaviour
{
    private Uni2DSprite sprite;
    private Color32 spriteColor;
    private bool tweenUp = false;
    public byte tweenSpeed = 4;
    public bool loop = true;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<Uni2DSprite>();
        spriteColor = sprite.VertexColor;
    }

    // Update is called once per frame
    void Update()
    {

        if (spriteColor.g >= 255)
        {
            tweenUp = false;
        }
        else if (spriteColor.g <= 128)
        {
            tweenUp = true;
        }

        if (tweenUp)
        {
            // Math.Min caps green before the byte cast, so 253 plus 4 becomes 255 instead of
            // wrapping around.
            spriteColor.g = (byte)System.Math.Min(255, spriteColor.g + tweenSpeed);
        }
        else
        {
            spriteColor.g -= tweenSpeed;
        }

        sprite.VertexColor = spriteColor;
    }
}
