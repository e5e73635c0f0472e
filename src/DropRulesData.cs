 /*
  * Builds a static table of drop rules keyed by drop id from a parsed XML tree. Each rule holds
  * the item type ids and odds read from its drop nodes, in file order. Init fills the table once,
  * and GetData returns the rule for an id or null.
  */
 using System.Collections.Generic;
 using System;
 
 public class DropItemData
 {
    public int typeId;
    public int odds;

    public void Init(XMLNode child)
    {
        typeId = Convert.ToInt32(child.GetValue("@typeid"));
        // Odds are stored as read; nothing here converts, sums or checks them.
        odds = Convert.ToInt32(child.GetValue("@odds"));
    }
 }
 
public class DropRule
{
    public int dropid;
    public List<DropItemData> dropItems = new List<DropItemData>();    
}

public class DropRulesData
{
    private static Dictionary<int, DropRule> _datas = new Dictionary<int, DropRule>();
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
        DropItemData dropItemData;
        foreach (XMLNode child in childList)
        {
            DropRule dropRule = new DropRule();
            // Non-numeric dropid text makes Convert throw, which ends Init before bInited is set.
            dropRule.dropid = System.Convert.ToInt32(child.GetValue("@dropid"));
            XMLNodeList dropItems = child.GetNodeList("drop");
            foreach (XMLNode item in dropItems)
            {
                dropItemData = new DropItemData();
                dropItemData.Init(item);
                dropRule.dropItems.Add(dropItemData);
            }

            // A repeated dropid makes Add throw before the loaded flag is set.
            _datas.Add(dropRule.dropid, dropRule);
        }

        bInited = true;
    }

    public static DropRule GetData(int dropId)
    {
        if (_datas.ContainsKey(dropId))
        {
            return _datas[dropId];
        }
        return null;
    }
}
