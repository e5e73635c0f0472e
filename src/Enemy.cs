/*
 * Runs one enemy ship. Spawn code calls InitAttrib and InitFxs, and Init then counts the enemy in
 * EnemyGenerator. FixedUpdate marks the enemy as in scene once it first passes the on-screen
 * check. Only after that can hero bullets hit it, a hero rush kill it, or leaving the screen
 * remove it. Damage goes through HitByHeroBullet into Dead, which plays a death effect and calls
 * RealDead to award score, drop an item, update tasks and destroy the object. Bosses first wait
 * for their effect animation's frame event.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : ElementBase
{
	// 敌机类型
	private int enemyType;
	// 敌机死亡特效
	private Object deadFx;
    private Object bossDeadFx;
	private float lifeTimeMark;
	private int maxlife;
	private bool bInScene;
    // boss死亡特效动画片段
    private Uni2DSpriteAnimation deadFxAni;
    // 敌机类型
    private int enemySort;
    // 碰撞触发对英雄伤害值
    private int triggerDamage;
	/// <summary>
	/// 击败后飞船的血量
	/// </summary>
	private int life = 10;
	/// <summary>
	/// 击败后飞船的分数
	/// </summary>
	private int score = 100;
	/// <summary>
	/// 掉落道具ID
	/// </summary>
	private int dropId = 1;

	/// <summary>
	/// Objects fired for this enemy through AddBullet. DestoryAllBullets destroys the ones that
	/// still exist when the enemy dies during crazy time.
	/// </summary>
	private List<Object> bullets = new List<Object>();
	
	protected override void Init()
	{
		EnemyGenerator.UpdateEnemeyCount(1);
		// Runs from Start, after the generator's InitAttrib, so maxlife is the life the enemy
		// spawned with; the boss bar divides by it.
		maxlife = life;
        lifeTimeMark = 0.0f;
        bInScene = false;
	}
	
	/// <summary>
	/// Sets life, score, type, drop and contact damage. After the first wave, non-boss enemies gain
	/// tlife / Global.waveLifeAdjust per extra wave, and the division happens first. If that
	/// divisor were 5, tlife 100 on wave 3 gives 100 + 20 * 2 = 140.
	/// </summary>
	public void InitAttrib(int tlife, int tscore, int tenemytype, int tdropid)
	{
		life = tlife;
		enemyType = tenemytype;
        if (GameDataManager.gameInfo.curWaveCount > 1 && !isBoss())
        {
            life += tlife / Global.waveLifeAdjust * (GameDataManager.gameInfo.curWaveCount - 1);
        }
		score = tscore;
		enemyType = tenemytype;
		dropId = tdropid;
        // The hundreds give the size class, so type 1205 gives 12. isBoss checks for a thousands
        // digit of 2, so only types 2000 to 2099 reach case 20 here.
        enemySort = enemyType / 100;
        float heroMaxLife = GameDataManager.gameInfo.maxlife;
        switch (enemySort)
        {
            case 10:
                triggerDamage = (int)(heroMaxLife * Global.s_triggerDamage);
                break;
            case 12:
                triggerDamage = (int)(heroMaxLife * Global.m_triggerDamage);
                break;
            case 14:
                triggerDamage = (int)(heroMaxLife * Global.l_triggerDamage);
                break;
            case 20:
                triggerDamage = (int)(heroMaxLife * Global.boss_triggerDamage);
                break;
            // Other classes keep the previous triggerDamage, which is 0 on a fresh enemy.
            default:
                break;
        }
    }

	public void InitFxs(Object tdeadFx, Object tBossDeadFx)
	{
		deadFx = tdeadFx;
        bossDeadFx = tBossDeadFx;
	}
	
	/// <summary>
	/// Until the first on-screen check passes, the enemy only waits. After that, leaving the screen
	/// destroys it without score or drop but still lowers the enemy count.
	/// </summary>
	void FixedUpdate()
    {
        if (bInScene)
        {
            // While the hero rushes, every on-screen enemy still alive dies once, including its
            // score and drop.
            if (Hero.Instance.IsRush && life > 0)
            {
                // Setting life before Dead makes IsDead and CanHit report dead while a boss effect
                // still plays.
                life = 0;
                Dead();
                return;
            }
            if (!VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(-2.0f, -2.0f)))
            {
				Destroy(gameObject);
                EnemyGenerator.UpdateEnemeyCount(-1);
            }
        }
        else
        {
            if (VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(0.01f, 0.01f)))
            {
                bInScene = true;
            }
        }
		lifeTimeMark += Time.fixedDeltaTime;
	}

    /// <summary>
    /// True when the type's thousands digit is 2, e.g. 2010. On death this also selects the boss
    /// bar reset, the scene change and the boss tasks.
    /// </summary>
    public bool isBoss()
    {
        if (enemyType / 1000 == 2)
        {
            return true;
        }
        return false;
    }
	
	public bool CanHit()
	{
        if (!bInScene)
        {
            return false;
        }
        if (life <= 0)
        {
            return false;
        }
        return true;
	}
	
	/// <summary>
	/// 血量减去伤害，返回是否击中
	/// </summary>
	/// <param name="damage">伤害</param>
	/// <returns>是否击中</returns>
	public bool HitByHeroBullet(int damage)
	{
        if (!bInScene)
        {
            return false;
        }
		// A dead enemy rejects further hits, so Dead is reached once from here.
		if (life <= 0)
		{
			return false;
		}

		life -= damage;
        if (isBoss())
        {
            // The boss bar shows remaining life over starting life, so 300 of 1000 gives 0.3.
            GameDataManager.gameInfo.bosslife = (float)life / maxlife;
        }
        ChangeColor();

		if (life <= 0)
		{
			Dead();
		}
		
		return true;
	}

    public bool IsDead()
    {
        if (life <= 0)
        {
            return true;
        }
        return false;
    }

	public void AddBullet(Object bullet)
	{
		bullets.Add(bullet);
	}
	
	void DestoryAllBullets()
    {
        foreach (var bullet in bullets)
        {
            if (bullet)
            {
                Destroy(bullet);
            }
        }
		bullets.Clear();
	}
	
	/// <summary>
	/// 死亡
	/// </summary>
	public void Dead()
	{
        // During crazy time, the enemy's own bullets vanish with it.
        if (GameDataManager.gameInfo.crazyTime > 0.0f)
        {
            DestoryAllBullets();
        }
        MoveBase baseMove = gameObject.GetComponent<MoveBase>();
        if (baseMove != null)
        {
            baseMove.Stop = true;
        }
        if (isBoss())
        {
            if (bossDeadFx)
            {
                // Boss removal is deferred: RealDead runs from DeadFxEndEventHandle when the
                // effect fires a frame event on clip 0. Without a boss effect, the boss dies at
                // once.
                GameObject deadObj = PlayFx(bossDeadFx, true);
                if (deadObj)
                {
                    SoundsManager.Instance.PlaySound(Global.s_dead);
                    Uni2DSprite tdeadSprite = deadObj.GetComponent<Uni2DSprite>();
                    deadFxAni = tdeadSprite.spriteAnimation;
                    deadFxAni.onAnimationFrameEvent = DeadFxEndEventHandle;
                }
            }
            else
            {
                RealDead();
            }
        }
        else
        {
            if (deadFx != null)
            {
                PlayFx(deadFx, false);
            }
            // Regular enemies are removed at once, and their effect does not delay removal.
            RealDead();
        }
	}

    void DeadFxEndEventHandle(Uni2DAnimationFrameEvent evt)
    {
        if (evt.clipIndex == 0)
        {
            RealDead();
        }
    }

    /// <summary>
    /// Score gains a tenth per wave with integer division: score 100 on wave 3 adds 100 + 300 / 10
    /// = 130.
    /// </summary>
    void RealDead()
    {
        //加分
        GameDataManager.gameInfo.score += score + score * GameDataManager.gameInfo.curWaveCount / 10;
        SoundsManager.Instance.PlaySound(Global.s_mdead);
        //掉落
        DropItemManager.Instance.DropItem(dropId, transform.position);
        Destroy(gameObject);
        EnemyGenerator.UpdateEnemeyCount(-1);
        //是否通关
        if (isBoss())
        {
            // A boss kill refills the bar, flags the scene to change and restarts the fight music.
            GameDataManager.gameInfo.bosslife = 1.0f;
            SceneManager.bChangeScene = true;
            SoundsManager.Instance.PlayFightMusic();

            // 任务-击杀BOSS
            GameDataManager.getSaveData().UpdateTaskValue(TaskType.TKILL_BOSS, 1);
            // 任务-秒杀BOSS
            GameDataManager.getSaveData().UpdateTaskValue(TaskType.SKILL_BOSS, 1);
        }
        else
        {
            // 任务-击杀小怪
            GameDataManager.getSaveData().UpdateTaskValue(TaskType.TKILL_MONSTER, 1);
        }
    }
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Contact deals the size-based triggerDamage to the hero; the enemy itself is neither
		// harmed nor removed.
		if (other && (other.gameObject.tag.Equals("Hero")))
		{
            Hero.Instance.HitByEnemyBullet(triggerDamage);
		}
	}
}
