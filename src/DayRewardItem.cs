/*
 * Shows one day of the daily-reward list: the day text, amount and reward icon from GlobalString
 * tables indexed by dayIndex, plus a claimed flag taken from the save data.
 */
using UnityEngine;

public class DayRewardItem : MonoBehaviour 
{
	public UILabel dayLabel;
	public UILabel rewardValueLabel;
	public GameObject getFlag;
    public UISprite rewardtype;
	public int dayIndex;
	
	bool bHadGet;
	// Use this for initialization
	void Start () 
	{
		dayLabel.text = GlobalString.dayrewardLabels[dayIndex];
		rewardValueLabel.text	 = GlobalString.dayrewardValueLabels[dayIndex];
        rewardtype.spriteName = GlobalString.dayrewardtype[dayIndex];
		setGetFlag(GameDataManager.getSaveData().GetDayRewardState(dayIndex));
	}
	/// <summary>
	/// The flag object is shown only when the day's reward has been claimed.
	/// </summary>
	public void setGetFlag(bool tbHadGet)
	{
		bHadGet = tbHadGet;
		getFlag.SetActive(bHadGet);
	}
}
