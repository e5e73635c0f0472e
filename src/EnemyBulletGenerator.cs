/*
 * Fires an enemy's bullets in bursts. Each fixed step is counted, and a shot fires every
 * bulletSpeed steps until bulletAmount shots are out; then the generator waits bulletInterval
 * seconds before the next burst. Firing needs a living Enemy and a MoveBase, found on this object
 * or its parents at Start, and the mover's CanBullet must agree. Each spawned bullet gets this
 * generator's damage and is handed to the enemy, which can clear it later.
 */
using UnityEngine;

public class EnemyBulletGenerator : MonoBehaviour
{
	int bulletFrameMark;
	public int bulletSpeed = 4;
	public GameObject bullet;

	int canbulletAmount;
	float bulletEndTimeMark;
	bool bulleting;
    Enemy enemy;
    MoveBase moveBase;

	/// <summary>
	/// 一次发射多少发子弹
	/// </summary>
	public int bulletAmount = 5;
	
	/// <summary>
	/// 子弹发射的间隔
	/// </summary>
	public float bulletInterval = 5.0f;

    /// <summary>
	/// 对英雄伤害值
	/// </summary>
    public int damage = 1;
	// Use this for initialization
	void Start()
	{
		bulletFrameMark = 0;
		bulletEndTimeMark = 0.0f;
		canbulletAmount = bulletAmount;
		bulleting = false;
        enemy = GetComponentInParent<Enemy>();
        moveBase = GetComponentInParent<MoveBase>();
	}
	
	void FixedUpdate () {
		UpdateBullet();
	}
	
    bool CanBullet()
    {
        if (enemy == null || enemy.IsDead())
        {
            return false;
        }
        if (bullet == null)
        {
            return false;
        }
        if (moveBase == null)
        {
            return false;
        }
        if (!moveBase.CanBullet())
        {
            return false;
        }
        return true;
    }
	
	void UpdateBullet()
	{
        if (Time.timeScale == 0.0f)
        {
			return;
		}
        
        if (!CanBullet())
        {
            return;
        }
		if (!bulleting)
		{
			// The interval timer runs down only while CanBullet holds. Once it is spent, firing
			// resumes in the same step.
			if (bulletEndTimeMark <= 0.0f)
			{
				bulleting = true;
			}
			else
			{
				bulletEndTimeMark -= Time.fixedDeltaTime;
			}
		}
		if (bulleting && canbulletAmount > 0)
		{
			bulletFrameMark++;
			// With bulletSpeed 4, a shot leaves every fourth fixed step; resetting the mark
			// restarts the count after each shot.
			if (bulletFrameMark % bulletSpeed == 0)
			{
				Bulleting();
				bulletFrameMark = 0;
			}
		}
	}
	
	void Bulleting()
	{
        if (!CanBullet())
        {
			return;
		}
		
		// The shot counts toward the burst even when the hero's xp skill state blocks spawning
		// below.
		canbulletAmount--;
		if (canbulletAmount <= 0)
		{
			canbulletAmount = bulletAmount;
			bulleting = false;
			bulletEndTimeMark = bulletInterval;
		}

        if (GameDataManager.gameInfo.xpSkillState)
        {
            return;
        }
        //生成子弹
        GameObject bulletObject = (GameObject)Instantiate(bullet, gameObject.transform.position, new Quaternion());

        BulletBase[] bullets = bulletObject.GetComponentsInChildren<BulletBase>();
        foreach (var bltAttack in bullets)
        {
            bltAttack.damage = damage;
        }

        enemy.AddBullet(bulletObject);
	}
}
