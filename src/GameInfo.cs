/*
 * Holds one game's hero stats, score, bullet power, xp charge, crazy time and buffer flags.
 * StartNewGame clears the run and applies bought buffers through BufferCheck. SetHeroInfo, called
 * afterwards for the chosen hero, sets life and max bullet level from hero data and derives the
 * damage and score adjustments, so a power-up buffer read earlier already raises life. Bullet
 * level changes recompute damage and start or cancel crazy time, and useXp spends xp charge.
 * BufferInfo is a plain record of id, time, power and count.
 */
using UnityEngine;

public class BufferInfo
{
    public uint id;
    public int time;
    public int power;
    public int count;
}

public class GameInfo 
{
    public int life;
    public int xpDamage;    // 必杀技对飞机的伤害
    public int maxlife;     // 血量上限

    public int soul;
    public int score;
    public float fScoreAdjust = 1.0f;

    public int bulletLevel;
    public int bulletMaxLevel;

    //已通过小怪的大波次数
    public int curWaveCount;

    //boss血量
    public float bosslife;

    public bool xpSkillState;  // 必杀技状态
    public int xpValue;    // 必杀技蓄力值

    private bool isStart;               // 游戏是否开始过
    // 当前英雄的信息
    private int heroIndex;
    private int heroGrade;
    private int heroLevel = 1;

    // 游戏内伤害系数调整
    public int nDamageAdjust;
    public int nFzdamageAdjust;
    public int nLjdamageAdjust;

    // 游戏内狂暴时间
    private float fcrazyTime;

    // 开局送狂暴
    public bool bStartRush;
    // 子弹强化
    public bool bPowerUp;
    // 死亡狂暴
    public bool bDeadRush;
    
    /// <summary>
    /// Clamps the level to 0..bulletMaxLevel. Reaching the cap starts crazy time and any other
    /// level ends it: with max 4, level 3 plus 2 gives 4 and starts crazy time.
    /// </summary>
    public void changeBulletLev(int value)
    {
        bulletLevel += value;
        bulletLevel = System.Math.Max(0, bulletLevel);
        bulletLevel = System.Math.Min(bulletMaxLevel, bulletLevel);
        if (bulletLevel == bulletMaxLevel)
        {
            fcrazyTime = Global.heroCrazyTime;
        }
        else
        {
            fcrazyTime = 0.0f;
        }

        UpdateHeroDamage();
    }

    public bool IsStart
    {
        get { return isStart; }
        set { isStart = value; }
    }

    public void superBulletLev()
    {
       bulletLevel = bulletMaxLevel;
        fcrazyTime = Global.heroCrazyTime;

        UpdateHeroDamage();
    }

    public void SetHeroInfo(int index, int level, int grade)
    {
        // Hero ids in the data tables are the index plus one.
        uint heroID = (uint)(index + 1);
        heroLevel = level;
        heroIndex = index;
        heroGrade = grade;
        xpDamage = Global.xpDamage;
        
        UpdateHeroDamage();
        UpdateHeroAdjust();

        HeroInfo info = HeroTypeData.GetHeroInfo(heroID, (uint)heroGrade);
        if (info != null)
        {
            bulletMaxLevel = info.maxBulletLevel;
        }
        HeroLevelData data = HeroLevelData.GetData(heroID, (uint)heroLevel);
        if (data != null)
        {
            life = (int)data.life;
            if (bPowerUp)
            {
                //血量加20%
                life = life + (int)(data.life * 0.2f);
            }
            maxlife = life;
        }
    }

    /// <summary>
    /// Each of the three values is heroLevel times this hero's per-level rate plus bulletLevel
    /// times its per-power rate. Level 3 at rate 2 with bullet level 2 at rate 5 gives 16.
    /// </summary>
    public void UpdateHeroDamage()
    {
        nDamageAdjust = heroLevel * HeroDamageDefines.damageLevelAdjust[heroIndex];
        nFzdamageAdjust = heroLevel * HeroDamageDefines.fzdamageLevelAdjust[heroIndex];
        nLjdamageAdjust = heroLevel * HeroDamageDefines.LjdamageLevelAdjust[heroIndex];

        nDamageAdjust += bulletLevel * HeroDamageDefines.damagePowerAdjust[heroIndex];
        nFzdamageAdjust += bulletLevel * HeroDamageDefines.fzdamagePowerAdjust[heroIndex];
        nLjdamageAdjust += bulletLevel * HeroDamageDefines.LjdamagePowerAdjust[heroIndex];
    }

    // 英雄回血
    public void addHeroLife()
    {
        // Heals a Global.itemAddLife share of max life, truncated and capped at max life.
        life += (int)(maxlife * Global.itemAddLife);
        life = System.Math.Min(maxlife, life);
    }

    public void UpdateHeroAdjust()
    {
        uint heroID = (uint)(heroIndex + 1);

        fScoreAdjust = 1.0f;
        HeroLevelData data = HeroLevelData.GetData(heroID, (uint)heroLevel);
        if (data != null)
        {
            // addScore is a percent, so 15 gives 1.15.
            fScoreAdjust = 1.0f + data.addScore * 0.01f;
        }
    }
    
    // 开始新游戏
    public void StartNewGame()
    {
        score = 0;
        soul = 0;
        bulletLevel = 0;
        bulletMaxLevel = 0;
        curWaveCount = 0;
        bosslife = 1.0f;
        // 英雄蓄爆气
        xpValue = 0;
        xpSkillState = false;
        //检查Buffer
        BufferCheck();
        // Hero sets it true when its start invincibility ends.
        isStart = false;
        GameDataManager.getSaveData().ResetTask(TaskType.SKILL_BOSS);
    }

    //检查是否消耗了Buffer
    void BufferCheck()
    {
        if (GameDataManager.getSaveData().UseBuffer(BufferType.BULLET_UP))
        {
            // Each buffer applies only when UseBuffer returns true for it.
            bulletLevel = 1;
        }
        if (GameDataManager.getSaveData().UseBuffer(BufferType.START_RUSH))
        {
            bStartRush = true;
        }
        if (GameDataManager.getSaveData().UseBuffer(BufferType.POWER_UP))
        {
            bPowerUp = true;
        }
        if (GameDataManager.getSaveData().UseBuffer(BufferType.DEAD_RUSH))
        {
            bDeadRush = true;
        }
        if (GameDataManager.getSaveData().UseBuffer(BufferType.XP_FIVE))
        {
            // Starts with Global.xpBuffer full charges, and each useXp call spends one.
            xpValue = Global.xpBuffer * Global.xpFullValue;
        }
    }

    // 重置Buffer状态
    public void ResetBuffer()
    {
        bStartRush = false;
        bPowerUp = false;
        bDeadRush = false;
    }

    // 使用必杀技
    public bool useXp()
    {
        // 满一格即可释放
        if (xpValue >= Global.xpFullValue)
        {
            // Any leftover partial charge is kept.
            xpValue -= Global.xpFullValue;
            return true;
        }
        return false;
    }

    public float crazyTime
    {
        get { return fcrazyTime; }
        set { fcrazyTime = value; }
    }

    public int money
    {
        get { return (int)(soul * Global.soulAddMoney); }
    }
}
