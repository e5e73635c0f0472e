/*
 * Holds the save data and the running game's state in static fields. Init runs once: it builds a
 * SaveData keyed to the device id and loads the data file only if the stored key matches. SaveData
 * writes the save back as XML under a platform-specific folder. StartGame creates a fresh GameInfo
 * and resets rebirth pricing, and Reborn charges rising gold for up to three rebirths.
 * SaveGameResult folds the finished game's score and money into the save, and ItemInfo turns an
 * item into and from an "id,count" string.
 */
using UnityEngine;
using System;

public class ItemInfo
{
    public uint id;
    public int count;
    

   
    public string FormatSaveData()
    {
        return id.ToString()  + "," + count.ToString();
    }

    /// <summary>
    /// Expects at least two comma-separated numbers; a missing part makes the index throw, and
    /// non-numeric text makes the Convert call throw.
    /// </summary>
    public void FormatLoadData(string saveStr)
    {
        string[] data = saveStr.Split(',');
        id = System.Convert.ToUInt32(data[0]);
        count = System.Convert.ToInt32(data[1]);
    }
}

public static class GameDataManager {
	static SaveData saveData;
	static string dataFileName = "lightHerosData.dat";
	static DataFileUtil xs = new DataFileUtil();
    static bool inited = false;
    /// <summary>
    /// Gold needed for the next rebirth. Reborn raises it after each paid rebirth, and StartGame
    /// resets it.
    /// </summary>
    static int nowreborngold = 20;
    public static int Rebornnum = 0;        //重生次数
    public static bool misgold = false;     //是否弹出对话框
    public static bool mismoney = false;    //是否弹出砖石对话框
    public static bool firstgame = false;    //是否第一次游戏
    public static int tishiyu = 0;           //提示语
    public static bool qianghuatishiyu = false;   //强化的提示语

    //游戏中的数据
    public static GameInfo gameInfo;

    public static void Init()
    {
        if (inited)
        {
            return;
        }
        //初始化游戏数据
        saveData = new SaveData();
		//设置密钥
		saveData.key = SystemInfo.deviceUniqueIdentifier;
		Load();
        inited = true;
    }

    //重生
    public static bool Reborn()
    {
        // The price steps with Rebornnum: the first rebirth costs Global.reborn_gold, the second
        // reborn_goldtwo and the third reborn_goldthree. The affordability check uses
        // nowreborngold, which already holds the current step's price.
        if (saveData.Gold >= nowreborngold && Rebornnum < 3)
        {
            if (Rebornnum == 0)
            {
                saveData.Gold -= Global.reborn_gold;
                nowreborngold = Global.reborn_goldtwo;
            }
            else if (Rebornnum == 1)
            {
                saveData.Gold -= Global.reborn_goldtwo;
                nowreborngold = Global.reborn_goldthree;
            }
            else
            {
                saveData.Gold -= Global.reborn_goldthree;
            }
            Rebornnum++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取预置体
    /// </summary>
    public static string GetHeroProfab()
    {
        uint lev = saveData.heroGrade;
        uint id = saveData.heroId;
        HeroInfo info = HeroTypeData.GetHeroInfo(id, lev);
        if (info != null)
        {
            return info.heroProfab;
        }
        return string.Empty;
    }
    public static void StartGame()
    {
        // Running Init here ensures saveData exists before StartNewGame reads it through
        // getSaveData.
        Init();
        gameInfo = new GameInfo();
        gameInfo.StartNewGame();
        nowreborngold = Global.reborn_gold;
        Rebornnum = 0;
    }

    public static void InitHero()
    {
        int curHeroIndex = saveData.CurHero;
        gameInfo.SetHeroInfo(curHeroIndex, (int)saveData.GetHeroLevel(curHeroIndex), (int)saveData.GetHeroGrade(curHeroIndex));
    }
    //===============SaveData=======================
    static void Save()
    {
        if (!inited)
        {
            return;
        }
        // saveData.FormatSaveData runs before serialization, just as FormatLoadData runs after a
        // load.
        saveData.FormatSaveData();
        string dataPath = GetDataPath() + "/" + dataFileName;
        string result =  xs.SerializeObject(saveData, typeof (SaveData));
        xs.CreateXML(dataPath, result);
    }

    //获取存档数据
    public static SaveData getSaveData()
    {
        return saveData;
    }

    /// <summary>
    /// 游戏：1.更新积分 2.加钱
    /// </summary>
    public static bool SaveGameResult()
    {
        if (gameInfo == null)
        {
            return false;
        }
        bool isHightScore = false;
        if (saveData.HighScore < gameInfo.score)
        {
            saveData.HighScore = gameInfo.score;
            isHightScore = true;
        }
        // money is soul times Global.soulAddMoney, truncated.
        saveData.Money += gameInfo.money;
        // 任务-完成一局游戏
        saveData.UpdateTaskValue(TaskType.TFIGHT_TIME, 1);
        SaveData();

        return isHightScore;
    }

    public static void UpdateGameScore()
    {
        // Scales the current score in place with truncation, so 1234 at 1.1 becomes 1357; each
        // call scales it again.
        gameInfo.score = (int)(gameInfo.score * gameInfo.fScoreAdjust);
    }

    public static void SaveData()
    {
		if (!inited)
		{
			Init();
		}
		Save();
    }

    public static bool CanStartGame()
    {
        if (saveData.ActTime > 0)
        {
            return true;
        }
        return false;
    }

    public static bool StartOnceGame()
    {
        if (saveData.ActTime > 0)
        {
            // Uses up one play chance, whereas CanStartGame only checks without spending.
            saveData.ChangeActTime(-1);
            return true;
        }
        return false;
    }
    //===============SaveData=======================
    static void Load()
    {
		string dataPath = GetDataPath() + "/" + dataFileName;

		if (xs.hasFile(dataPath))
		{
			//load XML字符串
			string readData = xs.LoadXML(dataPath);
			//用xmlserializer反序列化已保存的data
			SaveData savData = xs.DeserializeObject(readData, typeof(SaveData)) as SaveData;
			//比较已保存key与设定key
            if (savData.key == saveData.key)
            {
                saveData = savData;
                saveData.FormatLoadData();
                saveData.LastLoginMark = DateTime.Now.Date.ToString("d");
            }
		}
		else
		{
			//初始化实例，检查SaveData是否已存在，不存在则创建
			if (saveData != null)
			{
				// inited is still false here, so Save returns without writing; the first SaveData
				// call writes the defaults.
				Save();
			}
		}
    }

	static string GetDataPath()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iOS, the last five characters and then the last folder are trimmed from the path
			// before Documents is appended.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return path + "/Documents";
		}
        else if(Application.platform == RuntimePlatform.Android)
		{
            return Application.persistentDataPath;
		}
		return Application.dataPath;
	}

}
