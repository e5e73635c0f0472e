/*
 * Loads item type definitions from a parsed XML tree into a static table keyed by type id. Init
 * fills the table once, and it is read through GetData, typeCount or ItemDatas.
 */
using System.Collections.Generic;

public class ItemTypeData
{
    public uint typeId;
    public string name;
    public uint grade;
    public string tip;
    public string icon;

    private static Dictionary<uint, ItemTypeData> _datas = new Dictionary<uint, ItemTypeData>();
    private static bool bInited = false;

	public void InitData(XMLNode child)
    {
        this.typeId = child.GetUintValue("@id");
        this.name = child.GetValue("@name");
        this.grade = child.GetUintValue("@grade");       
        this.tip = child.GetValue("@tip");
        this.icon = child.GetValue("@icon");
    }

    public static void Init(XMLNode node)
    {
        // A null node returns before the flag is set, so Init can still load on a later call.
        if (bInited)
            return;

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        ItemTypeData data;
        foreach (XMLNode child in childList)
        {
            data = new ItemTypeData();
            data.InitData(child);
            // A repeated id makes Add throw before bInited is set.
            _datas.Add(data.typeId, data);
        }

        bInited = true;
    }

    public static Dictionary<uint, ItemTypeData> ItemDatas()
    {
        // Returns the live table rather than a copy, so a caller that changes it changes every
        // later lookup.
        return _datas;
    }

    public static int typeCount
    {
        get
        {
            return _datas.Count;
        }
    }

    public static ItemTypeData GetData(uint typeId)
    {
        if (_datas.ContainsKey(typeId))
        {
            ItemTypeData data = _datas[typeId];
            return data;
        }
        return null;
    }
}
