/*
 * Shows the end-of-run result screen. Awake makes sure a GameInfo exists and updates its score,
 * and Start fills in the hero panel, wires the buttons and saves the result. Update then counts
 * the score label, and after it the money label, up to their final values, one step every
 * updateSpeed frames. When both counts finish, the grade is worked out and the grade flag and
 * reward button appear. The high score label is refreshed, its flag is shown if SaveGameResult
 * returned true, and showPauseScreen is called once on the cached Android activity.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResultUI : MonoBehaviour 
{
	public GameObject backBtn;
	public GameObject upgradeBtn;
	public GameObject shareBtn;
	
	public UISprite gradeFlag;
	public GameObject getItemBtn;
	
	/// <summary>
	/// Number of frames between count-up steps. It is used as a modulus of Time.frameCount, so it
	/// must be above zero.
	/// </summary>
	public int updateSpeed = 4;
	
	public List<MaterialBox> materialBoxs = new List<MaterialBox>();
	
	public UISprite boxSprite;
	public UILabel itemLabel;
	
    public UILabel upgradelabel;
    
    
	public GameObject heroView;
	private UISprite heroSprite;
	
	private UILabel heroName;
	private UILabel heroLevel;
	private UILabel heroFight;
	private UILabel heroLife;
	private UILabel heroAddScore;
	private UILabel heroDamage;
	
	private UILabel heroAddMoney;
	
	private UILabel getScoreLabel;
	private UILabel getMoneyLabel;
	private UILabel highScoreLabel;
	private GameObject highScoreFlag;
	
	private bool bShowScoreEnd;
	private bool bShowMoneyEnd;
	private bool bFlashHighScore;
	
	private bool bShowEnd;
	
	private int showScore;
	private int showMoney;
	private int scoreGrade;
	/// <summary>
	/// modValue is the digit window and addValue the step of the running count-up; see
	/// UpdateShowScore.
	/// </summary>
	private int modValue = 10;
	private int addValue = 1;
	private AndroidJavaClass   jc;
	private AndroidJavaObject  jo;
	
    void Awake()
    {
        ConfigManager.InitAllData();
        GameDataManager.Init();

        UpdateGameInfo();
        initAd();
    }
    
    void UpdateGameInfo()
    {
    	// Creating an empty GameInfo when none exists keeps the later reads of score and money
    	// from hitting null.
    	if (GameDataManager.gameInfo == null)
    		GameDataManager.gameInfo = new GameInfo();
    		
    	GameDataManager.UpdateGameScore();
    }
    
    void initAd()
    {
    	jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

	void Start () 
	{
		heroSprite = heroView.GetComponent<UISprite>();
		
		UpdateHeroView();
		InitHeroInfo();
		
		InitBtns();
		InitGameResult();

        if (!GameDataManager.getSaveData().firstone)
        {
            PopWindowMgr.instance.ShowqianhuatishiUI();
        }
	}
	
	void InitGameResult()
	{
		getScoreLabel = GameObject.Find("GetScoreLabel").GetComponent<UILabel>();
		getMoneyLabel = GameObject.Find("GetMoneyLabel").GetComponent<UILabel>();
		highScoreLabel = GameObject.Find("HighScoreLabel").GetComponent<UILabel>();
		highScoreFlag = GameObject.Find("HighScoreFlag");
		highScoreFlag.SetActive(false);
		
		// The result is saved before the count-up starts. The returned flag is kept until the
		// count ends and then decides whether the high score flag is shown.
		bFlashHighScore = GameDataManager.SaveGameResult();
		
		// The grade flag, reward button and item boxes stay hidden until UpdateGetItems runs at
		// the end of the count.
		gradeFlag.gameObject.SetActive(false);
		getItemBtn.SetActive(false);
		itemLabel.text = string.Empty;
		foreach (MaterialBox box in materialBoxs)
			box.gameObject.SetActive(false);
	}
	
	void ShowHighScoreFlag()
	{
		highScoreFlag.SetActive(true);
		TweenScale.Begin(highScoreFlag, 0.4f, new Vector3(1.0f, 1.0f, 1.0f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateGameResult();
        if (!GameDataManager.getSaveData().firstone)
        {
            // While firstone is false, the upgrade button and its label are raised to depths 20
            // and 21, so NGUI draws them above widgets with lower depth.
            upgradeBtn.GetComponent<UISprite>().depth = 20;
            upgradelabel.depth = 21;
        }
	}
	
	/// <summary>
	/// Counts one digit at a time, starting from the lowest. While the digit under modValue differs
	/// from the target's, showScore grows by addValue; once it matches, both values widen by ten.
	/// For a score of 253 the steps are 0 to 3 by 1, then 13 to 53 by 10, then 153 and 253 by 100:
	/// ten additions instead of 253.
	/// </summary>
	private void UpdateShowScore()
	{
		if (showScore % modValue == GameDataManager.gameInfo.score % modValue)
			UpdateTickValue();
		else
			showScore += addValue;
	}
	
	private void UpdateTickValue()
	{
		modValue *= 10;
		addValue *= 10;
	}
	
	private void ResetTickValue()
	{
		modValue = 10;
		addValue = 1;
	}
	
	/// <summary>
	/// Uses the same digit-by-digit count as UpdateShowScore, but for money. It relies on
	/// ResetTickValue having set modValue back to 10 and addValue back to 1 when the score
	/// finished.
	/// </summary>
	private void UpdateShowMoney()
	{
		if (showMoney % modValue == GameDataManager.gameInfo.money % modValue)
			UpdateTickValue();
		else
			showMoney += addValue;
	}
	
	private void UpdateGameResult()
	{
		// Each guard ends the tick early: after the final step, when there is no game info, or on
		// frames that are not a multiple of updateSpeed.
		if (bShowEnd) return;
		if (GameDataManager.gameInfo == null) return;
		if (Time.frameCount % updateSpeed != 0) return;
		
		if (!bShowScoreEnd)
		{
			// The equality check runs before a step, so the phase is marked done on the tick after
			// the label reaches its target.
			if (showScore == GameDataManager.gameInfo.score)
			{
				bShowScoreEnd = true;
				ResetTickValue();
			}
			else
			{
				UpdateShowScore();
				getScoreLabel.text = showScore.ToString();
			}
		}
		else if (!bShowMoneyEnd)
		{
			if (showMoney == GameDataManager.gameInfo.money)
			{
				bShowMoneyEnd = true;
			}
			else
			{
				UpdateShowMoney();
				getMoneyLabel.text = showMoney.ToString();
			}
		}
		else
		{
			UpdateGetItems();
			
			if (bFlashHighScore)
			{
				bFlashHighScore = false;
				ShowHighScoreFlag();
			}
			highScoreLabel.text = GameDataManager.getSaveData().HighScore.ToString();
			
			// Setting bShowEnd makes this final branch, including the Java call below, run only
			// once per scene.
			bShowEnd = true;
			jo.Call("showPauseScreen");
		}
	}
	
	private void UpdateGetItems()
	{
		// scoreGrade ends as one plus the last index whose threshold the score strictly exceeds.
		// With ascending thresholds of 100, 500 and 1000, a score of 600 gives 2, while a score of
		// exactly 500 gives 1. Global.scoreGradeFlags needs an entry for every grade from 0 up to
		// the number of thresholds.
		for (int i=0; i<Global.scoreGrades.Length; i++)
		{
			if (GameDataManager.gameInfo.score > Global.scoreGrades[i])
				scoreGrade = i + 1;
		}
		
		gradeFlag.gameObject.SetActive(true);
		gradeFlag.spriteName = Global.scoreGradeFlags[scoreGrade];
		
		// Grade 0 means no reward: the button stays hidden and the no-award text is shown instead.
		if (scoreGrade > 0)
		{
			getItemBtn.SetActive(true);
			itemLabel.text = string.Empty;
		}
		else
		{
			getItemBtn.SetActive(false);
			itemLabel.text = GlobalString.noItemAward;
		}
		
	}
	
	void InitBtns()
	{
		if (backBtn)
		{
			UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		}
		
		if (upgradeBtn)
		{
			UIEventListener.Get(upgradeBtn).onClick = OnUpgradeBtnClick;
		}
		
		if (shareBtn)
		{
			UIEventListener.Get(shareBtn).onClick = OnShareBtnClick;
		}
		
		if (getItemBtn)
		{
			UIEventListener.Get(getItemBtn).onClick = OnGetItemBtnClick;
		}
	}
	
	void OnGetItemBtnClick(GameObject btn)
	{
		// Each reward item fills the material box at the same index, so the rule must not list
		// more items than materialBoxs holds. Counts are added to the save data one at a time and
		// written once after the loop. The button is then hidden, so the reward cannot be claimed
		// again from this screen.
		List<ItemInfo> items = ItemRulesData.GetData(scoreGrade);
		int len = items.Count;
		for (int i=0; i<len; i++)
		{
			ItemInfo info = items[i];
			MaterialBox box = materialBoxs[i];
			
			box.gameObject.SetActive(true);
			GameDataManager.getSaveData().AddItemCount(info.id, info.count);
			
			box.nameLabel.text = ItemTypeData.GetData(info.id).name;
			box.icon.spriteName = ItemTypeData.GetData(info.id).icon;
			box.numberLabel.text = info.count.ToString();
		}
		
		GameDataManager.SaveData();
		getItemBtn.SetActive(false);
	}
	
	
	void OnBackBtnClick(GameObject btn)
	{
		Loading.load_scene = Global.game_start;
		Application.LoadLevel(Global.loading);
	}
	
	void OnUpgradeBtnClick(GameObject btn)
	{		
		Application.LoadLevel(Global.hero_scene);
	}
	
	void OnShareBtnClick(GameObject btn)
	{
		
	}
	
	/// <summary>
	/// The hero's look is chosen by the saved heroId together with the grade of the CurHero slot.
	/// </summary>
	void UpdateHeroView()
	{
		int curHero = GameDataManager.getSaveData().CurHero;
		uint heroId = GameDataManager.getSaveData().heroId;
		uint grade = GameDataManager.getSaveData().GetHeroGrade(curHero);
		
		HeroInfo info = HeroTypeData.GetHeroInfo(heroId, grade);
		heroSprite.spriteName = info.heroLook;
	}
	
	void InitHeroInfo()
	{
		heroName = GameObject.Find("NameLabel").GetComponent<UILabel>();
		heroLevel = GameObject.Find("LevelLabel").GetComponent<UILabel>();
		heroLife = GameObject.Find("LifeLabel").GetComponent<UILabel>();
		heroAddScore = GameObject.Find("ScoreAddLabel").GetComponent<UILabel>();
		heroDamage = GameObject.Find("AttackLabel").GetComponent<UILabel>();
		heroAddMoney = GameObject.Find("MoneyAddLabel").GetComponent<UILabel>();
		
		UpdateHeroInfo();
	}
	
	/// <summary>
	/// A missing hero type, or missing level data, returns early and leaves the remaining labels
	/// with the text they had in the scene.
	/// </summary>
	void UpdateHeroInfo()
	{
		int curHero = GameDataManager.getSaveData().CurHero;
		uint heroId = GameDataManager.getSaveData().heroId;
		
		HeroTypeData data = HeroTypeData.GetData(heroId);
		if (data == null) return;
		
		heroName.text = data.name;
		
		uint curlevel = GameDataManager.getSaveData().GetHeroLevel(curHero);
		heroLevel.text = "Lv " + curlevel.ToString();
		
		HeroLevelData leveldata = HeroLevelData.GetData(heroId, curlevel);
		if (leveldata == null) return;
		
		heroLife.text = GlobalString.lifeLabel + leveldata.life.ToString();
		heroAddScore.text = GlobalString.scoreaddLabel + leveldata.addScore.ToString() + "%";
		heroDamage.text = GlobalString.attackLabel + (leveldata.damage*64).ToString();
		heroAddMoney.text = GlobalString.moneyaddLabel + leveldata.addMoney.ToString() + "%";
	}
}
