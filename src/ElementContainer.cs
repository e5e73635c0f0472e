/*
 * Destroys its own object on the first Update in which it has no children left.
 */
using UnityEngine;

public class ElementContainer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}

    void Update()
    {
        if (transform.childCount <= 0)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
