/*
 * Shows one background prefab at a time, starting at a random entry, and advances to the next when
 * the static bChangeScene flag is raised. With a transition prefab, a cloud object slides left at
 * 4 units per second. The background swaps when the cloud passes x 0.5, and the cloud is destroyed
 * and the flag cleared after x -16.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
	public static bool bChangeScene = false;
    public GameObject sceneChangeFx;
	public List<Object> sceneList;
	
	GameObject curScene;
	
	int curSceneId;
	
	GameObject sceneClouds;
	int iChangeState = 0;
    // Use this for initialization
    void Start()
    {
		bChangeScene = false;
		curSceneId = Random.Range(0, sceneList.Count);
        curScene = Instantiate(sceneList[curSceneId]) as GameObject;
    }

    // Update is called once per frame
    void Update()
    {
		// Skips all transition work while timeScale is zero.
		if(Time.timeScale == 0)
		{
			return;
		}
		
		UpdateChangeScene();
    }
	
	void UpdateChangeScene()
	{
		if(bChangeScene)
		{
			if(sceneChangeFx != null)
			{
                if(sceneClouds == null)
                {
				    sceneClouds = Instantiate(sceneChangeFx) as GameObject;
                }
				if(iChangeState == 0)
				{
					sceneClouds.transform.Translate(new Vector3(-4,0) * Time.deltaTime);
					if(sceneClouds.transform.position.x <= 0.5f)
					{
						ChangeScene();
						iChangeState = 1;
					}
				}
				else if(iChangeState == 1)
				{
		            sceneClouds.transform.Translate(new Vector3(-4,0) * Time.deltaTime);
					if(sceneClouds.transform.position.x <= -0.5f)
					{
						// State 1 only waits for x -0.5 before the final slide out; the swap
						// already happened in state 0.
						iChangeState = 2;
					}
				}
				else if(iChangeState == 2)
				{
		            sceneClouds.transform.Translate(new Vector3(-4,0) * Time.deltaTime);
					if(sceneClouds.transform.position.x <= -16)
					{
						iChangeState = 0;
						Destroy(sceneClouds);
					    bChangeScene = false;
					}
				}
				
			}
			else
			{
				ChangeScene();
                bChangeScene = false;
			}
		}
	}
	
	private void ChangeScene()
	{
		curSceneId++;
		// Wraps to the first background, so the list cycles endlessly.
		if(curSceneId >= sceneList.Count)
		{
			curSceneId = 0;
		}
		if(curScene)
		{
			Destroy(curScene);
		}
        curScene = Instantiate(sceneList[curSceneId]) as GameObject;
	}
}
