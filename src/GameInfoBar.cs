/*
 * Drives the in-game status bar. Awake loads config and save data. Start looks up the bars and
 * labels by scene object name and sets the high score and hero head once. Update then copies the
 * live GameDataManager.gameInfo values into the widgets every frame.
 */
using UnityEngine;

public class GameInfoBar : MonoBehaviour
{
	
	private UILabel score_text;
	private UILabel hscore_text;
	private UILabel xp_text;
	private UIProgressBar hp_bar;
	private UIProgressBar boss_bar;
	private UIProgressBar xp_bar;
	public GameObject heroHead;
	private UISprite headSprite;
	
	// Use this for initialization
	void Awake () 
	{
		// Loading here in Awake means the save data is ready when Start reads HighScore and
		// heroId.
		ConfigManager.InitAllData();
		GameDataManager.Init();
	}
	
	void Start()
	{
		hp_bar = GameObject.Find("hp_bar").GetComponent<UIProgressBar>();
		boss_bar = GameObject.Find("boss_bar").GetComponent<UIProgressBar>();
		xp_bar = GameObject.Find("xp_bar").GetComponent<UIProgressBar>();
		score_text = GameObject.Find("score_text").GetComponent<UILabel>();
		hscore_text = GameObject.Find("hscore_text").GetComponent<UILabel>();
		xp_text = GameObject.Find("xp_text").GetComponent<UILabel>();
		hscore_text.text =  GameDataManager.getSaveData().HighScore.ToString();
		headSprite = heroHead.GetComponent<UISprite>();
		UpdateHeadIcon();
    }
	
	void UpdateHeadIcon()
	{
		uint heroId = GameDataManager.getSaveData().heroId;
		HeroTypeData heroTypeData = HeroTypeData.GetData(heroId);
		headSprite.spriteName = heroTypeData.heroHead;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The float cast makes this a fractional division, so life 30 out of maxlife 120 gives a
		// bar value of 0.25.
		hp_bar.value = (float)GameDataManager.gameInfo.life / GameDataManager.gameInfo.maxlife;
		boss_bar.value =  GameDataManager.gameInfo.bosslife;
		xp_bar.value = (float)GameDataManager.gameInfo.xpValue / Global.xpFullValue;
		xp_text.text = (GameDataManager.gameInfo.xpValue/Global.xpFullValue).ToString();
		score_text.text =GameDataManager.gameInfo.score.ToString();
	}
}
