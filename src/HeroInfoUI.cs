/*
 * Lets the player browse heroes, buy them, make one current, and raise their level and grade. Hero
 * type ids are the list index plus one. Every action saves and then calls UpdateUI. UpdateUI
 * refreshes the costs, the sprite, the required materials, and which panels and buttons show.
 * Awake loads the config and save data before Start reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroInfoUI : MonoBehaviour 
{
	// ui object
	public GameObject backBtn;
	public GameObject changeBtn;
	public GameObject buyBtn;
	public GameObject upgradeBtn;
	public GameObject uplevelBtn;
	public GameObject activeBtn;
	public GameObject notBuyFlag;

	public GameObject upgradePanel;	// need hide when not actived
	public GameObject buyHeroPanel;	// need hide when actived
	public GameObject infoPanel;	// need hide when not actived
	public GameObject heroAttribPanel;
	public List<MaterialBox> materials = new List<MaterialBox>();

	/// <summary>
	/// This is a zero-based index; the hero type id passed to the data tables is always
	/// curHeroIndex + 1.
	/// </summary>
	private int curHeroIndex;
	/// <summary>
	/// Written by UpdateHeroInfo and read by UpdateState, so UpdateHeroInfo must run first.
	/// </summary>
	private bool curHeroActived;
	
	// hero view
	public GameObject heroView;
	private UISprite heroSprite;

	// hero detail
	public UISprite uplevBtnIcon;
	public UISprite Buytype;
	public UILabel uplevBtnLabel;
	public UILabel upgradeBtnLabel;
	public UILabel NumLabel;
	public UILabel upgradeStateLabel;
	public UILabel uplevlable;

	private AndroidJavaClass jc;
	private AndroidJavaObject jo;
	
	void Awake()
	{
		ConfigManager.InitAllData();
		GameDataManager.Init();
		initAd ();
	}
	
	void initAd()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		// 检查引导
		if (!GameDataManager.getSaveData().firstone)
		{
			PopWindowMgr.instance.ShowGuidanceUI();
			
			// When firstone is false, guidance opens and tishiyu is set to 2; both flags live in
			// GameDataManager.
			GameDataManager.tishiyu = 2;
		} 
		
		curHeroIndex = GameDataManager.getSaveData().CurHero;

		heroSprite = heroView.GetComponent<UISprite>();
		InitBtns();
		UpdateUI();
	}

	void ResetMaterials()
	{
		foreach(MaterialBox mb in materials)
		{
			mb.gameObject.SetActive(false);
		}	
	}
	void UpdateMaterials()
	{
		// Every box is hidden first, so boxes left over from a hero that needed more materials
		// don't stay visible.
		ResetMaterials ();
		uint heroType = (uint)(curHeroIndex+1);
		uint heroGrade = GameDataManager.getSaveData().GetHeroGrade(curHeroIndex);
		HeroInfo info = HeroTypeData.GetHeroInfo(heroType, heroGrade);
		// At the top grade nothing is shown. Otherwise each needed item fills materials[i], so the
		// list must have at least needItems.Length boxes.
		if (!HeroTypeData.IsMaxGrade(heroType, heroGrade))
		{
			for(int i=0;i<info.needItems.Length;i++)
			{
				MaterialBox mb = materials[i];
				mb.typeId = System.Convert.ToUInt32(info.needItems[i]);
				ItemTypeData data  = ItemTypeData.GetData(mb.typeId);
				// Reads as needed/owned, for example "5/2" when 5 are needed and 2 are owned.
				mb.numberLabel.text = info.needCounts[i]+"/" + GameDataManager.getSaveData().GetItemCount(mb.typeId).ToString();
				mb.nameLabel.text = data.name;
				mb.icon.spriteName = data.icon;
				mb.gameObject.SetActive(true);
			}
		}
	}
	void InitBtns()
	{
		if(backBtn)
		{
			UIEventListener.Get(backBtn).onClick = this.OnBackBtnClick;
		}
		if(changeBtn)
		{
			UIEventListener.Get(changeBtn).onClick = this.OnChangeBtnClick;
		}
		if(buyBtn)
		{
			UIEventListener.Get(buyBtn).onClick = this.OnBuyBtnClick;
		}
		if(activeBtn)
		{
			UIEventListener.Get(activeBtn).onClick = this.OnActiveBtnClick;
		}
		if(uplevelBtn)
		{
			UIEventListener.Get(uplevelBtn).onClick = this.OnUplevelBtnClick;
		}
		if(upgradeBtn)
		{
			UIEventListener.Get(upgradeBtn).onClick = this.OnUpgradeBtnClick;
		}
	}

	void OnBackBtnClick(GameObject btn)
    {
		// back to game start scene

		Application.LoadLevel(Global.game_start);
	}
	void OnBuyBtnClick(GameObject btn)
	{
		// SetHeroActived's result decides between refreshing the view and opening the prompt
		// window.
		if(GameDataManager.getSaveData().SetHeroActived(curHeroIndex))
		{
			GameDataManager.SaveData();
			UpdateUI();
		}
		else
		{
			PopWindowMgr.instance.ShowPromptUI();
		}
	}
	void OnActiveBtnClick(GameObject btn)
	{
		// change current hero
		GameDataManager.getSaveData().SetCurHero(curHeroIndex);
		GameDataManager.SaveData();
		UpdateUI();
	}
	void OnUplevelBtnClick(GameObject btn)
	{
		    // firstone is set, the popup is closed and the data is saved before the level-up is
		    // tried, so these steps stay in effect even if AddHeroLevel fails.
		    GameDataManager.getSaveData().firstone = true;
		   PopWindowMgr.instance.ClosePopWnd();
			GameDataManager.SaveData();
		if(GameDataManager.getSaveData().AddHeroLevel(curHeroIndex))
		{
			GameDataManager.SaveData();
			UpdateUI();
		}
		else
		{
			PopWindowMgr.instance.ShowPromptUI();
		}
	}
	void OnUpgradeBtnClick(GameObject btn)
	{
		//进化跳升
		if(GameDataManager.getSaveData().UpdateHeroGrade(curHeroIndex))
		{
			upgradeStateLabel.text = "可进化";
			upgradeStateLabel.color = Color.green;

			GameDataManager.SaveData();
			UpdateUI();
		}
	}
	void OnChangeBtnClick(GameObject btn)
	{
		// Cycles through heroes and wraps to the first. With heroCount 3, index 2 goes back to 0.
		curHeroIndex++;
		if (curHeroIndex >= HeroTypeData.heroCount)
		{
			curHeroIndex = 0;
		}
		UpdateUI();
	}

	/// <summary>
	/// 更新界面显示
    /// </summary>
	void UpdateUI()
	{
		UpdateHeroInfo();
		UpdateHeroView();
		UpdateMaterials();
		UpdateState();
	}
	void UpdateHeroInfo()
	{
		uint heroType = (uint)(curHeroIndex+1);
		uint level = GameDataManager.getSaveData().GetHeroLevel(curHeroIndex);
		curHeroActived = GameDataManager.getSaveData().IsHeroActived(curHeroIndex);

		if(infoPanel)
		{
			infoPanel.GetComponent<HeroAttribPanel>().SetHeroInfo(heroType, level);
		}
		if(heroAttribPanel)
		{
			heroAttribPanel.GetComponent<HeroAttribPanel>().SetHeroInfo(heroType, level);
		}
        HeroLevelData heroLevelData=HeroLevelData.GetData(heroType, level);
       HeroTypeData heroTypeData=HeroTypeData.GetData(heroType);

		// Both the level-up cost and the purchase cost are shown only when the level record
		// exists. Gold is checked after money, so when both are above zero the gold cost and icon
		// win.
		if (heroLevelData != null)
		{
			if(heroLevelData.needMoney>0)
			{
				uplevBtnIcon.spriteName = "icon_system_copper";
				uplevBtnLabel.text = heroLevelData.needMoney.ToString();
			}
			if(heroLevelData.needGold>0)
			{
				uplevBtnIcon.spriteName = "icon_system_gold";
				uplevBtnLabel.text = heroLevelData.needGold.ToString();
			}
            if(heroTypeData.needMoney>0)
			{
				NumLabel.text = heroTypeData.needMoney.ToString();
				Buytype.spriteName = "icon_system_copper";
			}
			if(heroTypeData.needGold>0)
			{
				NumLabel.text = heroTypeData.needGold.ToString();
				Buytype.spriteName = "icon_system_gold";
			}
		}

	}
	void UpdateHeroView()
	{
		uint heroType = (uint)(curHeroIndex+1);
		uint heroGrade = GameDataManager.getSaveData().GetHeroGrade(curHeroIndex);
		HeroInfo info = HeroTypeData.GetHeroInfo(heroType, heroGrade);
		
		// The sprite and the grade-up gold price both come from the hero's current grade.
		heroSprite.spriteName = info.heroLook;
		upgradeBtnLabel.text = info.needGold.ToString();
	}

	void UpdateState()
	{
		// Purchase panels show for unbought heroes, while the info and upgrade panels show only
		// for bought ones.
		notBuyFlag.SetActive(!curHeroActived);
		if (buyHeroPanel)
		{
			buyHeroPanel.SetActive(!curHeroActived);
		}
		if (infoPanel)
		{
			infoPanel.SetActive(curHeroActived);
		}
		if(upgradePanel)
		{
			upgradePanel.SetActive(curHeroActived);
			if (curHeroActived)
			{
				// upgrade or uplevel
				uint heroType = (uint)(curHeroIndex+1);
				uint heroLevel = GameDataManager.getSaveData().GetHeroLevel(curHeroIndex);
				uint heroGrade = GameDataManager.getSaveData().GetHeroGrade(curHeroIndex);
				// Until the level cap for this grade, only the level-up button shows. At the cap,
				// the grade-up button shows unless the grade is also at its maximum, in which case
				// neither shows.
				if (!HeroTypeData.IsMaxLevel(heroType, heroGrade, heroLevel))
				{
					uplevelBtn.SetActive(true);
					upgradeBtn.SetActive(false);
				}
				else
				{
					uplevelBtn.SetActive(false);
					// check more grade up
					if (!HeroTypeData.IsMaxGrade(heroType, heroGrade))
					{
						upgradeBtn.SetActive(true);
					}
					else
					{
						upgradeBtn.SetActive(false);
					}
				}
			}
			else
			{
				uplevelBtn.SetActive(false);
				upgradePanel.SetActive(false);
			}
		}
		// The make-current button works only for a bought hero that isn't already the current one.
		if (curHeroActived && curHeroIndex!=GameDataManager.getSaveData().CurHero)	// not current
		{
			activeBtn.GetComponent<UIButton>().enabled = true;
			activeBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		}
		else
		{
			activeBtn.GetComponent<UIButton>().enabled = false;
			activeBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
		}
	}
	void Update()
	{
		// Each frame, the level-up button and its label and icon are set to depths 21–22 while
		// firstone is false, and back to 10–12 once it is true.
		if (!GameDataManager.getSaveData ().firstone) {
			uplevelBtn.GetComponent<UISprite>().depth=21;
			uplevlable.depth=22;
			uplevBtnLabel.depth=22;
			uplevBtnIcon.depth=22;
				} else {
			uplevelBtn.GetComponent<UISprite>().depth=10;

			uplevlable.depth=11;
			uplevBtnLabel.depth=12;
			uplevBtnIcon.depth=11;
				}
	}
}
