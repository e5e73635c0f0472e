/*
 * Loads hero type definitions from a parsed XML tree. Each type carries a list of per-grade
 * HeroInfo entries taken from its hero child nodes in file order. Init fills one static table
 * keyed by hero id. GetData, GetHeroInfo, IsMaxGrade and IsMaxLevel all read that table, and
 * grades count from 1, so grade g maps to list entry g minus 1.
 */
using System.Collections.Generic;

public class HeroInfo
{
    public string heroProfab;
    public string heroLook;
    public int maxLevel;
    public int maxBulletLevel;
    public string[] needItems;
    public string[] needCounts;
    public int needGold;

    public void InitData(XMLNode info)
    {
        heroProfab = info.GetValue("@profab");
        heroLook = info.GetValue("@look");
        maxLevel = info.GetIntValue("@maxlevel");
        maxBulletLevel = info.GetIntValue("@maxbulletlev");
        needGold = info.GetIntValue("@needgold");
        // needitems and needcounts are comma-separated lists. Each array stays null when GetValue
        // gives null for its attribute.
        string needs = info.GetValue("@needitems");
        if (needs != null)
        {
            needItems = needs.Split(new char[] { ',' });
        }

        needs = info.GetValue("@needcounts");
        if (needs != null)
        {
            needCounts = needs.Split(new char[] { ',' });
        }        
    }
}

public class HeroTypeData
{
    public uint heroId;
    public string name;
    public uint grade;
    public string xpSkill;
    public string heroHead;

    public int needMoney;
    public int needGold;

    public List<HeroInfo> listHeros = new List<HeroInfo>();

    private static Dictionary<uint, HeroTypeData> _datas = new Dictionary<uint, HeroTypeData>();
    private static bool bInited = false;

	public void InitData(XMLNode child)
    {
        this.heroId = child.GetUintValue("@id");
        this.name = child.GetValue("@name");
        this.grade = child.GetUintValue("@grade");
        this.xpSkill = child.GetValue("@xpskill");
        this.heroHead = child.GetValue("@head");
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
        HeroTypeData data;
        foreach (XMLNode child in childList)
        {
            data = new HeroTypeData();
            data.InitData(child);
            // The type is stored before its hero nodes are read, so a failure while reading them
            // leaves a partly filled entry in the table.
            _datas.Add(data.heroId, data);

            XMLNodeList heroNodes = child.GetNodeList("hero");
            foreach (XMLNode hero in heroNodes)
            {
                HeroInfo info = new HeroInfo();
                info.InitData(hero);
                data.listHeros.Add(info);
            }
        }
        bInited = true;
    }

    public static int heroCount
    {
        get
        {
            return _datas.Count;
        }
    }

    public static HeroTypeData GetData(uint heroId)
    {
        if (_datas.ContainsKey(heroId))
        {
            HeroTypeData data = _datas[heroId];
            return data;
        }
        return null;
    }

    public static HeroInfo GetHeroInfo(uint heroId, uint uGrade)
    {
        HeroTypeData data = GetData(heroId);
        // Grades 0 and 1 both map to index 0, and grade 3 maps to index 2. A grade above the
        // number of hero entries throws ArgumentOutOfRangeException.
        uGrade = uGrade > 0 ? uGrade - 1 : 0;
        if (data != null)
        {
            HeroInfo info = data.listHeros[(int)uGrade];
            return info;
        }

        return null;
    }


    public static bool IsMaxGrade(uint heroId, uint uGrade)
    {
        HeroTypeData data = GetData(heroId);
        if (data != null)
        {
            // Returns true only when the grade equals the entry count exactly, for example grade 3
            // of 3. An unknown hero id also counts as max.
            if (data.listHeros.Count == uGrade)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    public static bool IsMaxLevel(uint heroId, uint uGrade, uint level)
    {
        HeroInfo info = GetHeroInfo(heroId, uGrade);
        // Returns true once level reaches that grade's maxLevel, so level 10 with maxLevel 10 is
        // max.
        if (info.maxLevel <= level)
        {
            return true;
        }
       
        return false;
    }

}
