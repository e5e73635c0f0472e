/*
 * Fills a hero attribute panel from config data for whatever hero id and level the caller passes
 * in, independent of the current save. Awake makes sure config and save data are loaded first.
 */
using UnityEngine;

public class HeroAttribPanel : MonoBehaviour 
{

	public UILabel heroName;
	public UILabel heroLevel;
	public UILabel heroLife;
	public UILabel heroAddScore;
	public UILabel heroDamage;
	public UILabel heroAddMoney;
	public UILabel heroXpSkill;
	
	void Awake () 
	{
		ConfigManager.InitAllData();
		GameDataManager.Init();
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetHeroInfo(uint heroId, uint curLevel)
	{
		HeroTypeData data = HeroTypeData.GetData(heroId);
		if (data == null) return;
		
		heroName.text = GlobalString.nameLabel + data.name;
		heroXpSkill.text = GlobalString.xpskillLabel + data.xpSkill;
		heroLevel.text = GlobalString.levelLabel + curLevel.ToString();
		
		// If the level data is missing, the name, skill and level labels have already been updated
		// but the stat labels keep their earlier text.
		HeroLevelData leveldata = HeroLevelData.GetData(heroId, curLevel);
		if (leveldata == null) return;
		
		heroLife.text = GlobalString.lifeLabel + leveldata.life.ToString();
		heroAddScore.text = GlobalString.scoreaddLabel + leveldata.addScore.ToString() + "%";
		heroDamage.text = GlobalString.attackLabel + (leveldata.damage*64).ToString();
		heroAddMoney.text = GlobalString.moneyaddLabel + leveldata.addMoney.ToString() + "%";
	}
}
