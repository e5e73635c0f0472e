/*
 * Claims the current daily reward when its window is closed: credits it by type, marks it claimed,
 * saves and destroys the window.
 */
using UnityEngine;


public class RewardWindow : MonoBehaviour 
{
	public  GameObject closeBtnok;
		// Use this for initialization
		void Start () 
	{
		if(closeBtnok)
		{
			UIEventListener.Get(closeBtnok).onClick = this.OnCloseBtnClick;
		}
	}
	void OnCloseBtnClick(GameObject button)
	{
		// Guidance opens and firstgame is set when firstone is still false.
		if(!GameDataManager.getSaveData().firstone)
		{   
			GameDataManager.firstgame = true;
			PopWindowMgr.instance.ShowGuidanceUI();
		}

		// GetDayReward's index picks both the type and the amount. "icon_system_power" adds
		// through ChangeActTime, the copper icon adds to Money, and any other type adds to Gold.
		if(GlobalString.dayrewardtype[GameDataManager.getSaveData().GetDayReward()]=="icon_system_power")
		{
			GameDataManager.getSaveData().ChangeActTime(System.Convert.ToInt32(GlobalString.dayrewardValueLabels[GameDataManager.getSaveData().GetDayReward()]));
		}
		else if(GlobalString.dayrewardtype[GameDataManager.getSaveData().GetDayReward()]=="icon_system_copper")
		{
			GameDataManager.getSaveData().Money+=System.Convert.ToInt32(GlobalString.dayrewardValueLabels[GameDataManager.getSaveData().GetDayReward()]);	

		}
	    else
		{
			GameDataManager.getSaveData().Gold+=System.Convert.ToInt32(GlobalString.dayrewardValueLabels[GameDataManager.getSaveData().GetDayReward()]);

		}
		// The day is marked claimed only after crediting, so the lookups above still read the
		// unclaimed day's index.
		GameDataManager.getSaveData().SetDayRewardGeted();
		GameDataManager.SaveData();
		Destroy(gameObject);
	}
}
