/*
 * Handles the revive window: rebirth goes through the scene's GameControll component, and giving
 * up saves and opens the result scene.
 */
using UnityEngine;

public class RebornWindow : MonoBehaviour 
{
    public GameObject backBtn;
    public GameObject rebornBtn;
    public UILabel Fhlabel;
    
    private GameControll gameControll;
	
	// Use this for initialization
	void Start () 
	{
		if (backBtn)
		{
			UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		}
		
		if (rebornBtn)
		{
			UIEventListener.Get(rebornBtn).onClick = OnRebornBtnClick;
		}
		
		GameObject obj = GameObject.Find("GameControll");
		if (obj)
		{
			gameControll = obj.GetComponent<GameControll>();
		}
	}
	
	void OnRebornBtnClick(GameObject btn)
	{
		// Nothing happens when no GameControll was found or Reborn returns false. On success the
		// label shows the Global reborn value for Rebornnum 0, 1 or 2 and is left unchanged for
		// any other count. The window then closes and time resumes.
		if (gameControll != null && gameControll.Reborn())
		{
            if (GameDataManager.Rebornnum == 0)
            {
                Fhlabel.text = Global.reborn_gold.ToString();
            }
            else
                if (GameDataManager.Rebornnum == 1)
                {
                    Fhlabel.text = Global.reborn_goldtwo.ToString();
                }
                else
                    if (GameDataManager.Rebornnum == 2)
                    {
                        Fhlabel.text = Global.reborn_goldthree.ToString();
                    }
			gameObject.SetActive(false);
			Time.timeScale = 1f;
		}
	}
	
	void OnBackBtnClick(GameObject btn)
	{
        // Rebornnum is set back to 0 before the save is written.
        GameDataManager.Rebornnum = 0;
		GameDataManager.SaveData();
		Application.LoadLevel(Global.game_result);
		Time.timeScale = 1f;
	}
}
