/*
 * Continuous beam bullet. Each physics step it stretches along x to the left edge of the enemy it
 * touches, thickens with bullet level, damages that enemy and keeps a hit effect at its tip.
 * OnTriggerStay2D sets hitEnemy and FixedUpdate clears it after use, so contact must be reported
 * again every step for damage to continue.
 */
using UnityEngine;


/// <summary>
/// 飞天机子弹
/// </summary>
public class HeroLineBullet : BulletBase
{
	float initScaleY = 0.6f;
	float upScaleY = 0.15f;

    Enemy hitEnemy;
	float colliderSizeX;
	float curLineLenght;
	
	GameObject hitFxInstance;
	float hitTime = 0;
    float initScaleX;
	
	Uni2DSpriteAnimation fzAni;

    // Use this for initialization
    void Start()
    {
		GameDataManager.gameInfo.bulletMaxLevel = 5;
		colliderSizeX = gameObject.GetComponent<BoxCollider2D>().size.x;
		curLineLenght = colliderSizeX;
		hitTime = 0;
		initScaleX = gameObject.transform.localScale.x;
		// Starts at zero scale, so nothing shows until the first FixedUpdate after the game starts
		// sets the real size.
		gameObject.transform.localScale = new Vector3(0, 0, 0);
		Uni2DSprite ani = gameObject.GetComponentInParent<Uni2DSprite>();
		fzAni = ani.spriteAnimation;
	}

    // Update is called once per frame
    void FixedUpdate()
    {
		if(GameDataManager.gameInfo.life <= 0)
		{
			Destroy(hitFxInstance);
			Destroy(gameObject);
			return;	
		}
		
		if(!GameDataManager.gameInfo.IsStart)
		{
			return;	
		}
		
		UpdateFzAni();
		UpdateBulletSize();
		UpdateHitDamage();
		// Once cleared, a beam touching nothing shows at its initial length and deals no damage on
		// the next step.
		hitEnemy = null;
    }
	
	
	void UpdateFzAni()
	{
		if(!GameDataManager.gameInfo.IsStart)
		{
			return;	
		}
		if(GameDataManager.gameInfo.bulletLevel == GameDataManager.gameInfo.bulletMaxLevel)
		{
			if(fzAni.CurrentClipIndex != 1)
			{
				fzAni.Play(1);	
			}
		}
		else
		{
			if(fzAni.CurrentClipIndex != 0)
			{
				fzAni.Play(0);	
			}
		}
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {

    }
	void OnTriggerStay2D(Collider2D other)
	{
		if(other.gameObject.tag.Equals("Enemy"))
		{
			hitEnemy = other.gameObject.GetComponent<Enemy>();	
			if(hitEnemy.IsDead())
			{
				hitEnemy = null;
			}
		}
	}
	
	void UpdateHitDamage()
	{
		if(hitEnemy)
		{
			hitEnemy.HitByHeroBullet(damage);
		}
	}
	
	void UpdateBulletSize()
	{
	    float xScale = initScaleX;
        // Height grows 0.15 per level from 0.6: level 1 gives 0.6 and level 3 gives 0.9.
        float yScale = (GameDataManager.gameInfo.bulletLevel - 1) * upScaleY + initScaleY;
		
		if(hitEnemy)
		{
			float lenght = hitEnemy.Left().x - transform.position.x;
			// The clamp keeps the scale positive even when the enemy's left edge is behind the
			// beam origin: length 0.01 over a collider width of 2 gives 0.005.
			curLineLenght = Mathf.Max(0.01f, lenght);
			xScale = curLineLenght/colliderSizeX;
			
			if(hitFx)
			{
				if(hitFxInstance == null)
				{
			   		hitFxInstance = Instantiate(hitFx) as GameObject;
				    hitFxInstance.transform.parent = gameObject.transform.parent;
				}

				Vector3 pos = transform.position;
				pos.x = transform.position.x + curLineLenght;
				pos.y = transform.position.y + 0.05f;
				pos.z = transform.position.z - 1;
				hitFxInstance.transform.position = pos;
			}

		}
		else
		{
			Destroy(hitFxInstance);
		}
		gameObject.transform.localScale = new Vector3(xScale, yScale, 1);
	}
}
