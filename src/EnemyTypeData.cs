/*
 * Loads enemy type rows (life, score and prefab name) from a parsed XML tree into a static table
 * keyed by type id. Init fills the table once, and GetTypeData returns an entry or null.
 */
using System.Collections.Generic;

public class EnemyTypeData
{
    public int typeId;
    public int life;
    public int score;
    public string prefab;

    private static Dictionary<int, EnemyTypeData> _datas = new Dictionary<int, EnemyTypeData>();
    private static bool bInited = false;

	public void InitData(XMLNode child)
    {
        typeId = System.Convert.ToInt32(child.GetValue("@typeid"));
        life =  System.Convert.ToInt32(child.GetValue("@life"));
        score = System.Convert.ToInt32(child.GetValue("@score"));
        prefab = child.GetValue("@prefab");
    }
    
    public static void Init(XMLNode node)
    {
        // Only the first successful call loads. A null node returns without marking the table
        // loaded.
        if (bInited)
            return;

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        EnemyTypeData typeData;
        foreach (XMLNode child in childList)
        {
            typeData = new EnemyTypeData();
            typeData.InitData(child);
            // A repeated typeid makes Add throw before bInited is set.
            _datas.Add(typeData.typeId, typeData);
        }

        bInited = true;
    }

    public static EnemyTypeData GetTypeData(int typeId)
    {
        if (_datas.ContainsKey(typeId))
        {
            return _datas[typeId];
        }

        return null;
    }
}
