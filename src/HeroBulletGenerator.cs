/*
 * Fires hero bullets every N physics steps once the game has started, using bulletCrazySpeed at
 * max bullet level and bulletSpeed otherwise. The prefab is picked by the current bullet level.
 * The generator destroys itself once life reaches zero and switches the gun animation between
 * clips 0 and 1 by level.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 英雄子弹产生器
/// </summary>
public class HeroBulletGenerator : MonoBehaviour
{
	
	public List<GameObject> bullets = new List<GameObject>();

    public int bulletSpeed = 5;
    public int bulletCrazySpeed = 5;	
	public int type = 0;
	private int bulletFrameMark = 0;
	
	Uni2DSpriteAnimation gunAni;
	
    // Use this for initialization
    void Start()
    {
		bulletFrameMark = 0;
		Uni2DSprite ani = gameObject.GetComponent<Uni2DSprite>();
		gunAni = ani.spriteAnimation;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
		if(!GameDataManager.gameInfo.IsStart)
		{
			return;	
		}

		if(GameDataManager.gameInfo.life <= 0)
		{
			Destroy(gameObject);
			return;	
		}

		UpdateAni();
		
		// The counter resets after each shot, so with bulletSpeed 5 a shot fires every fifth
		// FixedUpdate. Both intervals must be above zero, since a zero interval makes the modulo
		// throw.
		bulletFrameMark ++;
		if(GameDataManager.gameInfo.bulletLevel == GameDataManager.gameInfo.bulletMaxLevel)
		{
			if(bulletFrameMark%bulletCrazySpeed == 0)
			{
				Bulleting();
				bulletFrameMark = 0;
			}
		}
		else
		{
			if(bulletFrameMark%bulletSpeed == 0)
			{
				Bulleting();
				bulletFrameMark = 0;
			}
		}
    }
	
	
	void UpdateAni()
	{
		if(!GameDataManager.gameInfo.IsStart)
		{
			return;	
		}
		if(GameDataManager.gameInfo.bulletLevel == GameDataManager.gameInfo.bulletMaxLevel)
		{
			if(gunAni.ClipCount > 1 && gunAni.CurrentClipIndex != 1)
			{
				gunAni.Play(1);	
			}
		}
		else
		{
			if(gunAni.CurrentClipIndex != 0)
			{
				gunAni.Play(0);	
			}
		}
	}
	
	public void Bulleting()
	{
		// Levels beyond the list use the last prefab: with four prefabs and bulletLevel 6, index 3
		// is used.
		int curBulletIndex = Mathf.Min(bullets.Count - 1, GameDataManager.gameInfo.bulletLevel);
		
		GameObject curbullet = bullets[curBulletIndex];
		if(curbullet)
		{
			if(type == 0)
			{
				SoundsManager.Instance.PlaySound(Global.s_bullet);
			}
		
	   		GameObject bulletObj = Instantiate(curbullet, gameObject.transform.position, new Quaternion()) as GameObject;
			
			HeroBulletBase[] allbullets = bulletObj.GetComponentsInChildren<HeroBulletBase>();
			
			foreach(HeroBulletBase b in allbullets)
			{
				// Owner is stored as type plus one, so generator type 0 gives owner 1.
				b.bulletOwner = type + 1;
			}
		}
	}
}
