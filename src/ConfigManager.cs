/*
 * Loads every XML config table from Resources and hands each parsed tree to the matching static
 * data class. InitAllData runs the loaders one after another. Each loader reads a TextAsset under
 * Config/, parses its text with an XMLParser and passes the result to that class's Init. A missing
 * asset is skipped silently and leaves that table empty. Each target Init ignores repeat calls
 * once it has loaded, so calling InitAllData again leaves loaded tables as they are.
 */
using UnityEngine;

public static class ConfigManager
{
	/// <summary>
	/// An exception from any Init, such as a duplicate id, aborts the rest of this sequence, so the
	/// tables after it stay empty.
	/// </summary>
	public static void InitAllData()
    {
        InitHeroType();
        InitHeroLevel();
        InitEnemyTypeDatas();
        InitMovePathDatas();
        InitEnemyGenerators();
        InitDropRules();
        InitItemRules();
        InitBufferDatas();
        InitItemTypeDatas();
        InitTaskTypeDatas();    
    }

    public static void InitHeroType()
    {
        XMLParser parser = new XMLParser();
        // The path is relative to a Resources folder and has no extension. The cast requires the
        // loaded asset to be a TextAsset.
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/herotype");
        if (xmlConfig != null)
        {
            HeroTypeData.Init(parser.Parse(xmlConfig.text));
        }
    }

    public static void InitHeroLevel()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/herolevel");
        if (xmlConfig != null)
        {
            HeroLevelData.Init(parser.Parse(xmlConfig.text));
        }        
    }

    public static void InitEnemyGenerators()
    {
        // One parser instance serves both files here. The enemy wave file feeds
        // GeneratorsData.InitEnemys and the boss file feeds InitBoss, and each is loaded only if
        // present.
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/egenerators");
        if (xmlConfig != null)
        {
            GeneratorsData.InitEnemys(parser.Parse(xmlConfig.text));
        }

        TextAsset xmlConfig2 = (TextAsset)Resources.Load("Config/bgenerators");
        if (xmlConfig2 != null)
        {
            GeneratorsData.InitBoss(parser.Parse(xmlConfig2.text));
        }
    }
    public static void InitEnemyTypeDatas()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/enemytype");
        if (xmlConfig != null)
        {
            EnemyTypeData.Init(parser.Parse(xmlConfig.text));
        }
    }

    public static void InitMovePathDatas()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/movepaths");
        if (xmlConfig != null)
        {
            MovePathsData.Init(parser.Parse(xmlConfig.text));
        }
    }

    public static void InitDropRules()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/droprules");
        if (xmlConfig != null)
        {
            DropRulesData.Init(parser.Parse(xmlConfig.text));
        }
    }

    public static void InitItemRules()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/itemrules");
        if (xmlConfig != null)
        {
            ItemRulesData.Init(parser.Parse(xmlConfig.text));
        }
    }
    public static void InitBufferDatas()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/buffertype");
        if (xmlConfig != null)
        {
            BufferTypeData.Init(parser.Parse(xmlConfig.text));
        }
    }

    public static void InitItemTypeDatas()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/itemtype");
        if (xmlConfig != null)
        {
            ItemTypeData.Init(parser.Parse(xmlConfig.text));
        }
    }

    public static void InitTaskTypeDatas()
    {
        XMLParser parser = new XMLParser();
        TextAsset xmlConfig = (TextAsset)Resources.Load("Config/tasktype");
        if (xmlConfig != null)
        {
            TaskTypeData.Init(parser.Parse(xmlConfig.text));
        }
    }
}
