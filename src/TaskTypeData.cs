/*
 * Loads task definitions from a parsed XML tree into a static table keyed by task id, with
 * TaskType listing type id constants 1 to 10. Init fills the table once. GetData looks up one task
 * and returns null for an unknown id, and TaskDatas hands out the table itself.
 */
using System;
using System.Collections.Generic;

public class TaskType
{
    public static UInt32 TKILL_MONSTER = 1;
    public static UInt32 TKILL_BOSS = 2;
    public static UInt32 SKILL_BOSS = 3;

    public static UInt32 THERO_CRAZY = 4;
    public static UInt32 TBUY_BUFFER = 5;
    public static UInt32 TBUY_XDL = 6;
    public static UInt32 TFIGHT_TIME = 7;
    public static UInt32 TUPLEV_HERO = 8;
    public static UInt32 TUSE_MONEY = 9;
    public static UInt32 USE_XP = 10;
}

public class TaskTypeData
{
    public UInt32 id;
    public UInt32 idValue;

    public string name;
    public string tip;

    public int money;
    public int gold;

    private static Dictionary<UInt32, TaskTypeData> _datas = new Dictionary<UInt32, TaskTypeData>();
    private static bool bInited = false;

    public void InitData(XMLNode child)
    {        
        // Each numeric attribute throws on non-numeric text, stopping Init before bInited is set.
        id = Convert.ToUInt32(child.GetValue("@id"));  
        idValue = Convert.ToUInt32(child.GetValue("@idvalue"));
        name = child.GetValue("@name");
        tip = child.GetValue("@tip");
        money = Convert.ToInt32(child.GetValue("@money"));
        gold = Convert.ToInt32(child.GetValue("@gold"));
    }
    public static void Init(XMLNode node)
    {
        // Later calls return at once. A null node returns without setting the flag, so Init can
        // still load afterwards.
        if (bInited)
        {
            return;
        }

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        TaskTypeData data;
        foreach (XMLNode child in childList)
        {
            data = new TaskTypeData();
            data.InitData(child);

            // A repeated id makes Add throw.
            _datas.Add(data.id, data);
        }

        bInited = true;
    }

    public static TaskTypeData GetData(UInt32 id)
    {
        if (_datas.ContainsKey(id))
        {
            return _datas[id];
        }
        return null;
    }

    public static Dictionary<UInt32, TaskTypeData> TaskDatas()
    {
        // The live table is returned, so edits made by callers persist for all later lookups.
        return _datas;
    }
}
