/*
 * Runs the main menu and the pre-fight layout of the start scene. Awake loads config and save data
 * and caches the Android activity. Start looks up the labels, wires every button, shows the hero
 * and checks the daily reward. Update keeps the start button's enabled state and the draw depths
 * of several widgets in step with the save data every frame. The start button switches to the
 * pre-fight layout through ShowCurUI, back returns to the menu, and fight leaves for the game
 * scene through the loading scene.
 */
using UnityEngine;
using System;

public class GameStartUI : MonoBehaviour 
{
	public GameObject mainButtons;
	public GameObject taskTargetPanel;
	
	public GameObject taskBtn;
	public GameObject targetBtn;
	public GameObject taskPanel;
	public GameObject targetPanel;
	
	public GameObject startBtn;
	public GameObject heroBtn;
	public GameObject packageBtn;
	public GameObject setBtn;
	
	public GameObject buy;
	public GameObject buylable;
	public GameObject buyicon;
	
	public GameObject buyBufferPanel;
	public GameObject backBtn;
	public GameObject fightBtn;
	
	public GameObject heroView;
	private UISprite heroSprite;
	
	private UILabel heroName;
	private UILabel heroLevel;
	private UILabel heroFight;
	private UILabel heroLife;
	private UILabel heroAddScore;
	private UILabel heroDamage;
	
	private UILabel heroAddMoney;
	
	private UISprite start;
	private UISprite fight;
	
	private AndroidJavaClass jc;
	private AndroidJavaObject jo;
	
	public GameStartUI()
	{
		
	}
	
	void Awake()
    {
    	ConfigManager.InitAllData();
        GameDataManager.Init();
        
        initAd();
    }
    
    void initAd()
    {
    	jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    
	void Start () 
	{
		heroSprite = heroView.GetComponent<UISprite>();
		
		InitFightView();
		InitHeroInfo();
		InitTaskTarget();
		
		UpdateHeroView();
		UpdateHeroInfo();
		CheckDayReward();

    }
    
    void InitTaskTarget()
	{
		// The task tab starts selected: its label is white, the target label is gray, and only the
		// task panel is shown.
		taskBtn.GetComponentInChildren<UILabel>().color = Color.white;
		targetBtn.GetComponentInChildren<UILabel>().color = Color.gray;
		taskPanel.SetActive(true);
		targetPanel.SetActive(false);
	}
	
	void CheckDayReward()
	{
		// Format "d" is the current culture's short date, so the stored getDayTimeMark must be
		// written in that same format. Any mismatch opens the reward window.
		string now = System.DateTime.Now.Date.ToString("d");
		if( !GameDataManager.getSaveData().getDayTimeMark.Equals(now) )
		{
			PopWindowMgr.instance.ShowRewardUI();
		}
	}
    
    void InitFightView()
	{
		
		UIEventListener.Get(startBtn).onClick = OnStartBtnClick;
		
		// Start is disabled while ActTime is zero or below. Update repeats this check every frame,
		// so the button follows changes to ActTime while the menu is open.
		if(GameDataManager.getSaveData().ActTime <= 0)
		{
			startBtn.GetComponent<UIButton>().isEnabled = false;
		}else{
			startBtn.GetComponent<UIButton>().isEnabled = true;
		}
		UIEventListener.Get(heroBtn).onClick = OnHeroBtnClick;
		UIEventListener.Get(fightBtn).onClick = OnFightBtnClick;
		UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		UIEventListener.Get(setBtn).onClick = OnSetBtnClick;
		UIEventListener.Get(packageBtn).onClick = OnPackageBtnClick;
		
		UIEventListener.Get(taskBtn).onClick = OnTaskBtnClick;
		UIEventListener.Get(targetBtn).onClick = OnTargetBtnClick;
		
		// The screen begins in the menu layout: main buttons and task panel shown, buff panel and
		// fight button hidden, start visible and back hidden.
		ShowCurUI(false);
		
		backBtn.SetActive(false);
		startBtn.SetActive(true);
	}
	
	void OnTaskBtnClick(GameObject btn)
	{		
		taskBtn.GetComponentInChildren<UILabel>().color = Color.white;
		targetBtn.GetComponentInChildren<UILabel>().color = Color.gray;
		
		taskPanel.SetActive(true);
		targetPanel.SetActive(false);
	}
	void OnTargetBtnClick(GameObject btn)
	{		
		taskBtn.GetComponentInChildren<UILabel>().color = Color.gray;
		targetBtn.GetComponentInChildren<UILabel>().color = Color.white;
		
		targetPanel.SetActive(true);
		taskPanel.SetActive(false);
	}
	
	/// <summary>
	/// The portrait is chosen by heroId together with the grade of the CurHero slot.
	/// </summary>
	void UpdateHeroView()
	{
		uint heroId = GameDataManager.getSaveData().heroId;
		uint grade = GameDataManager.getSaveData().GetHeroGrade(GameDataManager.getSaveData().CurHero);
		
		HeroInfo info = HeroTypeData.GetHeroInfo(heroId, grade);
		heroSprite.spriteName = info.heroLook;
	}
	
	void InitHeroInfo()
	{
		heroName = GameObject.Find("NameLabel").GetComponent<UILabel>();
		heroLevel = GameObject.Find("LevelLabel").GetComponent<UILabel>();
		heroFight = GameObject.Find("FightValueLabel").GetComponent<UILabel>();
		heroLife = GameObject.Find("LifeLabel").GetComponent<UILabel>();
		heroAddScore = GameObject.Find("ScoreAddLabel").GetComponent<UILabel>();
		heroDamage = GameObject.Find("AttackLabel").GetComponent<UILabel>();
		heroAddMoney = GameObject.Find("MoneyAddLabel").GetComponent<UILabel>();
		
		start = startBtn.GetComponent<UISprite>();
		fight = fightBtn.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Returns early when the hero type or level data is missing, so the labels keep their earlier
	/// text. The fight value label is filled here as well.
	/// </summary>
	public void UpdateHeroInfo()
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
		
		heroFight.text = leveldata.fightValue.ToString();
		heroLife.text = GlobalString.lifeLabel + leveldata.life.ToString();
		heroAddScore.text = GlobalString.scoreaddLabel + leveldata.addScore.ToString() + "%";
		heroDamage.text = GlobalString.attackLabel + (leveldata.damage*64).ToString();
		heroAddMoney.text = GlobalString.moneyaddLabel + leveldata.addMoney.ToString() + "%";
	}
	
	void Update () 
	{
		if(GameDataManager.getSaveData().ActTime <= 0)
		{
			startBtn.GetComponent<UIButton>().isEnabled = false;
		}else{
			startBtn.GetComponent<UIButton>().isEnabled = true;
		}
		
		// While firstgame is set, the start and fight buttons draw at depth 21, otherwise at 11.
		// When tishiyu is 1 the buy widgets are raised to 21 and 22, otherwise kept at 8 and 9.
		// Higher NGUI depths draw on top.
		if(GameDataManager.firstgame)
		{
			start.depth = 21;
			fight.depth = 21;
		}
		else
		{
			start.depth = 11;
			fight.depth = 11;
		}
		
		if(GameDataManager.tishiyu == 1)
		{
			buy.GetComponent<UISprite>().depth = 21;
			buylable.GetComponent<UILabel>().depth = 22;
			buyicon.GetComponent<UISprite>().depth = 22;
		}
		else
		{
			buy.GetComponent<UISprite>().depth = 8;
			buylable.GetComponent<UILabel>().depth =9;
			buyicon.GetComponent<UISprite>().depth = 9;
		}
	}
	
	void OnStartBtnClick(GameObject button)
	{
        jo.Call("showPauseScreen");
		ShowCurUI(true);
		
		backBtn.SetActive(true);
		startBtn.SetActive(false);
		PopWindowMgr.instance.ClosePopWnd();
        // On a save whose firstone is false, setting tishiyu to 1 and clearing firstgame makes the
        // next Update raise the buy widgets and lower the start and fight buttons while the second
        // guidance window is shown.
        if (!GameDataManager.getSaveData().firstone)
        {
            GameDataManager.tishiyu = 1;
            GameDataManager.firstgame = false;
            PopWindowMgr.instance.ShowGuidanceUI2();
        }
	}
	
	void OnBackBtnClick(GameObject button)
	{
		ShowCurUI(false);
		
		startBtn.SetActive(true);
		backBtn.SetActive(false);
		
		// The task and target panels are refreshed on return, because the menu layout shows them
		// again.
		taskPanel.GetComponent<TaskPanel>().UpdateTaskItems();
		targetPanel.GetComponent<TargetPanel>().UpdatePanel();
	}
	
	/// <summary>
	/// True gives the pre-fight layout and false the menu; the menu objects and the pre-fight
	/// objects are always set to opposite states.
	/// </summary>
	void ShowCurUI(bool bStart)
	{
		mainButtons.SetActive(!bStart);
		taskTargetPanel.SetActive(!bStart);
		
		buyBufferPanel.SetActive(bStart);
		
		fightBtn.SetActive(bStart);
	}
	
	void OnFightBtnClick(GameObject button)
	{
		// The scene changes only when StartOnceGame returns true; otherwise the screen stays as it
		// is. The target scene is stored in Loading.load_scene before the loading scene opens.
		if (GameDataManager.StartOnceGame())
		{
            GameDataManager.firstgame = false;
			Loading.load_scene = Global.game_scene;
			Application.LoadLevel(Global.loading);
		}
	}

	void OnPackageBtnClick(GameObject btn)
	{
		PopWindowMgr.instance.ShowPackageUI();
	}
	
	void OnSetBtnClick(GameObject button)
	{
		PopWindowMgr.instance.ShowSetMusicUI();
	}
	
	void OnHeroBtnClick(GameObject button)
	{
		Application.LoadLevel(Global.hero_scene);
	}
}
