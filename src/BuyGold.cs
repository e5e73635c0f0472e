/*
 * Sells gold for real currency by handing a price to the current Android activity. Awake looks up
 * that activity once, and Start writes the amount and price labels from GlobalString tables
 * indexed by GolditemIndex. A click converts the price string to an int and calls the activity's
 * doPay with it.
 */
using UnityEngine;
using System;

public class BuyGold : MonoBehaviour 
{
	public UILabel buygoldmunLabel;
	public UILabel buygoldLable;
	public int GolditemIndex;
	AndroidJavaClass jc;
	
	AndroidJavaObject jo;
	public GameObject buygolditembutton;

	public GameObject buyGoldWindow;
	void Awake()
	{
		initPay ();
	}
	void Start()
	{
		buygoldmunLabel.text = "x"+ GlobalString.buygoldnumlables[GolditemIndex];
		buygoldLable.text = "￥"+ GlobalString.buygoldlables[GolditemIndex];
		if(buygolditembutton)
		{
			UIEventListener.Get(buygolditembutton).onClick = this.Onbuygolditembutton;
		}
	}
	void initPay()
	{
		// The handle to the running Android activity is kept in jo for later doPay calls.
		jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ; 
		jo = jc.GetStatic< AndroidJavaObject >( "currentActivity" ) ;
	}
	void Onbuygolditembutton(GameObject button)
	{
		//购买方式
		int t=System.Convert.ToInt32(GlobalString.buygoldlables[GolditemIndex]);
		jo.Call("doPay",t); 
	}
}
