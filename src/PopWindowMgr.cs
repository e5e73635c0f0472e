/*
 * A scene-wide popup manager reached through the static instance set in Awake. Each Show method
 * builds its prefab only when the prefab is assigned and its own previous copy is gone. It first
 * destroys the popup tracked in _curPop, so normally one tracked popup is open at a time.
 * PayReturn credits gold from a string value and saves.
 */
using UnityEngine;

public class PopWindowMgr : MonoBehaviour
{
	public static PopWindowMgr instance;

	public Object buyXdlWindow;
	public Object buyGoldWindow;
	public Object buyMoneyWindow;
    public Object rewwindow;
	public Object setmusicwindow;
	public Object packagewindow;
	public Object promptwindow;// prompt window & prompt guidancewindow
	public Object guidanceWindow;
	public Object guidanceWindow2;
    public Object qianhuatishiWindow;

	private Object _buyXdlUI;
	private Object _buyGoldUI;
	private Object _buyMoneyUI;
	/// <summary>
	/// This is the most recently opened popup. It is the only one ClosePopWnd destroys.
	/// </summary>
	private Object _curPop;
	private Object _rewwindowUI;
	private Object _setmusicUI;
	private Object _packageUI;
	private Object _promptUI;
	private Object _guidanceUI;
	private Object _guidanceUI2;
	private Object _qianhuatishiUI;
	// Use this for initialization
	void Awake () 
	{
		instance = this;
	}
	public void ClosePopWnd()
	{
		// Unity objects compare equal to null once destroyed, so this skips popups that already
		// closed themselves.
		if(_curPop)
		{
			Destroy(_curPop);
		}
	}
	public void ShowBuyGoldUI()
	{
		// _buyGoldUI turns null once the window is destroyed, so the shop can be opened again
		// after it closes.
		if(buyGoldWindow && _buyGoldUI==null)
		{
			ClosePopWnd();

			// Only the gold shop forces portrait; PopWindow restores landscape when closed.
			if (Screen.orientation != ScreenOrientation.Portrait)
				Screen.orientation = ScreenOrientation.Portrait;

			_buyGoldUI = Instantiate(buyGoldWindow);
			_curPop = _buyGoldUI;
		}
	}
	public void ShowBuyMoneyUI()
	{
		if(buyMoneyWindow && _buyMoneyUI==null)
		{
			ClosePopWnd();
			_buyMoneyUI = Instantiate(buyMoneyWindow);
			_curPop = _buyMoneyUI;
		}
	}
	public void ShowBuyXdlUI()
	{
		if(buyXdlWindow && _buyXdlUI==null)
		{
			ClosePopWnd();
			_buyXdlUI = Instantiate(buyXdlWindow);
			_curPop = _buyXdlUI;
		}
	}
	public void ShowRewardUI()
	{
		if(rewwindow && _rewwindowUI==null)
		{
			ClosePopWnd();
			_rewwindowUI = Instantiate(rewwindow);
			_curPop = _rewwindowUI;
		}
	}
	public void ShowSetMusicUI()
	{
		if(setmusicwindow && _setmusicUI==null)
		{
			ClosePopWnd();
			_setmusicUI = Instantiate(setmusicwindow);
			_curPop = _setmusicUI;
		}
	}
	public void ShowPackageUI()
	{
		if(packagewindow && _packageUI==null)
		{
			ClosePopWnd();
			_packageUI = Instantiate(packagewindow);
			_curPop = _packageUI;
		}
	}
	//  显示信息提示窗口
	public void ShowPromptUI()
	{
		if(promptwindow && _promptUI==null)
		{
			ClosePopWnd();
			_promptUI = Instantiate(promptwindow);
			_curPop = _promptUI;
		}
	}
	// 充值回调
	public void PayReturn(string reValue)
	{
		// reValue must parse as an int. Convert.ToInt32 throws otherwise, and Gold is left
		// unchanged.
		int tbuyvalue = System.Convert.ToInt32 (reValue) ;
		GameDataManager.getSaveData().Gold +=tbuyvalue;
		
		GameDataManager.SaveData();
	}
	// 显示引导窗口
	public void ShowGuidanceUI()
	{
		if(guidanceWindow && _guidanceUI==null)
		{
		    ClosePopWnd();        
			_guidanceUI = Instantiate(guidanceWindow);
			_curPop = _guidanceUI;
		}
	}
	
	// 显示引导窗口
	public void ShowGuidanceUI2()
	{
		if(guidanceWindow2  && _guidanceUI2==null)
		{
			ClosePopWnd();        
			_guidanceUI2 = Instantiate(guidanceWindow2);
			_curPop = _guidanceUI2;
		}
	}
	public void ShowqianhuatishiUI()
	{
		if(qianhuatishiWindow  && _qianhuatishiUI==null)
		{
			ClosePopWnd();        
			_qianhuatishiUI = Instantiate(qianhuatishiWindow);
			_curPop = _qianhuatishiUI;
		}
	}
}
