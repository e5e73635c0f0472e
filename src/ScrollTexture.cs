using UnityEngine;

public class ScrollTexture : MonoBehaviour
{

    public float scrollSpeed = 0.05f;

    private float offsetX = 0f;



    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        // The offset grows without reset, so the loop relies on the texture wrapping.
        offsetX += Time.deltaTime * scrollSpeed;
        if (Hero.Instance != null && Hero.Instance.IsRush)
            offsetX += Time.deltaTime * scrollSpeed * Global.rush_addSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
    }
}
