/*
 * Fills a fixed pool of TaskItem slots from the saved task table. Every slot is hidden first, then
 * one slot is shown for each qualifying task in dictionary order, until the tasks or the slots run
 * out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TaskPanel : MonoBehaviour
{
    public List<TaskItem> taskItems = new List<TaskItem>();

	// Use this for initialization
	void Start ()
    {
        UpdateTaskItems();
        
	}

    public void UpdateTaskItems()
    {
        foreach (TaskItem obj in taskItems)
        {
            obj.gameObject.SetActive(false);
        }

        Dictionary<uint, TaskInfo> list = GameDataManager.getSaveData().getTasks();
        int index = 0;
        foreach(TaskInfo info in list.Values)
        {
            if (index >= taskItems.Count)
                break;

            // Only tasks with time 0 and state active or started are shown. Each shown task is
            // also marked active in the save data and receives its current value.
            if (info != null && info.time == 0 && (info.state == (int)TaskState.active || info.state == (int)TaskState.started))
            {
                TaskItem item = taskItems[index];
                item.taskId = (int)info.id;
                item.gameObject.SetActive(true);
                GameDataManager.getSaveData().SetTaskActive(info.id, true);

                item.UpdateTask();
                item.UpdateTaskValue(GameDataManager.getSaveData().GetTaskValue(info.id));
                index++;

            }
            if (index >= taskItems.Count)
                break;
        }
    }
}
