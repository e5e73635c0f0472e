/// <summary>
/// 任务状态 (TaskInfo.state: 0 释放 1 激活 2 完成)
/// </summary>
public enum TaskState
{
	started = 0,
	active = 1,
}
