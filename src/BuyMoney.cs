/*
 * Trades gold for money inside the game. Start fills the amount and gold-cost labels from tables
 * indexed by itemIndex. A click reads the gold cost back from the label text.
 */
using UnityEngine;
using System;

public class BuyMoney : MonoBehaviour 
{
	public UILabel buymoneymunLabel;
	public UILabel buymoneygoldmunLabel;
	public int itemIndex;
	public GameObject buymoneyitembutton;

	public GameObject buyMoneyWindow;

	// Use this for initialization
	void Start () 
	{
		buymoneymunLabel.text ="x"+ GlobalString.buymoneynumlables[itemIndex];
		buymoneygoldmunLabel.text = GlobalString.buymoneygoldnumlables[itemIndex];
		if(buymoneyitembutton)
		{
			UIEventListener.Get(buymoneyitembutton).onClick = this.Onbuymoneyitembutton;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void Onbuymoneyitembutton(GameObject button)
	{
		// UseGold decides success; the gold cost comes from the label set in Start, so it must
		// hold an integer. On success the table amount is added to Money, the data is saved and
		// the window is destroyed. On failure misgold is set and the prompt window opens.
		if(GameDataManager.getSaveData().UseGold(System.Convert.ToInt32(buymoneygoldmunLabel.text)))
		{
		GameDataManager.getSaveData().Money += System.Convert.ToInt32(GlobalString.buymoneynumlables[itemIndex]);
		GameDataManager.SaveData();
		Destroy(buyMoneyWindow);
		}
		else
		{
			GameDataManager.misgold=true;
			PopWindowMgr.instance.ShowPromptUI();

		}
	}
}
