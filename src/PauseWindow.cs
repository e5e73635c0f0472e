/*
 * Handles the pause window's two buttons: continue hides the window and restores a time scale of
 * 1, and back saves and returns to the start scene.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour 
{
	public GameObject continueBtn;
	public GameObject backBtn;
	public GameObject a;
	
	// Use this for initialization
	void Start () 
	{
		if (continueBtn)
		{
			UIEventListener.Get(continueBtn).onClick = OnContinueBtnClick;
		}
		
		if (backBtn)
		{
			UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		}
	}
	
	void OnContinueBtnClick(GameObject btn)
	{
		gameObject.SetActive(false);
		Time.timeScale = 1f;
	}
	
	void OnBackBtnClick(GameObject btn)
	{
		GameDataManager.SaveData();
		
		Application.LoadLevel(Global.game_start);
		// Time.timeScale is global, so resetting it here carries into the loaded scene.
		Time.timeScale = 1f;
	}
}
