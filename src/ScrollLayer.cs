/*
 * Moves each child of this object left every frame, and jumps it right by layerWidth once it has
 * left the screen on the left, so the children loop as a repeating band.
 */
using UnityEngine;

public class ScrollLayer : MonoBehaviour {
    public float scrollspeed = 0.01f;
    public float layerWidth = 12f;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
        foreach (Transform child in this.transform)
        {
            // Each child needs a BoxCollider2D, and its size sets how far past the left edge the
            // child must go.
            if (VisibleUtil.IsOutScreenLeft(child.position, child.gameObject.GetComponent<BoxCollider2D>().size))
            {
                putChildToRight(child.gameObject);
            }
            else
            {
                moveChildToLeft(child.gameObject);
            }
        }
       
	}

    void putChildToRight(GameObject child)
    {
        child.transform.Translate(layerWidth, 0, 0);
    }
    void moveChildToLeft(GameObject child)
    {
        child.transform.Translate(-scrollspeed * Time.deltaTime * Global.gameFrameRate, 0, 0);
    }
}
