using UnityEngine;

public class xinshoutishi : MonoBehaviour {

    public UILabel tishilable;

	// Use this for initialization
	void Start () 
	{
		// Values other than 1 and 2 leave the label's authored text unchanged.
		if(GameDataManager.tishiyu == 1)
		{
		   tishilable.text = " 点击进入战场";
		}
		else if (GameDataManager.tishiyu == 2)
		{
			tishilable.text = " 点击进行强化";
		}
	
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	
	}
}
