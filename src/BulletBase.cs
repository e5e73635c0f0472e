/*
 * Moves a fired bullet each frame and destroys it once it leaves the screen. In mode 0 it flies
 * straight along a set direction; in mode 1 it aims at something. Its damage is fixed once in
 * Start from the base damage plus a per-owner bonus read from GameDataManager.gameInfo, so the
 * spawner must set bulletOwner before Start runs. In mode 1, owner 0 aims once at the hero and
 * flies on, while other owners pick the nearest hittable enemy ahead and re-aim every frame.
 * realDamage gives the result to whatever handles the hit.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    public GameObject hitFx;
    public int damage=1;
    public float moveSpeed = 0.4f;
    public int moveType = 0;//0 直线运行 1跟随，
    public Vector3 moveDir = new Vector3(1f, 0, 0);
    private int _bulletOwner;
    private GameObject hitTarget;
    private bool initTargetPosition;

    /// <summary>
    /// Stays 1 for an owner value outside 0 to 3, because InitDamage then assigns nothing.
    /// </summary>
    private int _realDamage = 1;


    // Use this for initialization
    void Start ()
    {
        InitDamage();    
	}

    void InitDamage()
    {
        switch (_bulletOwner)
        {
            case 0:
                // Owner 0 scales with the wave count: damage 1 in wave 4 gives 5.
                _realDamage = damage + GameDataManager.gameInfo.curWaveCount;
                break;
            case 1://副战斗机
                _realDamage = damage + GameDataManager.gameInfo.nFzdamageAdjust;
                break;
            case 2://僚机
                _realDamage = damage + GameDataManager.gameInfo.nLjdamageAdjust;
                break;
            case 3://英雄点子
                _realDamage = damage + GameDataManager.gameInfo.nDamageAdjust;
                break;
        }
        // Non-zero owners gain a fifth under power-up, using integer division. 12 becomes 14,
        // while a value under 5 gains nothing.
        if (_bulletOwner!=0 && GameDataManager.gameInfo.bPowerUp)
        {
            _realDamage += _realDamage / 5;        
        }
    }

    public int bulletOwner
    {
        get
        {
            return _bulletOwner;
        }
        set
        {
            _bulletOwner = value;
        }
    }


    public int realDamage
    {
        get
        {
            return _realDamage;
        }
    }

    void Update()
    {
        switch (moveType)
        {
            case 0:
                UpdateLineMove();
                break;
            case 1:
                UpdateFindTarget();
                break;
        }

        // The margin vector is passed to IsInScreen, and the bullet is destroyed as soon as that
        // check fails, whichever mode moved it.
        if (!VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(-1.0f, -0.2f)))
        {
            GameObject.Destroy(gameObject);
        }
    }
    void UpdateLineMove()
    {
        // Scaling by deltaTime times Global.gameFrameRate makes moveSpeed a distance per frame at
        // that rate. A zero or negative speed leaves the bullet still.
        if(moveSpeed>0)
            gameObject.transform.Translate(moveDir * moveSpeed * Time.deltaTime * Global.gameFrameRate);
    }

    void UpdateFindTarget()
    {
        if (_bulletOwner == 0)
        {
            FindHeroPosition();
        }
        else
        {
            LockEnemeyTarget();
        }
    }

    void LockEnemeyTarget()
    {
        // Refreshes or replaces hitTarget first, so a target that can no longer be hit is dropped
        // in the same frame.
        FindEnemyTarget();
        if (hitTarget != null)
        {
            Vector3 dir = VisibleUtil.getDir2D(gameObject.transform.position, hitTarget.transform.position);

            float ang = VisibleUtil.getLookAngle(gameObject.transform.position, hitTarget.transform.position);

            if (gameObject.transform.localEulerAngles.z != ang)
            {
                float delt = (ang - gameObject.transform.localEulerAngles.z) * 0.1f;
                float curAng = delt + gameObject.transform.localEulerAngles.z;
                if (ang < 0)
                {
                    curAng = Mathf.Min(ang, curAng);
                }
                else
                {
                    curAng = Mathf.Max(ang, curAng);
                }

                // Sets the rotation straight to the target angle, so the bullet turns fully in one
                // frame and then flies along its local right.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, ang);
            }
            gameObject.transform.Translate(Vector3.right * moveSpeed * Time.deltaTime * Global.gameFrameRate);
        }
        else
        {
            // With no target, the bullet keeps its last heading.
            gameObject.transform.Translate(Vector3.right * moveSpeed * Time.deltaTime * Global.gameFrameRate);
        }
    }

    void FindHeroPosition()
    {
        // Aims only once per bullet, and only while the hero exists and has life left. Later
        // frames skip straight to moving.
        if (Hero.Instance != null && GameDataManager.gameInfo.life > 0 && !initTargetPosition)
        {
            Vector3 target = Hero.Instance.transform.position;
            Vector3 dir = VisibleUtil.getDir2D(gameObject.transform.position, target);

            float ang = VisibleUtil.getLookAngle(gameObject.transform.position, target);
            if (gameObject.transform.localEulerAngles.z != ang)
            {
                float delt = (ang - gameObject.transform.localEulerAngles.z) * 0.1f;
                float curAng = delt + gameObject.transform.localEulerAngles.z;
                if (ang < 0)
                {
                    curAng = Mathf.Min(ang, curAng);
                }
                else
                {
                    curAng = Mathf.Max(ang, curAng);
                }

                gameObject.transform.localEulerAngles = new Vector3(0, 0, ang);
            }

            initTargetPosition = true;
        }

        // Runs every frame, aimed or not, and moves along the bullet's local left axis.
        gameObject.transform.Translate(Vector3.left * moveSpeed * Time.deltaTime * Global.gameFrameRate);
    }

    void FindEnemyTarget()
    {
        // Keeps the current target while it can still be hit, which avoids a full tag search every
        // frame.
        if (hitTarget != null)
        {
            Enemy e = hitTarget.GetComponent<Enemy>();
            if (!e.CanHit())
            {
                hitTarget = null;
            }
        }
        
        if (hitTarget != null)
        {
            return;
        }

        // Every object tagged Enemy must carry an Enemy component, since GetComponent is used
        // without a null check.
        GameObject[] ens = GameObject.FindGameObjectsWithTag("Enemy");
        float minDistance = 9999;
        float dist = 0;
        foreach (GameObject en in ens)
        {
            Enemy e = en.GetComponent<Enemy>();
            if (!e.CanHit())
            {
                continue;
            }

            dist = VisibleUtil.getDistance2D(transform.position, en.transform.position);
            // Only enemies with a larger x than the bullet count, and the nearest of those within
            // 9999 units wins. If none qualifies, hitTarget stays null.
            if (dist < minDistance)
            {
                if (en.transform.position.x > transform.position.x)
                {
                    hitTarget = en;
                    minDistance = dist;
                }
            }
        }
    }
}
