/*
 * Shows progress toward the task-count milestones and lets the player claim the next milestone's
 * award. The bar and the next index come from the save data. The award encoding is read from
 * Global.targetAwards.
 */
using UnityEngine;

public class TargetPanel : MonoBehaviour 
{
	public UIProgressBar targetProgress;
	public UILabel stateLabel;
	public UILabel awardLabel;
	public GameObject getBtn;
	public GameObject moneyIcon;
	public GameObject goldIcon;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(getBtn).onClick = this.OnGetBtnClick;
		UpdatePanel();
	}
	public void UpdatePanel()
	{
		UpdateTarget();
		UpdateTargetAward();
	}
	void UpdateTarget()
	{
		int value  = GameDataManager.getSaveData().GetTaskFinished();
		// The count is divided by 10, so 4 finished tasks fill the bar to 0.4.
		float r = value / 10.0f;
		targetProgress.value =r;
	}
	int GetNextTargetIndex()
	{
		// The next index is one past the last claimed one. A single zero entry is skipped, and the
		// result is capped at 10. For example, with getedTarget 2 and targetAwards[3] == 0, the
		// result is 4.
		int tIndex = GameDataManager.getSaveData().getedTarget + 1;
		if (Global.targetAwards[tIndex] == 0)
		{
			tIndex++;
		}
		tIndex = Mathf.Min(10, tIndex);
		return tIndex;
	}
	void UpdateTargetAward()
	{
		int f_task = GameDataManager.getSaveData().GetTaskFinished();
		int tIndex = GetNextTargetIndex();
		// Index 10 means all milestones are done, so the state, award and claim button are all
		// hidden.
		if (tIndex >= 10)
		{
			moneyIcon.SetActive(false);
			goldIcon.SetActive(false);
			stateLabel.text = string.Empty;
			awardLabel.text = string.Empty;
			getBtn.SetActive(false);
			return;
		}
		if (tIndex <= f_task)
		{
			stateLabel.text = GlobalString.hadFinished;
			stateLabel.color = Color.green;
			getBtn.SetActive(true);
			UpdateAward(tIndex);
		}
		else
		{
			stateLabel.text = GlobalString.notFinished;
			stateLabel.color = Color.red;
			getBtn.SetActive(false);
			UpdateAward(tIndex);
		}
	}
	void UpdateAward(int index)
	{
		// Each entry packs its amount and type. For 1000500, count is 500 and 1000500 / 1000000 is
		// 1, so the money icon shows; any other quotient shows gold.
		int count = Global.targetAwards[index] % 100000;
		awardLabel.text = count.ToString();
		int money = Global.targetAwards[index] / 1000000;
		if (money == 1)
		{
			moneyIcon.SetActive(true);
			goldIcon.SetActive(false);
		}
		else
		{
			moneyIcon.SetActive(false);
			goldIcon.SetActive(true);
		}
	}
	void OnGetBtnClick(GameObject btn)
	{
		int f_task = GameDataManager.getSaveData().GetTaskFinished();
		int tIndex = GetNextTargetIndex();
		// The same check as in UpdateTargetAward is repeated here, so a click can't claim a
		// milestone that isn't reached yet.
		if (f_task >= tIndex)
		{
			GameDataManager.getSaveData().GetTargetAward(tIndex);
			GameDataManager.SaveData();
			UpdateTargetAward();
		}
	}
}
