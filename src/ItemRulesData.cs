/*
 * Turns per-grade item rules from a parsed XML tree into random item rolls. ItemRulesData.Init
 * stores one ItemRules per grade, each holding an ItemRuleData per item type id with
 * comma-separated odds and counts. GetData rolls every rule of a grade afresh on each call and
 * returns the items that came up. Each item type rolls independently, so one call can yield
 * several items or none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemRuleData
{
	public UInt32 typeId;
    string[] odds;
    string[] counts;

    public void Init(XMLNode child)
    {
        typeId = System.Convert.ToUInt32(child.GetValue("@typeid"));
        string strOdds = child.GetValue("@odds");
        string strCounts = child.GetValue("@count");
        // Entries pair by index. Odds "2000,5000" with counts "1,3" give one item 20% of the time
        // and three items 30% of the time.
        odds = strOdds.Split(new char[] { ',' });
        counts = strCounts.Split(new char[] { ',' });
    }

    /// <summary>
    /// Rolls 0..9999 and picks the first index whose threshold is above the roll, so thresholds
    /// are cumulative ascending: "2000,5000" gives 20% index 0 and 30% index 1. Null when no
    /// threshold is above the roll.
    /// </summary>
    public ItemInfo GetItem()
    {
        int idx , len = odds.Length;
        Int32 rnd = UnityEngine.Random.Range(0, 10000);
        Int32 threshold= 0;
        for (idx = 0; idx < len; idx++)
        {
            threshold = Convert.ToInt32(odds[idx]);
            if (rnd >= 0 && rnd < threshold)
            {
                ItemInfo info = new ItemInfo();
                info.id = typeId;
                // The count is parsed on each roll, so non-numeric count text throws here rather
                // than at load time.
                info.count = Convert.ToInt32(counts[idx]);
                return info;
            }
        }
        return null;
    }
}

public class ItemRules
{
   public Int32 grade;
   public Dictionary<UInt32, ItemRuleData> itemDatas = new Dictionary<UInt32, ItemRuleData>();
  
   public List<ItemInfo> GetItems() {
		List<ItemInfo> listItems = new List<ItemInfo>();
		ItemInfo item;
		// Every item type of the grade is rolled once per call, in dictionary order.
		foreach (ItemRuleData data in itemDatas.Values) {
			item = data.GetItem();
			if (item != null) {
				listItems.Add(item);
			}
		}
		
		return listItems;
	} 
}

public class ItemRulesData
{
    private static Dictionary<Int32, ItemRules> _datas = new Dictionary<Int32, ItemRules>();
    private static bool bInited = false;
    public static void Init(XMLNode node)
    {
        if (bInited)
        {
            return;
        }

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        ItemRuleData itemData;
        foreach (XMLNode child in childList)
        {
            ItemRules rule = new ItemRules();
            rule.grade = System.Convert.ToInt32(child.GetValue("@grade"));
            XMLNodeList items = child.GetNodeList("item");
            foreach (XMLNode item in items)
            {
                itemData = new ItemRuleData();
                itemData.Init(item);
                // Item type ids must be unique within a grade, or Add throws.
                rule.itemDatas.Add(itemData.typeId, itemData);
            }

            _datas.Add(rule.grade, rule);
        }

        bInited = true;
    }

    public static List<ItemInfo> GetData(Int32 grade)
    {
        if (_datas.ContainsKey(grade))
        {
			// Returns a new list on each call, built by a new roll, so two calls for the same
			// grade can differ.
			return _datas[grade].GetItems();
        }
        // Null for an unknown grade, and an empty list when nothing was rolled.
        return null;
    }
}
