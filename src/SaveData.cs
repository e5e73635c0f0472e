using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 游戏存盘数据
/// SaveData holds progress as public fields for the save format; the arrays, tasks and items
/// below are flattened into the *Str fields by FormatSaveData and rebuilt by FormatLoadData.
/// </summary>
public class SaveData 
{
    public string key;
	public string UserName;
	public int CurHero;
	public int Gold;
	public int Money;
	public int HighScore;
	public string LastLoginMark;
	public string roleStatesStr;
	public string roleLevelsStr;
	public string roleGradesStr;
	public string itemsStr;
	public string buffersStr;
	public string tasksStr;
	public uint getDayIndex;
	public string getDayTimeMark;
	public int nActTime;
	public int fActTimeMark;
	public int getedTarget;
	public bool firstone; 

	private bool bUpdateActTime;
	private int AddActTimeMark;
	/// <summary>
	/// Index i is hero index i and hero id i+1; the arrays hold ten slots, so
	/// HeroTypeData.heroCount must not exceed ten or FormatSaveData reads past the end.
	/// </summary>
	private uint[] roleStates = new uint[]{1,0,0,0,0,0,0,0,0,0};  //角色的解锁状态   
	private uint[] roleLevels = new uint[]{1,1,1,1,1,1,1,1,1,1};  //角色的等级列表 x+1 代表碰到第几个大怪
	private uint[] roleGrades = new uint[]{1,1,1,1,1,1,1,1,1,1};  //角色的进化状态
	private Dictionary<uint,BufferInfo> buffers = new Dictionary<uint, BufferInfo>();  //祝福列表
	private Dictionary<uint,TaskInfo> tasks = new Dictionary<uint, TaskInfo>();   //任务列表
	private Dictionary<uint,ItemInfo> items = new Dictionary<uint, ItemInfo>();    //道具列表

	/// <summary>
	/// 构造初始化数据(首次进入游戏)
	/// </summary>
		public SaveData()
		{
		// Defaults for a first run; a loaded save overwrites the public fields, and FormatLoadData
		// then rebuilds the private collections from the strings.
		firstone = false;
		UserName = "UserName_123";
		CurHero = 0;
		Money = 500;
		HighScore = 0;
		getDayIndex = 0;
		getDayTimeMark = string.Empty;
		roleStatesStr = string.Empty;
		roleLevelsStr = string.Empty;
		roleGradesStr = string.Empty;
		tasksStr = string.Empty ;
		itemsStr = string.Empty;
		buffersStr = string.Empty;
		// Stamina starts full, so UpdateAddXdlTime stays idle until some is spent.
		nActTime = Global.DefaultMaxXdl;
		bUpdateActTime = true;
		AddActTimeMark = Global.AddActTimeLoop;
		// -1 means no regeneration timer is running; UpdateAddXdlTime starts one on the first tick
		// below the maximum.
		fActTimeMark = -1;
		getedTarget = 0;
		//设置当前登录时间
		LastLoginMark = DateTime.Now.Date.ToString("d");
			
		//初始化任务
		InitTasks ();
		//初始化道具
		InitItems ();
	}

	//初始化进入游戏时的任务状态
	void InitTasks()
	{
		// Every configured task gets a zeroed entry, so later lookups by task id succeed even
		// before any save is loaded.
		Dictionary<uint,TaskTypeData> dataMap = TaskTypeData.TaskDatas ();
		TaskInfo tki;
		foreach (TaskTypeData ttd in dataMap.Values) 
		{
			tki = new TaskInfo();
			tki.id = ttd.id;
			tki.time = 0;
			tki.count = 0;
			tki.state = 0;	
			
			tasks.Add(ttd.id,tki);		
		}
	}


	//初始化物品
	void InitItems()
	{
		Dictionary<uint,ItemTypeData> dataMap = ItemTypeData.ItemDatas ();
		ItemInfo iti;
		foreach (ItemTypeData itd in dataMap.Values) 
		{
			iti = new ItemInfo();
			iti.id = itd.typeId;
			iti.count=0;
			items.Add(itd.typeId,iti);		
		}
	}

	/// <summary>
	/// 保存数据之前的字符串格式化
	/// </summary>
	public void FormatSaveData()
	{
        // Each value is written with a trailing comma, e.g. three heroes give "1,0,0,", which is
        // why the loader drops the last split token.
        int heroCount = HeroTypeData.heroCount;
        roleStatesStr = string.Empty;
        roleLevelsStr = string.Empty;
        roleGradesStr = string.Empty;
        for (int i = 0; i < heroCount; i++)
        {
            roleStatesStr += roleStates[i].ToString() + ",";
            roleLevelsStr += roleLevels[i].ToString() + ",";
            roleGradesStr += roleGrades[i].ToString() + ",";
        }

		itemsStr = string.Empty;
        foreach (ItemInfo info in items.Values)
        {
			// Each item record ends in "-", so the split on load yields one empty trailing token
			// that is skipped.
			itemsStr += info.FormatSaveData () + "-";
        }

		tasksStr = string.Empty;
		//任务
		foreach (TaskInfo tki in tasks.Values) 
		{
			tasksStr+=tki.FormatSaveData()+"-";
		}

		//祝福 "id,count-"
		buffersStr = string.Empty;
		foreach (BufferInfo b in buffers.Values)
			buffersStr += b.id.ToString() + "," + b.count.ToString() + "-";
	}


	/// <summary>
	/// 从存盘格式转化
	/// </summary>
	public void FormatLoadData()
	{
		int len;
		//提取角色的激活状态
		string[] token = roleStatesStr.Split(',');
		//提取每个角色的等级
		string[] levelsToken = roleLevelsStr.Split(',');
		//提取每个角色的进化状态
		string[] gradeToken = roleGradesStr.Split(',');

		// Length minus one skips the empty token after the last comma; an empty string splits into
		// one token, so nothing is read and the constructor defaults stay.
		len = token.Length - 1;
		for (int i = 0;i< len;i++)
		{
			// The three strings are written together, so the level and grade lists are assumed to
			// hold at least as many entries as the state list.
			roleStates[i] = Convert.ToUInt32(token[i]);
			roleLevels[i] = Convert.ToUInt32(levelsToken[i]);
			roleGrades[i] = Convert.ToUInt32(gradeToken[i]);
		}


		//读取道具
		string[] itemToken = itemsStr.Split (new char[]{'-'});
		len = itemToken.Length - 1;
		for(int i=0;i<len;i++)
		{	
			string s = itemToken[i];
			ItemInfo ii = new ItemInfo();
			ii.FormatLoadData(s);
			//道具已存在，移除
			if(items.ContainsKey(ii.id))
				items.Remove(ii.id);
			//道具添加
			items.Add(ii.id,ii);
		}

		//读取祝福
		string[] bufferToken = buffersStr.Split (new char[]{'-'});
		buffers.Clear ();
		for(int i=0;i<bufferToken.Length - 1;i++)
		{
			string[] words = bufferToken[i].Split(',');
			BufferInfo b = new BufferInfo();
			b.id = Convert.ToUInt32(words[0]);
			b.count = Convert.ToInt32(words[1]);
			buffers.Add(b.id, b);
		}

		// Tasks are daily: on a new day the saved task progress is dropped and the fresh zeroed
		// tasks from the constructor are kept.
		if (IsLastDayLogin ())
			return;


		string[] thetasks = tasksStr.Split (new char[]{'-'});
		len = thetasks.Length - 1;
		for(int i=0;i < len;i++)
		{	
			string s = thetasks[i];
			TaskInfo ti = new TaskInfo();
			ti.FormatLoadData(s);
			//任务已存在，移除
			if(tasks.ContainsKey(ti.id))
				tasks.Remove(ti.id);
			//任务添加
			tasks.Add(ti.id,ti);
		}		
	}

	//判断上次登录不是今天
	bool IsLastDayLogin()
	{
		// The "d" format follows the current culture, so the mark compared here is only stable
		// while the culture stays the same.
		string curMark = DateTime.Now.Date.ToString("d");
		if (LastLoginMark.Equals (curMark))
			return false;
		return true;
	}

	/// <summary>
	/// 获取任务列表
	/// </summary>
	/// <returns>The tasks.</returns>
	public Dictionary<uint,TaskInfo> getTasks()
	{
		return  this.tasks;
	}
	//获取当前英雄的等级
	public  uint heroLevel
	{
		get
		{ 
			return roleLevels[CurHero];
		}
	}
	//获取当前英雄的进化
	public uint heroGrade
	{
		get
		{
			return roleGrades[CurHero];
		}
	}
	//获取当前英雄ID
	public uint heroId
	{
		get
		{
			// Hero ids are one-based while CurHero is a zero-based index into the hero arrays.
			return (uint)(CurHero + 1);
		}
	}

	/// <summary>
	/// 获取指定角色的等级
	/// </summary>
	/// <returns>The hero level.</returns>
	/// <param name="heroIndex">Hero index.</param>
	public uint GetHeroLevel(int heroIndex)
	{
		return roleLevels[heroIndex];
	}

	//更改角色进化等级
	public bool UpdateHeroGrade(int  heroIndex)
	{
		UInt32 heroId = (UInt32)(heroIndex + 1);
		UInt32 curGrade = roleGrades[heroIndex];
		HeroInfo info = HeroTypeData.GetHeroInfo(heroId,curGrade);
		// All needed items are checked first, then spent one by one, so a short item spends none.
		if (!HeroTypeData.IsMaxGrade (heroId, curGrade)) 
		{
            for (int i = 0; i < info.needItems.Length; i++)
                if (GetItemCount(Convert.ToUInt32(info.needItems[i])) < Convert.ToInt32(info.needCounts[i]))
                    return false;
            for (int i = 0; i < info.needItems.Length; i++)
            {
				UInt32 useItem = Convert.ToUInt32(info.needItems[i]);
				int useValue = Convert.ToInt32(info.needCounts[i]);
				if(!UseItem(useItem,useValue))
					return false;
            }

			curGrade ++;
			roleGrades[heroIndex] = curGrade;
			return true;
		}

		return false;
	}

	//获取英雄的进化等级
	public uint GetHeroGrade(int heroIndex)
	{
		return roleGrades[heroIndex];
	}

	/// <summary>
	/// 是否已领取每天奖励
	/// </summary>
	/// <returns><c>true</c>, if day reward state was geted, <c>false</c> otherwise.</returns>
	/// <param name="dayIndex">Day index.</param>
	public bool GetDayRewardState(int  dayIndex)
	{
		// Days below the count of rewards already taken are taken.
		if (getDayIndex <= dayIndex)
			return false;
		return true;
	}

	public uint GetDayReward()
	{
		return getDayIndex;
	}

	//领取每天的奖励
	public void SetDayRewardGeted()
	{
		getDayIndex ++;
		getDayTimeMark = DateTime.Now.Date.ToString("d");
		// The counter wraps to 0 after the seventh claim, so it runs 0 through 6.
		if (getDayIndex >= 7)
			getDayIndex = 0;

	}

	/// <summary>
	/// 设置当前英雄ID
	/// </summary>
	/// <param name="heroIndex">Hero index.</param>
	public void SetCurHero(int  heroIndex)
	{
		CurHero = heroIndex;
	}

	//解锁英雄
	public bool SetHeroActived(int heroIndex)
	{
        UInt32 heroId= (UInt32)(heroIndex + 1);
        HeroTypeData heroData = HeroTypeData.GetData(heroId);
        // Money is taken only when the gold is there too; short gold fails in UseGold, which flags it.
        if ((this.Gold < heroData.needGold || this.UseMoney(heroData.needMoney))&&this.UseGold(heroData.needGold))
        {
            roleStates[heroIndex] = 1;
            return true;
        }
	return false;
	}

	//是否已经激活英雄
	public bool IsHeroActived(int heroIndex)
	{
		if (roleStates [heroIndex] == 0)
			return false;
		return true;
	}
	/// <summary>
	/// 人物等级提升
	/// </summary>
	/// <returns><c>true</c>, if hero level was added, <c>false</c> otherwise.</returns>
	/// <param name="heroIndex">Hero index.</param>
	public bool AddHeroLevel(int  heroIndex)
	{
		UInt32 heroId = (UInt32)(heroIndex + 1);
		UInt32 curLevel = roleLevels[heroIndex];
		HeroLevelData info = HeroLevelData.GetData (heroId, curLevel);

		// The level cap is checked with the grade of heroIndex. Money is taken only when the gold is
		// there too; short gold fails in UseGold, which flags it.
		if (!HeroTypeData.IsMaxLevel (heroId, roleGrades[heroIndex], curLevel) && (Gold < info.needGold || UseMoney(info.needMoney)) && UseGold(info.needGold))
		{
			curLevel ++;
			roleLevels[heroIndex] = curLevel;
			UpdateTaskValue(TaskType.TUPLEV_HERO,1);
			return true;
		}

		return false;
	}

	/// <summary>
	/// 购买游戏祝福
	/// </summary>
	/// <returns><c>true</c>, if buffer was bought, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool BuyBuffer(uint id)
	{
		BufferTypeData btd = BufferTypeData.GetData (id);
		// On a gold failure below, the money already taken is given back.
		if (!UseMoney (btd.money)) 
		{
			PopWindowMgr.instance.ShowPromptUI();
			return false;
		}
		if (!UseGold (btd.gold)) 
		{
			Money += btd.money;
			PopWindowMgr.instance.ShowPromptUI();
			return false;
		}

		BufferInfo b;
		if (buffers.ContainsKey (id))
			b = buffers [id];
		else
		{
			b = new BufferInfo();
			b.id = id;
			buffers.Add (id,b);
		}

		b.count ++;

		GameDataManager.getSaveData ().UpdateTaskValue (TaskType.TUSE_MONEY,btd.money);
		GameDataManager.getSaveData ().UpdateTaskValue(TaskType.TBUY_BUFFER,1);

		return true;
	}

	public int GetBufferCount(uint id)
	{
		if (!buffers.ContainsKey (id))
			return 0;
		BufferInfo b = buffers [id];
		return b.count;
	}
	/// <summary>
	/// 使用游戏祝福
	/// </summary>
	public bool UseBuffer(uint id)
	{
		if (!buffers.ContainsKey (id))
			return false;
		BufferInfo b = buffers [id];
		b.count --;
		// Reaching zero removes the entry, so GetBufferCount then answers 0 from its missing-key
		// branch.
		if (b.count <= 0) 
		{
			buffers.Remove (id);
		}
		return true;
	}


	/// <summary>
	/// 获取完成任务数
	/// </summary>
	/// <returns>The task finished.</returns>
	public int GetTaskFinished()
	{
		int count = 0;
		foreach (TaskInfo info in tasks.Values) 
		{
			if(info != null && info.state == 2)
			{
				count ++;
			}
		}
		return count;
	}

	/// <summary>
	/// 激活任务
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="bActive">If set to <c>true</c> b active.</param>
	public void SetTaskActive(uint id,bool bActive)
	{
		if (!tasks.ContainsKey (id))
			return;
		TaskInfo t = tasks [id];
		// Always sets the task active, whatever bActive is.
		t.state = 1;
	}

	/// <summary>
	/// 任务完成
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="bFinished">If set to <c>true</c> b finished.</param>
	public void SetTaskFinish(uint id,bool bFinished)
	{	
		if (!tasks.ContainsKey (id))
			return;
		TaskInfo t = tasks [id];

        //设置任务状态
		t.state = 2;

		TaskTypeData info = TaskTypeData.GetData (id);
        if (info !=null)
        {
			if(info.gold > 0)
				this.Gold += info.gold;
			if(info.money > 0)
				this.Money+=info.money;
			
		}
		GameDataManager.SaveData ();
	}
	
	/// <summary>
	/// 领取目标奖励
	/// </summary>
	/// <param name="index">Index.</param>
	public void GetTargetAward(int index)
	{
		//获取奖励数值和类型
		int goldValue = Global.targetAwards [index] % 100000;
		int theType = Global.targetAwards[index] / 1000000;

		if (theType == 1)
			this.Money += goldValue;			
		else
			this.Gold += goldValue;
		this.getedTarget = index;
	}

	/// <summary>
	/// 更新任务状态
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="value">Value.</param>
	public  void UpdateTaskValue(uint id,int value)
	{
		if (!tasks.ContainsKey(id))
			return;
		TaskInfo t = tasks [id];
		
		// value is added without a check, so a negative value lowers the progress.
		t.count += value;
	}

	public void ResetTask(uint id)
	{
		if (!tasks.ContainsKey (id))
			return;
		TaskInfo t = tasks [id];
		
		t.count = 0;
	}

	/// <summary>
	/// 获取任务进度
	/// </summary>
	/// <returns>The task value.</returns>
	/// <param name="id">Identifier.</param>
	public int  GetTaskValue(uint id)
	{
		if (!tasks.ContainsKey(id))
			return 0;
		TaskInfo t = tasks [id];
		TaskTypeData td = TaskTypeData.GetData (id);
		float value = 0;

		if (t.state == 1)
		{
			// Progress is a percent of the task target, e.g. count 3 of idValue 4 gives 75; it can
			// exceed 100, and only active tasks report it.
			value = (float)t.count / td.idValue;			
			return (int)(value*100);
		}

		return 0;
	}
	/// <summary>
	/// 自动刷新体力值
	/// </summary>
	public void UpdateAddXdlTime()
	{
		if (nActTime >= Global.DefaultMaxXdl) 
		{
			fActTimeMark = -1;
			AddActTimeMark = Global.AddActTimeLoop;						
		}
		else 
		{
			if (fActTimeMark == -1)
			{
				ResetTimeMark();
			}		
			if (AddActTimeMark > 0)
			{
				// Whole seconds since year 1 in UTC, cast to int; AddActTimeMark becomes the
				// seconds left in the current loop, e.g. 480 - 500 = -20 once the loop is overdue.
				int nowTimeMark = (int)(DateTime.UtcNow.Ticks/TimeSpan.TicksPerSecond);
				AddActTimeMark = Global.AddActTimeLoop - (nowTimeMark - fActTimeMark);					
			}
			else
			{
				ResetTimeMark();
				// ResetTimeMark has just set the mark to one full loop, so this adds one stamina for
				// each loop that ends.
				int nValue = Math.Abs(AddActTimeMark/Global.AddActTimeLoop);
				ChangeActTime(nValue);
			}
		}
	}
	public string getXdlTimeStr()
	{
		int tmpMark = this.AddActTimeMark;

		// Formats seconds left as minutes:seconds, e.g. 125 gives "02:05" and 600 gives "10:00".
		string thetime=(tmpMark/60).ToString("00");
		if((tmpMark%60)>=10)
			thetime = thetime+ ":" + (tmpMark%60).ToString();
		else
			thetime = thetime + ":0" + (tmpMark%60).ToString();

		return thetime;

	}
	public int ActTime
	{
		get{return nActTime;}
	}
	/// <summary>
	/// 刷新次标志
	/// </summary>
	void ResetTimeMark()
	{
		fActTimeMark = (int)(DateTime.UtcNow.Ticks/TimeSpan.TicksPerSecond);
		AddActTimeMark = Global.AddActTimeLoop;
	}

	/// <summary>
	/// 时长
	/// </summary>
	public void ChangeActTime(int nValue)
	{
		nActTime += nValue;
        // Stamina never drops below zero; there is no upper clamp, so purchases can lift it above
        // DefaultMaxXdl.
        nActTime = Math.Max(0, nActTime);
        bUpdateActTime = true;
		GameDataManager.SaveData();
	}
	public bool ActTimeUpdate
	{
		get{return bUpdateActTime;}
		set{bUpdateActTime = value;}
	}

	/// <summary>
	/// 使用铜钱
	/// </summary>
	/// <param name="useMoney">Use money.</param>
	public bool UseMoney(int useMoney)
	{
		if (Money >= useMoney) 
		{
			Money -= useMoney;			
			return true;
		}
		// misgold records which currency ran short last: false means money, true means gold.
		GameDataManager.misgold = false;
		return false;
	}

	/// <summary>
	/// 使用元宝
	/// </summary>
	/// <param name="useGold">Use gold.</param>
	public  bool UseGold(int useGold)
	{
		if (Gold >= useGold)
        {
			Gold -= useGold;
		
			return true;
		}
		GameDataManager.misgold = true;
		return false;
	}

	/// <summary>
	/// 获取道具数量
	/// </summary>
	/// <returns>The item count.</returns>
	/// <param name="typeId">Item identifier.</param>
	public int GetItemCount(uint typeId)
	{
		if (!items.ContainsKey (typeId))
			return 0;
		ItemInfo info = items [typeId];
		return info.count;
	}
	/// <summary>
	/// 使用道具
	/// </summary>
	/// <returns><c>true</c>, if item was used, <c>false</c> otherwise.</returns>
	/// <param name="typeId">Item identifier.</param>
	/// <param name="useValue">Use value.</param>
	public bool UseItem(uint typeId,int useValue)
	{
		if (!items.ContainsKey (typeId))
			return false;
		ItemInfo info = items [typeId];
		// A use larger than the count fails and leaves the count unchanged.
		if (info.count >= useValue) 
		{
			info.count -= useValue;
			return true;
		}

		return false;
	}

	//添加道具 
	public void AddItemCount(uint typeId,int addValue)
	{
		ItemInfo info;
		if (!items.ContainsKey (typeId)) 
		{
			info = new ItemInfo ();
			info.id = typeId;
			info.count = 0;
			items.Add(typeId,info);
		}
		else
		info = items [typeId];

		info.count += addValue;
	}

}


/// <summary>
/// 任务状态
/// </summary>
public class TaskInfo
{
	/// <summary>
	/// 任务ID
	/// </summary>
	public uint id; 	
	/// <summary>
	/// 任务开始时间
	/// </summary>
	public int time;
	/// <summary>
	/// 任务值
	/// </summary>
	public int count;
	/// <summary>
	/// 任务状态0.释放 1.激活 2.完成
	/// </summary>
	public int state;	
	
	public TaskInfo()
	{
	}
	
	/// <summary>
	/// 保存数据格式转化
	/// </summary>
	/// <returns>The save data.</returns>
	public string FormatSaveData()
	{
		return id.ToString() + "," + time.ToString() + "," + count.ToString() + "," + state.ToString();
	}
	/// <summary>
	/// 加载数据格式转化
	/// </summary>
	/// <param name="saveStr">Save string.</param>
	public void FormatLoadData(string	saveStr)
	{
		string[] words = saveStr.Split(',');
		id = Convert.ToUInt32 (words [0]);
		time = Convert.ToInt32(words [1]);
		count = Convert.ToInt32(words [2]);
		state = Convert.ToInt32(words [3]);
	}
	
}
