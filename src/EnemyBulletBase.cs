/*
 * Enemy bullet that hurts the hero on touching a Hero-tagged collider and is destroyed only when
 * the hit counts.
 */
using UnityEngine;

/// <summary>
/// 子弹基类
/// </summary>
public class EnemyBulletBase : BulletBase
{
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other && (other.gameObject.tag.Equals("Hero")))
		{
            if (Hero.Instance.HitByEnemyBullet(realDamage))
            {
                Destroy(gameObject);
            }
		}
	}
}
