/*
 * One row of the task list: its name, tip, reward and progress. Its claim button marks the task
 * finished and refreshes both the TaskPanel above it and the linked TargetPanel.
 */
using UnityEngine;

public class TaskItem : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel tipLabel;
	public UILabel awardValue;
	public UILabel valueLabel;
	public UILabel stateLabel;
	public GameObject getBtn;
	public GameObject moneyIcon;
	public GameObject goldIcon;

	public TargetPanel targetPanel;

	public int taskId = 1;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(getBtn).onClick = this.OnGetBtnClick;
	}
	public void UpdateTask()
	{
		TaskTypeData task = TaskTypeData.GetData((uint)taskId);
		if (task != null)
		{
			nameLabel.text = task.name;
			tipLabel.text = task.tip;
			// Money takes priority over gold when both rewards are set.
			if (task.money > 0)
			{
				awardValue.text = task.money.ToString();
				moneyIcon.SetActive(true);
				goldIcon.SetActive(false);
			}
			else if (task.gold > 0)
			{
				awardValue.text = task.gold.ToString();
				moneyIcon.SetActive(false);
				goldIcon.SetActive(true);
			}
		}
	}
	public void UpdateTaskValue(int value)
	{
		// A value of 100 or more counts as complete: the percentage is hidden and the claim button
		// shows. For example, 40 displays "40%" with no button.
		if (value >= 100)
		{
			valueLabel.text = string.Empty;
			stateLabel.text = GlobalString.hadFinished;
			getBtn.SetActive(true);
		}
		else
		{
			valueLabel.text = value.ToString() + "%";
			getBtn.SetActive(false);
			stateLabel.text = GlobalString.taskState;
		}
	}
	void OnGetBtnClick(GameObject button)
	{
		GameDataManager.getSaveData().SetTaskFinish((uint)taskId,true);

		// This needs a TaskPanel on this object or one of its parents, or the call fails.
		GetComponentInParent<TaskPanel>().UpdateTaskItems();
		targetPanel.UpdatePanel();
	}
}
