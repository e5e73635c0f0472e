/*
 * Runs the player's ship through a singleton, with most of its state kept in
 * GameDataManager.gameInfo, which pickups and bullet generators also use. A wudi countdown makes
 * the ship invulnerable; it is set at start, on a hit, by rush and by defence pickups. At max
 * level a crazy timer drains and then lowers the bullet level. Effects come from InitFxs, and the
 * Play methods do nothing until those are set. XP damage and final removal wait on Uni2D animation
 * frame events.
 */
using UnityEngine;

/// <summary>
/// 英雄飞机
/// </summary>
public class Hero : ElementBase
{
	public static Hero Instance;
  
    private GameObject deadFx;
	private GameObject levelUpFx;
	private GameObject lifeAddFx;
	private GameObject crazyFx;
	private GameObject rushFx;

    private Uni2DSpriteAnimation deadFxAni;
    private GameObject crazyFxObj;
    private GameObject xpFxObj;
	private GameObject rushFxObj;
	
	private bool bWudiState = false;
	private bool bRush = false;
    private float wudiTimeMark;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        StartFight();
    }

	void StartFight()
	{
		if(!GameDataManager.gameInfo.IsStart)
		{
	        // Before the game counts as started, the hero is invulnerable for startWudiTime. When
	        // that ends, FixedUpdate marks the game started and may grant the starting rush.
	        bWudiState = true;
			wudiTimeMark = Global.startWudiTime;
			StartWudiColor();
		}
	}
    // Update is called once per frame
    void FixedUpdate()
    {
		if(wudiTimeMark > 0 && bWudiState == true)
		{
			wudiTimeMark -= Time.fixedDeltaTime;
			if(wudiTimeMark <= 0)
			{
				wudiTimeMark = 0;
				bWudiState = false;
				StopWudiColor();
				// Whenever invulnerability ends, rush ends too, and StopRush kills a hero whose
				// life already reached zero during a death rush.
				StopRush();

				if(!GameDataManager.gameInfo.IsStart)
				{
					GameDataManager.gameInfo.IsStart = true;
					if(GameDataManager.gameInfo.bStartRush)
					{
						GameDataManager.gameInfo.bStartRush = false;
						StartRush();
					}
				}
			}
		

		}
		
		// At max bullet level the crazy timer drains every physics step, and at zero it drops the
		// level by one.
		if(GameDataManager.gameInfo.bulletLevel == GameDataManager.gameInfo.bulletMaxLevel)
		{
			GameDataManager.gameInfo.crazyTime -= Time.fixedDeltaTime;
			if(GameDataManager.gameInfo.crazyTime <= 0)
			{
				DownBulletLevel();
			}
		}
    }
	
	void DownBulletLevel()
	{
		// A hit while crazy time remains drops two levels; otherwise the hit drops one.
		if(GameDataManager.gameInfo.crazyTime > 0)
		{
			GameDataManager.gameInfo.changeBulletLev(-2);
		}
		else
		{
			GameDataManager.gameInfo.changeBulletLev(-1);
		}
		if(crazyFxObj)
		{
			Destroy(crazyFxObj);
		}
	}

	public void StartRush()
	{
        bWudiState = true;
		wudiTimeMark = Global.itemWudiTime;
		bRush = true;
		PlayRushFx();
	}
	
	public void StartDefAdd()
	{
        bWudiState = true;
		wudiTimeMark = Global.itemWudiTime;
		PlayRushFx();
	}
	
	void StopRush()
	{
		bRush = false;
		if(rushFxObj)
		{
			Destroy(rushFxObj);
		}
		
        if (GameDataManager.gameInfo.life <= 0)
        {
            Dead();
        }
	}

	public void InitFxs(
        GameObject tdeadFx,
		GameObject tlevelUpFx,
		GameObject tlifeAddFx,
		GameObject tcrazyFx,
        GameObject trushFx)
	{
		deadFx = tdeadFx;
		levelUpFx = tlevelUpFx;
		lifeAddFx = tlifeAddFx;
		crazyFx = tcrazyFx;
        rushFx = trushFx;
	}

	public bool IsRush
	{
		get {
			return bRush;
		}
	}
	void PlayRushFx()
	{
		if(rushFx)
		{
			// Only one rush effect exists at a time; StopRush destroys it.
			if(rushFxObj != null)
			{
				return;
			}
			SoundsManager.Instance.PlaySound(Global.s_superskill);
			rushFxObj = PlayFx(rushFx, true);
		}
	}
	
	public void PlayLifeAddFx()
	{
		if(lifeAddFx)
		{

			SoundsManager.Instance.PlaySound(Global.s_powerup);
			PlayFx(lifeAddFx, true);
		}
	}

    public void PlayCrazyFx()
    {
        GameDataManager.getSaveData().UpdateTaskValue(TaskType.THERO_CRAZY, 1);
        if (crazyFx)
        {
            if (crazyFxObj != null)
            {
                return;
            }

            SoundsManager.Instance.PlaySound(Global.s_crazy);
            crazyFxObj = PlayFx(crazyFx, true);
        }
    }
	public void PlayLevelUpFx()
	{
		if(levelUpFx)
		{
			SoundsManager.Instance.PlaySound(Global.s_powerup);
			PlayFx(levelUpFx, true);
		}
	}

	public bool CanXp()
	{
		if(xpFxObj != null)
		{
			return false;
		}	
		return true;
	}
	
	public void PlayXpSkillFx(Object xpSkillFx)
	{
		if(xpSkillFx == null)
		{
			return;
		}
		
		if(xpFxObj != null)
		{
			return;
		}
		
		// Once xpFxObj is set, CanXp returns false until that object is destroyed.
		xpFxObj = Instantiate(xpSkillFx) as GameObject;
	
		if(xpFxObj)
		{
			GameDataManager.getSaveData().UpdateTaskValue(TaskType.USE_XP, 1);
			SoundsManager.Instance.PlaySound(Global.s_superskill);
			// Enemy bullets are cleared and xpSkillState raised at once, but damage waits for the
			// effect animation's frame event.
			XpDestoryBullet();
			Uni2DSprite ani = xpFxObj.GetComponent<Uni2DSprite>();
			Uni2DSpriteAnimation spriteAnimation = ani.spriteAnimation;
			spriteAnimation.onAnimationFrameEvent = XpFxFrameEventHandle;
		}
	}
	
	void XpFxFrameEventHandle(Uni2DAnimationFrameEvent evt)
	{
		// Only frame events from clip 0 apply the damage.
		if(evt.clipIndex == 0)
		{
			XpDamage();
		}
	}
	
	void XpDamage()
	{
		GameDataManager.gameInfo.xpSkillState = false;
		GameObject[] objectArray = GameObject.FindGameObjectsWithTag("Enemy");
		if(objectArray == null)
		{
			return;
		}
		
		for (int i = 0; i < objectArray.Length; i++)
		{
			Enemy eEnemy = objectArray[i].GetComponent<Enemy>();
			if(eEnemy != null)
			{
				// Every object tagged Enemy that has an Enemy component takes xpDamage.
				eEnemy.HitByHeroBullet(GameDataManager.gameInfo.xpDamage);
			}
		}
	}
	
	void XpDestoryBullet()
	{
		GameDataManager.gameInfo.xpSkillState = true;
	
		GameObject[] objectArray = GameObject.FindGameObjectsWithTag("EnemyBullet");
		if(objectArray == null)
		{
			return;
		}
		
		for (int i = 0; i < objectArray.Length; i++)
		{
			Destroy(objectArray[i]);
		}			
	}
	
	public bool HitByEnemyBullet(int damage)
	{
		if(GameDataManager.gameInfo.life <= 0)
		{
			return false;
		}

		// Returns false when no damage was taken, either because the hero is dead or invulnerable,
		// so callers can tell whether the bullet counted.
		if(bWudiState)
		{
			return false;
		}
		
		GameDataManager.gameInfo.life -= damage;
		DownBulletLevel();
		
		if(GameDataManager.gameInfo.life <= 0)
		{
			// Instead of dying, a stored death rush makes the hero invulnerable. Life stays at
			// zero or below, so StopRush calls Dead when that rush ends.
			if (GameDataManager.gameInfo.bDeadRush == true)
			{					
				GameDataManager.gameInfo.bDeadRush = false;
				StartRush();
			}
			else
			{
				Dead();
			}
		}
		else
		{
	        // A survived hit gives hitWudiTime of invulnerability, during which HitByEnemyBullet
	        // returns false.
	        bWudiState = true;
            wudiTimeMark = Global.hitWudiTime;
			StartWudiColor();
		}

		return true;		
	}
	
	void Dead()
	{
		GameDataManager.gameInfo.ResetBuffer();
		if(deadFx)
		{
			GameObject fx = PlayFx(deadFx, true);
			if (fx)
			{
				SoundsManager.Instance.PlaySound(Global.s_dead);
				Uni2DSprite ani = fx.GetComponent<Uni2DSprite>();
				deadFxAni = ani.spriteAnimation;
				// With a death effect, the ship is destroyed only when that animation raises a
				// clip 0 frame event; without one, it is destroyed at once.
				deadFxAni.onAnimationFrameEvent = DeadFxEndEventHandle;
		    }
		}
		else
		{
			RealDead();
		}
	}
	
	void RealDead()
	{
	   Destroy(gameObject);	
	}
	
	void DeadFxEndEventHandle(Uni2DAnimationFrameEvent evt)
	{
		if(evt.clipIndex == 0)
		{	
			RealDead();
		}
	}
    
	
}
