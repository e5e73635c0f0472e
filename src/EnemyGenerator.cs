/*
 * Runs a looping stage cycle from FixedUpdate. For the current stage it spawns each wave once the
 * static enemyCount is zero, then plays the boss intro, waits Global.bossLoginTime and spawns the
 * boss. UpdateBoss and UpdateGenertors share waveIndex, waveCount and enemyCount, so the wave
 * counter also gates the boss. No waves spawn while the boss object exists, and after the last
 * boss in the list InitGenerator restarts at stage one. GeneratorEnemy turns one GeneratorInfo,
 * read from an XML node, into a live object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 简单的敌人生成器
/// Spawns waves of enemies for the current boss stage, then the boss, and loops back to the
/// first stage after the last boss.
/// </summary>
public class EnemyGenerator : MonoBehaviour 
{
    public int useXml = 0;
	public UnityEngine.Object bossLoginFx;      //boss 出场boss特效
	public UnityEngine.Object bossDeadFx;      //boss 死亡爆炸特效
    public UnityEngine.Object monsterDeadFx;    //怪 死亡特效

    private GameObject bossObj;
	/// <summary>
	/// Shared by every generator and changed here only through UpdateEnemeyCount; a new wave or the
	/// boss intro waits until it is back to zero.
	/// </summary>
	public static int enemyCount;
	private GeneratorInfo curBossInfo;            //当前boss数据信息
	private List<GeneratorInfo> enemys = new List<GeneratorInfo>();           //生成器可生成的怪列表
    private List<GeneratorInfo> bosses = new List<GeneratorInfo>();           //Boss列表
	private int bossIndex;                        //对应大怪列表当前索引
	/// <summary>
	/// Index of the next wave to spawn in the current stage; reaching waveCount lets the boss intro
	/// start, and it then moves past waveCount.
	/// </summary>
	private int waveIndex;                       //每一波的怪的次数
    private int waveCount;                      //生成怪的总波数

	private float generatorTimeMark;
	private float generatorBossTimeMark;
	private bool bBossActived;

    // Instance
    public static EnemyGenerator Instance = null;
    void Awake()
    {
       Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Cleared here because a static field keeps its value across scene loads.
        enemyCount = 0;
        InitGenerator();
    }

    //初始化数据
    void InitGenerator()
    {
         //必须把所有时间归零
        this.generatorTimeMark = 0f;
        this.generatorBossTimeMark = 0f;
        //从第一个Boss开始以及第一次生产
        this.bossIndex = 0;
        this.waveIndex = 0;
        //获取总波数
        this.waveCount = GeneratorsData.getWaveCount(this.bossIndex + 1);
        //获取怪的信息
        this.enemys = GeneratorsData.getEnemyGenerators(this.bossIndex + 1, this.waveIndex);
        this.bosses = GeneratorsData.BossGeneratorsList;
        // The boss list counts from zero while GeneratorsData stages are requested as bossIndex +
        // 1, so boss 0 closes stage 1.
        this.curBossInfo = this.bosses[this.bossIndex];
    }

    // Update is called once per frame
    void FixedUpdate()
	{
		if (Time.timeScale == 0)
			return;

        if (SceneManager.bChangeScene)
        {
            return;
        }

        // Order matters: on the step the last wave is cleared, UpdateBoss sees waveIndex equal to
        // waveCount and starts the intro, and only afterwards does UpdateGenertors push waveIndex
        // past waveCount, so the intro is not started again.
        UpdateBoss();
		UpdateGenertors ();
	}

    /// <summary>
    /// 定时生成怪物
    /// </summary>
	void UpdateGenertors()
	{
        //Boss如果存活，则不生产怪
		if (bossObj != null)
			return;

        // The start delay applies only while curWaveCount is 0, before the first boss has spawned;
        // later stages start their first wave as soon as enemyCount is zero.
        generatorTimeMark += Time.fixedDeltaTime;
        //波数间隔时间如果未到则等待
		if (generatorTimeMark <= Global.waveStartTime && GameDataManager.gameInfo.curWaveCount == 0)
			return;
        //判断当前生产的怪已经死亡
        if (EnemyGenerator.enemyCount == 0)
		{
            //如果当前索引仍未达到设置的波数
            if (this.waveIndex < this.waveCount)
			{
				foreach(GeneratorInfo info in enemys)
				{
					this.GeneratorEnemy(info);
				}

				this.waveIndex ++;

				// Loads the next wave only if one remains, so after the last wave enemys still
				// holds the wave just spawned.
				if(this.waveIndex < this.waveCount)
                   this.enemys = GeneratorsData.getEnemyGenerators(this.bossIndex + 1, this.waveIndex);
                } 
                else
				    this.waveIndex ++;
        }
    }


	/// <summary> 
	/// 更新Boss
	/// </summary>
	void UpdateBoss()
	{
		if (this.bossObj != null)
			return;

		if (this.curBossInfo == null)
			return;
		//只有怪物生产器内的怪都死亡
		if (EnemyGenerator.enemyCount != 0)
			return;
		//全部怪物死亡，Boss出场
		if (this.waveIndex == this.waveCount) 
        {
            // bBossActived is set only here, and it drives the countdown below.
            if (bossLoginFx != null)
            {
                Instantiate(bossLoginFx);
                //播放boss登场音乐
                SoundsManager.Instance.PlayBossInMusic();
                bBossActived = true;
            }


		}

		//boss特效出场
		if (this.bBossActived) 
		{
			//boss登陆时间增加
			this.generatorBossTimeMark += Time.fixedDeltaTime;
			// With bossLoginTime 3.0 and a fixed step of 0.02 s, the boss appears about 150 steps
			// after the intro.
			if(this.generatorBossTimeMark >= Global.bossLoginTime)
            {
				//生成Boss
				bossObj = GeneratorEnemy(this.curBossInfo);
				//播放Boss音乐
				SoundsManager.Instance.PlayBossMusic();
				this.bBossActived = false;
				//下一个Boss的序号
				this.bossIndex ++;

				//记录波数
				GameDataManager.gameInfo.curWaveCount ++;
                // With three bosses, after the third spawns bossIndex becomes 3, so InitGenerator
                // restarts at stage one and sets bossIndex back to 0, keeping the lookup below in
                // range.
                if (this.bossIndex >= this.bosses.Count)
                {
                    //reset boss level
                    InitGenerator();
                }
                else
                {
				    this.generatorTimeMark = 0f;
				    this.generatorBossTimeMark = 0f;
                    this.waveIndex = 0;
                    this.waveCount = GeneratorsData.getWaveCount(this.bossIndex + 1);
                    this.enemys = GeneratorsData.getEnemyGenerators(this.bossIndex + 1, this.waveIndex);
				
				}
				//更新当前Boss信息
				this.curBossInfo = bosses[this.bossIndex];

				}

			}


	}
	/// <summary>
	/// 生成怪物
	/// </summary>
	/// <returns>The enemy.</returns>
	GameObject GeneratorEnemy(GeneratorInfo info)
	{
		// Returns null when the type id has no data or its prefab does not load; a boss spawn then
		// leaves bossObj null.
		EnemyTypeData enemyData = EnemyTypeData.GetTypeData(info.enemytypeId);
		if (enemyData != null)
		{
			UnityEngine.Object genEnemy =      //加载对应的怪的对象
				Resources.Load(enemyData.prefab);
            if (genEnemy)
            {
                GameObject curObj =            //获取怪物的gameobject对象
                    (GameObject)Instantiate(genEnemy, transform.position, transform.rotation);

                 //根据设置的位置来实体化怪
                curObj.transform.Translate(info.GetGenPos());

                //获取怪的各项参数
                Enemy curenemy = curObj.GetComponent<Enemy>();
                curenemy.InitAttrib(enemyData.life, enemyData.score, info.enemytypeId, info.dropId);
                curenemy.InitFxs(monsterDeadFx, bossDeadFx);

                //控制怪的移动的方式
                MoveBase curMove = curObj.GetComponent<MoveBase>();
                curMove.InitMovePathById(info.movePathId);     //获取对应的ID Path的移动的方式
                return curObj;
            }
        }
        return null;
	}
	
	/// <summary>
	/// The counter is static, so changes from every caller add into one shared total.
	/// </summary>
	public static void UpdateEnemeyCount(int value)
	{
		EnemyGenerator.enemyCount += value;	
	}

}

/// <summary>
/// Holds one spawn entry: the offset, movement path id, enemy type id and drop id; Serializable
/// lets Unity store and show it.
/// </summary>
[System.Serializable]
/// <summary>
/// 怪生成信息
/// </summary>
public class GeneratorInfo 
{
	//生成坐标
	public float genposX;
	public float genposY;
	//移动路径号
	public int movePathId;
	//怪物类型
	public int  enemytypeId;
	//怪的掉落类型
	public int dropId;

	
	public GeneratorInfo ()
	{
	}
    /// <summary>
    /// 根据XML节点读取怪的生成信息
    /// </summary>
    /// <param name="child"></param>
	public void Init(XMLNode child)
	{
		// The invariant culture parses a decimal point the same on any device locale, so "1.5"
		// gives 1.5.
		this.genposX = float.Parse(child.GetValue("@genposx"), System.Globalization.CultureInfo.InvariantCulture);
		this.genposY =float.Parse(child.GetValue("@genposy"), System.Globalization.CultureInfo.InvariantCulture);
		this.movePathId = Convert.ToInt32(child.GetValue("@movepathid"));
		this.enemytypeId = Convert.ToInt32(child.GetValue("@enemyid"));
		this.dropId = Convert.ToInt32(child.GetValue("@dropid"));
	}

    //怪的生成坐标
	public Vector3 GetGenPos()
	{
		// z is fixed at -5 for every spawn.
		Vector3 pos = new Vector3(genposX, genposY, -5);
		return pos;
	}
}
