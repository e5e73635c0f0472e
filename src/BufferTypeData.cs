/*
 * Loads buffer definitions from a parsed XML tree into a static table keyed by id and serves
 * lookups from it. Init builds one object per child node through InitData, and GetData returns
 * nothing until Init has loaded. BufferType holds the id constants 1 to 5.
 */
using System.Collections.Generic;
using System;

public class BufferType
{
	public static UInt32 BULLET_UP = 1;
	public static UInt32 START_RUSH = 2;
	public static UInt32 POWER_UP = 3;
	public static UInt32 DEAD_RUSH = 4;
	public static UInt32 XP_FIVE = 5;
}

public class BufferTypeData
{
    public uint bufferId;
    public string icon;
    public string name;
    public string tip;
    public int money;
    public int gold;

    private static Dictionary<uint, BufferTypeData> _datas = new Dictionary<uint, BufferTypeData>();
    private static bool bInited = false;

    public void InitData(XMLNode child)
    {
        // Each numeric attribute goes through Convert, so non-numeric text throws and stops Init
        // before bInited is set.
        bufferId = Convert.ToUInt32(child.GetValue("@id"));
        icon = child.GetValue("@icon");
        name = child.GetValue("@name");
        tip = child.GetValue("@tip");
        money = Convert.ToInt32(child.GetValue("@money"));
        gold = Convert.ToInt32(child.GetValue("@gold"));
    }
    public static void Init(XMLNode node)
    {
        // Only the first successful call loads. A null node returns without setting the flag, so a
        // later call can still load.
        if (bInited)
        {
            return;
        }

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        BufferTypeData data;
        foreach (XMLNode child in childList)
        {
            data = new BufferTypeData();
            data.InitData(child);

            // A repeated id makes Dictionary.Add throw.
            _datas.Add(data.bufferId, data);
        }

        bInited = true;
    }

    public static BufferTypeData GetData(uint buffId)
    {
        // An unknown id gives null rather than throwing.
        if (_datas.ContainsKey(buffId))
        {
            return _datas[buffId];
        }
        return null;
    }
}
