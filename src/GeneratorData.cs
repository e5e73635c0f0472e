/*
 * Holds enemy spawn layouts read from two XML trees. InitEnemys stores, per boss id, an ordered
 * list of waves, each holding the generators built from its enemy nodes. InitBoss fills one flat
 * public list of boss generators. getWaveCount and getEnemyGenerators index into the per-boss
 * table, so InitEnemys must have loaded first. The two loaders use separate flags, so each loads
 * at most once, independently of the other.
 */
using System.Collections.Generic;

/*
 数据结构：Dictionary<Int32,List<WaveData>>
 Key:BossId
 WaveData = List<GeneratorInfo>
 */
  
public class WaveData
{
    public List<GeneratorInfo> eGenerators = new List<GeneratorInfo>();
    public WaveData() { }
    public void AddGenerator(GeneratorInfo info)
    {
        eGenerators.Add(info);
    }
}

public class GeneratorsData
{
    public GeneratorsData() { }
    private static Dictionary<int, List<WaveData>> _generators = new Dictionary<int, List<WaveData>>();
    private static bool bEnemyInited = false;
    private static bool bBossInited = false;

    public static void InitEnemys(XMLNode node)
    {
        if (bEnemyInited)
            return;

        if (node == null)
        {
            return;
        }

       
        XMLNodeList bossList = node.GetNodeList("roots>0>child");
        GeneratorInfo info;
        foreach (XMLNode boss in bossList)
        {
            List<WaveData> listWave = new List<WaveData>();
            int bossId = System.Convert.ToInt32(boss.GetValue("@bossid"));
           
            XMLNodeList waveList = boss.GetNodeList("wave");
            foreach (XMLNode wave in waveList)
            {
                WaveData wd = new WaveData();

                XMLNodeList enemyGenList = wave.GetNodeList("enemy");
                foreach (XMLNode child in enemyGenList)
                {
                    info = new GeneratorInfo();
                    info.Init(child);
                    wd.AddGenerator(info);
                }
                // Waves keep file order, so wave index 0 is the first wave node of the boss.
                listWave.Add(wd);
            }
            // A repeated bossid makes Add throw and leaves bEnemyInited false.
            _generators.Add(bossId, listWave);
        }

        bEnemyInited = true;
    }

    public static int getWaveCount(int bossId)
    {
        // An unknown boss id throws KeyNotFoundException rather than returning 0.
        List<WaveData> listWave = _generators[bossId];

        return listWave.Count;
    }
    public static List<GeneratorInfo> getEnemyGenerators(int bossId, int waveindex)
    {
        List<WaveData> listWave = _generators[bossId];
        // waveindex must be below getWaveCount. The stored list itself is returned, so changes to
        // it alter the table.
        WaveData wd = listWave[waveindex];
        List<GeneratorInfo> listGen = wd.eGenerators;
        return listGen;
    }

    public static List<GeneratorInfo> BossGeneratorsList = new List<GeneratorInfo>();
    public static void InitBoss(XMLNode node)
    {
        if (bBossInited)
            return;

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        GeneratorInfo info;
        foreach (XMLNode child in childList)
        {
            info = new GeneratorInfo();
            info.Init(child);
            BossGeneratorsList.Add(info);
        }

        bBossInited = true;
    }
}
