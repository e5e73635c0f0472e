/*
 * Buys one unit of the timed resource for a fixed gold price, or opens the gold shop when gold
 * falls short.
 */
using UnityEngine;

public class BuyXdlWindow : MonoBehaviour 
{
	public GameObject BuyXdlbutton;
	// Use this for initialization
	void Start () 
	{
		if(BuyXdlbutton)
		{
			UIEventListener.Get(BuyXdlbutton).onClick = this.OnBuyXdlbutton;
		}
	}
	void OnBuyXdlbutton(GameObject button)
	{
		// The price is deducted only after this check, so Gold can't go below zero here. The
		// purchase also adds 1 through ChangeActTime and counts toward the TBUY_XDL task before
		// saving.
		if (GameDataManager.getSaveData().Gold >= Global.buyxdl_gold) 
		{ 
		GameDataManager.getSaveData().Gold -= Global.buyxdl_gold;
		GameDataManager.getSaveData ().ChangeActTime (1);
		// 任务统计
		GameDataManager.getSaveData ().UpdateTaskValue (TaskType.TBUY_XDL,1);
		GameDataManager.SaveData();
		Destroy(gameObject);
		}
		else
		{
	    PopWindowMgr.instance.ShowBuyGoldUI();
		}
	}
}
