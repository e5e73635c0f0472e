/*
 * Loads per-level hero stats from a parsed XML tree into a static table keyed by a combined hero
 * id and level, and derives a fight value for each row. Init fills the table once. GetData
 * rebuilds the same key to find a row, or returns null.
 */
using System.Collections.Generic;

public class HeroLevelData
{
    public uint heroId;
    public uint level;

    public uint life;
    public uint baseScore;
    public uint damage;
    public uint addScore;
    public uint addMoney;

    public uint fightValue;
    public int needMoney;
    public int needGold;

    private static Dictionary<uint, HeroLevelData> _datas = new Dictionary<uint, HeroLevelData>();
    private static bool bInited = false;

	public void InitData(XMLNode child)
    {
        this.heroId = child.GetUintValue("@id");
        this.level = child.GetUintValue("@level");

        this.life = child.GetUintValue("@life");
        this.damage = child.GetUintValue("@damage");
        this.baseScore = child.GetUintValue("@bscore");
        this.addScore = child.GetUintValue("@addscore");
        this.addMoney = child.GetUintValue("@addmoney");

        // Damage weighs four times as much as life: damage 10 and life 50 give 90.
        this.fightValue = damage * 4 + life;
        this.needMoney = child.GetIntValue("@needmoney");
        this.needGold = child.GetIntValue("@needgold");
    }

    public static void Init(XMLNode node)
    {
        if (bInited)
            return;

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        HeroLevelData data;
        uint key;
        foreach (XMLNode child in childList)
        {
            data = new HeroLevelData();
            data.InitData(child);
            // The key is heroId times 100 plus level, so hero 3 level 7 is 307. Keys stay distinct
            // only while level is below 100.
            key = data.heroId * 100 + data.level;
            _datas.Add(key, data);
        }

        bInited = true;
    }

    public static HeroLevelData GetData(uint heroId, uint level)
    {
        // Must match the key formula used in Init, or stored rows are never found.
        uint key = heroId * 100 + level;
        if (_datas.ContainsKey(key))
        {
            HeroLevelData data = _datas[key];
            return data;
        }
        return null;
    }
}
