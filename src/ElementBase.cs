/*
 * Shared base for on-screen game objects. It caches the box collider's half width and center for
 * position queries and drives two sprite tints through a Uni2DSprite component. ChangeColor starts
 * a short red flash that UpdateColor counts down. StartWudiColor and StopWudiColor switch a
 * repeating blink that UpdateWudiColor advances, and both effects use the same frame counter.
 * Subclasses put their setup in Init, which Start calls after reading the collider.
 */
using UnityEngine;

/// <summary>
/// Element的基类
/// </summary>
public class ElementBase : MonoBehaviour
{
    private int nChangeColorFrame = 0;
    private bool bChangeColored = false;
    private bool bWudiColored = false;
    BoxCollider2D boxCollider;
    /// <summary>
    /// Half the collider width once Start has run, or 0.2 when there is no collider.
    /// </summary>
    float sizeX=0.2f;
    void Start()
    {
        boxCollider = gameObject.GetComponent<BoxCollider2D>();
        if(boxCollider)
        {
            sizeX = boxCollider.size.x * 0.5f;
        }
        Init();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Init()
    {
    }

    void Update()
    {
        // While the game is paused with timeScale at zero, the flash and the blink freeze on their
        // current colour.
        if (Time.timeScale == 0)
        {
            return;
        }

        UpdateColor();
        UpdateWudiColor();
    }

    public Vector3 Center()
    {
        Vector3 lv = transform.position;
        if (boxCollider)
        {
            lv.x += boxCollider.center.x;
            lv.y += boxCollider.center.y;
        }

        return lv;
    }

    public float SizeX
    {
        get
        {
            return sizeX;
        }
    }

    public Vector3 Left()
    {
        Vector3 lv = transform.position;      
        if (boxCollider)
        {
            // Shifts x the opposite way from Center, by the collider's x offset.
            lv.x -= boxCollider.center.x;          
        }
        return lv;
    }

    public Vector2 Center2D()
    {
        Vector3 lv = Center();
        return new Vector2(lv.x, lv.y);
    }


    protected void UpdateColor()
    {
        if (!bChangeColored)
            return;

        // Restores white on reaching zero and ends the flash, so the shared counter is left to
        // the invincible blink.
        nChangeColorFrame--;
        if(nChangeColorFrame==0)
        {
            bChangeColored = false;
            GetComponent<Uni2DSprite>().VertexColor = new Color32(255, 255, 255, 255);
        }
    }

    protected void UpdateWudiColor()
    {
        if (!bWudiColored)
            return;

        // Counting up, the sprite turns tinted at 15, white at 21 and 28, and tinted again at 30.
        // A count divisible by both, such as 105, tints.
        nChangeColorFrame++;
        if (nChangeColorFrame % 15==0)
        {
            GetComponent<Uni2DSprite>().VertexColor = new Color32(255,88,88,128);
        }
        else if (nChangeColorFrame % 7 == 0)
        {
            GetComponent<Uni2DSprite>().VertexColor = new Color32(255, 255, 255, 255);
        }
    }

    public void StopWudiColor()
    {
        bWudiColored = false;
        GetComponent<Uni2DSprite>().VertexColor = new Color32(255, 255, 255, 255);
    }

    public void StartWudiColor()
    {
        bWudiColored = true;
        GetComponent<Uni2DSprite>().VertexColor = new Color32(255, 88, 88, 128);
    }

    public void ChangeColor()
    {
        bChangeColored = true;
        // Five frames: UpdateColor brings the counter to zero on the fifth Update and restores
        // white.
        nChangeColorFrame = 5;
        GetComponent<Uni2DSprite>().VertexColor = new Color32(255, 88, 88, 255);
    }

    public GameObject PlayFx(Object fxObj, bool bParent = true)
    {
        Vector3 pos = gameObject.transform.position;
        // The effect is placed 0.01 lower on z than the element and, by default, parented so it
        // follows the element.
        pos.z -= 0.01f;
        GameObject go = (GameObject)GameObject.Instantiate(fxObj, pos, new Quaternion());
        if (bParent)
        {
            go.transform.parent = gameObject.transform;
        }        
        return go;
    }
}
