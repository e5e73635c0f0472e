/*
 * Moves a dropped pickup left each frame until the hero comes within pickrange, then homes in on
 * the hero. Touching the hero applies the effect chosen by typeid to GameDataManager.gameInfo or
 * the Hero singleton and destroys the pickup. It also destroys itself once VisibleUtil reports it
 * off screen. Homing and pickup both stop while the hero's life is zero or below.
 */
using UnityEngine;

public class DropItem : MonoBehaviour
{
	public int typeid	= Global.soul;
	public int autopick	= 1;
	/// <summary>
	/// Auto-pickup starts only when the distance is strictly below this value, so an item at
	/// exactly 2.4 units keeps drifting.
	/// </summary>
	public float pickrange	= 2.4f;
	
	DropItemInfo dropInfo;
	
	/// <summary>
	/// Set true the first time the hero is in range, so homing continues even if the hero later
	/// moves beyond pickrange.
	/// </summary>
	bool bAutoFly = false;
	
	bool bStop = false;
    // Use this for initialization
    void Start()
    {

    }

	public bool Stop
	{
		get {
			return bStop;
		}
		set {
			bStop = value;
		}
	}
	
    // Update is called once per frame
    void Update()
    {
		UpdateMove();
		// The screen check runs after the move, so an item pushed off screen this frame is removed
		// in the same frame.
		if (!VisibleUtil.IsInScreen(transform.position, new Vector2(-1, -0.2f)))
		{
			Destroy(gameObject);
		}
    }

	void UpdateMove()
	{
	    if(bStop)
		{
			return;	
		}
		
		if(autopick == 1 && InAutoPickRange())
		{
			AutoFlyToHero();
			return;
		}
    	// Multiplying by deltaTime and the target frame rate gives about 1 at the intended rate,
    	// so the item moves 0.04 units per frame however long frames actually take.
    	gameObject.transform.Translate(new Vector3(-0.04f, 0, 0) * Time.deltaTime * Global.gameFrameRate);
	}
	
	void AutoFlyToHero()
	{
		if(Hero.Instance == null)
		{
			return;	
		}
		
        if (GameDataManager.gameInfo.life <= 0)
        {
            return;
        }
		
		Vector3 dir = VisibleUtil.getDir2D(gameObject.transform.position, Hero.Instance.transform.position);
		
		// Passing the hero's transform makes Translate read dir in the hero's local axes, so each
		// step's direction follows any rotation of the hero.
		gameObject.transform.Translate(
			dir.normalized * 
			Global.autoflySpeed * Time.deltaTime * Global.gameFrameRate
			,
			Hero.Instance.transform);
	}
	
	bool InAutoPickRange()
	{
		if(bAutoFly)
		{
			return true;	
		}
		if(Hero.Instance == null) 
		{
			return false;	
		}
		
        if (GameDataManager.gameInfo.life <= 0)
        {
            return false;
         }
		
		float distance = VisibleUtil.getDistance2D(Hero.Instance.transform.position, gameObject.transform.position);
		if(distance < pickrange)
		{
			bAutoFly = true;
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
    void OnTriggerEnter2D(Collider2D other)
    {
		if(other && other.gameObject.tag.Equals("Hero"))
		{
	        if (GameDataManager.gameInfo.life <= 0)
	        {
	            return;
	         }
			switch(typeid)
			{
			case Global.soul:
				AddSoulHandle();
				break;
			case Global.powerUp:
				PowerUpHandle();
				break;
			case Global.superHero:
			    SuperHeroHandle();
				break;
			case Global.defAdd:
				DefAddHandle();
				break;
			case Global.hpAdd:
				HpAddHandle();
				break;
			}
			// Runs after every hero contact that passes the life check, so an unknown typeid still
			// removes the item, with no effect.
			Dead();
		}
    }
	
	void AddSoulHandle()
	{
		GameDataManager.gameInfo.soul++;	
		GameDataManager.gameInfo.xpValue++;
		GameDataManager.gameInfo.score += Global.soulAddScore;
	}
	
	void PowerUpHandle()
	{
		if(Hero.Instance != null)
		{
		    GameDataManager.gameInfo.changeBulletLev(1);
			if(GameDataManager.gameInfo.crazyTime > 0)
			{
				Hero.Instance.PlayCrazyFx();
			}
			else
			{
				Hero.Instance.PlayLevelUpFx();
			}
		}
	}
	
	void SuperHeroHandle()
	{
		if(Hero.Instance != null)
		{
		    GameDataManager.gameInfo.superBulletLev();
		    Hero.Instance.PlayCrazyFx();
		}
	}
	
	void DefAddHandle()
	{
		if(Hero.Instance != null)
		{
		    Hero.Instance.StartDefAdd();
		}		
	}
	
	void HpAddHandle()
	{
		if(Hero.Instance != null)
		{
		    GameDataManager.gameInfo.addHeroLife();
		    Hero.Instance.PlayLifeAddFx();
		}		
	}
	
	public void Dead()
	{
		Destroy(gameObject);
	}
}
