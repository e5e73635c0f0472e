/*
 * Loads the scene named in the static load_scene with a progress bar and a random tip. The load
 * starts once from FixedUpdate, and its activation is held back. Update moves the bar toward the
 * real progress and lets the scene activate only when the bar reaches 1.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    /// <summary>
    /// Must be set by the caller before this scene loads; it names the scene to load.
    /// </summary>
    public static string load_scene;
    AsyncOperation async;
    UISlider slider;
    UILabel tipLabel;
    int tipmun;
    float displayProgress = 0f;
	bool bLoad;
	
    void Start()
    {
		slider = GameObject.Find("Slider").GetComponent<UISlider>();
		slider.value = 0f;

	    tipmun = Random.Range(0, GlobalString.loading_tips.Length);
		tipLabel = GameObject.Find("TipLabel").GetComponent<UILabel>();
		tipLabel.text = GlobalString.loading_tips[tipmun];

        bLoad = false;
    }

	void FixedUpdate()
	{
		// bLoad makes sure the coroutine starts only once.
		if (!bLoad) 
		{
			bLoad = true;
			StartCoroutine("loadScene");
		}
	}
    IEnumerator loadScene()//异步场景加载
    {
        async = Application.LoadLevelAsync(load_scene);
        // With activation held back, Unity stops reporting progress at 0.9 until activation is
        // allowed.
        async.allowSceneActivation = false;
        yield return async;
    }

    void Update()
    {
        if (async == null)
        {
            return;
        }
        if (displayProgress < 1f)
        {
            // The bar moves 0.02 per frame while it trails the real progress, and keeps moving
            // freely once progress reaches 0.9. Going from 0 to 1 takes about 50 frames.
            if (displayProgress < async.progress || async.progress >= 0.9f)
            {
				displayProgress += 0.02f;
            }
            // update slider
            slider.value = displayProgress;
            
            if (displayProgress >= 1.0f)
            {
                async.allowSceneActivation = true;
            }
        }
    }
}
