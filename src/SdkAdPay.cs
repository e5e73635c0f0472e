/*
 * Calls Java methods on the current Android activity to show a pause-screen ad and to take
 * payments; off Android every call returns at once. A payment reply of "0" credits ten gold per
 * unit of the last requested value and saves.
 */
using UnityEngine;

public class SdkAdPay : MonoBehaviour
{
	
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
	private int curPayValue;

	public static SdkAdPay Instance;
	bool payInited = false;
	void Awake()
	{
		Instance = this;
		if(Application.platform == RuntimePlatform.Android)
		{
	        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
	        jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		    payInited = true;
		}
	}

	public void showPopAd()
	{
		if(!payInited)
		{
			return;
		}
		if(jo != null) 
		{
            jo.Call("showPauseScreen");  
        }   		
	}
	
	public void payForProduct(int payValue)
	{
		if(!payInited)
		{
			return;
		}
		
		// Kept so payCallback knows how much to credit; a second request before the reply replaces
		// it.
		curPayValue = payValue;
		if(jo != null)
		{
		    jo.Call("doPay", payValue);
		}
	}
	
	public void payCallback(string msg)
	{
		if(msg == "0")
		{
			GameDataManager.getSaveData().Gold += curPayValue * 10;
			GameDataManager.SaveData();
		}
	}
}
