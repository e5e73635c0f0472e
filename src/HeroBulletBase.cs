/*
 * Hero bullet that damages an Enemy-tagged object it enters. If the hit counted, it spawns a hit
 * effect parented to the enemy and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 英雄子弹
/// </summary>
public class HeroBulletBase : BulletBase
{
	 void OnTriggerEnter2D(Collider2D other)
    {
		if(other && other.gameObject.tag.Equals("Enemy"))
		{
			Enemy eEnemy = other.gameObject.GetComponent<Enemy>();
			// If the enemy refuses the hit, the bullet stays alive.
			if(!eEnemy.HitByHeroBullet(realDamage))
			{
				return;
			}
			
			if(hitFx)
			{
			    Vector3 pos = eEnemy.Center();
				pos.x = pos.x + Random.Range(-eEnemy.SizeX, eEnemy.SizeX);
				pos.y = gameObject.transform.position.y;
				pos.z = pos.z - 0.1f;
			   	GameObject fx = Instantiate(hitFx, pos, new Quaternion()) as GameObject;
				fx.transform.parent = eEnemy.gameObject.transform;
			}
	        Destroy(gameObject);
		}
    }

}
